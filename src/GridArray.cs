/*
 * Stores values at integer 2D positions in a dictionary, so the grid can be sparse and start at
 * any coordinate. Every add or successful remove rescans all keys to refresh the bounding box and
 * size, which ValidateIndex, Contains and TryGetValue check before touching the dictionary.
 * Neighbor queries build on Contains, so only occupied cells count.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class GridArray<TObject> : IEnumerable<(Vector2Int index, TObject value)> {
    private Dictionary<Vector2Int, TObject> gridArray;

    [SerializeField]
    private Vector2Int size;
    [SerializeField]
    private Vector2Int lowerBound;
    [SerializeField]
    private Vector2Int upperBound;

    #region Getter

    public int Count => gridArray.Count;
    public Vector2Int Size => size;
    public bool IsUnit => Count == 1;
    public Vector2Int LowerBound => lowerBound;
    public Vector2Int UpperBound => upperBound;
    public IEnumerable<Vector2Int> Indices => gridArray.Keys;
    public IEnumerable<TObject> Values => gridArray.Values;

    #endregion

    #region Indexer

    /// <summary>
    /// Reading a missing position throws KeyNotFoundException, and setting through the indexer does
    /// not refresh the bounds.
    /// </summary>
    public TObject this[Vector2Int index] {
        get {
            return gridArray[index];
        }
        set {
            gridArray[index] = value;
        }
    }

    public TObject this[int x, int y] {
        get {
            return gridArray[new Vector2Int(x, y)];
        }
        set {
            gridArray[new Vector2Int(x, y)] = value;
        }
    }

    #endregion

    public GridArray() {
        gridArray = new Dictionary<Vector2Int, TObject>();
    }

    /// <summary>
    /// Creates one cell per index, each holding default(TObject); a repeated index makes
    /// ToDictionary throw.
    /// </summary>
    public GridArray(IEnumerable<Vector2Int> indices) {
        gridArray = indices.ToDictionary(
          index => index,
          index => default(TObject));
        UpdateSize();
    }

    /// <summary>
    /// Dictionary.Add throws if the position is already occupied; use the indexer to overwrite.
    /// </summary>
    public void Add(int x, int y, TObject value) {
        gridArray.Add(new Vector2Int(x, y), value);
        UpdateSize();
    }

    public void Add(Vector2Int index, TObject value) {
        gridArray.Add(index, value);
        UpdateSize();
    }

    public void AddRange(IEnumerable<KeyValuePair<Vector2Int, TObject>> collection) {
        foreach (var pair in collection) {
            gridArray.Add(pair.Key, pair.Value);
        }
        UpdateSize();
    }

    public bool Remove(Vector2Int index) {
        if (gridArray.Remove(index)) {
            UpdateSize();
            return true;
        }
        else
            return false;
    }

    public bool RemoveRange(IEnumerable<Vector2Int> indices) {
        // Non-short-circuit | ensures every index is removed even after an earlier one succeeded;
        // the result is true if any removal happened.
        bool result = indices.Aggregate(false, (current, index) => current | gridArray.Remove(index));
        if (result)
            UpdateSize();
        return result;
    }

    /// <summary>
    /// Checks only the bounding box, not occupancy: with cells (0,0) and (2,1), (1,1) passes here
    /// but Contains returns false.
    /// </summary>
    public bool ValidateIndex(Vector2Int index) {
        return index.x >= lowerBound.x &&
            index.y >= lowerBound.y &&
            index.x <= upperBound.x &&
            index.y <= upperBound.y;
    }

    public bool Contains(Vector2Int index) {
        return ValidateIndex(index) && gridArray.ContainsKey(index);
    }

    public bool TryGetValue(Vector2Int index, out TObject value) {
        value = default;
        return ValidateIndex(index) && gridArray.TryGetValue(index, out value);
    }

    public void Clear() {
        gridArray.Clear();
        size = Vector2Int.zero;
    }

    /// <summary>
    /// Bounds are the component-wise min and max over all keys; cells (0,0) and (2,1) give lower
    /// (0,0), upper (2,1) and size (3,2), since size counts both ends.
    /// </summary>
    private void UpdateSize() {
        lowerBound = Indices.Aggregate(new Vector2Int(int.MaxValue - 1, int.MaxValue - 1),
            (current, v) => Vector2Int.Min(current, v));
        upperBound = Indices.Aggregate(new Vector2Int(int.MinValue + 1, int.MinValue + 1),
            (current, v) => Vector2Int.Max(current, v));

        size = upperBound - lowerBound + Vector2Int.one;
    }

    /// <summary>
    /// Returns the non-diagonal neighbors of a given position that exist in the grid.
    /// </summary>
    /// <param name="pos"></param>
    public IEnumerable<Vector2Int> GetNeighbors(Vector2Int pos) {
        List<Vector2Int> neighbors = new List<Vector2Int>{
          pos + new Vector2Int(1, 0),
          pos + new Vector2Int(-1, 0),
          pos + new Vector2Int(0, 1),
          pos + new Vector2Int(0, -1),
        };

        return neighbors.Where(Contains);
    }

    /// <summary>
    /// Integer positions are exactly one apart only when orthogonally adjacent; a diagonal pair is
    /// about 1.414 apart and fails.
    /// </summary>
    public bool IsNeighbor(Vector2Int pos1, Vector2Int pos2) {
        if (!Contains(pos1) || !Contains(pos2)) return false;

        return Mathf.Approximately(Vector2Int.Distance(pos1, pos2), 1.0f);
    }

    /// <summary>
    /// Allows iterating over the index and value pairs of the grid.
    /// </summary>
    public IEnumerator<(Vector2Int index, TObject value)> GetEnumerator() {
        // Order follows the dictionary's enumeration, not grid coordinates.
        return gridArray.Select(x => (x.Key, x.Value)).GetEnumerator();
    }

    /// <summary>
    /// Non-generic enumeration of the index and value pairs.
    /// </summary>
    IEnumerator IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
}
