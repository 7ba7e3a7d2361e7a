// Starts the game as the engine would and carries out the typed commands that stand in for the
// screen, the mouse and the native SDK's messages.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    public static class Game
    {
        public const float Step = 0.05f;
        public static TFGame.Server.GameServer Server;

        /// <summary>Server at NetManager's address, scenes registered, the first scene up; keepPrefs
        /// starts again on the same device, its PlayerPrefs kept.</summary>
        public static void Start(string address = "localhost:5000", bool keepPrefs = false)
        {
            Engine.Reset(keepPrefs);
            ZendaNix.Utils.TimeDic.Clear(); // the client's timers count on Time.time, which starts again at 0
            MagicOnion.Server.MagicOnionServer.Unregister(address);
            Server = new TFGame.Server.GameServer();
            Server.Start(address);
            Scenes.Register();
            SceneManager.LoadScene("Start_ATM_local");
            Wait(1f);
        }

        /// <summary>Game seconds run per real second at most: the battle scripts space their attacks by
        /// real time (Environment.TickCount: 100 ms a tower, 250 ms an enemy), which faster frames
        /// would turn into a few attacks a minute.</summary>
        public static float Speed = 20f;

        public static void Wait(float seconds)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (float t = 0; t < seconds - 1e-4f; t += Step)
            {
                Engine.Frame(Step);
                int ahead = (int)((t + Step) * 1000 / Speed - clock.ElapsedMilliseconds);
                if (ahead > 0) System.Threading.Thread.Sleep(ahead);
            }
        }

        public static string Run(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            string arg = parts.Length > 1 ? parts[1] : "", rest = parts.Length > 2 ? parts[2] : "";
            switch (parts[0])
            {
                case "type": // an InputField, or the Text an input field shows
                    var field = Member(arg);
                    if (field is Text shown) shown.text = rest;
                    else ((InputField)field).text = rest;
                    break;
                case "click":
                    int dot = arg.IndexOf('.'), slash = arg.IndexOf('/');
                    object target = slash >= 0 && (dot < 0 || dot > slash) ? Pressable(arg) : Member(arg);
                    // As in the engine, a control not interactable, not active or under a mask does not answer the pointer.
                    if (target is Selectable s && !(s.interactable && s.isActiveAndEnabled) || Covered(((Component)target).transform))
                        return arg + " is disabled\n";
                    if (target is Toggle toggle) toggle.isOn = !toggle.isOn;
                    else ((Button)target).onClick.Invoke();
                    break;
                case "call": Call(arg, rest); break;
                case "key": Input.PressKey(Enum.Parse<KeyCode>(arg)); break;
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return "";
                case "show": return Show(parts.Length > 1 ? line.Trim().Substring(5) : "");
                default: throw new ArgumentException("unknown command " + parts[0]);
            }
            Wait(0.2f);
            return "";
        }

        /// <summary>Every active Text: its object's path and its text.</summary>
        public static string Show(string filter = "")
        {
            var sb = new StringBuilder();
            foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>())
            {
                string path = Path(text.transform), line = path + ": " + text.text;
                if (!string.IsNullOrEmpty(text.text) && (filter.Length == 0 || line.Contains(filter))) sb.AppendLine(line);
            }
            return sb.ToString();
        }

        /// <summary>An active Cover (a mask the scene lays over its entry) beside the object or one of its parents.</summary>
        static bool Covered(Transform t)
        {
            var covers = UnityEngine.Object.FindObjectsOfType<Cover>();
            for (; t.parent != null; t = t.parent)
                if (covers.Any(c => c.transform != t && c.transform.parent == t.parent)) return true;
            return false;
        }

        static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

        /// <summary>The active component whose type has this name ("Type#n": the n-th of them, for rows
        /// and tabs), else the one on the object of this name.</summary>
        public static Component Component(string typeName)
        {
            var parts = typeName.Split('#');
            var all = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>();
            return all.Where(c => c.GetType().Name == parts[0]).Skip(parts.Length > 1 ? int.Parse(parts[1]) - 1 : 0).FirstOrDefault()
                ?? all.FirstOrDefault(c => c.name == typeName)
                ?? throw new ArgumentException("no active " + typeName);
        }

        /// <summary>"Component.field": the field's value; "Component.field/child": the control the code
        /// finds under the field's object (Transform.Find).</summary>
        static object Member(string spec)
        {
            var (component, name) = Split(spec);
            var path = name.Split('/', 2);
            var field = component.GetType().GetField(path[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new ArgumentException("no field " + spec);
            var value = field.GetValue(component);
            if (path.Length == 1) return value;
            var owner = value is GameObject go ? go.transform : ((Component)value).transform;
            return owner.Find(path[1]).GetComponent<Selectable>();
        }

        /// <summary>"a/b/c": the Button of the active object at that path (a row the code made).</summary>
        static Button Pressable(string path) =>
            (GameObject.Find(path) ?? throw new ArgumentException("no object " + path)).GetComponent<Button>();

        static void Call(string spec, string args)
        {
            var (component, name) = Split(spec);
            var given = args.Length == 0 ? new string[0] : args.Split(' ');
            var method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == given.Length)
                ?? throw new ArgumentException("no method " + spec + " taking " + given.Length);
            var values = method.GetParameters().Select((p, i) => Arg(given[i], p.ParameterType)).ToArray();
            method.Invoke(component, values);
        }

        /// <summary>An argument as a scene's listener holds it: an enum by name, a component by its object's name.</summary>
        static object Arg(string text, Type type) =>
            type.IsEnum ? Enum.Parse(type, text)
            : typeof(Component).IsAssignableFrom(type) ? GameObject.Find(text).GetComponent(type)
            : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

        static (Component, string) Split(string spec)
        {
            int dot = spec.IndexOf('.');
            return (Component(spec.Substring(0, dot)), spec.Substring(dot + 1));
        }
    }
}
