/*
 * Reads text command lines and plays the game through Engine, one frame at a time. Execute splits
 * a line into words (double quotes keep spaces together), dispatches on the first word and writes
 * any result or error message to the given writer. Tap and Drag send UI objects (those with a
 * RectTransform) through Engine's click and drag calls, and move the simulated mouse for world
 * objects, whose screen points come from a camera. Every action ends with at least one
 * Engine.Step, so its effect has run before the next line is read. Show prints the active
 * hierarchy with the state of its common UI components.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using StandIn;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The commands that play the game: wait SECONDS, tap PATH, drag FROM TO, key KEY, type PATH TEXT, show PATH, scene.
    /// A PATH is a '/'-path of active objects from a root (quote it when it holds spaces); FROM and TO may also be screen points "x,y".</summary>
    public static class Commands
    {
        /// <summary>
        /// A missing argument raises ArgumentOutOfRangeException from the List indexer, which is an
        /// ArgumentException, so the filter below reports it as an error line like the others; any
        /// other exception type escapes to the caller.
        /// </summary>
        public static void Execute(string line, TextWriter output)
        {
            List<string> args = Split(line);
            // The test runs after quotes are stripped, so a quoted "#..." first word is skipped
            // too.
            if (args.Count == 0 || args[0].StartsWith("#"))
            {
                return;
            }
            try
            {
                switch (args[0])
                {
                    case "wait":
                        // For example, "wait 0.5" runs 30 frames.
                        Wait(float.Parse(args[1], CultureInfo.InvariantCulture));
                        break;
                    case "tap":
                        Tap(Find(args[1]));
                        break;
                    case "drag":
                        Drag(args[1], args[2]);
                        break;
                    case "key":
                        // Parsing ignores case, so "space" and "Space" name the same key; an
                        // unknown name throws ArgumentException. Exactly one frame follows the
                        // press.
                        Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1], true));
                        Engine.Step();
                        break;
                    case "type":
                        // Every word after the path is joined back with single spaces, so runs of
                        // spaces collapse unless the text is quoted. With no text the field gets
                        // an empty string.
                        Type(Find(args[1]), string.Join(" ", args.GetRange(2, args.Count - 2)));
                        break;
                    case "show":
                        Show(Find(args[1]).transform, 0, output);
                        break;
                    case "scene":
                        output.WriteLine("scene: " + SceneManager.GetActiveScene().name);
                        break;
                    default:
                        output.WriteLine("unknown command: " + args[0]);
                        break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException)
            {
                output.WriteLine("error: " + e.Message);
            }
        }

        /// <summary>Runs 1/60 s frames for that much time; while a web request is in flight each frame also takes real time,
        /// as on a device, so its reply can come.</summary>
        public static void Wait(float seconds)
        {
            // Frames run while i < seconds*60 minus a small margin, which absorbs float rounding
            // that would push a product like 6 slightly above a whole number and add a frame. 0.5
            // gives 29.999, so 30 frames. Zero or negative seconds run none, and 1/120 s still
            // runs one.
            for (int i = 0; i < seconds * 60 - 1e-3f; i++)
            {
                if (Engine.WebRequestsPending)
                {
                    // Integer division gives 16 ms, close to a 60 Hz frame.
                    System.Threading.Thread.Sleep(1000 / 60);
                }
                Engine.Step();
            }
        }

        /// <summary>The active object at path, or an InvalidOperationException.</summary>
        public static GameObject Find(string path)
        {
            // GameObject.Find only returns active objects, and a leading '/' anchors the path at a
            // root.
            GameObject go = GameObject.Find(path);
            if (go == null)
            {
                throw new InvalidOperationException("no active object at " + path);
            }
            return go;
        }

        /// <summary>A press and release: through the EventSystem for UI, through the mouse for world objects.</summary>
        public static void Tap(GameObject go)
        {
            if (IsUI(go))
            {
                Engine.Click(go);
                Engine.Step();
                return;
            }
            // Down and up fall on separate frames, so input code that polls once per frame sees
            // both.
            Engine.MousePosition = ScreenPoint(go);
            Engine.SetMouseButton(0, true);
            Engine.Step();
            Engine.SetMouseButton(0, false);
            Engine.Step();
        }

        /// <summary>Drags a UI object through its drag handlers, or the mouse between two world points over a few frames.</summary>
        public static void Drag(string from, string to)
        {
            // The target is resolved before the source, so a bad TO is reported before a bad FROM.
            // Any string that is not exactly "x,y" is treated as a path.
            GameObject target = IsPoint(to) ? null : Find(to);
            Vector3 end = target != null ? ScreenPoint(target) : Point(to);
            GameObject source = IsPoint(from) ? null : Find(from);
            // The EventSystem route needs a drag handler on the source itself. Any other source,
            // UI or not, is dragged with the mouse from its ScreenPoint.
            if (source != null && source.GetComponent<IBeginDragHandler>() != null)
            {
                Engine.DragUI(source, end, target);
                return;
            }
            Vector3 start = source != null ? ScreenPoint(source) : Point(from);
            Engine.MousePosition = start;
            Engine.SetMouseButton(0, true);
            Engine.Step();
            // Moves of about 12 px per frame, as a finger does, so a drag starts on the object it was pressed on.
            float distance = Vector3.Distance(start, end);
            // A 100 px drag gives ceil(8.33) = 9 moves of about 11.1 px each. A zero-length drag
            // still makes one move. The last move has i/steps = 1, so it lands exactly on the end
            // point.
            int steps = Mathf.Max(1, Mathf.CeilToInt(distance / 12f));
            for (int i = 1; i <= steps; i++)
            {
                Engine.MousePosition = Vector3.Lerp(start, end, (float)i / steps);
                Engine.Step();
            }
            Engine.SetMouseButton(0, false);
            Engine.Step();
        }

        /// <summary>
        /// Assigns the whole string in one step rather than one character at a time. Only
        /// UnityEngine.UI.InputField is accepted, and its absence throws InvalidOperationException,
        /// which Execute reports.
        /// </summary>
        private static void Type(GameObject go, string text)
        {
            InputField field = go.GetComponent<InputField>();
            if (field == null)
            {
                throw new InvalidOperationException(go.name + " has no InputField");
            }
            field.text = text;
            Engine.Step();
        }

        /// <summary>
        /// An inactive object is skipped along with its whole subtree. Each level indents two
        /// spaces. A line might read "  Button sprite=btn alpha=0.5 \"OK\" (disabled)". Alpha is
        /// printed only below 1 and, like slider values, with up to two decimals in invariant
        /// culture.
        /// </summary>
        private static void Show(Transform t, int depth, TextWriter output)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            StringBuilder sb = new StringBuilder(new string(' ', depth * 2)).Append(t.name);
            Text text = t.GetComponent<Text>();
            TMP_Text tmp = t.GetComponent<TMP_Text>();
            Slider slider = t.GetComponent<Slider>();
            Toggle toggle = t.GetComponent<Toggle>();
            InputField field = t.GetComponent<InputField>();
            Selectable selectable = t.GetComponent<Selectable>();
            Image image = t.GetComponent<Image>();
            if (image != null && !string.IsNullOrEmpty(image.sprite?.name)) sb.Append(" sprite=").Append(image.sprite.name);
            if (image != null && image.color.a < 1f) sb.Append(" alpha=").Append(image.color.a.ToString("0.##", CultureInfo.InvariantCulture));
            if (text != null) sb.Append(" \"").Append(text.text).Append('"');
            if (tmp != null) sb.Append(" \"").Append(tmp.text).Append('"');
            if (field != null) sb.Append(" [").Append(field.text).Append(']');
            if (slider != null) sb.Append(" value=").Append(slider.value.ToString("0.##", CultureInfo.InvariantCulture));
            if (toggle != null) sb.Append(toggle.isOn ? " on" : " off");
            if (selectable != null && !selectable.interactable) sb.Append(" (disabled)");
            output.WriteLine(sb.ToString());
            for (int i = 0; i < t.childCount; i++)
            {
                Show(t.GetChild(i), depth + 1, output);
            }
        }

        /// <summary>
        /// A RectTransform is what marks an object as UI everywhere in this class.
        /// </summary>
        private static bool IsUI(GameObject go)
        {
            return go.transform is RectTransform;
        }

        /// <summary>The screen point of an object: UI objects sit at their screen position; world objects are seen through the scene camera.</summary>
        public static Vector3 ScreenPoint(GameObject go)
        {
            if (IsUI(go))
            {
                return go.transform.position;
            }
            // The camera named SceneCamera3D is used when it is active; otherwise any Camera found
            // is used.
            GameObject cam = GameObject.Find("SceneCamera3D");
            Camera camera = cam != null ? cam.GetComponent<Camera>() : UnityEngine.Object.FindObjectOfType<Camera>();
            return camera.WorldToScreenPoint(go.transform.position);
        }

        /// <summary>
        /// Exactly two comma-separated parts must both parse as invariant floats, so "10,20" is a
        /// point but "10,20,0" and "a,b" are paths. NumberStyles.Float allows surrounding spaces,
        /// as in "10, 20", but the line must quote that to keep it one word.
        /// </summary>
        private static bool IsPoint(string s)
        {
            string[] p = s.Split(',');
            return p.Length == 2 && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out _)
                && float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out _);
        }

        /// <summary>
        /// Only called after IsPoint has accepted the string; z is always 0.
        /// </summary>
        private static Vector3 Point(string s)
        {
            string[] p = s.Split(',');
            return new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture), 0);
        }

        /// <summary>
        /// A quote toggles quoting and is dropped. It also starts a word, so "" yields an empty
        /// argument. tap "Canvas/Play Button" gives ["tap", "Canvas/Play Button"], and a"b c"d
        /// gives one word, "ab cd". An unclosed quote keeps the rest of the line as one word.
        /// </summary>
        private static List<string> Split(string line)
        {
            List<string> args = new List<string>();
            StringBuilder cur = null;
            bool quoted = false;
            foreach (char c in line.Trim())
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    cur = cur ?? new StringBuilder();
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (cur != null) args.Add(cur.ToString());
                    cur = null;
                }
                else
                {
                    (cur = cur ?? new StringBuilder()).Append(c);
                }
            }
            if (cur != null) args.Add(cur.ToString());
            return args;
        }
    }
}
