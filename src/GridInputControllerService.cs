/*
 * Translates the MoveGridSelection vector into one of four directional grid events and logs once
 * when constructed.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;
public class GridInputControllerService : IGridInputController, IGameService {
    public GridInputControllerService(ILogService logService, IPlayerInputService playerInputService) {
        playerInputService.PlayerInput.Player.MoveGridSelection.performed += OnMoveGridSelection;

        logService.LogFormat(LogType.Log, $"{nameof(GridInputControllerService)} Initialized.");
    }

    public event Action<GridPointerInputDirection> OnGridPointerInput;

    public void OnMoveGridSelection(InputAction.CallbackContext context) {
        Vector2 input = context.ReadValue<Vector2>();
        // Only the four unit vectors match (within Unity's Vector2 equality tolerance); a diagonal
        // such as (1, 1) or a partial stick value like (0.5, 0) raises no event.
        if (input == Vector2.left)
            OnGridPointerInput?.Invoke(GridPointerInputDirection.Left);
        else if (input == Vector2.up)
            OnGridPointerInput?.Invoke(GridPointerInputDirection.Up);
        else if (input == Vector2.right)
            OnGridPointerInput?.Invoke(GridPointerInputDirection.Right);
        else if (input == Vector2.down)
            OnGridPointerInput?.Invoke(GridPointerInputDirection.Down);
    }
}
