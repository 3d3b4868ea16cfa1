/*
 * Four grid directions, and a contract whose event passes one of them.
 */
using System;
public enum GridPointerInputDirection {
    Left,
    Up,
    Right,
    Down
}

public interface IGridInputController {
    event Action<GridPointerInputDirection> OnGridPointerInput;
}
