using System.Collections.Generic;
using System.Linq;
using Framework;
using UnityEngine;
using Xunit;

namespace Piranha.Tests
{
    /// <summary>Tile levels, paths and the level manager (jobs 16, 17 and 22).</summary>
    public class TileTests
    {
        Tiles tiles;
        Level level;
        LevelController controller;
        GameObject small;

        public TileTests()
        {
            Scene.Load(() =>
            {
                Scene.Object("EventsManager", "EventsManager").AddComponent<EventsManager>();
                GameObject prefabs = Scene.Object("Prefabs");
                // Kept inactive so the tile prefabs under it do not run as live tiles.
                prefabs.SetActive(false);
                tiles = Scene.Object("Tiles").AddComponent<Tiles>();
                tiles.baseTilePrefab = Tile<BaseTile>(prefabs, Tiles.TilesEnum.BASE_TILE);
                tiles.spawnPrefab = Tile<SpawnTile>(prefabs, Tiles.TilesEnum.SPAWN);
                tiles.slowPrefab = Tile<SlowTile>(prefabs, Tiles.TilesEnum.SLOW);
                tiles.blockPrefab = Tile<BlockTile>(prefabs, Tiles.TilesEnum.BLOCK);
                tiles.leftWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.LEFT_WALL);
                tiles.rightWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.RIGHT_WALL);
                tiles.topWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.TOP_WALL);
                tiles.bottomWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.BOTTOM_WALL);
                tiles.bottomLeftWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.BOTTOM_LEFT_WALL);
                tiles.bottomRightWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.BOTTOM_RIGHT_WALL);
                tiles.topLeftWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.TOP_LEFT_WALL);
                tiles.topRightWallPrefab = Tile<WallTile>(prefabs, Tiles.TilesEnum.TOP_RIGHT_WALL);
                tiles.damagePrefab = Tile<DamageTile>(prefabs, Tiles.TilesEnum.DAMAGE);

                GameObject levels = Scene.Object("Levels", "LevelManager");
                // The controller starts under Tiny; building a SMALL level must move it under
                // Small.
                GameObject tiny = Scene.Object("Tiny", parent: levels.transform);
                small = Scene.Object("Small", parent: levels.transform);
                controller = Scene.Object("LevelController", parent: tiny.transform).AddComponent<LevelController>();
                level = Scene.Object("Level", parent: controller.transform).AddComponent<Level>();
                level.tiles = tiles;
                level.mapWidth = 4;
                level.mapHeight = 3;
                level.levelSize = Level.LevelSizeEnum.SMALL;
                // With 1.5 per tile, cell (3, 2) sits at (4.5, 3).
                level.baseTileSizeX = level.baseTileSizeY = 1.5f;
                // Built tiles go under this child, whose name the build test checks.
                Scene.Object("Tiles", "TileContainer", level.transform);
                // Starts inactive; setting activateLevel turns it on.
                level.gameObject.SetActive(false);
            });
        }

        static T Tile<T>(GameObject prefabs, Tiles.TilesEnum type) where T : AbstractTile
        {
            // Writes the private tileType field so each prefab reports its own type.
            return Scene.Set(Scene.Object(type.ToString(), parent: prefabs.transform).AddComponent<T>(), "tileType", type);
        }

        /// <summary>Tile types by grid position, as saved.</summary>
        Dictionary<(int, int), int> Saved()
        {
            // Goes through the XML text, so the check covers saving and loading, not just the live
            // grid.
            string xml = Util.SerializeToString(level.GetSerializedLevel());
            return SerializedTileContainer.LoadFromText(xml).serializedTiles.ToDictionary(t => (t.GetPosX(), t.GetPosY()), t => t.GetTileType());
        }

        [Fact]
        public void TheEditorBuildsTheLevelFilesItAndSavesIt()
        {
            // Edit mode is on, so the build runs as it would in the editor.
            Host.SetEditMode(true);
            controller.activateLevel = true;
            Host.RunFrame();
            Host.RunFrame();

            Assert.True(level.gameObject.activeSelf);
            Assert.Equal(small.transform, controller.transform.parent);
            Assert.Equal(12, level.GetComponentsInChildren<AbstractTile>().Length);
            Assert.All(level.GetComponentsInChildren<AbstractTile>(), t => Assert.Equal("Tiles", t.transform.parent.name));
            Assert.Equal(new Vector3(4.5f, 3f), level.GetComponentsInChildren<AbstractTile>().Single(t => t.GetPositionOnGridX() == 3 && t.GetPositionOnGridY() == 2).transform.position);
            Assert.Contains("<TilesCollection", Util.SerializeToString(level.GetSerializedLevel()));
            // A 4 by 3 map gives 12 tiles. Each value is the saved tile type of its (x, y) cell.
            Assert.Equal(new Dictionary<(int, int), int>
            {
                [(0, 0)] = 8, [(1, 0)] = 7, [(2, 0)] = 7, [(3, 0)] = 9,
                [(0, 1)] = 4, [(1, 1)] = 1, [(2, 1)] = 0, [(3, 1)] = 5,
                [(0, 2)] = 10, [(1, 2)] = 6, [(2, 2)] = 6, [(3, 2)] = 11,
            }, Saved());

            // Widening flags SizeChanged until the next frame rebuilds, giving 5 by 3 = 15 tiles.
            level.mapWidth = 5;
            Assert.True(level.SizeChanged());
            Host.RunFrame();
            Assert.False(level.SizeChanged());
            Assert.Equal(15, level.GetComponentsInChildren<AbstractTile>().Length);
            // Clearing activateLevel turns the level off on the next frame.
            controller.activateLevel = false;
            Host.RunFrame();
            Assert.False(level.gameObject.activeSelf);
        }

        [Fact]
        public void RebuildingWhilePlayingKeepsTheOldTilesAndSaysSo()
        {
            level.gameObject.SetActive(true);
            level.LoadNewLevel();
            // A second build while playing logs once per tile, 12 times. It also keeps the first
            // 12 tiles, giving 24.
            string log = Scene.Output(() => level.LoadNewLevel());

            Assert.Equal(12, log.Split('\n').Count(l => l.Contains("should not be called when the game is playing")));
            Assert.Equal(24, level.GetComponentsInChildren<AbstractTile>().Length);
            // SizeChanged still reports true afterwards.
            Assert.True(level.SizeChanged());
        }

        [Fact]
        public void TilesAndTrapsComeFromTheirNumbers()
        {
            // Tiles can be looked up by enum or by number; 11 gives the top right wall.
            Assert.Same(tiles.damagePrefab, tiles.GetTilesPrefab(Tiles.TilesEnum.DAMAGE));
            Assert.Same(tiles.topRightWallPrefab, tiles.GetTilesPrefab(11));
            AbstractTile unknown = null;
            // An unknown number logs and falls back to the base tile.
            Assert.Contains("non-existing tile type, returning base tile : 99", Scene.Output(() => unknown = tiles.GetTilesPrefab(99)));
            Assert.Same(tiles.baseTilePrefab, unknown);

            TrapGenerator traps = Scene.Object("Traps").AddComponent<TrapGenerator>();
            traps.transform.position = new Vector3(2, 3);
            traps.tiles = tiles;
            traps.tilesEnum = new[] { Tiles.TilesEnum.SLOW, Tiles.TilesEnum.DAMAGE };
            HashSet<Tiles.TilesEnum> made = new HashSet<Tiles.TilesEnum>();
            // Forty draws to see both trap types; each trap sits at the generator's position.
            for (int i = 0; i < 40; i++)
            {
                GameObject trap = traps.Generate(1);
                Assert.Equal(new Vector3(2, 3), trap.transform.position);
                made.Add(trap.GetComponent<AbstractTile>().GetTileType());
            }
            Assert.Equal(new HashSet<Tiles.TilesEnum> { Tiles.TilesEnum.SLOW, Tiles.TilesEnum.DAMAGE }, made);
            // With an empty list it logs and returns null.
            traps.tilesEnum = new Tiles.TilesEnum[0];
            GameObject none = null;
            Assert.Contains("Please populate the traps array", Scene.Output(() => none = traps.Generate(1)));
            Assert.Null(none);
        }

        [Fact]
        public void TilesArePlacedSwappedForTowersAndSnappedToTheGrid()
        {
            level.gameObject.SetActive(true);
            level.LoadNewLevel();
            AbstractTile block = (AbstractTile)Object.Instantiate(tiles.blockPrefab);
            block.SetPositionOnGridXY(2, 1);
            level.SetTile(block);
            // SetTile replaces cell (2, 1), and the saved type follows as 3.
            Assert.Equal(3, Saved()[(2, 1)]);

            AbstractTile spawn = level.GetComponentsInChildren<SpawnTile>().Single();
            AbstractTile slow = (AbstractTile)Object.Instantiate(tiles.slowPrefab);
            slow.SetPositionOnGridXY(1, 1);
            // The slow tile takes the spawn tile's cell and position, and is saved there as 2.
            Assert.True(level.CanTowerBePlaced(spawn, slow));
            Assert.Equal(spawn.transform.position, slow.transform.position);
            Assert.Equal(2, Saved()[(1, 1)]);

            Vector3 position = new Vector3(9, 9, 5);
            // Snaps down to the grid and keeps z. 2.1 / 1.5 = 1.4 gives 1.5, and 3.9 / 1.5 = 2.6
            // gives 3. In the second call, 0.75 gives 0 and y = -7 ends at 0.
            level.SetTilePositionClosestToGivenPositionOnGrid(ref position, new Vector3(2.1f, 3.9f));
            Assert.Equal(new Vector3(1.5f, 3f, 5), position);
            level.SetTilePositionClosestToGivenPositionOnGrid(ref position, new Vector3(0.75f, -7));
            Assert.Equal(new Vector3(0, 0, 5), position);
        }

        [Fact]
        public void ClearPathRemovesThePathMarkersAtTheEndOfTheFrame()
        {
            GameObject first = Scene.Object("Step", "Path");
            GameObject second = Scene.Object("Step", "Path");
            // The markers are still there right after ClearPath and gone after one frame.
            level.ClearPath();
            Assert.True(first != null);
            Host.RunFrame();
            Assert.True(first == null && second == null);
        }

        static AbstractTile[,] Grid(params string[] rows)
        {
            // Indexed [x, y]: each string is row y and each character is cell x; '#' makes a
            // block.
            AbstractTile[,] grid = new AbstractTile[rows[0].Length, rows.Length];
            for (int y = 0; y < rows.Length; y++)
            {
                for (int x = 0; x < rows[0].Length; x++)
                {
                    GameObject cell = new GameObject("Cell");
                    grid[x, y] = rows[y][x] == '#' ? cell.AddComponent<BlockTile>() : cell.AddComponent<BaseTile>();
                }
            }
            return grid;
        }

        [Fact]
        public void PathGoesAroundBlocksAndIsNullWhenThereIsNone()
        {
            Node goal = PathToNextObjective.FindPathToNextObjective(Grid("...", "...", "..."), 0, 0, 2, 0);
            // Two steps from (0, 0) to (2, 0) in an open grid; the start node has no parent.
            Assert.Equal(2, goal.markedPosition);
            Assert.Equal((1, 0), (goal.parent.x, goal.parent.y));
            Assert.Null(goal.parent.parent.parent);

            goal = PathToNextObjective.FindPathToNextObjective(Grid(".#.", ".#.", "..."), 0, 0, 2, 0);
            // With the middle column blocked down to the last row, the path runs round the bottom
            // in six steps.
            Assert.Equal(6, goal.markedPosition);
            List<(int, int)> steps = new List<(int, int)>();
            for (Node node = goal; node != null; node = node.parent)
            {
                steps.Add((node.x, node.y));
            }
            Assert.Equal(new[] { (2, 0), (2, 1), (2, 2), (1, 2), (0, 2), (0, 1), (0, 0) }, steps);

            // There is no path when the wall spans every row, nor when the goal itself is a block.
            Assert.Null(PathToNextObjective.FindPathToNextObjective(Grid(".#.", ".#.", ".#."), 0, 0, 2, 0));
            Assert.Null(PathToNextObjective.FindPathToNextObjective(Grid("..#", "...", "..."), 0, 0, 2, 0));
        }

        [Fact]
        public void TheLevelManagerAndGeneratorsDoWhatTheySay()
        {
            LevelManager manager = GameObject.FindGameObjectWithTag("LevelManager").AddComponent<LevelManager>();
            // The manager finds its one controller during the first frame.
            Host.RunFrame();
            Assert.Single((LevelController[])Scene.Get(manager, "levelControllers"));
            manager.StartNewGame();
            Assert.True(manager.IsNextLevelAvailable());
            // Generators with no prefabs return null.
            Assert.Null(Scene.Object("Enemies").AddComponent<EnemyGenerator>().Generate(1));
            Assert.Null(Scene.Object("Collectibles").AddComponent<CollectibleGenerator>().Generate(1));

            level.gameObject.SetActive(true);
            // Each initialization adds a listener for OnEnemyDestroyed, so two calls give two.
            level.InitializeLevel(1);
            level.InitializeLevel(2);
            // The events manager's private listeners dictionary, read by reflection.
            Dictionary<EventsManager.Events, List<MonoBehaviour>> listeners = (Dictionary<EventsManager.Events, List<MonoBehaviour>>)Scene.Get(GameManager.Events, "listeners");
            Assert.Equal(2, listeners[EventsManager.Events.OnEnemyDestroyed].Count);
            level.RemoveListeners();
            Assert.Empty(listeners[EventsManager.Events.OnEnemyDestroyed]);
        }
    }
}
