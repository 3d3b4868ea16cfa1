/*
 * Forwards each performed StartMovement action as a parameterless OnStartMovementInteraction
 * event, subscribing once in the constructor to the shared player input.
 */
using System;
using UnityEngine.InputSystem;
public class StartMovementInputService : IStartMovementInputService, IGameService {
    public StartMovementInputService(IPlayerInputService playerInputService) {
        playerInputService.PlayerInput.Player.StartMovement.performed += OnStartMovementPerformed;
    }

    public event Action OnStartMovementInteraction;

    private void OnStartMovementPerformed(InputAction.CallbackContext context) { OnStartMovementInteraction?.Invoke(); }
}
