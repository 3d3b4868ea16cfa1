/*
 * Fills its transform with one DeckCard per tree in a level and keeps one card selected, moving
 * the selection on deck input and removing the selected card when it is applied. Card list order
 * matches child order, which ApplyCurrentCard depends on.
 */
using System;
using System.Collections.Generic;
using Level;
using UnityEngine;
public class DeckController : MonoBehaviour {
    [SerializeField] private GameObject _deckCardPrefab;

    private List<DeckCard> deck;
    private int            _selectedCardIndex;

    public TreeData CurrentSelection => deck[selectedCardIndex].TreeData;

    public bool IsEmpty => deck.Count == 0;

    /// <summary>
    /// Every assignment re-highlights the card at the new index, so changing the index is enough to
    /// update the visuals.
    /// </summary>
    private int selectedCardIndex {
        get => _selectedCardIndex;

        set {
            _selectedCardIndex = value;
            UpdateCardSelection();
        }
    }

    /// <summary>
    /// The list entry and the child Transform share the same index because cards were instantiated
    /// in list order. Afterwards the selection steps back one: applying index 1 of 3 leaves 2 cards
    /// with index 0.
    /// </summary>
    public void ApplyCurrentCard() {
        deck.RemoveAt(selectedCardIndex);
        Destroy(transform.GetChild(selectedCardIndex).gameObject);
        DecreaseIndex();
    }

    public void LoadLevel(LevelData levelData) {
        deck = new List<DeckCard>();

        foreach (Transform oldCardChild in transform) {
            Destroy(oldCardChild.gameObject);
        }

        for (int i = 0; i < levelData.TreeData.Length; i++) {
            TreeData treeData = levelData.TreeData[i];
            DeckCard deckCard = Instantiate(_deckCardPrefab, transform).GetComponent<DeckCard>();
            // Stacks cards downward three units apart: card 2 sits at y = -6.
            deckCard.transform.localPosition = Vector3.down * i * 3;
            deckCard.Setup(treeData);
            deck.Add(deckCard);
        }

        // The service outlives the scene, so OnDestroy removes this subscription again.
        ServiceLocator.Current.Get<IDeckSelectionInputService>().OnDeckSelectionInput += OnDeckSelectionInput;

        UpdateCardSelection();
    }

    private void OnDestroy() {
        ServiceLocator.Current.Get<IDeckSelectionInputService>().OnDeckSelectionInput -= OnDeckSelectionInput;
    }

    private void OnDeckSelectionInput(DeckSelectionInputDirection inputDirection) {
        switch (inputDirection) {
            case DeckSelectionInputDirection.Next:
                IncreaseIndex();
                break;
            case DeckSelectionInputDirection.Previous:
                DecreaseIndex();
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(inputDirection), inputDirection, null);
        }
    }

    private void UpdateCardSelection()
    {
        deck[selectedCardIndex].Select();
    }

    private void IncreaseIndex()
    {
        Debug.Log($"Increment value of {nameof(selectedCardIndex)}: {selectedCardIndex}");
        if (deck.Count > 0)
        {
            selectedCardIndex = (selectedCardIndex + 1) % deck.Count;
        }
        Debug.Log($"New value of {nameof(selectedCardIndex)}: {selectedCardIndex}");
    }

    private void DecreaseIndex()
    {
        Debug.Log($"Decrease value of {nameof(selectedCardIndex)}: {selectedCardIndex}");
        if (deck.Count > 0)
        {
            // Adding deck.Count keeps the operand non-negative so the selection wraps: with 3
            // cards, index 0 becomes (0 - 1 + 3) % 3 = 2.
            selectedCardIndex = (selectedCardIndex - 1 + deck.Count) % deck.Count;
        }
        Debug.Log($"New value of {nameof(selectedCardIndex)}: {selectedCardIndex}");
    }
}
