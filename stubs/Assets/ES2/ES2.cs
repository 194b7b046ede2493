// Stand-in for Easy Save 2 (ES2): every key lives in one JSON file, ES2.json, under Application.persistentDataPath.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

// Values are saved by their public and [SerializeField] fields; references to engine objects are not saved,
// except that a component given to Save (alone or in an array or list) is saved by its fields, and loading
// it gives the same component on a new inactive GameObject.
public class ES2
{
    private const int MaxDepth = 16;

    private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
    };

    private static string cachePath;
    private static DateTime cacheTime;
    private static JsonObject cache;

    public static void Save<T>(T param, string identifier)
    {
        JsonObject all = Read();
        // Here the whole identifier is one key in the single file. Easy Save 2 reads an identifier
        // such as myFile.txt?tag=score as a file name plus a tag within that file.
        all[identifier] = ToNode(param, true, 0);
        Write(all);
    }

    public static bool Exists(string identifier)
    {
        return Read().ContainsKey(identifier);
    }

    public static T Load<T>(string identifier)
    {
        return (T)FromNode(Get(identifier), typeof(T), true, 0);
    }

    public static T[] LoadArray<T>(string identifier)
    {
        return (T[])FromNode(Get(identifier), typeof(T[]), true, 0);
    }

    public static T[,] Load2DArray<T>(string identifier)
    {
        return (T[,])FromNode(Get(identifier), typeof(T[,]), true, 0);
    }

    public static List<T> LoadList<T>(string identifier)
    {
        return (List<T>)FromNode(Get(identifier), typeof(List<T>), true, 0);
    }

    private static string FilePath()
    {
        return Path.Combine(Application.persistentDataPath, "ES2.json");
    }

    // The file is read again whenever its path or its write time changes.
    private static JsonObject Read()
    {
        string path = FilePath();
        DateTime time = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
        if (cache == null || path != cachePath || time != cacheTime)
        {
            cache = null;
            if (File.Exists(path))
            {
                cache = JsonNode.Parse(File.ReadAllText(path)) as JsonObject;
            }
            if (cache == null)
            {
                cache = new JsonObject();
            }
            cachePath = path;
            cacheTime = time;
        }
        return cache;
    }

    private static void Write(JsonObject all)
    {
        string path = FilePath();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, all.ToJsonString(Options));
        cachePath = path;
        cacheTime = File.GetLastWriteTimeUtc(path);
    }

    private static JsonNode Get(string identifier)
    {
        JsonNode node;
        if (!Read().TryGetPropertyValue(identifier, out node))
        {
            throw new KeyNotFoundException("ES2: no data saved with key \"" + identifier + "\" in " + FilePath());
        }
        return node;
    }

    private static bool IsPlain(Type t)
    {
        return t.IsPrimitive || t == typeof(string) || t == typeof(decimal);
    }

    private static Type ListElement(Type t)
    {
        return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
    }

    // Whether a field of this type is saved.
    private static bool Savable(Type t)
    {
        if (IsPlain(t) || t.IsEnum)
        {
            return true;
        }
        if (t.IsArray)
        {
            return t.GetArrayRank() <= 2 && Savable(t.GetElementType());
        }
        if (ListElement(t) != null)
        {
            return Savable(ListElement(t));
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(t) || t.Assembly == typeof(object).Assembly)
        {
            return false;
        }
        if (t.IsValueType)
        {
            return !t.IsGenericType;
        }
        return t.IsSerializable && !t.IsAbstract && !t.IsInterface && !typeof(Delegate).IsAssignableFrom(t);
    }

    // The saved fields of a type: public or [SerializeField], not static, readonly or [NonSerialized];
    // the engine's own component base classes add none.
    private static List<FieldInfo> SavedFields(Type t)
    {
        List<FieldInfo> fields = new List<FieldInfo>();
        for (; t != null && t != typeof(object); t = t.BaseType)
        {
            if (typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Namespace != null && t.Namespace.StartsWith("UnityEngine"))
            {
                break;
            }
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsInitOnly && !f.IsNotSerialized && Savable(f.FieldType))
                {
                    fields.Add(f);
                }
            }
        }
        return fields;
    }

    private static JsonNode ToNode(object value, bool top, int depth)
    {
        if (value == null || depth > MaxDepth)
        {
            return null;
        }
        Type t = value.GetType();
        if (IsPlain(t))
        {
            return JsonSerializer.SerializeToNode(value, t, Options);
        }
        if (t.IsEnum)
        {
            return JsonValue.Create(Convert.ToInt64(value));
        }
        if (value is UnityEngine.Object && (!top || (UnityEngine.Object)value == null))
        {
            return null;
        }
        if (t.IsArray && t.GetArrayRank() == 2)
        {
            Array a = (Array)value;
            JsonArray rows = new JsonArray();
            for (int i = 0; i < a.GetLength(0); i++)
            {
                JsonArray row = new JsonArray();
                for (int j = 0; j < a.GetLength(1); j++)
                {
                    row.Add(ToNode(a.GetValue(i, j), top, depth + 1));
                }
                rows.Add(row);
            }
            return rows;
        }
        if (value is IList)
        {
            JsonArray items = new JsonArray();
            foreach (object item in (IList)value)
            {
                items.Add(ToNode(item, top, depth + 1));
            }
            return items;
        }
        // Here any class is written field by field through reflection. Easy Save 2 writes only
        // types it has an ES2Type for, and it uses its own binary format rather than JSON.
        JsonObject obj = new JsonObject();
        foreach (FieldInfo f in SavedFields(t))
        {
            obj[f.Name] = ToNode(f.GetValue(value), false, depth + 1);
        }
        return obj;
    }

    private static object FromNode(JsonNode node, Type t, bool top, int depth)
    {
        if (node == null)
        {
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }
        if (IsPlain(t))
        {
            return node.Deserialize(t, Options);
        }
        if (t.IsEnum)
        {
            return Enum.ToObject(t, node.Deserialize<long>(Options));
        }
        if (t.IsArray && t.GetArrayRank() == 2)
        {
            JsonArray rows = node.AsArray();
            int cols = 0;
            foreach (JsonNode row in rows)
            {
                cols = Math.Max(cols, row == null ? 0 : row.AsArray().Count);
            }
            Array a = Array.CreateInstance(t.GetElementType(), rows.Count, cols);
            for (int i = 0; i < rows.Count; i++)
            {
                JsonArray row = rows[i] == null ? new JsonArray() : rows[i].AsArray();
                for (int j = 0; j < row.Count; j++)
                {
                    a.SetValue(FromNode(row[j], t.GetElementType(), top, depth + 1), i, j);
                }
            }
            return a;
        }
        if (t.IsArray)
        {
            JsonArray items = node.AsArray();
            Array a = Array.CreateInstance(t.GetElementType(), items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                a.SetValue(FromNode(items[i], t.GetElementType(), top, depth + 1), i);
            }
            return a;
        }
        if (ListElement(t) != null)
        {
            IList list = (IList)Activator.CreateInstance(t);
            foreach (JsonNode item in node.AsArray())
            {
                list.Add(FromNode(item, ListElement(t), top, depth + 1));
            }
            return list;
        }
        object o;
        if (typeof(Component).IsAssignableFrom(t))
        {
            if (!top)
            {
                return null;
            }
            // Inactive, so the holder's Awake and Update never run.
            GameObject go = new GameObject(t.Name);
            go.SetActive(false);
            o = go.AddComponent(t);
        }
        else if (typeof(UnityEngine.Object).IsAssignableFrom(t))
        {
            return null;
        }
        else if (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
        {
            o = Activator.CreateInstance(t, true);
        }
        else
        {
            o = RuntimeHelpers.GetUninitializedObject(t);
        }
        JsonObject obj = node as JsonObject;
        if (obj != null && depth <= MaxDepth)
        {
            foreach (FieldInfo f in SavedFields(t))
            {
                JsonNode value;
                if (obj.TryGetPropertyValue(f.Name, out value))
                {
                    f.SetValue(o, FromNode(value, f.FieldType, false, depth + 1));
                }
            }
        }
        return o;
    }
}
