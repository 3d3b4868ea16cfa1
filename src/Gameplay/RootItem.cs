/*
 * Item of type Root, the only kind the path search crosses.
 */
namespace Gameplay
{
    public class RootItem : BaseItem
    {
        public override ItemType GetItemType()
        {
            return ItemType.Root;
        }
    }
}
