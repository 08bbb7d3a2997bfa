// Does the engine's part: passes the user's typed commands on as clicks, text, keys and mouse moves,
// runs the frames, and prints what a user sees of the screen.
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Host;
using UnityEngine.UI;

namespace Example
{
    public static class Commands
    {
        /// <summary>
        /// Carries out one command line, then runs one frame, or N for `frames N`.
        /// </summary>
        public static void Run(string line, TextWriter output)
        {
            // Splits into at most three words, so the third keeps its spaces: "type NameField Red
            // Wolf" gives type, NameField and "Red Wolf". An object's name therefore reaches Find
            // only up to its first space, and an empty line gives one empty word, which falls to
            // default.
            string[] words = line.Trim().Split(' ', 3);
            // Every command, even an unknown one, runs one frame afterwards; only `frames` changes
            // that count.
            int frames = 1;
            switch (words[0])
            {
                case "click":
                    Button button = Find<Button>(words, output);
                    // A locked button is ignored without a message; Find reports only a missing
                    // one.
                    if (button != null && button.interactable) { button.onClick.Invoke(); }
                    break;
                case "type":
                    InputField field = Find<InputField>(words, output);
                    // Replaces the whole text; with no third word the field is emptied.
                    if (field != null && field.interactable) { field.text = words.Length > 2 ? words[2] : string.Empty; }
                    break;
                case "toggle":
                    Toggle toggle = Find<Toggle>(words, output);
                    if (toggle != null && toggle.interactable) { toggle.isOn = !toggle.isOn; }
                    break;
                case "key":
                    // The key must be a KeyCode name, matched by case; the optional third word is
                    // a whole-number press count, 1 when absent, and int.Parse throws
                    // FormatException on anything else.
                    if (words.Length > 1 && System.Enum.IsDefined(typeof(KeyCode), words[1]))
                    { Input.Press(System.Enum.Parse<KeyCode>(words[1]), words.Length > 2 ? int.Parse(words[2]) : 1); }
                    else { output.WriteLine("no such key: " + line); }
                    break;
                case "mouse":
                    // Both numbers are read with the invariant culture, so the decimal separator
                    // is a point, as in "mouse 1.5 -2".
                    Input.MoveMouse(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "frames":
                    // Does nothing itself, and "frames 0" runs no frame.
                    frames = int.Parse(words[1]);
                    break;
                case "show":
                    // Only roots start a walk, and Show goes down from each, so children are not
                    // printed again as roots.
                    foreach (Transform t in Object.FindObjectsOfType<Transform>())
                    {
                        if (t.parent == null) { Show(t, 0, output); }
                    }
                    break;
                default:
                    output.WriteLine("no such command: " + line);
                    break;
            }
            // Stops early once Application.isPlaying is false, so frames after a quit are not run.
            for (int i = 0; i < frames && Application.isPlaying; i++) { Engine.Frame(); }
        }

        private static T Find<T>(string[] words, TextWriter output) where T : Component
        {
            GameObject found = words.Length > 1 ? GameObject.Find(words[1]) : null;
            T component = found == null ? null : found.GetComponent<T>();
            // The message names everything after the command word, e.g. "no Toggle named Clan",
            // and ends at "named " when no name was given; callers then get null and skip the
            // action.
            if (component == null) { output.WriteLine("no " + typeof(T).Name + " named " + string.Join(" ", words, 1, words.Length - 1)); }
            return component;
        }

        /// <summary>
        /// One line per active object, indented by depth, with what a user sees of it.
        /// </summary>
        private static void Show(Transform t, int depth, TextWriter output)
        {
            // An inactive object is left out with its whole subtree, since the recursion below is
            // never reached.
            if (!t.gameObject.activeSelf) { return; }
            StringBuilder line = new StringBuilder(new string(' ', 2 * depth) + t.name);
            Text text = t.GetComponent<Text>();
            // Newlines are escaped so that each object stays on one output line; the colour prints
            // through Color.ToString.
            if (text != null && text.enabled) { line.Append(" \"" + text.text.Replace("\n", "\\n") + "\" " + text.color); }
            InputField field = t.GetComponent<InputField>();
            if (field != null) { line.Append(" [" + field.text + "]"); }
            Toggle toggle = t.GetComponent<Toggle>();
            if (toggle != null) { line.Append(toggle.isOn ? " on" : " off"); }
            Selectable selectable = t.GetComponent<Selectable>();
            // Button, Toggle, InputField and Slider all derive from Selectable in Unity UI, so
            // this one check marks any of them that is not interactable.
            if (selectable != null && !selectable.interactable) { line.Append(" locked"); }
            Slider slider = t.GetComponent<Slider>();
            if (slider != null) { line.Append(" slider " + slider.value.ToString(CultureInfo.InvariantCulture)); }
            Camera camera = t.GetComponent<Camera>();
            if (camera != null) { line.Append(camera.enabled ? " camera on" : " camera off"); }
            Renderer renderer = t.GetComponent<Renderer>();
            if (renderer != null) { line.Append(" colour " + renderer.material.color); }
            if (camera != null || t.GetComponent<Rigidbody>() != null) { line.Append(" at " + t.position); }
            output.WriteLine(line);
            // Children go in index order, each two spaces further in.
            for (int i = 0; i < t.childCount; i++) { Show(t.GetChild(i), depth + 1, output); }
        }
    }
}
