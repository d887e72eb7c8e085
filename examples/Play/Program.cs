/*
 * Runs the game as a text console: Main sets the data path, builds the scene through Scene.Start,
 * then reads standard input one line at a time. Each line is echoed, split into words and passed
 * to Run. Run turns a few commands into Scene.Click, Host calls for time, keys, pause and quit, or
 * a Show listing of the visible panels. An exception from a command is printed, and the loop goes
 * on with the next line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Hoops.Game;
using Hoops.UI;
using Hoops.Util;

namespace Hoops.Play
{
    /// <summary>
    /// The start: builds the scene, then reads one player command a line from standard input.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            // HOOPS_DATA wins when it is set; otherwise the path is the userdata folder under the
            // working directory.
            Host.DataPath = Environment.GetEnvironmentVariable("HOOPS_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "userdata");
            Scene.Start();

            string line;
            // HasQuit is tested before reading, so after a quit command no further line is read;
            // ReadLine gives null at end of input.
            while (!Host.HasQuit && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                // Runs of spaces count as one separator; a blank line gives no words, and Run
                // reports it as an unknown command.
                string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                try
                {
                    Run(words);
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            // Also reached at end of input, not only after a quit command.
            Host.Quit();
        }

        static void Run(string[] words)
        {
            string command = words.Length == 0 ? "" : words[0];
            // Each command needs its exact word count, so "click GameController" with no method
            // name falls through to unknown command.
            if (command == "click" && words.Length == 3)
            {
                string problem = Scene.Click(words[1], words[2]);
                if (problem != null) Console.WriteLine(problem);
            }
            else if (command == "wait" && words.Length == 2)
            {
                // InvariantCulture reads "0.5" the same in any locale; text that is not a number
                // throws, and Main prints the error.
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            }
            else if (command == "key" && words.Length == 2 && words[1] == "escape")
            {
                Host.HoldKey(KeyCode.Escape);
                // One frame runs right after the key is held, so that frame sees the key.
                Host.Frame();
            }
            else if (command == "pause" && words.Length == 2 && (words[1] == "on" || words[1] == "off"))
            {
                Host.Pause(words[1] == "on");
            }
            else if (command == "show")
            {
                Show();
            }
            else if (command == "quit")
            {
                Host.Quit();
            }
            else
            {
                Console.WriteLine("unknown command: " + string.Join(" ", words));
            }
        }

        /// <summary>
        /// What a screenshot would show: each visible panel (IsActive, and not hidden by the scene) with
        /// its texts, buttons and images.
        /// </summary>
        static void Show()
        {
            // A panel counts as visible only if it is IsActive and its CanvasGroup is
            // interactable, which keeps out the house banner that Scene.Build hides.
            foreach (BaseUI panel in MonoSingleton<GameController>.Instance.GetComponentsInChildren<BaseUI>().Where(x => x.IsActive && x.GetComponent<CanvasGroup>().interactable))
            {
                Console.WriteLine("[" + panel.name + "]");
                // The panel's own components are included along with nested ones. Each component
                // prints under at most one branch, tested in the order Text, Button, Image. Empty
                // texts and images with no sprite are skipped.
                foreach (Component c in panel.GetComponentsInChildren<Component>())
                {
                    if (c is Text text && text.text != "")
                        Console.WriteLine("  " + c.name + ": " + text.text.Replace("\n", " / "));
                    else if (c is Button button)
                        Console.WriteLine("  " + c.name + " (button" + (button.interactable ? ")" : ", not interactable)"));
                    else if (c is Image image && image.sprite != null)
                        Console.WriteLine("  " + c.name + " <" + image.sprite.name + ">");
                }
            }
        }
    }
}
