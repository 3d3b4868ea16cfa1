/*
 * Runs one level of a grid puzzle. It reads the level picked by a static counter and builds the
 * cells, player and goal. Input then moves a selection marker and plants trees from a deck, and a
 * later press searches for a chain of roots from start to goal and walks the player along it.
 * Start must run before any input handler, because it creates the grid and level data they read.
 * Win, failure and restart all reload the Gameplay scene, and only a win advances the counter.
 */
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Level;
using Util;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Gameplay
{
    public class GameplayController : MonoBehaviour
    {
        [SerializeField]
        DeckController _deckController;
         
        [SerializeField]
        AudioManager _audioManager;
        
        [SerializeField]
        private Transform _gridRoot;

        [SerializeField]
        private GameObject _cellPrefab;

        [SerializeField]
        private GameObject _treePrefab;

        [SerializeField]
        private GameObject _rootPrefab;

        [SerializeField]
        GameObject _playerPrefab;

        [SerializeField]
        GameObject _goalPrefab;
        
        [SerializeField]
        private Transform _selectionTransform;
        
        private GridArray<Cell> _grid;
        private Player _player;
        
        LevelData _levelData;
        /// <summary>
        /// Cell the next tree goes into; MoveSelection updates it at once, even while the marker is
        /// still tweening.
        /// </summary>
        Vector2Int _selectedPos;
        bool _movementStarted;
        
        /// <summary>
        /// Static so it outlives the scene reload that ends every level; the next Start reads it to
        /// choose the level.
        /// </summary>
        private static int _levelId = 1;
        
        private void Start()
        {
            ServiceLocator.Current.Get<IGridInputController>().OnGridPointerInput += OnPointerMove;
            ServiceLocator.Current.Get<IApplyInteractionInputService>().OnApplyInteraction += OnApply;
            ServiceLocator.Current.Get<IStartMovementInputService>().OnStartMovementInteraction += OnMovementStart;
            ServiceLocator.Current.Get<IRestartInteractionInputService>().OnRestartInteraction += OnRestartRequested;
            
            _levelData = LevelReader.GetLevel(_levelId);

            MoveSelection(Vector2Int.zero, true);
            
            _deckController.LoadLevel(_levelData);
            BuildGrid(_levelData);
            InitPlayer();
            InitGoal();
            
            _audioManager.PlayMusic();
            _audioManager.PlayAmbient();
        }

        private void OnDestroy()
        {
            // Each handler added in Start is removed here, so input raised after this object is
            // destroyed no longer reaches it.
            ServiceLocator.Current.Get<IGridInputController>().OnGridPointerInput -= OnPointerMove;
            ServiceLocator.Current.Get<IApplyInteractionInputService>().OnApplyInteraction -= OnApply;
            ServiceLocator.Current.Get<IStartMovementInputService>().OnStartMovementInteraction -= OnMovementStart;
            ServiceLocator.Current.Get<IRestartInteractionInputService>().OnRestartInteraction -= OnRestartRequested;
        }

        private void BuildGrid(LevelData levelData)
        {
            _grid = new GridArray<Cell>();
            
            // Start and goal are created before the play area, each already holding a root, so the
            // path search can begin and end on them.
            CreateCell(levelData.StartPos, CellType.Start);
            CreateCell(levelData.GoalPos, CellType.Goal);
            
            // The play area covers x from 0 to GridSize.x-1 and y from 0 to GridSize.y-1, so a 4x3
            // size gives 12 cells.
            for (int x = 0; x < levelData.GridSize.x; x++)
            {
                for (int y = 0; y < levelData.GridSize.y; y++)
                {
                    CreateCell(x, y, CellType.PlayArea);
                }
            }
        }

        private void InitPlayer()
        {
            _player = Instantiate(_playerPrefab, _gridRoot).GetComponent<Player>();
            _player.transform.localPosition = new Vector3(_levelData.StartPos.x, _levelData.StartPos.y);
        }

        private void InitGoal()
        {
            var goal = Instantiate(_goalPrefab, _gridRoot);
            goal.transform.localPosition = new Vector3(_levelData.GoalPos.x, _levelData.GoalPos.y);
        }

        private Cell CreateCell(int x, int y, CellType type)
        {
            var cell = Instantiate(_cellPrefab, _gridRoot).GetComponent<Cell>();
            cell.transform.localPosition = new Vector3(x, y);
            // Sorting order drops by 10 per row, so lower rows draw over higher ones: y=0 gives
            // 1000, y=3 gives 970.
            cell.Init(1000 - y*10, type);
            _grid.Add(x, y, cell);
            
            if (type == CellType.Goal || type == CellType.Start)
            {
                var root = Instantiate(_rootPrefab, cell.transform).GetComponent<RootItem>();
                root.transform.localPosition = Vector3.zero;
                cell.CurrentItem = root;
            }

            return cell;
        }

        private Cell CreateCell(Vector2Int pos, CellType type)
        {
            return CreateCell(pos.x, pos.y, type);
        }

        /// <summary>
        /// Breadth-first search from start across neighbors whose item is a RootItem; an empty cell
        /// or a tree blocks the way, and the start cell itself is never checked. Each reached
        /// cell's step count is stored in distances. On success, path lists the cells after start
        /// and ends with end.
        /// </summary>
        private bool TryFindPath(Vector2Int start, Vector2Int end, out List<Vector2Int> path)
        {
            HashSet<Vector2Int> visited = new();
            Queue<(Vector2Int pos, int distance)> toVisit = new();
            
            toVisit.Enqueue((start, 0));
            
            Dictionary<Vector2Int, int> distances = new();

            bool found = false;
            
            while (toVisit.Count > 0)
            {
                var dequeued = toVisit.Dequeue();
                
                // A cell can be queued more than once, so the visited check happens on dequeue;
                // the first dequeue carries the smallest distance.
                if(visited.Contains(dequeued.pos))
                    continue;
                
                visited.Add(dequeued.pos);
                distances.Add(dequeued.pos, dequeued.distance);

                if (dequeued.pos == end)
                {
                    found = true;
                    break;
                }
                
                var neighbors = _grid.GetNeighbors(dequeued.pos);

                foreach (var cellPos in neighbors)
                {
                    if (_grid[cellPos].CurrentItem == null) continue;
                    if (_grid[cellPos].CurrentItem.GetItemType() != ItemType.Root) continue;

                    toVisit.Enqueue((cellPos, dequeued.distance+1));
                }
            }

            if (found)
            {
                path = new List<Vector2Int>();
                // Walks back from end one step at a time. With end at distance 3, path collects
                // end, a distance-2 cell and a distance-1 cell, then reverses. Start (distance 0)
                // is left out, and if start equals end the path holds only end.
                var cost = distances[end];
                path.Add(end);
                cost--;
                var cell = end;
                
                while (cost > 0)
                {
                    // Picks the first recorded cell one step closer that borders the current one;
                    // the cell the current one was reached from qualifies. Among equal routes,
                    // dictionary order decides.
                    cell = distances.Where(x => (x.Value == cost && _grid.IsNeighbor(cell, x.Key))).ToList()[0].Key;
                    cost--;
                    path.Add(cell);
                }
                path.Reverse();
                return true;
            }
            
            path = null;
            return false;
        }

        private void MoveSelection(Vector2Int to, bool instant = false)
        {
            _selectedPos = to;
            var pos = new Vector3(to.x, to.y);
            if (instant)
            {
                _selectionTransform.localPosition = pos;
                return;
            }
            
            // Only the marker animates, over 0.3 s with OutExpo.
            _selectionTransform.DOLocalMove(pos, 0.3f).SetEase(Ease.OutExpo);
        }
        
        private void OnPointerMove(GridPointerInputDirection direction)
        {
            Vector2Int addition;
            switch (direction)
            {
                case GridPointerInputDirection.Left:
                    addition = Vector2Int.left;
                    break;
                case GridPointerInputDirection.Up:
                    addition = Vector2Int.up;
                    break;
                case GridPointerInputDirection.Right:
                    addition = Vector2Int.right;
                    break;
                case GridPointerInputDirection.Down:
                    addition = Vector2Int.down;
                    break;
                // Any other direction adds zero and re-targets the current cell.
                default:
                    addition = Vector2Int.zero;
                    break;
            }

            var targetPos = _selectedPos + addition;
            
            // Moves that leave the grid are dropped.
            if(!_grid.Contains(targetPos)) return;

            // don't allow selecting start or goal
            if(targetPos == _levelData.StartPos || targetPos == _levelData.GoalPos) return;
            
            MoveSelection(targetPos);
        }

        private void OnApply()
        {
            // With no cards left, nothing is planted.
            if (_deckController.IsEmpty) return;

            var targetCell = _grid[_selectedPos];
            var treeData = _deckController.CurrentSelection;
            
            var tree = Instantiate(_treePrefab, targetCell.transform).GetComponent<TreeItem>();
            tree.transform.localPosition = Vector3.zero;
            // Order 10000 minus 10 per row keeps every tree above all cells, whose orders stay at
            // or below 1000; y=2 gives 9980.
            tree.Prepare(treeData, 1000*10 - _selectedPos.y*10);
            
            _deckController.ApplyCurrentCard();
            _audioManager.Play(AudioType.TreePlant);

            // The tree replaces whatever the cell held. Because it is not a root, the path search
            // cannot step onto this cell.
            targetCell.CurrentItem = tree;

            // Integer halves give an odd-sized area centred on the tree: Width 3 spans x from -1
            // to 1, Width 2 also spans -1 to 1, and Width 1 spans only 0. Each in-grid cell in it,
            // start and goal included, gets a new root that replaces its item, even a tree. The
            // centre is skipped so the tree stays.
            for (int x = -treeData.Width / 2; x <= treeData.Width / 2; x++)
            {
                for (int y = -treeData.Height / 2; y <= treeData.Height / 2; y++)
                {
                    if (x == 0 && y == 0) continue;
                    var pos = _selectedPos + new Vector2Int(x, y);

                    if (_grid.Contains(pos))
                    {
                        var cell = _grid[pos];
                        var root = Instantiate(_rootPrefab, cell.transform).GetComponent<RootItem>();
                        root.transform.localPosition = Vector3.zero;
                        cell.CurrentItem = root;
                    }
                }
            }
        }

        private void OnMovementStart()
        {
            // A level is run once, so another press while the player walks or waits is ignored.
            if (_movementStarted) return;
            _movementStarted = true;
            Debug.Log("Movement Start");
            
            // Every cell is told movement began before the path search runs.
            foreach (var (_, cell) in _grid)
            {
                cell.OnMovementStart();
            }
            
            _audioManager.Play(AudioType.BoardFall);
            
            TryMovePlayer();
        }

        private void TryMovePlayer()
        {
            if (TryFindPath(_levelData.StartPos, _levelData.GoalPos, out var path))
            {
                // Steps are queued in one sequence so they play one after another, and its
                // completion marks arrival at the goal.
                var seq = DOTween.Sequence();
                _player.PlayMoveAnimation();
                // Runs after the last step: the player goes idle, and LevelWin follows 1 s later.
                seq.OnComplete(() =>
                {
                    _player.PlayIdleAnimation();
                    DOVirtual.DelayedCall(1, LevelWin);
                });

                // One 0.38 s step per path cell, each followed by a walk sound, so a 3-cell path
                // takes about 1.14 s. The player already stands on start, which the path omits.
                foreach (var point in path)
                {
                    seq.Append(_player.transform.DOLocalMove(new Vector3(point.x, point.y), 0.38f).SetEase(Ease.InOutQuint));
                    seq.AppendCallback(() => { _audioManager.PlayRandomWalk();});
                }

            }
            else
            {
                // With no path, the same level reloads after 1 s.
                DOVirtual.DelayedCall(1, LevelFailed);
            }
        }
        
        private void OnRestartRequested()
        {
            // Reloads without touching the counter, so the same level starts over.
            SceneManager.LoadScene("Gameplay");
        }

        void LevelWin()
        {
            // The counter rises before the reload, so the new scene's Start loads the next level.
            _levelId++;
            SceneManager.LoadScene("Gameplay");
        }

        void LevelFailed()
        {
            // The counter is unchanged, so the failed level is played again.
            SceneManager.LoadScene("Gameplay");
        }
    }
}
