/*
 * Two deck directions, and a contract whose event passes one of them.
 */
using System;
public enum DeckSelectionInputDirection {
    Next,
    Previous
}

public interface IDeckSelectionInputService {
    event Action<DeckSelectionInputDirection> OnDeckSelectionInput;
}
