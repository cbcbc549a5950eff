using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Runs typed commands against the game in frames of 0.02 s of game time. Every command except
    /// wait, show, comments and failed ones runs one frame after it, so its effects start; load
    /// runs two (the scene is built at the end of the first, Start runs in the second).
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Seconds become frames through this step: "wait 0.5" gives 0.5 / 0.02 = 25 frames.
        /// </summary>
        public const float Step = 0.02f;
        /// <summary>Where the host writes: the console, as the stand-ins do (redirect with Console.SetOut).</summary>
        static TextWriter Out => Console.Out;
        /// <summary>
        /// The last pressed touch position, sent again with pressed false by "touch up".
        /// </summary>
        Vector3 pointer;

        public void Run(string line)
        {
            line = line.Trim();
            // Blank lines and # comments are neither echoed nor given a frame.
            if (line.Length == 0 || line.StartsWith("#")) return;
            Out.WriteLine("> " + line);
            var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Everything after the command word, spaces kept, so object paths and scene names stay
            // whole.
            string rest = line.Substring(a[0].Length).Trim();
            try
            {
                switch (a[0])
                {
                    // Math.Round rounds halves to even, so "wait 0.05" (2.5 frames) runs 2 frames
                    // and "wait 0.07" (3.5) runs 4; a missing argument throws and is reported
                    // below.
                    case "wait": Frames((int)Math.Round(Num(a[1]) / Step)); return;
                    case "show": if (rest.Length > 0) ShowObject(rest); else ShowScreen(); return;
                    // A failed tap returns early, so no frame runs after it.
                    case "tap": if (!Tap(rest)) return; break;
                    // The key name is parsed ignoring case; the key goes down unless the third
                    // word is "up".
                    case "key": Input.SetKey(Enum.Parse<KeyCode>(a[1], true), a.Length < 3 || a[2] != "up"); break;
                    case "touch":
                        if (a[1] == "up") Input.SetPointer(false, pointer);
                        else Input.SetPointer(true, pointer = new Vector3(Num(a[1]), Num(a[2]), 0));
                        break;
                    case "load":
                        SceneManager.LoadScene(rest);
                        Frames(2); // the load at the end of the first frame, Start in the second
                        // Runs after both load frames, once the TransitionDictionary object has
                        // been built.
                        if (rest == "SpineExamples") Transitions();
                        return;
                    case "ads": Advertisement.fill = a[1] == "on"; break;
                    case "pause": StandIn.ApplicationPause(true); break;
                    default: Out.WriteLine("[error] unknown command: " + line); return;
                }
                Frames(1);
            }
            catch (Exception e)
            {
                // GetBaseException takes the innermost exception, so a failure inside a reflected
                // or invoked call names its real cause.
                Out.WriteLine("[error] " + e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
            }
        }

        public void Frames(int n)
        {
            for (int i = 0; i < n; i++) StandIn.Frame(Step);
        }

        static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Live objects whose path (ancestor names joined by '/') ends with nameOrPath.</summary>
        public IEnumerable<GameObject> Matches(string nameOrPath)
        {
            var seg = nameOrPath.Split('/');
            return StandIn.Objects.Where(g =>
            {
                var t = g.transform;
                // Walks from the last path segment up through the parents, one segment per level;
                // "Canvas/btn_Jump" matches any btn_Jump whose parent is Canvas, whatever lies
                // above Canvas.
                for (int i = seg.Length - 1; i >= 0; i--, t = t.parent)
                    if (t == null || t.name != seg[i]) return false;
                return true;
            });
        }

        /// <summary>The object named (or at the end of the path), an active one first; null if none.</summary>
        public GameObject Find(string nameOrPath)
        {
            var m = Matches(nameOrPath).ToList();
            // Inactive matches count too, but an active one is preferred.
            return m.FirstOrDefault(g => g.activeInHierarchy) ?? m.FirstOrDefault();
        }

        bool Tap(string path)
        {
            // Only active matches carrying a Button count, and a non-interactable button is
            // reported as missing.
            var b = Matches(path).Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>()).FirstOrDefault(x => x != null);
            if (b == null || !b.interactable)
            {
                Out.WriteLine("[error] no active button " + path);
                return false;
            }
            b.onClick.Invoke();
            return true;
        }

        void Transitions()
        {
            var td = Find("TransitionDictionary").GetComponent<TransitionDictionaryExample>();
            foreach (var (from, to) in new[] { ("idle", "run"), ("idle", "jump") })
            {
                var t = td.GetTransition(Scenes.Anim[from], Scenes.Anim[to]);
                Out.WriteLine($"[transition] {from}->{to}: {(t == null ? "none" : t.Name)}");
            }
        }

        /// <summary>The shortest end of the object's path that names it alone.</summary>
        public string Label(GameObject g)
        {
            string p = null;
            // Adds one ancestor name at a time until the path matches a single object, inactive
            // ones included; if the names never become unique, the full path from the root is
            // returned.
            for (var t = g.transform; t != null; t = t.parent)
            {
                p = p == null ? t.name : t.name + "/" + p;
                if (Matches(p).Count() == 1) break;
            }
            return p;
        }

        void ShowScreen()
        {
            var active = StandIn.Objects.Where(g => g.activeInHierarchy).ToList();
            Out.WriteLine("scene: " + SceneManager.GetActiveScene().name);
            // Panels are picked by name alone: any name containing "panel" or "pannel", or one of
            // the three obj_ names.
            Out.WriteLine("panels: " + string.Join(", ", active.Where(g => Regex.IsMatch(g.name, "pann?el|^obj_(Revival|Enough_Stamina|Shop)$", RegexOptions.IgnoreCase)).Select(Label)));
            foreach (var g in active)
            {
                var t = g.GetComponent<Text>();
                if (t != null && !string.IsNullOrEmpty(t.text)) Out.WriteLine($"  {Label(g)}: {t.text}");
            }
        }

        void ShowObject(string path)
        {
            var g = Find(path);
            if (g == null) { Out.WriteLine("[error] no object " + path); return; }
            var tr = g.transform;
            // activeSelf true with activeInHierarchy false means the object is on but an ancestor
            // is off.
            Out.WriteLine($"{Label(g)}: {(g.activeInHierarchy ? "active" : g.activeSelf ? "inactive (a parent is off)" : "inactive")}, position {Val(tr.position)},"
                + $" angle {Val(tr.eulerAngles.z)}, scale {Val(tr.localScale)}, tag {g.tag}, layer {g.layer}, parent {Val(tr.parent)}, children {Val(Enumerable.Range(0, tr.childCount).Select(tr.GetChild))}");
            foreach (var c in g.GetComponents<Component>().Where(c => !(c is Transform)))
            {
                var t = c.GetType();
                Out.WriteLine("  " + t.Name + (c is Behaviour b && !b.enabled ? " (disabled)" : ""));
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                    Out.WriteLine($"    {f.Name} = {Val(f.GetValue(c))}");
                // An Animator's parameters are read from its non-public "values" dictionary, if it
                // has one.
                if (c is Animator && t.GetField("values", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(c) is IDictionary pars)
                    Out.WriteLine("    parameters = {" + string.Join(", ", pars.Keys.Cast<object>().Select(k => k + "=" + Val(pars[k]))) + "}");
                // Properties are listed only for UnityEngine types; game components show just
                // their public fields.
                if (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine")) continue;
                foreach (var p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Skips indexers, write-only properties and those declared on Behaviour or its
                    // base types, such as enabled.
                    if (p.GetIndexParameters().Length > 0 || !p.CanRead || p.DeclaringType.IsAssignableFrom(typeof(Behaviour))) continue;
                    object v;
                    // Getters that throw are skipped rather than stopping the listing.
                    try { v = p.GetValue(c); } catch { continue; }
                    if (v is UnityEngine.Events.UnityEvent) continue;
                    Out.WriteLine($"    {p.Name} = {Val(v)}");
                }
            }
        }

        /// <summary>A field value as the inspector shows it: references by object name.</summary>
        public static string Val(object v, int depth = 0)
        {
            switch (v)
            {
                case null: return "null";
                // An object that compares equal to null while its reference is still set prints as
                // destroyed.
                case UnityEngine.Object o: return o == null ? "null (destroyed)" : o.name;
                case string s: return "\"" + s + "\"";
                case float f: return f.ToString("0.###", CultureInfo.InvariantCulture);
                case Vector3 p: return $"({Val(p.x)}, {Val(p.y)}, {Val(p.z)})";
                case Vector2 p: return $"({Val(p.x)}, {Val(p.y)})";
                case Quaternion q: return Val(q.eulerAngles);
                case LayerMask m: return m.value.ToString();
                // Strings are matched first, so only other collections get here, and at most 20 of
                // their items are shown.
                case IEnumerable e: return "[" + string.Join(", ", e.Cast<object>().Take(20).Select(x => Val(x, depth + 1))) + "]";
            }
            var t = v.GetType();
            // Nesting stops past depth 2, and types from outside the game's assembly print through
            // Convert.ToString.
            if (t.IsPrimitive || t.IsEnum || depth > 2 || t.Assembly != typeof(ManagerStart).Assembly) return Convert.ToString(v, CultureInfo.InvariantCulture);
            // A game type's value prints as its public fields in braces, each formatted one level
            // deeper.
            return "{" + string.Join(", ", t.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Val(f.GetValue(v), depth + 1))) + "}";
        }
    }
}
