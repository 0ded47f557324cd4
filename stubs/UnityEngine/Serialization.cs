// Stand-in for the Unity engine's serializer: which fields Unity keeps on a script (public or
// [SerializeField], not static or [NonSerialized]), filling them as AddComponent does, copying them
// for Instantiate, and JsonUtility over the same fields (missing keys keep their defaults).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    internal static class Serialization
    {
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        internal static IEnumerable<FieldInfo> SerializedFields(Type type, Type stopAt)
        {
            for (Type t = type; t != null && t != stopAt && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
        }

        /// <summary>As Unity's serializer leaves a new script: strings empty, lists and arrays empty, serializable classes created.</summary>
        internal static void FillSerializedFields(object target)
        {
            foreach (var f in SerializedFields(target.GetType(), typeof(MonoBehaviour)))
            {
                if (f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    object inner = Activator.CreateInstance(t, true);
                    FillSerializedFields(inner);
                    f.SetValue(target, inner);
                }
            }
        }

        internal static void CopySerializedFields(object from, object to)
        {
            foreach (var f in SerializedFields(from.GetType(), typeof(MonoBehaviour))) f.SetValue(to, f.GetValue(from));
        }

        /// <summary>Points references into a cloned hierarchy at the clones; lists and serializable classes are copied.</summary>
        internal static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out Object mapped) ? mapped : o;
                case string _: return value;
                case Array array when array.Rank == 1:
                    {
                        var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                        for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                        return copy;
                    }
                case IList list when value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (var item in list) copy.Add(Remap(item, map));
                        return copy;
                    }
            }
            if (IsSerializableClass(value.GetType()))
            {
                object copy = memberwiseClone.Invoke(value, null);
                foreach (var f in SerializedFields(copy.GetType(), null)) f.SetValue(copy, Remap(f.GetValue(copy), map));
                return copy;
            }
            return value;
        }

        // ---- JSON ----
        internal static object FromJson(JsonElement e, Type t, object existing)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? existing : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.String && e.GetString() == "true");
            if (t.IsEnum) return Enum.ToObject(t, e.GetInt32());
            if (t.IsPrimitive || t == typeof(decimal))
                return Convert.ChangeType(e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText(), t, CultureInfo.InvariantCulture);
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                var items = e.EnumerateArray().Select(x => FromJson(x, et, et.IsValueType ? Activator.CreateInstance(et) : null)).ToList();
                var array = Array.CreateInstance(et, items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                var list = (IList)Activator.CreateInstance(t);
                foreach (var x in e.EnumerateArray()) list.Add(FromJson(x, et, et.IsValueType ? Activator.CreateInstance(et) : null));
                return list;
            }
            object target = existing ?? Activator.CreateInstance(t, true);
            if (e.ValueKind != JsonValueKind.Object) return target;
            foreach (var f in SerializedFields(t, typeof(MonoBehaviour)))
                if (e.TryGetProperty(f.Name, out JsonElement v))
                    f.SetValue(target, FromJson(v, f.FieldType, f.GetValue(target)));
            return target;
        }

        internal static void ToJson(object value, StringBuilder sb)
        {
            switch (value)
            {
                case null: sb.Append("null"); return;
                case string s: sb.Append(JsonSerializer.Serialize(s)); return;
                case bool b: sb.Append(b ? "true" : "false"); return;
                case Enum en: sb.Append(Convert.ToInt32(en).ToString(CultureInfo.InvariantCulture)); return;
                case IFormattable n when value.GetType().IsPrimitive: sb.Append(n.ToString(null, CultureInfo.InvariantCulture)); return;
                case IEnumerable list:
                    sb.Append('[');
                    bool firstItem = true;
                    foreach (var item in list)
                    {
                        if (!firstItem) sb.Append(',');
                        ToJson(item, sb);
                        firstItem = false;
                    }
                    sb.Append(']');
                    return;
            }
            sb.Append('{');
            bool first = true;
            foreach (var f in SerializedFields(value.GetType(), typeof(MonoBehaviour)))
            {
                if (!first) sb.Append(',');
                sb.Append(JsonSerializer.Serialize(f.Name)).Append(':');
                ToJson(f.GetValue(value), sb);
                first = false;
            }
            sb.Append('}');
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Unity rejects a top-level array type here with an ArgumentException saying the JSON must
        /// represent an object type; this stub reads an array or List&lt;T&gt; as T element by
        /// element.
        /// </summary>
        public static T FromJson<T>(string json)
        {
            if (string.IsNullOrEmpty(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            using (var doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true }))
                return (T)Serialization.FromJson(doc.RootElement, typeof(T), typeof(T).IsValueType ? Activator.CreateInstance(typeof(T)) : null);
        }

        /// <summary>
        /// Unity writes a top-level array or list as {} and leaves dictionary fields out; this stub
        /// writes any enumerable, dictionaries included, as a JSON array.
        /// </summary>
        public static string ToJson(object obj)
        {
            var sb = new StringBuilder();
            Serialization.ToJson(obj, sb);
            return sb.ToString();
        }
    }
}
