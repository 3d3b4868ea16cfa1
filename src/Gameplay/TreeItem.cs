/*
 * Sets up a planted tree's look from its TreeData: sorting order, sprites, material values and the
 * root spread animation. It reports its type as Tree, which the path search cannot cross.
 */
using Level;
using UnityEngine;

namespace Gameplay
{
    public class TreeItem : BaseItem
    {
        [SerializeField]
        SpriteRenderer _treeRenderer;

        [SerializeField]
        Animator _rootAnimator;

        [SerializeField]
        SpriteRenderer _rootRenderer;
        
        public void Prepare(TreeData treeData, int sorting)
        {
            // A taller-than-wide tree, such as Width 1 and Height 3, gets its root sprite turned a
            // quarter turn.
            if (treeData.Height > treeData.Width)
            {
                _rootRenderer.transform.Rotate(Vector3.forward, 90);
            }
            
            _treeRenderer.sortingOrder = sorting;
            
            _treeRenderer.sprite = treeData.TreeSprite;
            // Renderer.material gives this renderer its own material copy, so each tree keeps its
            // own random value.
            _treeRenderer.material.SetFloat("_RandomVal", Random.Range(0f, 1f));

            _rootRenderer.sprite = treeData.RootSprite;
            _rootRenderer.material.SetTexture("_MapGradient", treeData.RootGradient);

            _rootAnimator.Play("RootSpread");
        }
        
        public override ItemType GetItemType()
        {
            return ItemType.Tree;
        }
    }
}
