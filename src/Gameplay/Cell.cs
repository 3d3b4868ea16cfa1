using DG.Tweening;
using UnityEngine;

namespace Gameplay
{
    public enum CellType
    {
        Start,
        Goal,
        PlayArea
    }

    /// <summary>
    /// One square of the board, holding at most one item.
    /// </summary>
    public class Cell : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer _spriteRenderer;

        public CellType Type { get; private set; }

        public BaseItem CurrentItem { get; set; }

        public void Init(int sorting, CellType type)
        {
            _spriteRenderer.sortingOrder = sorting;
            Type = type;
        }

        /// <summary>
        /// An empty play-area cell falls away; cells with a root or a tree, the start and the goal stay.
        /// </summary>
        public void OnMovementStart()
        {
            if (Type == CellType.PlayArea && CurrentItem == null)
            {
                transform.DOScale(Vector3.zero, 0.5f).SetEase(Ease.InQuart);
            }
        }
    }
}
