/*
 * Forwards each performed Restart action as a parameterless OnRestartInteraction event; it
 * subscribes once in the constructor to the shared player input.
 */
using System;
using UnityEngine.InputSystem;
public class RestartInteractionInputService : IRestartInteractionInputService, IGameService {
    public RestartInteractionInputService(IPlayerInputService playerInputService) {
        playerInputService.PlayerInput.Player.Restart.performed += OnRestartPerformed;
    }

    public event Action OnRestartInteraction;

    private void OnRestartPerformed(InputAction.CallbackContext context) { OnRestartInteraction?.Invoke(); }
}
