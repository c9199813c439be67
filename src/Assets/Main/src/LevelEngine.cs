/*
 * Runs one board. Start fills a _size by _size grid with random tiles through _createTile, which
 * wires each tile's click to OnTileClicked. A click on an unselected tile selects its group from
 * _findGroup when the group holds two or more tiles. A click on a selected tile calls _merge,
 * which empties the group's cells and puts the next number in the tapped cell. _fall then closes
 * the gaps and refills the board, and _merge updates the score, GameModel's max number and the
 * target popup. The grid is full again before each _checkGameOver, which reads every cell.
 */
using System.Collections.Generic;
using Assets.Main.src.app.model;
using Assets.Main.src.game.tenGame;
using Holoville.HOTween;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Main.src
{
    /// <summary>
    /// Plays one board of numbered tiles. Row 0 is the top row. New tiles are 1 to 3; a merge
    /// scores the new number times the group's size.
    /// </summary>
    public class LevelEngine : MonoBehaviour
    {
        public readonly Signal SignalGameOver = new Signal();
        public readonly Signal<int> SignalScoreChanged = new Signal<int>();
        public readonly Signal SignallevelInitialized = new Signal();

        public int _size = 4;
        public int _targetNumber = 7;
        public int _score;
        public bool _isTargetReached;
        public TileItem[,] _grid;

        private readonly List<TileItem> _selected = new List<TileItem>();

        void Start()
        {
            // Random.Range with ints leaves out the upper bound, so new tiles are 1, 2 or 3.
            _grid = new TileItem[_size, _size];
            for (int x = 0; x < _size; x++)
                for (int y = 0; y < _size; y++)
                    _grid[x, y] = _createTile(Random.Range(1, 4), x, y);
            GameModel.Instance._currentMaxNumber = _getMaxNumber();
            SignalScoreChanged.Dispatch(_score);
            SignallevelInitialized.Dispatch();
            // A fresh random board may already hold no pair, so game over is checked at once.
            _checkGameOver();
        }

        TileItem _createTile(int number, int x, int y)
        {
            TileItem tile = TileFactory._getNewTile(number);
            tile.transform.SetParent(transform);
            tile._posX = x;
            tile._posY = y;
            tile.transform.localPosition = _getPosition(tile, x, y);
            tile.OnItemClicked.AddListener(OnTileClicked);
            return tile;
        }

        Vector3 _getPosition(TileItem tile, int x, float y)
        {
            // Centres the grid: with _size 4, column 0 sits at -1.5 widths and row 0 at +1.5
            // heights, so higher rows are drawn lower; y is a float so _fall can ask for rows
            // above the board.
            return new Vector3((x - (_size - 1) / 2f) * tile._width, ((_size - 1) / 2f - y) * tile._height, 0);
        }

        void OnTileClicked(TileItem tile)
        {
            if (tile._isSelected)
            {
                _merge(tile);
                return;
            }
            // A click outside the selection drops the old one first; a lone tile then selects
            // nothing, since a merge needs two.
            _clearSelection();
            List<TileItem> group = _findGroup(tile);
            if (group.Count < 2)
                return;
            foreach (TileItem item in group)
            {
                item.SetIsSelected(true);
                _selected.Add(item);
            }
            SoundModel.Instance.PlaySound(SoundEnum.TileSelect);
        }

        void _clearSelection()
        {
            foreach (TileItem item in _selected)
                item.SetIsSelected(false);
            _selected.Clear();
        }

        /// <summary>The tile's orthogonally touching tiles of its number, each with _distance its steps from it.</summary>
        public List<TileItem> _findGroup(TileItem start)
        {
            List<TileItem> group = new List<TileItem> { start };
            start._distance = 0;
            // The list is also the queue: i walks it while neighbours are appended, so tiles are
            // met breadth-first and _distance is the fewest steps from the start; every cell must
            // hold a tile here.
            for (int i = 0; i < group.Count; i++)
            {
                TileItem tile = group[i];
                int[] dx = { 1, -1, 0, 0 }, dy = { 0, 0, 1, -1 };
                for (int d = 0; d < 4; d++)
                {
                    int x = tile._posX + dx[d], y = tile._posY + dy[d];
                    if (x < 0 || y < 0 || x >= _size || y >= _size) continue;
                    TileItem next = _grid[x, y];
                    if (next._tileType != start._tileType || group.Contains(next)) continue;
                    next._distance = tile._distance + 1;
                    group.Add(next);
                }
            }
            return group;
        }

        void _merge(TileItem tapped)
        {
            // count includes the tapped tile: merging three 2s makes a 3 and adds 3 * 3 = 9 to the
            // score.
            int number = tapped._tileType + 1;
            int count = _selected.Count;
            foreach (TileItem item in _selected)
            {
                _grid[item._posX, item._posY] = null;
                // Listeners are removed before the fade so a fading tile no longer answers clicks.
                item.OnItemClicked.RemoveListener(OnTileClicked);
                if (item == tapped) continue;
                HOTween.To(item, 0.3f, new TweenParms().Prop("_alpha", 0f));
                item.StartCoroutine("WaitForDestroy");
            }
            _selected.Clear();
            SoundModel.Instance.PlaySound(SoundEnum.TilePop);

            int tx = tapped._posX, ty = tapped._posY;
            // The tapped tile is replaced at once, before _fall, so the new number drops with its
            // column.
            tapped._destroy();
            _grid[tx, ty] = _createTile(number, tx, ty);
            SoundModel.Instance.PlaySound(SoundEnum.TileConstruct);
            // _fall must come before _checkGameOver, which reads every cell and would meet the
            // emptied ones.
            _fall();

            _score += number * count;
            SignalScoreChanged.Dispatch(_score);
            if (number > GameModel.Instance._currentMaxNumber)
                GameModel.Instance._currentMaxNumber = number;
            // The target popup shows once per board: _isTargetReached stays set after the first
            // time.
            if (!_isTargetReached && number >= _targetNumber)
            {
                _isTargetReached = true;
                SoundModel.Instance.PlaySound(SoundEnum.NumberComplete);
                ScreenHolder.Instance.ShowGotNumberPopUp();
            }
            _checkGameOver();
        }

        /// <summary>Tiles fall into the gaps below them and new tiles fill each column from the top.</summary>
        void _fall()
        {
            for (int x = 0; x < _size; x++)
            {
                // bottom is the lowest free row; tiles keep their order as each slides down to it.
                int bottom = _size - 1;
                for (int y = _size - 1; y >= 0; y--)
                {
                    TileItem tile = _grid[x, y];
                    if (tile == null) continue;
                    if (y != bottom)
                    {
                        _grid[x, y] = null;
                        _grid[x, bottom] = tile;
                        tile._posY = bottom;
                        HOTween.To(tile.transform, 0.3f, new TweenParms().Prop("localPosition", _getPosition(tile, x, bottom)));
                    }
                    bottom--;
                }
                // Rows 0 to bottom are empty now; new tiles start as far above the board as the
                // gap: with bottom 1, row 1 starts at row -1 and row 0 at row -2, then both slide
                // down.
                for (int y = bottom; y >= 0; y--)
                {
                    TileItem tile = _createTile(Random.Range(1, 4), x, y);
                    _grid[x, y] = tile;
                    tile.transform.localPosition = _getPosition(tile, x, y - bottom - 1);
                    HOTween.To(tile.transform, 0.3f, new TweenParms().Prop("localPosition", _getPosition(tile, x, y)));
                }
            }
        }

        int _getMaxNumber()
        {
            int max = 0;
            foreach (TileItem tile in _grid)
                if (tile._tileType > max) max = tile._tileType;
            return max;
        }

        /// <summary>The game is over when no two touching tiles share a number.</summary>
        void _checkGameOver()
        {
            for (int x = 0; x < _size; x++)
                for (int y = 0; y < _size; y++)
                    if ((x + 1 < _size && _grid[x + 1, y]._tileType == _grid[x, y]._tileType)
                        || (y + 1 < _size && _grid[x, y + 1]._tileType == _grid[x, y]._tileType))
                        return;
            SignalGameOver.Dispatch();
        }
    }
}
