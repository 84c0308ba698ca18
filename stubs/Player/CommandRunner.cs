// Part of the player: starts the game as Unity would and runs the typed commands, printing every
// log line, scene change and clip that starts playing. The tests drive the same class.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using OBTAVEL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Player
{
    public class CommandRunner
    {
        public const string Help = "commands: wait S | tap NAME | drag NAME X Y | click NAME | key KEY | scene | prefs | quit";

        readonly string prefs_file;
        readonly int seed;
        readonly List<string> output = new List<string>();

        /// <summary>Every line printed so far.</summary>
        public IReadOnlyList<string> Output { get { return output; } }

        public event Action<string> Printed;

        public bool HasQuit { get; private set; }

        /// <summary>prefs_file null keeps PlayerPrefs in memory; seed null takes one from the
        /// clock (it is printed, so a run can be repeated).</summary>
        public CommandRunner(string prefs_file = null, int? seed = null)
        {
            this.prefs_file = prefs_file;
            this.seed = seed ?? Environment.TickCount & 0xffff;
        }

        void Print(string line)
        {
            output.Add(line);
            Printed?.Invoke(line);
        }

        /// <summary>Loads PlayerPrefs, runs the game's start-up code and loads the scene (by
        /// default the settings' first scene).</summary>
        public void Start(string scene = null)
        {
            Application.logToConsole = false;
            Application.logMessageReceived += (condition, stack, type) =>
                Print(type == LogType.Log ? condition : type + ": " + condition + (type == LogType.Exception ? "\n" + stack : ""));
            SceneManager.activeSceneChanged += (from, to) => Print("[scene] " + to.name);
            AudioSource.clipStarted += source => Print("[sound] " + source.clip.name + (source.mute ? " (muted)" : ""));
            PlayerPrefs.Load(prefs_file);
            UnityEngine.Random.InitState(seed);
            Print("[player] seed " + seed + ". " + Help);
            SceneSetups.RegisterAll();
            StartUp(RuntimeInitializeLoadType.BeforeSceneLoad);
            scene = scene ?? OBTAVELSettings.settings.first_scene_name;
            if (!SceneManager.IsRegistered(scene))
                Print("[player] the scene " + scene + " has no set-up in the player");
            SceneManager.LoadFirstScene(scene);
            StartUp(RuntimeInitializeLoadType.AfterSceneLoad);
        }

        /// <summary>Calls the game's [RuntimeInitializeOnLoadMethod] methods, as Unity does at
        /// start.</summary>
        static void StartUp(RuntimeInitializeLoadType when)
        {
            // Only static methods declared in the assembly that holds OBTAVELSettings are found,
            // and only those whose load type matches the one passed in. Start passes
            // BeforeSceneLoad and then AfterSceneLoad, so methods marked for Unity's other load
            // types never run here, while Unity runs them at their own points of start-up.
            foreach (var type in typeof(OBTAVELSettings).Assembly.GetTypes())
                foreach (var method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var attribute = method.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>();
                    if (attribute != null && attribute.loadType == when)
                        method.Invoke(null, null);
                }
        }

        /// <summary>Runs one command line and returns what it printed.</summary>
        public string Execute(string line)
        {
            int from = output.Count;
            var words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length > 0)
                    Run(words);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Print("[player] " + e.Message + ". " + Help);
            }
            return string.Join("\n", output.Skip(from));
        }

        void Run(string[] words)
        {
            switch (words[0])
            {
                case "wait":
                    EngineLoop.Run(Number(words[1]));
                    break;
                case "tap":
                    Touch(Name(words, 1), null);
                    break;
                case "drag":
                    Touch(Name(words, 3), new Vector3(Number(words[words.Length - 2]), Number(words[words.Length - 1])));
                    break;
                case "click":
                    Click(Name(words, 1));
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    EngineLoop.RunFrame();
                    break;
                case "scene":
                    ListScene();
                    break;
                case "prefs":
                    foreach (var pair in PlayerPrefs.All())
                        Print(pair.Key + " = " + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
                    break;
                case "quit":
                    EngineLoop.Quit();
                    PlayerPrefs.Save();
                    HasQuit = true;
                    Print("[player] quit");
                    break;
                default:
                    Print("[player] unknown command " + words[0] + ". " + Help);
                    break;
            }
        }

        static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

        /// <summary>The object name: the words between the command and its numbers.</summary>
        static string Name(string[] words, int trailing)
        {
            int count = words.Length - 1 - (trailing - 1);
            if (count < 1)
                throw new ArgumentException("a name is missing");
            return string.Join(" ", words.Skip(1).Take(count));
        }

        GameObject Find(string name)
        {
            var all = EngineLoop.LiveObjects().Where(o => o.name == name).ToList();
            var found = all.FirstOrDefault(o => o.activeInHierarchy);
            if (found == null)
                Print("[player] " + (all.Count > 0 ? name + " is inactive" : "there is no object " + name));
            return found;
        }

        /// <summary>Presses on the object, moves to a world point if given, and releases.</summary>
        void Touch(string name, Vector3? to)
        {
            var target = Find(name);
            if (target == null)
                return;
            var collider = target.GetComponents<Collider2D>().FirstOrDefault(c => c.enabled);
            var camera = Camera.main;
            if (collider == null && target.GetComponent<RectTransform>() != null && target.GetComponents<IPointerDownHandler>().Length > 0)
            {
                TouchUI(target, to);
                return;
            }
            if (collider == null || camera == null)
            {
                Print("[player] " + name + (collider == null ? " cannot be touched: it has no enabled collider" : " cannot be touched: there is no main camera"));
                return;
            }
            var start = camera.WorldToScreenPoint(collider.bounds.center);
            Input.SetPointer(start, true);
            EngineLoop.RunFrame();
            if (to.HasValue)
            {
                var end = camera.WorldToScreenPoint(to.Value);
                const int steps = 10;
                for (int i = 1; i <= steps; i++)
                {
                    Input.SetPointer(Vector3.Lerp(start, end, i / (float)steps), true);
                    EngineLoop.RunFrame();
                }
                start = end;
            }
            Input.SetPointer(start, false);
            EngineLoop.RunFrame();
        }

        /// <summary>A press on a UI element (a slider, say), moved to a point in its canvas's
        /// units if given, and released: its pointer and drag handlers, as the event system calls
        /// them.</summary>
        void TouchUI(GameObject target, Vector3? to)
        {
            Vector2 start = target.transform.position;
            // Only pointer-down, drag and pointer-up handlers are called, straight on the target,
            // with a PointerEventData that has no event system. Unity's event system raycasts for
            // the target, also sends the potential-drag, begin-drag and end-drag events, and sends
            // a click when the press is released over the same object.
            var data = new PointerEventData(null) { position = start, pressPosition = start, pointerDrag = target };
            Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
            EngineLoop.RunFrame();
            for (int i = 1; to.HasValue && i <= 10; i++)
            {
                data.position = Vector2.Lerp(start, to.Value, i / 10f);
                Send<IDragHandler>(target, h => h.OnDrag(data));
                EngineLoop.RunFrame();
            }
            Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
            EngineLoop.RunFrame();
        }

        static void Send<T>(GameObject target, Action<T> call)
        {
            foreach (var handler in target.GetComponents<T>().Where(h => ((Behaviour)(object)h).isActiveAndEnabled))
            {
                try { call(handler); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        /// <summary>A click on a UI element: its pointer-click handlers, as the event system
        /// calls them.</summary>
        void Click(string name)
        {
            var target = Find(name);
            if (target == null)
                return;
            if (!target.GetComponents<IPointerClickHandler>().Any(h => ((Behaviour)h).isActiveAndEnabled))
            {
                Print("[player] " + name + " cannot be clicked: it has no click handler");
                return;
            }
            var graphic = target.GetComponent<UnityEngine.UI.Graphic>();
            if (graphic != null && !graphic.raycastTarget)
            {
                Print("[player] " + name + " cannot be clicked: its graphic takes no pointer now");
                return;
            }
            // The click handlers are called directly, with no pointer down or up before them and
            // no raycast. The raycastTarget check above is the only test of whether the graphic
            // takes the pointer, whereas Unity's event system sends a click only after a press and
            // release that its raycast lands on the object.
            var data = new PointerEventData(null) { position = Input.mousePosition };
            Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
            EngineLoop.RunFrame();
        }

        void ListScene()
        {
            Print("[scene] active: " + SceneManager.GetActiveScene().name);
            foreach (var root in EngineLoop.LiveObjects().Where(o => o.transform.parent == null && o.activeInHierarchy).ToArray())
                ListObject(root.transform, 1);
        }

        void ListObject(Transform t, int depth)
        {
            var p = t.position;
            var text = t.GetComponent<UnityEngine.UI.Text>()?.text ?? t.GetComponent<TextMesh>()?.text;
            Print(new string(' ', depth * 2) + t.name + string.Format(CultureInfo.InvariantCulture, " ({0:0.##}, {1:0.##})", p.x, p.y) + (text != null ? " \"" + text + "\"" : ""));
            foreach (Transform child in t)
                if (child.gameObject.activeSelf)
                    ListObject(child, depth + 1);
        }
    }
}
