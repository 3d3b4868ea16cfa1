/*
 * Turns each performed Apply action from the shared player input into a parameterless
 * OnApplyInteraction event; the subscription is made once, in the constructor.
 */
using System;
using UnityEngine.InputSystem;
public class ApplyInteractionInputService : IApplyInteractionInputService, IGameService {
    public ApplyInteractionInputService(IPlayerInputService playerInputService) {
        playerInputService.PlayerInput.Player.Apply.performed += OnApplyPerformed;
    }

    public event Action OnApplyInteraction;

    private void OnApplyPerformed(InputAction.CallbackContext callback) { OnApplyInteraction?.Invoke(); }
}
