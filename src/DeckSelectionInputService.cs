/*
 * Converts the sign of the ChangeDeckSelection axis into Next or Previous events for subscribers
 * such as DeckController.
 */
using System;
using UnityEngine.InputSystem;
public class DeckSelectionInputService : IDeckSelectionInputService, IGameService {
    public DeckSelectionInputService(IPlayerInputService playerInputService) {
        playerInputService.PlayerInput.Player.ChangeDeckSelection.performed += OnChangeDeckSelection;
    }

    public event Action<DeckSelectionInputDirection> OnDeckSelectionInput;

    public void OnChangeDeckSelection(InputAction.CallbackContext context) {
        float inputValue = context.ReadValue<float>();
        // A negative value means Previous, a positive one Next; exactly zero raises no event.
        switch (inputValue) {
            case < 0:
                OnDeckSelectionInput?.Invoke(DeckSelectionInputDirection.Previous);
                break;
            case > 0:
                OnDeckSelectionInput?.Invoke(DeckSelectionInputDirection.Next);
                break;
        }
    }
}
