using UnityEngine.InputSystem;
/// <summary>
/// The actions of the input actions asset, in the form of the class Unity generates from it.
/// </summary>
public class PlayerInput {
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions {
        /// <summary>
        /// A Vector2 whose unit directions move the grid cursor.
        /// </summary>
        public InputAction MoveGridSelection { get; } = new InputAction();

        /// <summary>
        /// A one-axis float whose sign picks the next or previous card.
        /// </summary>
        public InputAction ChangeDeckSelection { get; } = new InputAction();

        public InputAction Apply { get; } = new InputAction();
        public InputAction StartMovement { get; } = new InputAction();
        public InputAction Restart { get; } = new InputAction();

        public void Enable() {
            MoveGridSelection.Enable();
            ChangeDeckSelection.Enable();
            Apply.Enable();
            StartMovement.Enable();
            Restart.Enable();
        }
    }
}
