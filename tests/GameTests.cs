/*
 * Drives the game only through the host program's text commands and checks what it exposes: the
 * rendered board text, the cells, the cursor and deck transforms, and the console log. A static
 * constructor sends all console output into one shared writer and then starts the host. Play
 * performs commands and returns only the slice of that writer they produced. Frames steps the
 * engine loop by hand when a test must look at the board partway through a walk.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Gameplay;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the scene that the host program builds. The game's statics live for the whole run, so each
/// test restarts the level first and leaves level 1 loaded.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Board text after a restart: the angle brackets on the deck line mark the selected card.
    /// </summary>
    private const string LevelOne = "    .  .  .\n @ [.] .  .  G\nDeck: <1x3> 3x3";
    private static readonly StringWriter output = new StringWriter();

    static GameTests()
    {
        // Redirecting before Host.Start lets the writer catch startup messages, which
        // StartsLevelOne looks for in the whole output rather than in one command's log.
        Console.SetOut(output);
        Host.Start();
    }

    /// <summary>
    /// Performs each command and lets the frames run until all is still; returns what was logged.
    /// </summary>
    private static string Play(params string[] commands)
    {
        // The writer's length before the commands, so the returned substring holds only what these
        // commands logged.
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands)
        {
            Assert.True(Host.Perform(command));
            Host.Settle();
        }
        return output.ToString().Substring(start);
    }

    private static void Frames(float seconds)
    {
        // Fixed steps of 1/60 s, so 2 seconds runs 120 steps.
        for (int i = 0; i < seconds * 60; i++)
        {
            EngineLoop.Step(1f / 60);
        }
    }

    private static int Count(string log, string pattern) { return Regex.Matches(log, pattern).Count; }

    [Fact]
    public void StartsLevelOne()
    {
        string log = Play("restart");

        Cell[] cells = Host.Cells;
        Assert.Equal(8, cells.Length);
        // Every cell that is not play area must hold a Root item after loading.
        Assert.All(cells.Where(c => c.Type != CellType.PlayArea), c => Assert.Equal(ItemType.Root, c.CurrentItem.GetItemType()));
        Assert.Equal(LevelOne, Host.Board());
        Assert.Contains("GridInputControllerService Initialized.", output.ToString());
        Assert.Contains("[audio] Music (loop)", log);
    }

    [Fact]
    public void CursorStaysOnThePlayArea()
    {
        Play("restart", "right");
        Assert.Equal(new Vector3(1, 0), Host.Cursor.localPosition);

        Play("right", "right", "up", "up");
        Assert.Equal(new Vector3(2, 1), Host.Cursor.localPosition);

        Play("down", "left", "left", "left");
        Assert.Equal(Vector3.zero, Host.Cursor.localPosition);
    }

    [Fact]
    public void DeckSelectionWrapsAround()
    {
        Play("restart", "next");
        Assert.EndsWith("Deck: 1x3 <3x3>", Host.Board());

        Play("next");
        Assert.EndsWith("Deck: <1x3> 3x3", Host.Board());

        Play("previous");
        // Previous from the first card wraps back to the second, and its scale of 1.2 against 1
        // marks it as selected.
        Assert.Equal(new[] { 1f, 1.2f }, Host.Deck.Cast<Transform>().Select(card => card.localScale.x));

        // Decks of the scenes that reloads destroyed no longer hear the input.
        Assert.Equal(1, Count(Play("restart", "next"), "Increment value"));
    }

    [Fact]
    public void ApplyPlantsTheSelectedTreeUntilTheDeckIsEmpty()
    {
        Play("restart");
        // Kept so the test can check that planting replaces the start cell's item.
        BaseItem startRoot = Host.Cells.First(c => c.Type == CellType.Start).CurrentItem;

        string log = Play("next", "apply");
        Assert.Equal("    r  r  .\n @ [T] r  .  G\nDeck: <1x3>", Host.Board());
        Assert.Contains("[audio] TreePlant", log);
        Assert.NotSame(startRoot, Host.Cells.First(c => c.Type == CellType.Start).CurrentItem);

        Play("apply");
        string board = Host.Board();
        // By now the deck is empty, so this apply must change nothing and log no exception.
        log = Play("apply");
        Assert.DoesNotContain("Exception", log);
        Assert.Equal(board, Host.Board());
        Play("restart");
    }

    [Fact]
    public void WalkWinsOnARootPathAndFailsWithout()
    {
        Play("restart");
        // Without a planted path the walk fails, and Settle lets it play out until level 1 is
        // loaded again.
        Host.Perform("start");
        Frames(0.6f);
        Assert.Equal("\n @ [ ]       G\nDeck: <1x3> 3x3", Host.Board());
        Host.Settle();
        Assert.Equal(LevelOne, Host.Board());

        Play("next", "up", "right", "apply");
        Host.Perform("start");
        Frames(2);
        // After two seconds the walker has reached the goal column.
        Assert.Equal("    r [T] r\n S  r  r  r  @\nDeck: <1x3>", Host.Board());
        Host.Perform("start");
        Host.Settle();
        // Starting again after reaching the goal loads a board with a different top row.
        Assert.StartsWith("    .  .  .  .  G\n", Host.Board());

        // This run fails, so level 1 is loaded again and later tests find it in place.
        string log = Play("up", "right", "apply", "right", "right", "apply", "start");
        Assert.Equal(7, Count(log, @"\[audio\] Walk"));
        Assert.Equal(1, Count(log, @"\[audio\] BoardFall"));
        Assert.Equal(LevelOne, Host.Board());
    }

    [Fact]
    public void RestartReloadsTheFullDeck()
    {
        // The apply spends a card, and restarting must bring the full deck back.
        Play("restart", "next", "up", "apply", "restart");
        Assert.Equal(LevelOne, Host.Board());
    }
}
