/*
 * Creates the whole level by hand when Program registers Build as level 0 and Host.LoadLevel runs
 * it. An inactive Prefabs root comes first, so the banners and the AssetLoader made beneath it
 * stay out of the running scene. The player, camera, managers, menus, giant, guppies, checkpoint
 * and background follow. Make sits under the Sprite, Particles, Canvas and Banner helpers, and Set
 * writes private fields by reflection. LoadLevel holds back Awake until Build returns, then wakes
 * root objects in the order they were made here, so moving a Make call can change which component
 * wakes first.
 */
using System.Linq;
using System.Reflection;
using Framework;
using Piranha;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the objects the game's scene holds, as Unity does when it loads the scene: blank
    /// placeholder sprites, named blank clips, prefabs under an inactive root, and private
    /// [SerializeField] fields set as the scene file sets them.
    /// </summary>
    public static class PiranhaScene
    {
        public const float CheckPointX = 260f;
        public const int GuppyGroups = 15;

        public static void Build()
        {
            GameObject prefabs = Make("Prefabs");
            // Deactivated before anything is put under it, so its children never count as active
            // in hierarchy: tag searches, GetComponentsInChildren and the frame loop all skip
            // them, and LoadLevel does not wake them.
            prefabs.SetActive(false);

            // Program.Status finds the player, giant, GUI and banner holder by these tags, and
            // Camera.main finds the camera by MainCamera, so changing a tag here breaks those
            // lookups.
            GameObject player = Make("BabyPiranha", "Player");
            GameObject camera = Make("Main Camera", "MainCamera");
            // With orthographicSize 8 on the 1600 by 900 screen that Program sets, the view
            // reaches 8 units above and below the camera and 8 * 1600 / 900 ≈ 14.2 units to each
            // side.
            camera.transform.position = new Vector3(0, 0, -10);
            camera.AddComponent<Camera>().orthographicSize = 8;
            camera.AddComponent<MainCamera>();

            Make("EventsManager", "EventsManager").AddComponent<EventsManager>();
            BuildGui();
            Make("LevelManager", "LevelManager").AddComponent<LevelManager>();

            GameObject assetLoader = Make("AssetLoader", parent: prefabs.transform);
            AssetLoader loader = assetLoader.AddComponent<AssetLoader>();
            // Each private AudioClip field declared on AssetLoader gets a blank clip named after
            // the field, so the printed sound lines say which field played; private fields of base
            // classes are left unset.
            foreach (FieldInfo field in typeof(AssetLoader).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(AudioClip)))
            {
                field.SetValue(loader, new AudioClip(field.Name));
            }
            // Set writes the GameObject into the manager's non-public field named assetLoader,
            // searching base classes too; if no such field exists nothing happens, and a field
            // that cannot hold a GameObject makes SetValue throw.
            Set(Make("GameManager").AddComponent<PiranhaGameManager>(), "assetLoader", assetLoader);

            Make("GameFlowController", "GameFlowController").AddComponent<GameFlowController>().speedUp = Banner<SpeedUp>("SpeedUp", prefabs);

            ScreenInvadersController invaders = Make("ScreenInvaders", "ScreenInvaders", camera.transform).AddComponent<ScreenInvadersController>();
            Kanji kanji = Banner<Kanji>("Kanji", prefabs, 2, 2);
            kanji.kanjis = new[] { new Sprite(2, 2), new Sprite(2, 2), new Sprite(2, 2) };
            kanji.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            invaders.screenInvaders = new AbstractScreenInvader[] { kanji };
            ReadySetSwim readySetSwim = Banner<ReadySetSwim>("ReadySetSwim", prefabs);
            readySetSwim.set = new Sprite(6, 2);
            readySetSwim.swimOrDie = new Sprite(6, 2);
            invaders.readySetSwim = readySetSwim;

            Make("PlayerHealth", "PlayerHealth").AddComponent<Slider>();
            BuildPlayer(player, prefabs);
            Make("Spawn", "Spawn");
            // Must come after BuildPlayer: the giant takes the player's BabyPiranha with
            // GetComponent, which gives null before that component is added.
            BuildGiant(player);

            for (int group = 0; group < GuppyGroups; group++)
            {
                // Groups sit 15 units apart from x 20 and cycle through heights 0, 2 and -2; group
                // 4, for example, lands at (80, 2) because 4 % 3 = 1, and the last, group 14, at x
                // 230, short of the checkpoint.
                BuildGuppyGroup(new Vector3(20 + 15 * group, new[] { 0f, 2f, -2f }[group % 3]));
            }

            GameObject checkPoint = Make("CheckPoint");
            checkPoint.transform.position = new Vector3(CheckPointX, 0);
            checkPoint.AddComponent<CheckPoint>();
            checkPoint.AddComponent<BoxCollider2D>().size = new Vector2(1, 40);

            GameObject result = Make("PiranhaCount");
            result.AddComponent<PiranhaCount>();
            GameObject panel = Make("Panel", parent: result.transform);
            panel.AddComponent<RectTransform>();
            panel.SetActive(false);
            GameObject count = Make("Count", parent: panel.transform);
            count.AddComponent<RectTransform>();
            count.AddComponent<Text>();

            GameObject background = Make("Background", parent: camera.transform);
            background.AddComponent<BackgroundController>();
            background.AddComponent<LoopingBackground>();
            BackgroundParallax parallax = background.AddComponent<BackgroundParallax>();
            // Both layers are 40 by 18 units, larger than the roughly 28.4 by 16 units the camera
            // shows, and each sits at the world origin like every object Make puts under the
            // camera.
            parallax.backgrounds = new[] { Sprite("Background 1", background.transform, 40, 18).transform, Sprite("Background 2", background.transform, 40, 18).transform };
            parallax.parallaxScale = 0.5f;
            parallax.parallaxReductionFactor = 0.5f;
            parallax.smoothing = 10f;
            foreach (SpriteRenderer sprite in background.GetComponentsInChildren<SpriteRenderer>())
            {
                sprite.enabled = false;
            }
        }

        static void BuildGui()
        {
            GameObject gui = Make("GUIManager", "GUIManager");
            gui.AddComponent<GUIManager>();
            // Written straight into each ToggleCanvas's private enabledCanvas field: shown for the
            // splash screen, hidden for the main menu.
            Set(Canvas<SplashScreen>("SplashScreen", gui), "enabledCanvas", true);
            MainMenu mainMenu = Canvas<MainMenu>("MainMenu", gui);
            Set(mainMenu, "enabledCanvas", false);
            // The Start button also closes the menu it sits on, as the scene wires it.
            GameObject start = Make("Start", parent: mainMenu.transform);
            start.AddComponent<Button>().onClick.AddListener(mainMenu.ToggleEnabled);
            start.AddComponent<StartNewGame>();
            GameObject quit = Make("Quit", parent: mainMenu.transform);
            quit.AddComponent<Button>();
            quit.AddComponent<QuitGame>();
            Canvas<Framework.GameOver>("GameOver", gui);
            Canvas<LevelComplete>("LevelComplete", gui);
            Canvas<GameComplete>("GameComplete", gui);
            Canvas<PauseManager>("PauseManager", gui);
        }

        static void BuildPlayer(GameObject player, GameObject prefabs)
        {
            BabyPiranha baby = player.AddComponent<BabyPiranha>();
            player.AddComponent<PlayerController>();
            player.AddComponent<Health>().maxHealthPoints = 10;
            player.AddComponent<AnimationSpeed>();
            player.AddComponent<Animator>();
            player.AddComponent<SpriteRenderer>().sprite = new Sprite(1, 1);
            player.AddComponent<BoxCollider2D>();
            player.AddComponent<Rigidbody2D>();
            Sprite("Luffy", player.transform, 1, 1).gameObject.AddComponent<Animator>();

            baby.rainbow = Make("Rainbow", parent: player.transform);
            Particles("Rainbow 1", baby.rainbow.transform);
            Particles("Rainbow 2", baby.rainbow.transform);
            baby.bleedExplosion = Particles("BleedExplosion", player.transform);
            baby.smallBleed = Particles("SmallBleed", player.transform);
            baby.bigBleed = Particles("BigBleed", player.transform);
            baby.winners = new AbstractScreenInvader[] { Banner<Winner>("Winner 1", prefabs), Banner<Winner>("Winner 2", prefabs) };
            baby.losers = new AbstractScreenInvader[] { Banner<Loser>("Loser 1", prefabs), Banner<Loser>("Loser 2", prefabs), Banner<Loser>("Loser 3", prefabs) };
            baby.rainbowScreenInvaders = new AbstractScreenInvader[] { Banner<RainbowSentence>("RainbowSentence", prefabs) };
        }

        static void BuildGiant(GameObject player)
        {
            GameObject giant = Make("GiantPiranha", "GiantPiranha");
            // Twelve units left of the player, which starts at the origin; against the 14.2-unit
            // half-width of the view, that is just inside the left edge at first.
            giant.transform.position = new Vector3(-12, 0);
            GiantPiranha giantPiranha = giant.AddComponent<GiantPiranha>();
            giantPiranha.babyPiranha = player.GetComponent<BabyPiranha>();
            giantPiranha.bleed = Particles("Bleed", giant.transform);
            giant.AddComponent<FollowVertically>().transformToFollow = player.transform;
            giant.AddComponent<AnimationSpeed>();
            giant.AddComponent<Animator>();
            giant.AddComponent<SpriteRenderer>().sprite = new Sprite(4, 4);
            giant.AddComponent<BoxCollider2D>().size = new Vector2(4, 4);
            giant.AddComponent<Rigidbody2D>().isKinematic = true;
        }

        static void BuildGuppyGroup(Vector3 position)
        {
            GameObject group = Make("GuppyGroup");
            group.transform.position = position;
            group.AddComponent<GuppyGroupController>();
            for (int i = 0; i < 5; i++)
            {
                SpriteRenderer guppy = Sprite("Guppy", group.transform, 0.5f, 0.5f);
                guppy.transform.localPosition = new Vector3(i, 0);
                guppy.gameObject.AddComponent<Guppy>();
                guppy.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
            }
        }

        static T Banner<T>(string name, GameObject prefabs, float width = 6, float height = 2) where T : AbstractScreenInvader
        {
            SpriteRenderer sprite = Sprite(name, prefabs.transform, width, height);
            T banner = sprite.gameObject.AddComponent<T>();
            banner.spriteEdgeStartReference = banner.spriteEdgeEndReference = sprite;
            return banner;
        }

        static T Canvas<T>(string name, GameObject gui) where T : ToggleCanvas
        {
            GameObject canvas = Make(name, parent: gui.transform);
            canvas.AddComponent<Canvas>();
            return canvas.AddComponent<T>();
        }

        static SpriteRenderer Sprite(string name, Transform parent, float width, float height)
        {
            SpriteRenderer sprite = Make(name, parent: parent).AddComponent<SpriteRenderer>();
            sprite.sprite = new Sprite(width, height);
            return sprite;
        }

        static ParticleSystem Particles(string name, Transform parent)
        {
            return Make(name, parent: parent).AddComponent<ParticleSystem>();
        }

        /// <summary>
        /// Setting the parent keeps world position, and a new object starts at the world origin, so
        /// under the camera at (0, 0, -10) an object's local position becomes (0, 0, 10) and it
        /// then moves with the camera.
        /// </summary>
        static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.tag = tag;
            gameObject.transform.parent = parent;
            return gameObject;
        }

        /// <summary>Sets a private serialized field, as the scene file does.</summary>
        static T Set<T>(T target, string field, object value)
        {
            // Walks from the runtime type up through its bases with DeclaredOnly, because a
            // private field is only visible through the type that declares it; the first, most
            // derived match is written, and a name matching no field changes nothing.
            for (System.Type type = target.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (info != null)
                {
                    info.SetValue(target, value);
                    break;
                }
            }
            return target;
        }
    }
}
