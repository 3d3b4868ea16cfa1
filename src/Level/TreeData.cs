using System;
using UnityEngine;

namespace Level
{
    /// <summary>
    /// One card of a level's deck: the tree's art and the footprint its roots spread over.
    /// </summary>
    [Serializable]
    public class TreeData
    {
        public Sprite TreeSprite;
        public Sprite RootSprite;
        public Texture2D RootGradient;
        public int Width;
        public int Height;
    }
}
