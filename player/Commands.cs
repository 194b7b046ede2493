/*
 * Reads one typed line, splits it into words and acts on the first word: advancing the engine
 * clock, calling a public method or reading a field or property of a component by reflection,
 * sending trigger and collision messages between objects, or listing object paths. Objects are
 * resolved by Find, which tries the path first and then the name, and components are matched by
 * short or full type name. Convert turns argument strings into typed values and can itself resolve
 * objects and components. A failure inside a command prints one "error:" line and still returns
 * true, so reading goes on.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
    // The typed commands of the player: run, call, enter, exit, hit, get, list, quit.
    public class Commands
    {
        /// <summary>
        /// Used by Get together with DeclaredOnly, so private members declared on each type of the
        /// hierarchy can be read.
        /// </summary>
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        readonly TextWriter output;

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        // Runs one command line; false when the player should stop.
        public bool Execute(string line)
        {
            // Words are split on blanks; a name with blanks is written in double quotes.
            string[] w = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).ToArray();
            // An empty line, or a first word starting with "#", is skipped; true keeps the player
            // reading.
            if (w.Length == 0 || w[0].StartsWith("#")) return true;
            try
            {
                switch (w[0])
                {
                    case "quit": return false;
                    case "run":
                        // A missing argument throws an index exception, which the catch below
                        // prints as an error.
                        Engine.Run(Parse<float>(w[1]));
                        output.WriteLine("time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
                        break;
                    case "call": Call(w); break;
                    case "get": Get(w); break;
                    case "list": List(w.Length > 1 ? w[1] : ""); break;
                    case "enter":
                    case "exit":
                        // For example "enter Door Player" sends OnTriggerEnter to Door with
                        // Player's collider; DontRequireReceiver means no error when no script
                        // handles the message.
                        Find(w[1]).SendMessage(w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", ColliderOf(Find(w[2])), SendMessageOptions.DontRequireReceiver);
                        output.WriteLine(w[0] + " " + w[1] + " " + w[2]);
                        break;
                    case "hit":
                        GameObject other = Find(w[2]);
                        var collision = new Collision();
                        collision.collider = ColliderOf(other);
                        collision.gameObject = other;
                        collision.transform = other.transform;
                        collision.rigidbody = other.GetComponent<Rigidbody>();
                        // The speed is put on z only: "hit Car Player 3" gives a relative velocity
                        // of (0, 0, 3).
                        collision.relativeVelocity = new Vector3(0, 0, Parse<float>(w[3]));
                        Find(w[1]).SendMessage("OnCollisionEnter", collision, SendMessageOptions.DontRequireReceiver);
                        output.WriteLine("hit " + w[1] + " " + w[2]);
                        break;
                    default: output.WriteLine("unknown command: " + w[0]); break;
                }
            }
            catch (Exception e)
            {
                // Invoke wraps an exception thrown by the called method in a
                // TargetInvocationException; unwrapping prints the method's own message.
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                output.WriteLine("error: " + e.Message);
            }
            return true;
        }

        // OBJECT is a path ("Canvas/Panel/Button") or a name; inactive objects are found too.
        public static GameObject Find(string pathOrName)
        {
            var all = Engine.AllGameObjects().ToList();
            // Preference order: an exact path, then an active object with that name, then any
            // object with that name; among duplicates the first in enumeration order wins.
            GameObject found = all.FirstOrDefault(g => Path(g) == pathOrName)
                ?? all.FirstOrDefault(g => g.name == pathOrName && g.activeInHierarchy)
                ?? all.FirstOrDefault(g => g.name == pathOrName);
            if (found == null) throw new ArgumentException("no object " + pathOrName);
            return found;
        }

        public static string Path(GameObject g)
        {
            string p = g.name;
            // Walks up to the root, prepending each parent's name: Button under Panel under Canvas
            // gives "Canvas/Panel/Button".
            for (Transform t = g.transform.parent; t != null; t = t.parent) p = t.name + "/" + p;
            return p;
        }

        static Component ComponentOf(GameObject g, string type)
        {
            // Among several components of a matching type, the first returned is used.
            Component c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == type || x.GetType().FullName == type);
            if (c == null) throw new ArgumentException(g.name + " has no " + type);
            return c;
        }

        static Collider ColliderOf(GameObject g)
        {
            return g.GetComponent<Collider>();
        }

        void Call(string[] w)
        {
            Component c = ComponentOf(Find(w[1]), w[2]);
            string[] args = w.Skip(4).ToArray();
            // A method is picked by name and argument count only; with two overloads of the same
            // count, the first GetMethods returns is taken.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(x => x.Name == w[3] && x.GetParameters().Length == args.Length);
            if (m == null) throw new ArgumentException(w[2] + " has no public " + w[3] + " taking " + args.Length + " arguments");
            ParameterInfo[] ps = m.GetParameters();
            object[] values = new object[args.Length];
            for (int i = 0; i < args.Length; i++) values[i] = Convert(args[i], ps[i].ParameterType);
            object result = m.Invoke(c, values);
            output.WriteLine(m.ReturnType == typeof(void) ? "called " + w[2] + "." + w[3] : Show(result));
        }

        void Get(string[] w)
        {
            Component c = ComponentOf(Find(w[1]), w[2]);
            object value = null;
            bool found = false;
            // Climbs from the concrete type through its base types; at each level a field is tried
            // before a property of the same name.
            for (Type t = c.GetType(); t != null && !found; t = t.BaseType)
            {
                FieldInfo f = t.GetField(w[3], All | BindingFlags.DeclaredOnly);
                PropertyInfo p = f == null ? t.GetProperty(w[3], All | BindingFlags.DeclaredOnly) : null;
                if (f != null) { value = f.GetValue(c); found = true; }
                else if (p != null) { value = p.GetValue(c); found = true; }
            }
            if (!found) throw new ArgumentException(w[2] + " has no member " + w[3]);
            // Collections print one line per item; strings and Transforms are enumerable (a
            // Transform yields its children) but print as one value.
            if (value is IEnumerable list && !(value is string) && !(value is Transform))
            {
                int i = 0;
                foreach (object item in list) output.WriteLine(w[3] + "[" + i++ + "] = " + Show(item));
                if (i == 0) output.WriteLine(w[3] + " is empty");
            }
            else output.WriteLine(w[3] + " = " + Show(value));
        }

        void List(string text)
        {
            foreach (GameObject g in Engine.AllGameObjects())
            {
                string p = Path(g);
                // A plain substring match, so an empty text lists every object.
                if (p.Contains(text)) output.WriteLine(p + (g.activeInHierarchy ? "" : " (inactive)"));
            }
        }

        static string Show(object value)
        {
            // A destroyed Unity object compares equal to null through Unity's operator although
            // the reference is set.
            if (value == null || (value is UnityEngine.Object o && o == null)) return "null";
            if (value is UnityEngine.Object u) return u.name + " (" + value.GetType().Name + ")";
            // Formatting with the invariant culture prints numbers with a dot as the decimal sign.
            if (value is IFormattable f) return f.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString();
        }

        static T Parse<T>(string s)
        {
            return (T)Convert(s, typeof(T));
        }

        static object Convert(string s, Type type)
        {
            if (type == typeof(string)) return s;
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type == typeof(bool)) return bool.Parse(s);
            if (type == typeof(GameObject)) return Find(s);
            // The argument is an object's path or name; GetComponent returns null when it lacks
            // that component.
            if (typeof(Component).IsAssignableFrom(type)) return Find(s).GetComponent(type);
            if (type == typeof(Vector3))
            {
                // A Vector3 is written "x,y,z" with no blanks, such as "1,0,2.5"; fewer than three
                // parts throws.
                float[] v = s.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            // Any other type goes through ChangeType, so "5" becomes an int or a float as the
            // parameter asks.
            return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }
    }
}
