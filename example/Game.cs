/*
 * Runs the game without a screen, driven by typed commands. Start resets the engine, the ads, the
 * recorded Java calls and the game's GameParam statics, applies the Options overrides, registers
 * the scenes and loads Home. Do then splits each line and dispatches it. Commands reach scene
 * scripts by reflection: Find picks a component by type name and position, Click calls one of its
 * public methods, and Type sets an InputField reached through a public field. Drag and Hold send
 * pointer events while stepping the engine, and Show prints the live scene as text. Start must run
 * before Do, because Find searches the loaded scene's Engine.Objects.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Overrides for Game.Start. A null Server or Device keeps the value the code starts with, a
    /// null Seed leaves Unity's random state as it is, and Prefs names the file PlayerPrefs uses.
    /// </summary>
    public class Options
    {
        public string Server;
        public string Prefs = "game.prefs";
        public string Device;
        public int? Seed;
    }

    /// <summary>
    /// Starts the game at the Home scene as the Unity player does on a phone, and carries out the
    /// typed commands that stand for a player's taps.
    /// </summary>
    public static class Game
    {
        /// <summary>
        /// These are captured when Game's statics initialize, before Start first overwrites
        /// Constants.UrlServer. A later Start with no Server option therefore returns to the code's
        /// own URL rather than the previous run's value. codeDevice does the same for the device
        /// id.
        /// </summary>
        private static readonly string codeServer = Constants.UrlServer;
        private static readonly string codeDevice = SystemInfo.deviceUniqueIdentifier;

        public static void Start(Options options, Action<string> output)
        {
            Engine.Reset();
            Engine.Log = output;
            admob.Admob.Reset();
            AndroidJavaObject.Calls.Clear();
            Constants.UrlServer = options.Server ?? codeServer;
            PlayerPrefs.FilePath = options.Prefs;
            SystemInfo.deviceUniqueIdentifier = options.Device ?? codeDevice;
            if (options.Seed.HasValue) UnityEngine.Random.InitState(options.Seed.Value);
            // A new app process: the game's statics start as the code declares them.
            GameParam.userInfo = null;
            GameParam.chapLevel = null;
            GameParam.myLevelInfo = null;
            GameParam.mailList = null;
            GameParam.priceInfo = null;
            GameParam.isWorkOff = false;
            GameParam.isLoadAds = false;
            GameParam.toHome = false;
            GameParam.gamePlayNum = 0;
            GameParam.paimingHeaders = new Dictionary<long, Sprite>();
            GameParam.gameModel = default;
            // The scenes must be registered before LoadScene can build Home by its name.
            SceneSetup.Register();
            Engine.LoadScene(Scenes.Home);
        }

        /// <summary>Carries out one command line; false on quit.</summary>
        public static bool Do(string line)
        {
            // Blank or all-space lines give no words and are ignored.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            // rest keeps everything after the second word, inner spaces included. "type
            // User.nickNameInput Ann Lee" gives words[1] "User.nickNameInput" and rest "Ann Lee".
            // With two words or fewer, rest is null.
            string rest = words.Length > 2 ? line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries)[2] : null;
            try
            {
                switch (words[0])
                {
                    // Returning false ends Program's read loop, as does the end of input.
                    case "quit": return false;
                    case "show": Show(); break;
                    case "wait": Engine.Run(Number(words[1])); break;
                    case "click": Click(words[1], rest); break;
                    case "type": Type(words[1], rest ?? string.Empty); break;
                    case "drag": Drag(words[1], new Vector2(Number(words[2]), Number(words[3])), new Vector2(Number(words[4]), Number(words[5]))); break;
                    case "hold": Hold(words[1], Number(words[2])); break;
                    default: Engine.Log("? commands: show, click, type, drag, hold, wait, quit"); break;
                }
            }
            catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException || e is InvalidCastException)
            {
                // Missing words (IndexOutOfRange), bad numbers (Format), unknown targets
                // (Argument) and arguments that do not convert (InvalidCast) are reported, and the
                // loop goes on. Exceptions of other types are not caught here and leave Do.
                Engine.Log("? " + e.Message);
            }
            return true;
        }

        private static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

        /// <summary>The scene's components of that type name, in scene order; "Name#2" is the second.</summary>
        public static Component Find(string spec)
        {
            string[] parts = spec.Split('#');
            // Without "#", the first match is taken. "Text#3" skips two Text components and takes
            // the third, counting every component of every object in Engine.Objects order. A
            // suffix that is not a number throws FormatException, which Do reports.
            int index = parts.Length > 1 ? int.Parse(parts[1]) : 1;
            Component found = Engine.Objects.SelectMany(o => o.GetComponents<Component>())
                .Where(c => c.GetType().Name == parts[0]).Skip(index - 1).FirstOrDefault();
            return found ?? throw new ArgumentException("no " + spec + " in the scene");
        }

        /// <summary>What a button's onClick does: calls the method, with its one argument if it takes one.</summary>
        public static void Click(string target, string argument = null)
        {
            string[] parts = target.Split('.');
            Component c = Find(parts[0]);
            MethodInfo m = c.GetType().GetMethod(parts[1], BindingFlags.Instance | BindingFlags.Public)
                ?? throw new ArgumentException("no method " + target);
            // Every parameter receives the same argument, converted with the invariant culture, so
            // "click Name.Method 3" passes 3 to an int parameter. A method with no parameters gets
            // an empty array. A null argument for a value-type parameter throws
            // InvalidCastException.
            object[] args = m.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // An exception thrown inside the called method arrives wrapped. Its inner exception
            // goes to Engine.Error with the target in front, so it does not reach Do.
            try { m.Invoke(c, args); }
            catch (TargetInvocationException e) { Engine.Error(target + ": " + e.InnerException); }
        }

        /// <summary>Types into the InputField that the field holds (itself, or on its object).</summary>
        public static void Type(string target, string text)
        {
            string[] parts = target.Split('.');
            Component c = Find(parts[0]);
            // GetField finds public fields only. A field that exists but holds null gets the same
            // "no field" error.
            object value = c.GetType().GetField(parts[1])?.GetValue(c) ?? throw new ArgumentException("no field " + target);
            // A GameObject field works when the InputField sits on that object itself, as with
            // User.nickNameInput in SceneSetup.
            InputField input = value as InputField ?? (value as GameObject)?.GetComponent<InputField>() ?? throw new ArgumentException(target + " is no input");
            input.text = text;
        }

        private static PointerEventData At(Vector2 point) => new PointerEventData { position = point };

        /// <summary>Finger down at the first point and moving at once, to the second over 0.2 s; held there 0.4 s, then up.</summary>
        public static void Drag(string target, Vector2 from, Vector2 to)
        {
            // Each pointer call uses ?., so a component that lacks one of the pointer interfaces
            // just skips that event.
            Component c = Find(target);
            (c as IPointerDownHandler)?.OnPointerDown(At(from));
            // Vector3.Lerp clamps its t at 1. The point therefore reaches the end at i = 10, and
            // the other 20 of the 30 steps repeat it before the pointer goes up.
            for (int i = 1; i <= 30; i++)
            {
                (c as IDragHandler)?.OnDrag(At(Vector3.Lerp(from, to, i / 10f)));
                Engine.Step();
            }
            (c as IPointerUpHandler)?.OnPointerUp(At(to));
            // One more step after the release, so the scene runs a frame with the pointer up.
            Engine.Step();
        }

        public static void Hold(string target, float seconds)
        {
            Component c = Find(target);
            (c as IPointerDownHandler)?.OnPointerDown(At(Vector2.zero));
            // Down and up both carry position (0, 0). The engine runs for the whole hold between
            // them.
            Engine.Run(seconds);
            (c as IPointerUpHandler)?.OnPointerUp(At(Vector2.zero));
        }

        /// <summary>
        /// Builds the full name from the root, for example "Home/reviewBtn/Text" for the review
        /// button's label.
        /// </summary>
        private static string Path(Transform t) => t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;

        /// <summary>The screen as text: every active text, and the world's birds, archers and arrows.</summary>
        public static void Show()
        {
            Engine.Log($"== {Engine.ActiveScene} (t={Time.time:F2}s)");
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                foreach (Component c in o.GetComponents<Component>())
                {
                    string text = null;
                    // Text with alpha at or below 0.01 counts as invisible and is left out. A
                    // TextMesh under a PeopleAction is left out because the second pass lists each
                    // archer with its name.
                    if (c is Text t && t.enabled && t.color.a > 0.01f) text = t.text;
                    else if (c is InputField f) text = "[" + f.text + "]";
                    else if (c is TextMesh m && c.GetComponentInParent<PeopleAction>() == null) text = m.text;
                    // Newlines become " / " so each text stays on one output line.
                    if (!string.IsNullOrEmpty(text)) Engine.Log(Path(o.transform) + ": " + text.Replace("\n", " / "));
                }
            }
            // In the second pass, positions are shown to one decimal. An object that carries more
            // than one of these components gets one line for each.
            foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
            {
                Vector3 p = o.transform.position;
                string at = $"({p.x:F1}, {p.y:F1})";
                // A dead bird shows as dead even when idle; otherwise idle shows as resting.
                if (o.GetComponent<BaseBird>() is BaseBird b)
                    Engine.Log($"bird {b.GetBirdId()} {at} {(b.isDead ? "dead" : b.isIdle ? "resting" : "flying")}");
                if (o.GetComponent<PeopleAction>() is PeopleAction a)
                    Engine.Log($"archer {a.myName}{(a.isMe ? " (you)" : "")} {at} score {a.myScore}");
                if (o.GetComponent<ArrowShoot>() != null)
                    Engine.Log($"arrow {at}");
            }
        }
    }
}
