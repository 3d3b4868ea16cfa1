/*
 * Shows one tree option as a card and scales it up when selected; a static event shared by all
 * enabled cards lets a newly selected card shrink every other one back to normal size.
 */
using System;
using DG.Tweening;
using Level;
using TMPro;
using UnityEngine;
public class DeckCard : MonoBehaviour {
    public TreeData TreeData;

    [SerializeField] private SpriteRenderer _treeSprite;
    [SerializeField] private TMP_Text       _infoText;

    private bool isSelected;

    /// <summary>
    /// Static, so every enabled card hears each selection; cards subscribe in OnEnable and leave in
    /// OnDisable.
    /// </summary>
    private static event Action<DeckCard> OnSelected;

    private void OnEnable() { OnSelected += OnAnyDeckCardSelected; }
    private void OnDisable() { OnSelected -= OnAnyDeckCardSelected; }

    public void Setup(TreeData treeData) {
        TreeData          = treeData;
        _treeSprite.sprite = treeData.TreeSprite;
        _infoText.text    = $"{treeData.Width}x{treeData.Height}";
    }

    public void Select() {
        OnSelected.Invoke(this); // invoke both the event and remove selection on other deck cards.
        transform.DOScale(Vector3.one * 1.2f, 0.3f).SetEase(Ease.InQuart);
    }

    public void Deselect() { transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutQuart); }

    private void OnAnyDeckCardSelected(DeckCard deckCard) {
        if (deckCard != this)
            Deselect();
    }
}
