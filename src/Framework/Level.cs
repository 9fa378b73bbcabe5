/*
 * Builds and holds a rectangular grid of tiles for one level. PlaceTiles puts a spawn tile at
 * (1,1), wall pieces around the border and base tiles inside, and stores each tile in the level
 * array by grid x and y; world positions are grid coordinates times baseTileSizeX and
 * baseTileSizeY. LoadNewLevel is the edit-mode rebuild, destroying the old wall, base and spawn
 * children before allocating a fresh array. InitializeLevel shuffles the child generators and
 * subscribes to OnEnemyDestroyed, which RemoveListeners and ClearLevel undo. The
 * GenerateObjectLogic helpers decide, generator by generator, whether to generate within a minimum
 * and maximum count.
 */
using System;
using UnityEngine;

namespace Framework
{
    [ExecuteInEditMode]
    public class Level : MonoBehaviour
    {
        public Tiles tiles;
        public Enemies enemies;
        public int mapWidth;
        public int mapHeight;
        public LevelSizeEnum levelSize;
        /// <summary>
        /// Tile grid indexed [x, y]. It is not serialized and stays null until LoadNewLevel
        /// allocates it, so SetTile, CanTowerBePlaced, Swap and the InstantiateTile overloads need
        /// that to have run.
        /// </summary>
        private AbstractTile[,] level;

        /// <summary>
        /// Set on the first InitializeGenerators call, so later calls return early.
        /// </summary>
        private bool generatorsInitialized;
        
        public float baseTileSizeX = 1.0f;
        public float baseTileSizeY = 1.0f;

        public enum LevelSizeEnum
        {
            TINY, SMALL, MEDIUM, LARGE, HUGE
        }

        /// <summary>
        /// Old tiles must go before PlaceTiles, because PlaceTiles adds new children without
        /// checking for existing ones; ClearBoundaryAndFloorTiles destroys them only outside play
        /// mode.
        /// </summary>
        public void LoadNewLevel()
        {
            ClearBoundaryAndFloorTiles();
            level = new AbstractTile[mapWidth, mapHeight];
            PlaceTiles();
        }

        public void InitializeLevel(int progression)
        {
            InitializeGenerators();
            
            // includeInactive is true, so generators on inactive child objects are shuffled too.
            AbstractGenerator[] generators = GetComponentsInChildren<AbstractGenerator>(true);
            
            //Shuffle the generators
            System.Random rng = new System.Random();
            rng.Shuffle(generators);

            foreach (AbstractGenerator generator in generators)
            {
                if (generator is EnemyGenerator)
                {

                }
                else if (generator is CollectibleGenerator)
                {

                }
            }

            // Adds this Level as an OnEnemyDestroyed listener on every call; RemoveListeners or
            // ClearLevel remove it again.
            GameManager.Events.AddListener(this, EventsManager.Events.OnEnemyDestroyed);
        }

        public void RemoveListeners()
        {
            GameManager.Events.RemoveListener(this, EventsManager.Events.OnEnemyDestroyed);
        }

        /// <summary>
        /// Decides whether one generator produces an object. Nothing is made once generated reaches
        /// maximum. Generation is forced when IsGenerationRequired holds; otherwise it happens when
        /// isRequiredGeneration is set or a 0 to 100 roll is at or below generationChance.
        /// generated is passed by ref, so the caller's count grows with each object made.
        /// </summary>
        private GameObject GenerateObjectLogic(AbstractGenerator generator, int progression, int generators, ref int generated, int minimum, int maximum, int passedGenerators)
        {
            if (IsGenerationPermitted(generated, maximum))
            {
                if (IsGenerationRequired(generators, minimum, generated, passedGenerators))
                {
                    return GenerateObject(generator, progression, ref generated);
                }
                else if (generator.isRequiredGeneration || UnityEngine.Random.Range(0f, 100f) <= generator.generationChance)
                {
                    return GenerateObject(generator, progression, ref generated);
                }
            }

            return null;
        }

        private bool IsGenerationPermitted(int generated, int maximum)
        {
            if (generated < maximum)
            {
                return true;
            }

            return false;
        }

        private bool IsGenerationRequired(int generators, int minimum, int generated, int passedGenerators)
        {
            // Example: 5 generators, minimum 3, 1 generated and 3 passed gives 5 - 3 = 2 < 3 with
            // 1 < 3, so generation is forced.
            if (generated < minimum && generators - passedGenerators < minimum)
            {
                return true;
            }

            return false;
        }

        private GameObject GenerateObject(AbstractGenerator generator, int progression, ref int generated)
        {
            // The count rises even when Generate returns null, as CollectibleGenerator's does.
            GameObject generatedObject = generator.Generate(progression);
            generated++;
            return generatedObject;
        }

        private void InitializeGenerators()
        {
            if (generatorsInitialized)
            {
                return;
            }

            generatorsInitialized = true;
        }

        /// <summary>
        /// Visits each column, then each row within it. Example on a 4x3 map: x 0 and 3 are left
        /// and right walls with corners at y 0 and 2, (1,0) and (2,0) are bottom walls, (1,2) and
        /// (2,2) are top walls, (1,1) is the spawn tile and (2,1) is a base tile.
        /// </summary>
        private void PlaceTiles()
        {
            TilesPlacer tilesPlacer = null;
            for (int x = 0; x < mapWidth; ++x)
            {
                for (int y = 0; y < mapHeight; ++y)
                {
                    float posX = x * baseTileSizeX;
                    float posY = y * baseTileSizeY;
                    // The spawn check runs before the border checks, so on a map only 2 cells wide
                    // or high the border cell (1,1) still gets the spawn tile; maps narrower than
                    // 2 get no spawn tile.
                    if (x == 1 && y == 1 && tilesPlacer == null)
                    {
                        InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.SPAWN), x, y, posX, posY);
                    }
                    else if (x == 0 || y == 0 || x == mapWidth - 1 || y == mapHeight - 1)
                    {
                        if (x == 0)
                        {
                            if (y == 0)
                            {
                                InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.BOTTOM_LEFT_WALL), x, y, posX, posY);
                            }
                            else if (y == mapHeight - 1)
                            {
                                InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.TOP_LEFT_WALL), x, y, posX, posY);
                            }
                            else
                            {
                                InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.LEFT_WALL), x, y, posX, posY);
                            }
                        }
                        else if (x == mapWidth - 1)
                        {
                            if (y == 0)
                            {
                                InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.BOTTOM_RIGHT_WALL), x, y, posX, posY);
                            }
                            else if (y == mapHeight - 1)
                            {
                                InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.TOP_RIGHT_WALL), x, y, posX, posY);
                            }
                            else
                            {
                                InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.RIGHT_WALL), x, y, posX, posY);
                            }
                        }
                        else if (y == 0)
                        {
                            InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.BOTTOM_WALL), x, y, posX, posY);
                        }
                        else if (y == mapHeight - 1)
                        {
                            InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.TOP_WALL), x, y, posX, posY);
                        }
                    }
                    else
                    {
                        InstantiateTile(tiles.GetTilesPrefab(Tiles.TilesEnum.BASE_TILE), x, y, posX, posY);
                    }
                    
                }
            }
        }

        /// <summary>
        /// Creates tagged containers under this level: Tiles, Collectibles and Enemies directly,
        /// and CollectibleGenerators and EnemyGenerators nested under Generators. Unity throws when
        /// a tag is set that is not defined in the project's tag list.
        /// </summary>
        private void AddContainers()
        {
            GameObject generatorsContainer = new GameObject("Generators");
            generatorsContainer.transform.parent = transform;
            generatorsContainer.tag = "GeneratorContainer";

            GameObject tilesContainer = new GameObject("Tiles");
            tilesContainer.transform.parent = transform;
            tilesContainer.tag = "TileContainer";

            GameObject collectiblesContainer = new GameObject("Collectibles");
            collectiblesContainer.transform.parent = transform;
            collectiblesContainer.tag = "CollectibleContainer";

            GameObject collectibleGeneratorsContainer = new GameObject("CollectibleGenerators");
            collectibleGeneratorsContainer.transform.parent = generatorsContainer.transform;
            collectibleGeneratorsContainer.tag = "CollectibleGeneratorContainer";
            
            GameObject enemiesContainer = new GameObject("Enemies");
            enemiesContainer.transform.parent = transform;
            enemiesContainer.tag = "EnemyContainer";

            GameObject enemyGeneratorsContainer = new GameObject("EnemyGenerators");
            enemyGeneratorsContainer.transform.parent = generatorsContainer.transform;
            enemyGeneratorsContainer.tag = "EnemyGeneratorContainer";
        }

        /// <summary>
        /// Converts a serialized tile's grid position to world units; grid (3, 2) with a tile size
        /// of 1.5 becomes (4.5, 3.0).
        /// </summary>
        private AbstractTile InstantiateTile(AbstractTile objectToInstantiate, SerializedTile serializedTile)
        {
            float unityPosX = serializedTile.GetPosX() * baseTileSizeX;
            float unityPosY = serializedTile.GetPosY() * baseTileSizeY;
            return InstantiateTile(objectToInstantiate, serializedTile.GetPosX(), serializedTile.GetPosY(), unityPosX, unityPosY);
        }

        /// <summary>
        /// Passes a unitLevel of 1.
        /// </summary>
        private AbstractTile InstantiateTile(AbstractTile objectToInstantiate, int cartX, int cartY, float unityPosX, float unityPosY)
        {
            return InstantiateTile(objectToInstantiate, cartX, cartY, unityPosX, unityPosY, 1);
        }


        /// <summary>
        /// The object is created before the array write, so grid coordinates outside the array
        /// throw IndexOutOfRangeException after the tile already exists in the scene.
        /// </summary>
        private AbstractTile InstantiateTile(AbstractTile objectToInstantiate, int cartX, int cartY, float unityPosX, float unityPosY, int unitLevel)
        {
            AbstractTile tile = (AbstractTile)Instantiate(objectToInstantiate, new Vector3(unityPosX, unityPosY, 0), transform.rotation);
            tile.SetPositionOnGridXY(cartX, cartY, true);
            // Parenting after Instantiate keeps the world position given above, because assigning
            // transform.parent preserves world space.
            tile.transform.parent = transform;
            level[cartX, cartY] = tile;
            return tile;
        }

        public void SetTile(AbstractTile tile)
        {
            // Stores the tile at the cell it reports; whatever was there is only dropped from the
            // array, not destroyed.
            level[tile.GetPositionOnGridX(), tile.GetPositionOnGridY()] = tile;
        }

        /// <summary>
        /// Returns true after moving evolutionTile onto oldTile's world position and putting it in
        /// oldTile's array cell; oldTile stays in the scene, and evolutionTile's own grid
        /// coordinates are not changed here.
        /// </summary>
        public bool CanTowerBePlaced(AbstractTile oldTile, AbstractTile evolutionTile)
        {
            //Replace the old tile in the level with the evolution tile
            evolutionTile.transform.position = oldTile.transform.position;
            level[oldTile.GetPositionOnGridX(), oldTile.GetPositionOnGridY()] = evolutionTile;
            return true;
        }

        /// <summary>
        /// Exchanges two tiles in world space and grid space. The start tile's world point is
        /// rebuilt from its grid cell times the tile size, keeping its z, while the destination
        /// uses its actual transform position. Grid coordinates are swapped through temporaries,
        /// then both array cells are rewritten from the updated coordinates.
        /// </summary>
        private void Swap(AbstractTile startTile, AbstractTile destinationTile)
        {
            Vector3 startPoint = new Vector3(startTile.GetPositionOnGridX() * baseTileSizeX, startTile.GetPositionOnGridY() * baseTileSizeY, startTile.transform.position.z);
            Vector3 destinationPoint = destinationTile.transform.position;

            startTile.transform.position = destinationPoint;
            destinationTile.transform.position = startPoint;

            int startTileOriginalPositionX = startTile.GetPositionOnGridX();
            int startTileOriginalPositionY = startTile.GetPositionOnGridY();
            startTile.SetPositionOnGridXY(destinationTile.GetPositionOnGridX(), destinationTile.GetPositionOnGridY(), true);
            destinationTile.SetPositionOnGridXY(startTileOriginalPositionX, startTileOriginalPositionY, true);

            level[startTile.GetPositionOnGridX(), startTile.GetPositionOnGridY()] = startTile;
            level[destinationTile.GetPositionOnGridX(), destinationTile.GetPositionOnGridY()] = destinationTile;
        }

        /// <summary>
        /// Snaps tilePosition to the nearest grid point, keeping its z, by scanning every cell and
        /// tracking the closest x and the closest y separately. Example: tile size 1 and
        /// destination (2.4, -0.7) on a 5x5 grid give (2, 0). Because the comparison is strict, a
        /// tie such as x = 2.5 keeps the earlier, smaller coordinate. A map with no cells, or a
        /// destination 9000 or more units from every grid line, leaves that axis at 0.
        /// </summary>
        public void SetTilePositionClosestToGivenPositionOnGrid(ref Vector3 tilePosition, Vector3 destinationPosition)
        {
            float previousXDistance = 9000;
            float previousYDistance = 9000;
            float xDistance = 0;
            float yDistance = 0;
            float posX = 0;
            float posY = 0;
            
            //Find the closest point on the grid
            for (int x = 0; x < mapWidth; ++x)
            {
                for (int y = 0; y < mapHeight; ++y)
                {
                    float tempX = x * baseTileSizeX;
                    float tempY = y * baseTileSizeY;
                    if (tempX - destinationPosition.x < 0)
                    {
                        xDistance = (tempX - destinationPosition.x) * -1;
                    }
                    else
                    {
                        xDistance = tempX - destinationPosition.x;
                    }

                    if (xDistance < previousXDistance)
                    {
                        previousXDistance = xDistance;
                        posX = tempX;
                    }

                    if (tempY - destinationPosition.y < 0)
                    {
                        yDistance = (tempY - destinationPosition.y) * -1;
                    }
                    else
                    {
                        yDistance = tempY - destinationPosition.y;
                    }

                    if (yDistance < previousYDistance)
                    {
                        previousYDistance = yDistance;
                        posY = tempY;
                    }
                }
            }
            tilePosition = new Vector3(posX, posY, tilePosition.z);
        }

        public SerializedTileContainer GetSerializedLevel()
        {
            // Passes the live tile array, which is null before LoadNewLevel has run.
            return new SerializedTileContainer(level);
        }

        public void ClearPath()
        {
            // Destroys every object in the scene tagged Path, not only those under this level;
            // Destroy removes them at the end of the frame.
            GameObject[] paths = GameObject.FindGameObjectsWithTag("Path");
            foreach (GameObject go in paths)
            {
                Destroy(go);
            }
        }

        public bool SizeChanged()
        {
            // Counts wall, base and spawn tiles under this level, inactive ones included. A 10x8
            // level with 80 such tiles returns false, and raising mapWidth to 11 makes it return
            // true until the level is rebuilt.
            WallTile[] wallTiles = transform.GetComponentsInChildren<WallTile>(true);
            BaseTile[] baseTiles = transform.GetComponentsInChildren<BaseTile>(true);
            SpawnTile[] spawnTiles = transform.GetComponentsInChildren<SpawnTile>(true);

            if (wallTiles.Length + baseTiles.Length + spawnTiles.Length != mapWidth * mapHeight)
            {
                return true;
            }

            return false;
        }

        public void OnEnemyDestroyed()
        {

        }
        
        public LevelSizeEnum GetLevelSize()
        {
            return levelSize;
        }

        /// <summary>
        /// Unsubscribes, then destroys every direct child. Outside play mode DestroyImmediate is
        /// required because Destroy is not allowed there, and counting down from the last index
        /// keeps the remaining indices valid as children disappear.
        /// </summary>
        private void ClearLevel()
        {
            #region unsubscribe_from_events
            GameManager.Events.RemoveListener(this, EventsManager.Events.OnEnemyDestroyed);
            #endregion

            int childCount = transform.childCount;
            for (int i = childCount - 1; i >= 0; i--)
            {
                if (!Application.isPlaying)
                {
                    DestroyImmediate(transform.GetChild(i).gameObject);
                }
                else
                {
                    Destroy(transform.GetChild(i).gameObject);
                }
            }
        }

        private void ClearBoundaryAndFloorTiles()
        {
            // Without includeInactive, tiles on inactive objects are not found here, unlike in
            // SizeChanged.
            WallTile[] wallTiles = transform.GetComponentsInChildren<WallTile>();
            BaseTile[] baseTiles = transform.GetComponentsInChildren<BaseTile>();
            SpawnTile[] spawnTiles = transform.GetComponentsInChildren<SpawnTile>();

            DestroyTiles(wallTiles);
            DestroyTiles(baseTiles);
            DestroyTiles(spawnTiles);
        }

        /// <summary>
        /// Tiles are destroyed only outside play mode; in play mode each tile logs an error and
        /// stays.
        /// </summary>
        private void DestroyTiles(AbstractTile[] tiles)
        {
            int tilesLength = tiles.Length;
            for(int i = tilesLength - 1; i >= 0; i--)
            {
                if(!Application.isPlaying)
                {
                    DestroyImmediate(tiles[i].gameObject);
                }
                else
                {
                    Util.LogError("This function is for the level editor, it should not be called when the game is playing");
                }
            }
        }
    }
}
