using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Example;
using Framework;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Piranha.Tests
{
    /// <summary>
    /// The game's jobs, run through the example's scene and its commands as a player runs them.
    /// </summary>
    public class GameTests : IDisposable
    {
        /// <summary>
        /// Console output is captured for the whole test. Sounds and command results are printed as
        /// lines such as "[sound] play music", and the checks search this log.
        /// </summary>
        readonly TextWriter console = Console.Out;
        readonly StringWriter log = new StringWriter();

        public GameTests()
        {
            // Redirected before Program.Start so start-up output, such as the music starting,
            // lands in the log.
            Console.SetOut(log);
            Program.Start();
        }

        public void Dispose()
        {
            // Restores the real console so later tests and the runner print normally.
            Console.SetOut(console);
        }

        string output
        {
            get { return log.ToString(); }
        }

        /// <summary>Runs the commands and returns what they printed.</summary>
        string Run(params string[] commands)
        {
            // Only text written after this point is returned, so earlier output never satisfies a
            // check on the result.
            int before = output.Length;
            foreach (string command in commands)
            {
                Console.WriteLine(Program.Execute(command));
            }
            return output.Substring(before);
        }

        /// <summary>Runs frames until the condition holds; false if it never did.</summary>
        static bool RunUntil(Func<bool> condition, float seconds)
        {
            // Assumes 0.02 s per frame, so 10 seconds allows 500 frames. The condition is tried
            // once more after the last frame.
            for (int frame = 0; frame < seconds / 0.02f; frame++)
            {
                if (condition())
                {
                    return true;
                }
                Host.RunFrame();
            }
            return condition();
        }

        static T Tagged<T>(string tag)
        {
            return GameObject.FindGameObjectWithTag(tag).GetComponent<T>();
        }

        static Transform Player { get { return GameObject.FindGameObjectWithTag("Player").transform; } }
        static GiantPiranha Giant { get { return Tagged<GiantPiranha>("GiantPiranha"); } }
        static GameFlowController Flow { get { return PiranhaGameManager.GameFlowController; } }

        static ParticleSystem Bleed(string name)
        {
            return Player.GetComponentsInChildren<ParticleSystem>().First(p => p.name == name);
        }

        static float Distance()
        {
            // Reads the private field distanceWithPlayer by reflection; renaming it breaks these
            // tests.
            return (float)typeof(GiantPiranha).GetField("distanceWithPlayer", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Giant);
        }

        static string[] Banners()
        {
            return GameObject.FindGameObjectWithTag("ScreenInvaders").GetComponentsInChildren<AbstractScreenInvader>().Select(b => b.GetType().Name).ToArray();
        }

        static string[] Canvases()
        {
            return GameObject.FindGameObjectWithTag("GUIManager").GetComponentsInChildren<ToggleCanvas>().Where(c => c.GetCanvas() != null && c.GetCanvas().enabled).Select(c => c.name).ToArray();
        }

        static AudioSource Music
        {
            // This is a static private field, hence the null target.
            get { return (AudioSource)typeof(AudioReference).GetField("musicReference", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null); }
        }

        int Count(string text)
        {
            // Escaped so the brackets in "[sound]" match literally. Counts over this test's whole
            // log, start-up included.
            return Regex.Matches(output, Regex.Escape(text)).Count;
        }

        [Fact]
        public void StartUpLoadsEveryClipPlaysTheMusicAndOpensTheMenu()
        {
            string sounds = Scene.Output(() =>
            {
                // Calls every public method whose name starts with "Play", passing one Vector3. A
                // Play method with another signature would make Invoke throw, and adding or
                // removing one changes the expected 26 lines.
                foreach (MethodInfo play in typeof(AudioReference).GetMethods().Where(m => m.Name.StartsWith("Play")))
                {
                    play.Invoke(null, new object[] { Vector3.zero });
                }
            });

            Assert.DoesNotContain("(no clip)", sounds);
            Assert.Equal(26, sounds.Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Contains("[sound] play music volume 0.6", output);
            Assert.True(Music.loop && Music.isPlaying);
            Assert.Equal(GameManager.InputAllowedEnum.GUI_ONLY, GameManager.InputAllowed);
            Assert.Equal(new[] { "MainMenu" }, Canvases());
        }

        [Fact]
        public void StartShowsThePlayerRunsTheCountdownAndGivesControlsAfterFourSeconds()
        {
            // The spawn point is moved first; the player must appear on it.
            GameObject.FindGameObjectWithTag("Spawn").transform.position = new Vector3(3, 1);
            // "start" is sent twice; the checks below still see a single countdown banner.
            Run("start", "start");
            SpriteRenderer countdown = GameObject.FindGameObjectWithTag("ScreenInvaders").GetComponentInChildren<ReadySetSwim>().GetComponent<SpriteRenderer>();

            Assert.Equal(new Vector3(3, 1), Player.position);
            Assert.True(Player.GetComponent<SpriteRenderer>().enabled && Player.GetComponent<Collider2D>().enabled);
            Assert.Empty(Canvases());
            Assert.Equal(new[] { "ReadySetSwim" }, Banners());
            // The countdown sprite stays hidden for the first second and shows after it.
            Assert.False(countdown.enabled);
            Assert.Contains("[sound] play readySetSwim", output);
            Run("wait 1");
            Assert.True(countdown.enabled);
            // At 3.9 s input is still GUI only. By 4.1 s it is ALL and freshMeat has played.
            Run("wait 2.9");
            Assert.Equal(GameManager.InputAllowedEnum.GUI_ONLY, GameManager.InputAllowed);
            Assert.Contains("freshMeat", Run("wait 0.2"));
            Assert.Equal(GameManager.InputAllowedEnum.ALL, GameManager.InputAllowed);
            Assert.Empty(Banners());
            Run("wait 5");
            Assert.Contains("[sound] play ieeaaahhh", output);
        }

        [Fact]
        public void SwimmingMovesForwardSteersAndIsFollowed()
        {
            Run("start", "wait 4.1");
            float x = Player.position.x;
            Run("up 0.5");

            // Forward speed is 5.25 per second and climb is 5.5 per second. Half a second gives
            // 2.625 along x and 2.75 up from y = 0, within 0.05.
            Assert.Equal(5.25 * 0.5, Player.position.x - x, 0.05);
            Assert.Equal(5.5 * 0.5, Player.position.y, 0.05);
            Assert.Equal(Player.position.x, Camera.main.transform.position.x, 0.15);
            Run("down 0.2", "wait 0.1");
            Assert.Equal(Player.position.y, Giant.transform.position.y, 3);

            Transform first = GameObject.FindGameObjectWithTag("MainCamera").GetComponentsInChildren<SpriteRenderer>().First(s => s.name == "Background 1").transform;
            Transform second = GameObject.FindGameObjectWithTag("MainCamera").GetComponentsInChildren<SpriteRenderer>().First(s => s.name == "Background 2").transform;
            Assert.True(first.GetComponent<SpriteRenderer>().enabled);
            float before = first.localPosition.x;
            Run("wait 1");
            Assert.True(first.localPosition.x < before);
            // The backgrounds scroll left. Within 60 seconds the first must end up to the right of
            // the second.
            Assert.True(RunUntil(() => first.localPosition.x > second.localPosition.x, 60));
        }

        [Fact]
        public void EatingGuppiesCountsChompsAndEveryTenthSpeedsUp()
        {
            Run("start", "wait 4");
            Assert.True(RunUntil(() => Flow.GetGuppyEatenCount() == 5, 10));

            // Ten chomp sounds are expected by the time the player's eaten count reaches 5.
            Assert.Equal(10, Count("[sound] play chomp_"));
            Assert.Equal("IsBiting", Player.GetComponent<Animator>().trigger);
            Assert.Contains("Kanji", Banners());
            Assert.True(RunUntil(() => Flow.GameSpeed == 2, 10));
            // One more frame after the speed-up; the eaten count must not have moved.
            Run("wait 0.02");
            Assert.Equal(5, Flow.GetGuppyEatenCount());
            Assert.Contains("SpeedUp", Banners());
            // Music pitch rises only slightly, to 1.002 at game speed 2.
            Assert.Equal(1.002f, Music.pitch, 4);
            Assert.Equal(2, Player.GetComponent<Animator>().speed);
            Assert.Equal(2, Giant.GetComponent<Animator>().speed);
        }

        [Fact]
        public void APlayerMealPushesTheGiantBackAndAGiantMealBringsItCloser()
        {
            Run("start");
            float distance = Distance();
            Player.GetComponent<BabyPiranha>().EatGuppy(UnityEngine.Object.FindObjectsOfType<Guppy>()[0]);
            // A player meal adds 0.2 to the distance, capped at 12, so 11.9 becomes 12.
            Assert.Equal(Math.Min(12, distance + 0.2f), Distance(), 3);
            distance = Distance();
            Giant.EatGuppy(UnityEngine.Object.FindObjectsOfType<Guppy>()[0]);
            // A giant meal takes 0.75 off the distance.
            Assert.Equal(distance - 0.75f, Distance(), 3);
            Run("wait 0.1");
            // After a frame the giant's x trails the player's by exactly that distance.
            Assert.Equal(Distance(), Player.position.x - Giant.transform.position.x, 2);
        }

        [Fact]
        public void ARainbowGuppyBoostsForTwoSeconds()
        {
            // Looks for the smallest seed whose first Random.Range(0f, 1f) is above 0.9. It then
            // seeds with it again before restarting, so the game's first draw is that value; the
            // checks below expect a rainbow guppy from it.
            int seed = 0;
            do
            {
                UnityEngine.Random.seed = ++seed;
            }
            while (UnityEngine.Random.Range(0f, 1f) <= 0.9f);
            UnityEngine.Random.seed = seed;
            // Restarted because the constructor already started the game under another seed.
            Program.Start();

            Run("start", "wait 4");
            Assert.True(RunUntil(() => Flow.GetGuppyEatenCount() == 1, 10));
            Run("wait 0.1");

            Assert.All(Player.GetComponentsInChildren<ParticleSystem>().Where(p => p.name.StartsWith("Rainbow")), p => Assert.True(p.isPlaying));
            Assert.Contains("RainbowSentence", Banners());
            Assert.Contains("[sound] play rainbowPickup", output);
            // The boost runs the player's animator at 1.5, dropping back to 1 after two seconds.
            Assert.Equal(1.5f, Player.GetComponent<Animator>().speed);
            Run("wait 2");
            Assert.Equal(1f, Player.GetComponent<Animator>().speed);
        }

        [Fact]
        public void TheGiantClosesInBitesThreeTimesAndTheLevelReloads()
        {
            // The scream falls between 8.9 and 9.1 seconds after start.
            Run("start", "wait 8.9");
            Assert.Equal(0, Count("[sound] play ieeaaahhh"));
            Run("wait 0.2");
            Assert.Equal(1, Count("[sound] play ieeaaahhh"));
            Assert.True(RunUntil(() => Count("[sound] play nomNomNom") == 1, 60));
            Assert.True(Bleed("SmallBleed").isPlaying && Bleed("BleedExplosion").isPlaying);
            // Index 1 skips the player's own Animator, which GetComponentsInChildren lists first.
            Assert.Equal("IsBitten", Player.GetComponentsInChildren<Animator>()[1].trigger);
            Assert.Equal("IsBiting", Giant.GetComponent<Animator>().trigger);
            Assert.True(RunUntil(() => Count("[sound] play nomNomNom") == 2, 60));
            Assert.True(Bleed("BigBleed").isPlaying);
            Assert.Equal(2, Count("[sound] play ahYaa"));
            Assert.True(RunUntil(() => Banners().Contains("Loser"), 60));

            Assert.Contains("[sound] play dead", output);
            Assert.True(Player.GetComponent<BabyPiranha>().IsDead());
            Assert.Equal(GameManager.InputAllowedEnum.GUI_ONLY, GameManager.InputAllowed);
            // GameOver must show within 5.1 s of the loss, and MainMenu within a second after
            // that. The reload resets x and the count.
            Assert.True(RunUntil(() => Canvases().Contains("GameOver"), 5.1f));
            Assert.True(RunUntil(() => Canvases().Contains("MainMenu"), 1));
            Assert.Equal(0, Player.position.x);
            Assert.Equal(0, Flow.GetGuppyEatenCount());
        }

        [Fact]
        public void AKanjiHomesInOnTheGiantAndPushesItBack()
        {
            Run("start", "wait 4");
            Assert.True(RunUntil(() => Banners().Contains("Kanji"), 10));
            float distance = 0;
            // distance is updated every frame until pouf is heard, so it holds the value from the
            // frame before the hit.
            Assert.True(RunUntil(() => { bool hit = Count("[sound] play pouf") == 1; distance = hit ? distance : Distance(); return hit; }, 10));

            Assert.Equal(distance + 0.5f, Distance(), 3);
            // itai must follow within 0.52 s.
            Assert.True(RunUntil(() => Count("[sound] play itai") == 1, 0.52f));
            Run("wait 0.1");
            Assert.DoesNotContain("Kanji", Banners());
            Assert.Equal(1, Count("[sound] play pouf"));
        }

        [Fact]
        public void TheCheckPointWinsShowsTheCountAndReloads()
        {
            Run("start", "wait 5");
            // Two units short of the checkpoint, which the player must reach within a second.
            Player.position = new Vector3(PiranhaScene.CheckPointX - 2, 0);
            Assert.True(RunUntil(() => Banners().Contains("Winner"), 1));

            Assert.Contains("[sound] play yatta", output);
            Text count = UnityEngine.Object.FindObjectsOfType<PiranhaCount>()[0].GetComponentsInChildren<Text>(true)[0];
            Assert.True(count.gameObject.activeInHierarchy);
            Assert.Equal(" X " + Flow.GetGuppyEatenCount(), count.text);
            // After the win a speed change no longer reaches the player's animator, which stays at
            // 1.
            GameManager.Events.PostNotification(9f, EventsManager.Events.OnSpeedChange);
            Assert.Equal(1, Player.GetComponent<Animator>().speed);
            Assert.True(RunUntil(() => Canvases().Contains("MainMenu"), 6));
            Assert.False(UnityEngine.Object.FindObjectsOfType<PiranhaCount>()[0].GetComponentsInChildren<Text>(true)[0].gameObject.activeInHierarchy);
        }

        [Fact]
        public void EscapePausesAndResumes()
        {
            Run("start", "wait 4.1", "esc");
            Vector3 paused = Player.position;

            // With time scale 0, a one second wait must leave the player where it was.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(new[] { "PauseManager" }, Canvases());
            Assert.Equal(GameManager.InputAllowedEnum.GUI_ONLY, GameManager.InputAllowed);
            Run("wait 1");
            Assert.Equal(paused, Player.position);
            Run("esc");
            Assert.Equal(1, Time.timeScale);
            Assert.Empty(Canvases());
            Assert.Equal(GameManager.InputAllowedEnum.ALL, GameManager.InputAllowed);
        }

        [Fact]
        public void QuitEndsTheProgram()
        {
            BabyPiranha baby = Player.GetComponent<BabyPiranha>();
            // The command echoes "quit"; Trim drops the line break added by Run's WriteLine.
            Assert.Equal("quit", Run("quit").Trim());

            Assert.True(Host.HasQuit);
            Assert.True(baby.IsDead());
        }

        [Fact]
        public void MusicAndSoundToggle()
        {
            Assert.Contains("[sound] pause music", Run("music"));
            Assert.False(Music.isPlaying);
            Assert.Contains("[sound] play music", Run("music"));
            // Music is playing again here, so this direct toggle stops it.
            AudioReference.ToggleMusic();
            Assert.False(Music.isPlaying);

            AudioReference.ToggleSound();
            // Sound is switched back on before asserting, so the last check hears chomp_1 again.
            string muted = Scene.Output(() => AudioReference.PlayChomp_1(Vector3.zero));
            AudioReference.ToggleSound();
            Assert.Empty(muted);
            Assert.Contains("chomp_1", Scene.Output(() => AudioReference.PlayChomp_1(Vector3.zero)));
        }

        [Fact]
        public void GuiScreensSwitchThroughTheManagers()
        {
            GameManager.Instance.GameComplete();
            Assert.Equal(new[] { "GameComplete" }, Canvases());
            GameManager.GUIManager.GameOver();
            Assert.Equal(new[] { "GameOver" }, Canvases());
            GameManager.GUIManager.LevelComplete();
            Assert.Equal(new[] { "LevelComplete" }, Canvases());
            // The first restart opens MainMenu; the second closes every canvas.
            GameManager.Instance.RestartGame();
            Assert.Equal(new[] { "MainMenu" }, Canvases());
            GameManager.Instance.RestartGame();
            Assert.Empty(Canvases());

            // 2 gives NONE and 7 gives ALL.
            GameManager.Instance.SetInputAllowedFromInt(2);
            Assert.Equal(GameManager.InputAllowedEnum.NONE, GameManager.InputAllowed);
            GameManager.Instance.SetInputAllowedFromInt(7);
            Assert.Equal(GameManager.InputAllowedEnum.ALL, GameManager.InputAllowed);
            // An unknown command answers with the list of commands.
            Assert.Equal(Program.Commands, Program.Execute("swim"));

            // A second GameManager must be gone one frame after it is created.
            GameManager second = (GameManager)UnityEngine.Object.Instantiate(GameManager.Instance);
            Host.RunFrame();
            Assert.True(second == null);
            // Posting OnLevelComplete here must not throw.
            GameManager.Events.PostNotification(null, EventsManager.Events.OnLevelComplete);
        }
    }
}
