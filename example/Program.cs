/*
 * Drives the game from a console. Start clears the host, sets a 1600 by 900 screen, registers
 * PiranhaScene.Build as level 0, loads it and runs half a second. Main then feeds each input line
 * to Execute until input ends or the game quits. Execute turns a command into axis, key or button
 * input followed by frames of play, and Status reads the outcome back from the scene by tag.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Framework;
using Piranha;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// The program's start: loads the game's scene as level 0 and turns typed commands into
    /// input, one a line, printing a status line after each.
    /// </summary>
    public static class Program
    {
        public const string Commands = "commands: start, quit, music, up S, down S, wait S, esc (S in seconds)";

        public static void Main()
        {
            Console.WriteLine(Start());
            string line;
            // HasQuit is checked before each read, so the loop stops right after the command that
            // quits rather than waiting for another line.
            while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine(Execute(line));
            }
        }

        /// <summary>Loads the scene and lets the splash screen open the main menu.</summary>
        public static string Start()
        {
            Host.Reset();
            Host.SetScreenSize(1600, 900);
            Host.RegisterLevel(0, PiranhaScene.Build);
            Host.LoadLevel(0);
            Host.RunSeconds(0.5f);
            return Status();
        }

        /// <summary>Carries out one command and answers with the status line.</summary>
        public static string Execute(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0;
            // A command takes at most one argument, a non-negative number read with the invariant
            // culture: "up 1.5" runs 1.5 s, while "up -1", "up 1,5" or "up 1 2" fall through to
            // the command list.
            bool timed = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
            // A single word leaves seconds at 0, so a bare "up" sets and clears the axis without
            // running a frame, and "start 5" still clicks, ignoring the number.
            string command = words.Length == 1 || timed ? words[0] : "";
            switch (command)
            {
                case "start":
                    return Click<StartNewGame>();
                case "quit":
                    return Click<QuitGame>();
                case "music":
                    GameManager.Instance.OnToggleMusic();
                    Host.RunFrame();
                    break;
                case "up":
                case "down":
                    Host.SetAxis("Vertical", command == "up" ? 1 : -1);
                    // RunSeconds runs round(seconds / 0.02) frames, so 1.5 s is 75 frames of held
                    // input.
                    Host.RunSeconds(seconds);
                    Host.SetAxis("Vertical", 0);
                    break;
                case "wait":
                    Host.RunSeconds(seconds);
                    break;
                case "esc":
                    // Held for one frame and released in the next, so the key reads as pressed
                    // down in the first frame and let go in the second.
                    Host.SetKey(KeyCode.Escape, true);
                    Host.RunFrame();
                    Host.SetKey(KeyCode.Escape, false);
                    Host.RunFrame();
                    break;
                default:
                    return Commands;
            }
            return Status();
        }

        /// <summary>Clicks the main menu's button that carries T, only while the menu is shown.</summary>
        static string Click<T>() where T : Component
        {
            // Takes the first active T under GUIManager, so the scene must hold one.
            T button = GameObject.FindGameObjectWithTag("GUIManager").GetComponentsInChildren<T>()[0];
            if (!button.transform.parent.GetComponent<Canvas>().enabled)
            {
                return "the main menu is not open";
            }
            button.GetComponent<Button>().onClick.Invoke();
            Host.RunFrame();
            return Status();
        }

        public static string Status()
        {
            if (Host.HasQuit)
            {
                return "quit";
            }
            Transform player = GameObject.FindGameObjectWithTag("Player").transform;
            Transform giant = GameObject.FindGameObjectWithTag("GiantPiranha").transform;
            GameFlowController flow = PiranhaGameManager.GameFlowController;
            string canvases = string.Join(" ", GameObject.FindGameObjectWithTag("GUIManager").GetComponentsInChildren<ToggleCanvas>()
                .Where(c => c.GetCanvas() != null && c.GetCanvas().enabled).Select(c => c.name));
            string banners = string.Join(" ", GameObject.FindGameObjectWithTag("ScreenInvaders").GetComponentsInChildren<AbstractScreenInvader>()
                .Select(b => b.name.Replace("(Clone)", "")));
            return string.Format(CultureInfo.InvariantCulture,
                "t={0:0.00} player={1} giant={2} speed={3} eaten={4} input={5} timeScale={6} canvases=[{7}] banners=[{8}]",
                UnityEngine.Time.time, player.position, giant.position, flow.GameSpeed, flow.GetGuppyEatenCount(),
                GameManager.InputAllowed, UnityEngine.Time.timeScale, canvases, banners);
        }
    }
}
