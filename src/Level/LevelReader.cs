using System;
using UnityEngine;

namespace Level
{
    /// <summary>
    /// Reads the levels from Resources/Levels.json.
    /// </summary>
    public static class LevelReader
    {
        [Serializable]
        private class LevelList
        {
            public LevelData[] Levels;
        }

        /// <summary>
        /// Level 1 is the first in the file; ids past the last wrap round to the first.
        /// </summary>
        public static LevelData GetLevel(int levelId)
        {
            LevelData[] levels = JsonUtility.FromJson<LevelList>(Resources.Load<TextAsset>("Levels").text).Levels;
            return levels[(levelId - 1) % levels.Length];
        }
    }
}
