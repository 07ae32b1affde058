// Stand-in for the Unity player: runs frames over the scene, plays the animator controller's part for
// the player's two fishing transitions, and carries out the typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Owns one built scene and drives it. Tick advances engine frames and then plays the two
    /// fishing transitions from the player's state. Execute turns command lines into input changes,
    /// frame steps, and reflective reads or calls on scene objects.
    /// </summary>
    public class Game
    {
        /// <summary>Frames the netting animation lasts before its state is left.</summary>
        public const int NettingFrames = 30;

        public readonly PlayerController Player;
        /// <summary>
        /// These two behaviours are attached to no object. They are reached only through the Awake
        /// messages in the constructor and the callbacks PlayAnimator makes.
        /// </summary>
        readonly PlayerFishingStateMachineBehaviors castRelease = new PlayerFishingStateMachineBehaviors { ExitType = 500 };
        readonly PlayerFishingStateMachineBehaviors netting = new PlayerFishingStateMachineBehaviors { ExitType = 17 };
        /// <summary>
        /// This holds completedCast as it was at the end of the previous frame. Keeping it lets the
        /// cast release be entered once per completion rather than on every frame the flag stays
        /// set.
        /// </summary>
        bool lastCompletedCast;
        /// <summary>
        /// This counts the consecutive frames spent in Netting8. Any other state resets it to 0.
        /// </summary>
        int nettingFor;

        public Game(bool android = false, int width = 1280, int height = 720)
        {
            Player = Scene.Build(android, width, height);
            // Awake goes to both behaviours before the first Tick, so neither receives a state
            // callback before it has been initialised.
            Engine.Send(castRelease, "Awake");
            Engine.Send(netting, "Awake");
        }

        public void Tick(int frames = 1)
        {
            // The loop stops early once a quit is requested, so "tick 100" after a quit runs fewer
            // frames. A count of zero or less runs none.
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                Engine.Frame();
                // The animator runs after each engine frame, so it sees the state that frame's
                // scripts left behind.
                PlayAnimator();
            }
        }

        /// <summary>The controller enters the cast release when the cast completes while waiting to cast, and leaves netting after its animation.</summary>
        void PlayAnimator()
        {
            bool completedCast = Player.completedCast;
            // This fires only on the frame where completedCast turns from false to true, and only
            // if the state is WaitingToActuallyCast at that moment. A completion seen in any other
            // state is still recorded below and is never replayed.
            if (completedCast && !lastCompletedCast && Player.fishingState == PlayerController.fishingStates.WaitingToActuallyCast)
                castRelease.OnStateEnter(Player.anim, default, 0);
            lastCompletedCast = completedCast;

            // Staying in Netting8 counts 1, 2, and so on, and the exit fires on the 30th frame.
            // Staying longer passes 30, so the exit is not repeated. Leaving and re-entering
            // starts the count again.
            nettingFor = Player.fishingState == PlayerController.fishingStates.Netting8 ? nettingFor + 1 : 0;
            if (nettingFor == NettingFrames) netting.OnStateExit(Player.anim, default, 0);
        }

        /// <summary>An object by name, or by a path of names joined by '/', active or not (active ones first).</summary>
        public static GameObject Find(string path)
        {
            // Names are matched from the last one upward through the parents. Only that tail must
            // match, so "Pine Creek/Tree" finds the tree without naming any root above the level.
            string[] names = path.Split('/');
            // Among several matches, active objects sort first. Otherwise Engine.Objects order
            // decides, because OrderBy keeps ties in their original order.
            return Engine.Objects.Where(g => Matches(g.transform, names, names.Length - 1))
                .OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
        }

        static bool Matches(Transform t, string[] names, int i)
        {
            // Running out of parents before the names are used up fails the match.
            if (t == null || t.gameObject.name != names[i]) return false;
            return i == 0 || Matches(t.parent, names, i - 1);
        }

        /// <summary>Runs one command line; returns what it prints, or null.</summary>
        public string Execute(string line)
        {
            // Everything from '#' onward is dropped, even inside quotes.
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            // A quoted run becomes one word without its quotes; otherwise words are runs of
            // non-space characters. For example, call "Main Camera" Foo 3 gives call, Main Camera,
            // Foo, 3.
            string[] w = System.Text.RegularExpressions.Regex.Matches(line, "\"([^\"]*)\"|(\\S+)")
                .Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            if (w.Length == 0) return null;
            switch (w[0])
            {
                // Argument words are indexed without checking their count, and numbers go through
                // int.Parse and float.Parse. A missing or malformed argument therefore throws
                // instead of returning a message.
                case "tick": Tick(w.Length > 1 ? int.Parse(w[1]) : 1); return null;
                case "key":
                case "release":
                    KeyCode? key = Input.KeyFromName(w[1]);
                    if (key == null) return "unknown key " + w[1];
                    // "key" presses the key and "release" lifts it.
                    Input.SetKey(key.Value, w[0] == "key");
                    return null;
                // The invariant culture makes "1.5" parse the same under any system locale.
                case "mouse": Input.mousePosition = new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture), 0); return null;
                case "down": Input.SetMouseButton(true); return null;
                case "up": Input.SetMouseButton(false); return null;
                case "sounds": return "sounds: " + string.Join(", ", AudioSource.TakePlayed());
                case "call": return Call(w);
                case "click":
                    GameObject clicked = Find(w[1]);
                    if (clicked == null) return "no object " + w[1];
                    // An inactive object that is found is not clicked, and nothing is printed.
                    if (clicked.activeInHierarchy) Engine.Broadcast(clicked, "OnMouseDown");
                    return null;
                case "get": return Get(w);
                default: return "unknown command " + w[0];
            }
        }

        /// <summary>
        /// Components are tried in GetComponents order. The first one with a public instance method
        /// of that name taking at most one parameter is used, even if the argument then fails to
        /// parse.
        /// </summary>
        string Call(string[] w)
        {
            GameObject go = Find(w[1]);
            if (go == null) return "no object " + w[1];
            // Words after the method name are joined by single spaces, so the words hello and
            // there become "hello there".
            string arg = w.Length > 3 ? string.Join(" ", w.Skip(3)) : null;
            foreach (Component c in go.GetComponents(typeof(Component)))
            {
                var candidates = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .Where(m => m.Name == w[2] && m.GetParameters().Length <= 1)
                    .OrderBy(m => m.GetParameters().Length == 0 ? 0 : m.GetParameters()[0].ParameterType == typeof(int) ? 1 : 2).ToList();
                if (candidates.Count == 0) continue;
                // With an argument, the first one-parameter candidate is taken. Without one, the
                // parameterless one is taken. Otherwise the last candidate is taken: with no
                // argument and only Foo(int n = 3), n gets 3, and a parameter without a default
                // gets null.
                MethodInfo method = candidates.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? candidates.Last();
                object[] args = method.GetParameters().Select(p => arg == null ? (p.HasDefaultValue ? p.DefaultValue : null) : Parse(arg, p.ParameterType)).ToArray();
                object result = method.Invoke(c, args);
                // A void method prints nothing; any other result is shown through Format.
                return method.ReturnType == typeof(void) ? null : Format(result);
            }
            return "no method " + w[2] + " on " + w[1];
        }

        static object Parse(string text, Type type)
        {
            if (type == typeof(string)) return text;
            // Enum values parse by member name; anything else goes through Convert.ChangeType in
            // the invariant culture and throws on bad text.
            if (type.IsEnum) return Enum.Parse(type, text);
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The GameObject itself is searched first, then each component. For each target the search
        /// walks its type and then its base types. DeclaredOnly with NonPublic finds private fields
        /// declared on base classes. At each level a field wins over a property, and the first hit
        /// is printed.
        /// </summary>
        string Get(string[] w)
        {
            GameObject go = Find(w[1]);
            if (go == null) return "no object " + w[1];
            foreach (object target in new object[] { go }.Concat(go.GetComponents(typeof(Component))))
                for (Type t = target.GetType(); t != null; t = t.BaseType)
                {
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                    if (t.GetField(w[2], flags) is FieldInfo f) return w[1] + "." + w[2] + " = " + Format(f.GetValue(target));
                    if (t.GetProperty(w[2], flags) is PropertyInfo p) return w[1] + "." + w[2] + " = " + Format(p.GetValue(target));
                }
            return "no member " + w[2] + " on " + w[1];
        }

        public static string Format(object value)
        {
            switch (value)
            {
                case null: return "null";
                // The bool test on a Unity object prints "null" for one that has been destroyed,
                // not only for a null reference.
                case UnityEngine.Object o: return o ? o.name : "null";
                // Floats keep at most three decimals: 1.23456 prints as "1.235" and 2 prints as
                // "2".
                case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
                case Vector2 v: return "(" + Format(v.x) + ", " + Format(v.y) + ")";
                case Vector3 v: return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")";
                // Vectors and array elements are formatted recursively, so a float[] of 0.5 and 2
                // prints "[0.5, 2]".
                case Array a: return "[" + string.Join(", ", a.Cast<object>().Select(Format)) + "]";
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
