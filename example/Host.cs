// The host program's part of the Unity player: builds the prefabs and the Gameplay scene in code, in
// place of the scene and prefab assets, turns typed commands into input and prints the board.
using System.Linq;
using System.Reflection;
using System.Text;
using DG.Tweening;
using Gameplay;
using TMPro;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using Util;

public static class Host
{
    public const string Commands = "Commands: left, right, up, down, next, previous, apply, start, restart";

    private static GameObject cellPrefab;
    private static GameObject rootPrefab;
    private static GameObject treePrefab;
    private static GameObject playerPrefab;
    private static GameObject goalPrefab;
    private static GameObject deckCardPrefab;

    /// <summary>
    /// The grid root, cursor and deck of the scene loaded last.
    /// </summary>
    public static Transform Grid { get; private set; }
    public static Transform Cursor { get; private set; }
    public static Transform Deck { get; private set; }

    public static Cell[] Cells => Grid.Cast<Transform>().Select(t => t.GetComponent<Cell>()).Where(c => c != null).ToArray();

    /// <summary>
    /// Loads the Gameplay scene and runs until it has started; once a run.
    /// </summary>
    public static void Start()
    {
        BuildPrefabs();
        SceneManager.Register("Gameplay", BuildGameplayScene);
        SceneManager.LoadScene("Gameplay");
        Settle();
    }

    /// <summary>
    /// Steps frames of 1/60 s until no tween plays and nothing waits for a step.
    /// </summary>
    public static void Settle()
    {
        do
        {
            EngineLoop.Step(1f / 60);
        }
        while (EngineLoop.Pending || DOTween.TotalPlayingTweens() > 0);
    }

    /// <summary>
    /// Performs the input action that a command stands for; false for an unknown command.
    /// </summary>
    public static bool Perform(string command)
    {
        PlayerInput.PlayerActions player = ServiceLocator.Current.Get<IPlayerInputService>().PlayerInput.Player;
        (InputAction action, object value) input = command switch
        {
            "left" => (player.MoveGridSelection, Vector2.left),
            "right" => (player.MoveGridSelection, Vector2.right),
            "up" => (player.MoveGridSelection, Vector2.up),
            "down" => (player.MoveGridSelection, Vector2.down),
            "next" => (player.ChangeDeckSelection, 1f),
            "previous" => (player.ChangeDeckSelection, -1f),
            "apply" => (player.Apply, 1f),
            "start" => (player.StartMovement, 1f),
            "restart" => (player.Restart, 1f),
            _ => (null, null)
        };
        input.action?.Perform(input.value);
        return input.action != null;
    }

    /// <summary>
    /// Top row first: S start, G goal, T tree, r root, . empty, a blank where no cell stands, @ the
    /// walker, the cursor's cell in brackets; then the deck's cards, the selected one in angle brackets.
    /// </summary>
    public static string Board()
    {
        GridArray<Cell> cells = new GridArray<Cell>();
        foreach (Cell cell in Cells)
        {
            cells.Add(Round(cell.transform.localPosition), cell);
        }
        Vector2Int walker = Round(Grid.Cast<Transform>().First(t => t.GetComponent<Player>() != null).localPosition);
        Vector2Int cursor = Round(Cursor.localPosition);
        StringBuilder board = new StringBuilder();
        for (int y = cells.UpperBound.y; y >= cells.LowerBound.y; y--)
        {
            StringBuilder row = new StringBuilder();
            for (int x = cells.LowerBound.x; x <= cells.UpperBound.x; x++)
            {
                Vector2Int pos = new Vector2Int(x, y);
                // A cell that fell away has a scale of zero.
                bool standing = cells.TryGetValue(pos, out Cell cell) && cell.transform.localScale.x > 0;
                string mark = pos == walker ? "@" : standing ? Mark(cell) : " ";
                row.Append(pos == cursor ? $"[{mark}]" : $" {mark} ");
            }
            board.AppendLine(row.ToString().TrimEnd());
        }
        board.Append("Deck:");
        foreach (Transform card in Deck)
        {
            // The card prefab's second child holds the text.
            string text = card.GetChild(1).GetComponent<TMP_Text>().text;
            board.Append(card.localScale.x > 1.1f ? $" <{text}>" : $" {text}");
        }
        return board.ToString();
    }

    private static string Mark(Cell cell)
    {
        if (cell.Type != CellType.PlayArea)
        {
            return cell.Type == CellType.Start ? "S" : "G";
        }
        if (cell.CurrentItem == null)
        {
            return ".";
        }
        return cell.CurrentItem.GetItemType() == ItemType.Tree ? "T" : "r";
    }

    private static Vector2Int Round(Vector3 position)
    {
        return new Vector2Int((int)System.MathF.Round(position.x), (int)System.MathF.Round(position.y));
    }

    private static void BuildPrefabs()
    {
        cellPrefab = new GameObject("Cell");
        Set(cellPrefab.AddComponent<Cell>(), ("_spriteRenderer", cellPrefab.AddComponent<SpriteRenderer>()));
        rootPrefab = new GameObject("Root");
        rootPrefab.AddComponent<SpriteRenderer>();
        rootPrefab.AddComponent<RootItem>();
        treePrefab = new GameObject("Tree");
        Set(treePrefab.AddComponent<TreeItem>(), ("_treeRenderer", treePrefab.AddComponent<SpriteRenderer>()),
            ("_rootAnimator", treePrefab.AddComponent<Animator>()), ("_rootRenderer", Child(treePrefab, "RootSpread").AddComponent<SpriteRenderer>()));
        playerPrefab = new GameObject("Player");
        playerPrefab.AddComponent<SpriteRenderer>();
        Set(playerPrefab.AddComponent<Player>(), ("_animator", playerPrefab.AddComponent<Animator>()));
        goalPrefab = new GameObject("Goal");
        goalPrefab.AddComponent<SpriteRenderer>();
        deckCardPrefab = new GameObject("DeckCard");
        Set(deckCardPrefab.AddComponent<DeckCard>(), ("_treeSprite", Child(deckCardPrefab, "Sprite").AddComponent<SpriteRenderer>()),
            ("_infoText", Child(deckCardPrefab, "Info").AddComponent<TMP_Text>()));
    }

    private static GameObject[] BuildGameplayScene()
    {
        GameObject deck = new GameObject("Deck");
        DeckController deckController = Set(deck.AddComponent<DeckController>(), ("_deckCardPrefab", deckCardPrefab));
        GameObject audio = new GameObject("Audio");
        AudioManager audioManager = Set(audio.AddComponent<AudioManager>(), ("_musicSource", Source(audio, "Music")),
            ("_ambientSource", Source(audio, "Ambient")), ("_effectsSource", audio.AddComponent<AudioSource>()),
            ("_treePlantClip", Clip("TreePlant")), ("_boardFallClip", Clip("BoardFall")), ("_walkClips", new[] { Clip("Walk1"), Clip("Walk2") }));
        GameObject grid = new GameObject("Grid");
        GameObject selection = new GameObject("Selection");
        selection.AddComponent<SpriteRenderer>();
        GameObject controller = new GameObject("GameplayController");
        Set(controller.AddComponent<GameplayController>(), ("_deckController", deckController), ("_audioManager", audioManager),
            ("_gridRoot", grid.transform), ("_cellPrefab", cellPrefab), ("_treePrefab", treePrefab), ("_rootPrefab", rootPrefab),
            ("_playerPrefab", playerPrefab), ("_goalPrefab", goalPrefab), ("_selectionTransform", selection.transform));
        Grid = grid.transform;
        Cursor = selection.transform;
        Deck = deck.transform;
        return new[] { controller, deck, audio, grid, selection };
    }

    /// <summary>
    /// Sets serialized fields by name, as Unity's loader does from a scene or prefab file.
    /// </summary>
    private static T Set<T>(T target, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
        {
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }
        return target;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    private static AudioSource Source(GameObject owner, string clip)
    {
        AudioSource source = owner.AddComponent<AudioSource>();
        source.clip = Clip(clip);
        source.loop = true;
        return source;
    }

    /// <summary>
    /// A blank placeholder for the clip's art.
    /// </summary>
    private static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }
}
