/*
 * Checks a sparse grid whose bounds follow the cells that hold values, including negative
 * coordinates, and whose neighbors are only occupied orthogonal cells.
 */
using UnityEngine;
using Xunit;

public class GridArrayTests
{
    [Fact]
    public void SparseGridKeepsHolesBoundsAndNeighbors()
    {
        GridArray<string> grid = new GridArray<string>();
        grid.Add(-2, -1, "a");
        grid.Add(0, 0, "b");
        grid.Add(1, 0, "c");
        grid.Add(new Vector2Int(1, 1), "d");

        Assert.Equal(new Vector2Int(-2, -1), grid.LowerBound);
        // Cells span x from -2 to 1 and y from -1 to 1, so the size is 4 by 3.
        Assert.Equal(new Vector2Int(4, 3), grid.Size);
        Assert.True(grid.ValidateIndex(new Vector2Int(-1, 0)));
        Assert.False(grid.Contains(new Vector2Int(-1, 0)));
        Assert.Equal(new[] { new Vector2Int(1, 0) }, grid.GetNeighbors(Vector2Int.zero));
        Assert.True(grid.IsNeighbor(new Vector2Int(1, 0), new Vector2Int(1, 1)));
        Assert.False(grid.IsNeighbor(Vector2Int.zero, new Vector2Int(1, 1)));

        Assert.True(grid.Remove(new Vector2Int(-2, -1)));
        Assert.False(grid.Remove(new Vector2Int(-2, -1)));
        // Removing the only cell at -2,-1 moves the lower bound to the origin, so -1,0 is no
        // longer in range.
        Assert.Equal(Vector2Int.zero, grid.LowerBound);
        Assert.False(grid.ValidateIndex(new Vector2Int(-1, 0)));
        Assert.Equal("d", grid[1, 1]);
    }
}
