/*
 * Builds the game's services once, after the first scene loads, and registers each under its
 * interface so scene objects can fetch them through ServiceLocator.Current.
 */
using UnityEngine;
public static class Bootstrapper {
    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
    public static void Initialize() {
        // Must run first so that ServiceLocator.Current exists before any Register call below.
        ServiceLocator.Initialize();

        LogService                 logService                 = new LogService();
        // Created before the input services because each of them subscribes to one of its actions
        // inside its constructor; they receive it directly rather than from the locator.
        PlayerInputService         playerInputService         = new PlayerInputService();
        GridInputControllerService gridInputControllerService = new GridInputControllerService(logService, playerInputService);
        DeckSelectionInputService  deckSelectionInputService  = new DeckSelectionInputService(playerInputService);
        ApplyInteractionInputService applyInteractionInputService = new ApplyInteractionInputService(playerInputService);
        StartMovementInputService startMovementInputService = new StartMovementInputService(playerInputService);
        RestartInteractionInputService restartInteractionInputService = new RestartInteractionInputService(playerInputService);

        // The constructors above receive their dependencies as arguments, so these registrations
        // can follow construction.
        ServiceLocator.Current.Register<ILogService>(logService);
        ServiceLocator.Current.Register<IPlayerInputService>(playerInputService);
        ServiceLocator.Current.Register<IGridInputController>(gridInputControllerService);
        ServiceLocator.Current.Register<IDeckSelectionInputService>(deckSelectionInputService);
        ServiceLocator.Current.Register<IApplyInteractionInputService>(applyInteractionInputService);
        ServiceLocator.Current.Register<IStartMovementInputService>(startMovementInputService);
        ServiceLocator.Current.Register<IRestartInteractionInputService>(restartInteractionInputService);
    }
}
