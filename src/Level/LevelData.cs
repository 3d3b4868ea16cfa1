using System;
using UnityEngine;

namespace Level
{
    /// <summary>
    /// The play area spans (0,0) to GridSize - (1,1); start and goal may lie outside it.
    /// </summary>
    [Serializable]
    public class LevelData
    {
        public TreeData[] TreeData;
        public Vector2Int GridSize;
        public Vector2Int StartPos;
        public Vector2Int GoalPos;
    }
}
