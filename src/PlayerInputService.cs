/*
 * Creates a PlayerInput and enables its Player action map so the input services' callbacks fire.
 */
using UnityEngine;
public class PlayerInputService : IPlayerInputService, IGameService {
    public PlayerInput PlayerInput { get; }

    public PlayerInputService() {
        PlayerInput = new PlayerInput();
        PlayerInput.Player.Enable();
    }
}
