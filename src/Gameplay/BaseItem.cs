using UnityEngine;

namespace Gameplay
{
    public enum ItemType
    {
        Root,
        Tree
    }

    /// <summary>
    /// What a cell holds.
    /// </summary>
    public abstract class BaseItem : MonoBehaviour
    {
        public abstract ItemType GetItemType();
    }
}
