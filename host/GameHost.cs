// The host's commands: click, press, release, hover, unhover, type, slide, toggle, key, wait, screen, quit. Each
// command but wait is followed by one frame, so what it sets off takes effect as it would in the running game.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Drives the game from text commands, one command per line, on the engine loop's own time.
    /// </summary>
    public class GameHost
    {
        /// <summary>The time the host runs after it has made the first scene, before it takes commands.</summary>
        public const float StartSeconds = 1f;

        public bool Ended { get { return EngineLoop.QuitRequested; } }

        /// <summary>A new run of the program: everything made anew, the main menu loaded and run for a moment.</summary>
        public static GameHost Start()
        {
            // The engine is reset before anything is registered or built, so nothing from an
            // earlier run stays behind.
            EngineLoop.Reset();
            Scenes.Register();
            EngineLoop.Build(Globals.Make);
            EngineLoop.LoadScene("MainMenu");
            var host = new GameHost();
            // Runs StartSeconds (1 s) before returning, so the first command finds the menu
            // already started.
            EngineLoop.Run(StartSeconds);
            return host;
        }

        public void Execute(string line)
        {
            // Splits into at most two words, the command and the rest, so that "type" keeps the
            // spaces of its text. A blank line has no words and runs no frame.
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string command = words[0];
            string rest = words.Length > 1 ? words[1].Trim() : "";
            switch (command)
            {
                // quit, wait and screen return without the frame below. wait runs its own time,
                // and screen only reads.
                case "quit":
                    EngineLoop.QuitRequested = true;
                    return;
                case "wait":
                    // Invariant culture, so "0.5" reads the same under any locale. A missing or
                    // malformed number throws.
                    EngineLoop.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    return;
                case "screen":
                    Console.Write(Screen());
                    return;
                case "click":
                    Click(rest);
                    break;
                case "press":
                    Item(rest)?.SimulateDown();
                    break;
                case "release":
                {
                    // Sends up and then release, in that order. A null item (missing, itemless or
                    // covered) is skipped.
                    tk2dUIItem item = Item(rest);
                    item?.SimulateUp();
                    item?.SimulateRelease();
                    break;
                }
                case "hover":
                    Hover(rest, true);
                    break;
                case "unhover":
                    Hover(rest, false);
                    break;
                case "type":
                {
                    // "type PATH TEXT": the text is everything after the first space, and with
                    // none it sets an empty text.
                    string[] parts = rest.Split(new[] { ' ' }, 2);
                    tk2dUITextInput input = Component<tk2dUITextInput>(parts[0]);
                    if (input != null) input.Text = parts.Length > 1 ? parts[1] : "";
                    break;
                }
                case "slide":
                {
                    // "slide PATH VALUE", with the value read in invariant culture.
                    string[] parts = rest.Split(' ');
                    tk2dUIScrollbar bar = Component<tk2dUIScrollbar>(parts[0]);
                    if (bar != null) bar.Value = float.Parse(parts[1], CultureInfo.InvariantCulture);
                    break;
                }
                case "toggle":
                {
                    tk2dUIToggleButton toggle = Component<tk2dUIToggleButton>(rest);
                    if (toggle != null) toggle.IsOn = !toggle.IsOn;
                    break;
                }
                case "key":
                    // The key name is matched ignoring case. A name that KeyCode lacks makes
                    // Enum.Parse throw.
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
                    break;
                default:
                    Console.WriteLine("unknown command: " + command);
                    return;
            }
            // The one frame after each command, so what the command set off takes effect before
            // the next one.
            EngineLoop.Frame();
        }

        /// <summary>
        /// Null when nothing is found, when it has no tk2dUIItem, or when it is covered. The first
        /// two print their reason in Component, and the third prints it in Covered.
        /// </summary>
        private static tk2dUIItem Item(string path)
        {
            tk2dUIItem item = Component<tk2dUIItem>(path);
            return item != null && !Covered(path, item.gameObject) ? item : null;
        }

        /// <summary>Clicks a tk2dUIItem, or a uGUI button.</summary>
        private static void Click(string path)
        {
            GameObject go = Find(path);
            if (go == null || Covered(path, go)) return;
            tk2dUIItem item = go.GetComponent<tk2dUIItem>();
            UnityEngine.UI.Button button = go.GetComponent<UnityEngine.UI.Button>();
            // An item wins over a uGUI button on the same object.
            if (item != null) item.SimulateClick();
            else if (button != null) button.onClick.Invoke();
            else Console.WriteLine(path + " has nothing to click");
        }

        /// <summary>Hovers a tk2dUIItem, or a uGUI object's pointer handlers.</summary>
        private static void Hover(string path, bool over)
        {
            GameObject go = Find(path);
            if (go == null) return;
            tk2dUIItem item = go.GetComponent<tk2dUIItem>();
            if (item != null)
            {
                if (over) item.HoverOver(); else item.HoverOut();
                return;
            }
            var data = new UnityEngine.EventSystems.PointerEventData();
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                if (over) (mb as UnityEngine.EventSystems.IPointerEnterHandler)?.OnPointerEnter(data);
                else (mb as UnityEngine.EventSystems.IPointerExitHandler)?.OnPointerExit(data);
            }
        }

        /// <summary>True, and says so, when something over the object takes its click: a window that a window manager
        /// shows, when the object is in none (windows lie in front of the rest), or else a live collider of no item in
        /// front of the object at its x/y (the level's UI blocker).</summary>
        private static bool Covered(string path, GameObject go)
        {
            // The trailing "/" keeps a window at "A/B" from claiming an object at "A/BC/X".
            string at = go.transform.Path + "/";
            GameObject cover = null;
            foreach (wqWindowManager manager in UnityEngine.Object.FindObjectsOfType<wqWindowManager>())
                foreach (wqWindowCustomClip window in manager.GetComponentsInChildren<wqWindowCustomClip>())
                {
                    // An object inside any window is never covered, even by windows in front of
                    // that one. Otherwise the last window found is reported as the cover.
                    if (at.StartsWith(window.transform.Path + "/")) return false;
                    cover = window.gameObject;
                }
            if (cover == null)
            {
                Vector3 position = go.transform.position;
                // Only when no window was found: the first solid collider along -z that lies at a
                // smaller z than the object and is not itself an item. Buttons therefore never
                // cover each other.
                cover = Physics.RaycastAll(position, -Vector3.forward).Select(h => h.collider).FirstOrDefault(c => !c.isTrigger
                    && c.transform.position.z < position.z && c.GetComponent<tk2dUIItem>() == null)?.gameObject;
            }
            if (cover != null) Console.WriteLine(path + " is covered by " + cover.transform.Path);
            return cover != null;
        }

        /// <summary>
        /// Null, with a printed reason, when the object is missing or lacks T.
        /// </summary>
        private static T Component<T>(string path) where T : Component
        {
            GameObject go = Find(path);
            if (go == null) return null;
            T c = go.GetComponent<T>();
            if (c == null) Console.WriteLine(path + " has no " + typeof(T).Name);
            return c;
        }

        /// <summary>The active object at that hierarchy path, or whose path ends in it when only one does; "PATH#N" is
        /// the Nth of those that have or end in that path, in the screen's order (copies of one prefab share a name).</summary>
        public static GameObject Find(string path)
        {
            var active = EngineLoop.AllObjects.Where(o => o.activeInHierarchy).ToArray();
            // A '#' at the start, or one followed by no number, leaves the path as plain.
            // "Panel/Button#2" is the second active object whose path is "Panel/Button" or ends in
            // "/Panel/Button". N counts from 1, and 0 or anything past the count prints "no active
            // object".
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out int n))
            {
                string named = path.Substring(0, hash);
                var all = active.Where(o => o.transform.Path == named || o.transform.Path.EndsWith("/" + named)).ToArray();
                if (n >= 1 && n <= all.Length) return all[n - 1];
                Console.WriteLine("no active object " + path);
                return null;
            }
            // An exact path wins even when other paths also end in it.
            GameObject exact = active.FirstOrDefault(o => o.transform.Path == path);
            if (exact != null) return exact;
            var ending = active.Where(o => o.transform.Path.EndsWith("/" + path)).ToArray();
            if (ending.Length == 1) return ending[0];
            Console.WriteLine(ending.Length == 0 ? "no active object " + path : path + " is not unique");
            return null;
        }

        /// <summary>The scene's name, then each active object that shows something: its path and its text (with its
        /// colour, when not white), its sprite (unless fully transparent), or a slider's or progress bar's value; and
        /// "disabled" for a disabled sprite button.</summary>
        public static string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + Application.loadedLevelName);
            foreach (GameObject go in EngineLoop.AllObjects)
            {
                if (!go.activeInHierarchy) continue;
                Renderer renderer = go.GetComponent<Renderer>();
                // A disabled renderer hides the object from the listing entirely, including its
                // "disabled" note. Objects with no renderer are still listed.
                if (renderer != null && !renderer.enabled) continue;
                string shown = Shown(go);
                tk2dSpriteButton button = go.GetComponent<tk2dSpriteButton>();
                if (button != null && button.ButtonState == tk2dSpriteButton.eButtonState.kDisabled)
                    shown = shown == null ? "disabled" : shown + " disabled";
                if (shown != null) sb.AppendLine(go.transform.Path + ": " + shown);
            }
            return sb.ToString();
        }

        private static string Shown(GameObject go)
        {
            tk2dTextMesh mesh = go.GetComponent<tk2dTextMesh>();
            // Text is checked first, so an object with both text and a sprite shows its text.
            if (mesh != null) return "\"" + mesh.text + "\"" + (mesh.color == Color.white ? "" : " " + Hex(mesh.color));
            UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
            if (text != null) return "\"" + text.text + "\"";
            if (go.GetComponent<UnityEngine.UI.Image>() != null) return "[image]";
            tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
            // A transparent sprite returns null here, so a scrollbar or progress bar on the same
            // object is not listed.
            if (sprite != null && sprite.CurrentSprite != null) return sprite.color.a > 0f ? "[" + sprite.CurrentSprite.name + "]" : null;
            tk2dUIScrollbar scrollbar = go.GetComponent<tk2dUIScrollbar>();
            if (scrollbar != null) return scrollbar.Value.ToString("0.00", CultureInfo.InvariantCulture);
            tk2dUIProgressBar progress = go.GetComponent<tk2dUIProgressBar>();
            if (progress != null) return progress.Value.ToString("0.00", CultureInfo.InvariantCulture);
            return null;
        }

        /// <summary>A colour as #RRGGBB.</summary>
        private static string Hex(Color c)
        {
            // Each channel is scaled to 0–255 and rounded. For example, (1, 0.5, 0): 0.5 × 255 =
            // 127.5 rounds to even, giving 128, so the result is "#FF8000".
            return "#" + string.Concat(new[] { c.r, c.g, c.b }.Select(v => ((int)Math.Round(v * 255f)).ToString("X2")));
        }
    }
}
