// Stand-in for the Unity engine (not Unity's code): the serialized fields of a type (public or
// [SerializeField], not static or readonly), copied for Instantiate and read and written as JSON.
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
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static FieldInfo[] Fields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out var result))
            {
                var list = new List<FieldInfo>();
                for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
                {
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))
                        && Serializable(f.FieldType)));
                }
                fieldCache[type] = result = list.ToArray();
            }
            return result;
        }

        /// <summary>
        /// What the engine serializes: plain values, objects, arrays and lists of them, and
        /// [Serializable] classes and structs (no dictionaries or delegates).
        /// </summary>
        static bool Serializable(Type t)
        {
            if (t.IsArray)
            {
                return Serializable(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
            }
            return IsPlain(t) || typeof(Object).IsAssignableFrom(t) || (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t));
        }

        static bool IsPlain(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);

        internal static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Fields(from.GetType()))
            {
                f.SetValue(to, CopyValue(f.GetValue(from), map));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            // A null array, list or [Serializable] class stays null in the copy here, while
            // Unity's Instantiate gives the clone an empty array or list, or a default instance,
            // because its serializer has no null for these.
            if (v == null || IsPlain(v.GetType()))
            {
                return v;
            }
            if (v is Object o)
            {
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            }
            var type = v.GetType();
            if (v is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (v is IList list && type.IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(type);
                foreach (var item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            if (type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type))
            {
                var copy = Activator.CreateInstance(type, true);
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }

        internal static void Write(StringBuilder sb, object v, Type declared, bool pretty, int indent)
        {
            // Nested values are written by their runtime type here, so a field declared as a base
            // class that holds a subclass writes the subclass's fields. Unity writes such a field
            // by its declared type.
            Type t = v?.GetType() ?? declared;
            if (v == null && t == typeof(string))
            {
                sb.Append("\"\"");
            }
            else if (typeof(Object).IsAssignableFrom(t))
            {
                sb.Append("{\"instanceID\":").Append(v == null ? 0 : ((Object)v).id).Append('}');
            }
            else if (t == typeof(string))
            {
                sb.Append(JsonSerializer.Serialize((string)v));
            }
            else if (t == typeof(bool))
            {
                sb.Append((bool)v ? "true" : "false");
            }
            else if (t.IsEnum)
            {
                sb.Append(Convert.ToInt32(v));
            }
            else if (t.IsPrimitive || t == typeof(decimal))
            {
                sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
            }
            else if (typeof(IList).IsAssignableFrom(t))
            {
                var element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                sb.Append('[');
                int i = 0;
                foreach (var item in (IEnumerable)v ?? new object[0])
                {
                    sb.Append(i++ > 0 ? "," : "");
                    NewLine(sb, pretty, indent + 1);
                    Write(sb, item, element, pretty, indent + 1);
                }
                if (i > 0)
                {
                    NewLine(sb, pretty, indent);
                }
                sb.Append(']');
            }
            else
            {
                v = v ?? Activator.CreateInstance(t, true);
                sb.Append('{');
                int i = 0;
                foreach (var f in Fields(t))
                {
                    sb.Append(i++ > 0 ? "," : "");
                    NewLine(sb, pretty, indent + 1);
                    sb.Append('"').Append(f.Name).Append(pretty ? "\": " : "\":");
                    Write(sb, f.GetValue(v), f.FieldType, pretty, indent + 1);
                }
                if (i > 0)
                {
                    NewLine(sb, pretty, indent);
                }
                sb.Append('}');
            }
        }

        static void NewLine(StringBuilder sb, bool pretty, int indent)
        {
            if (pretty)
            {
                sb.Append('\n').Append(' ', indent * 4);
            }
        }

        internal static object Read(JsonElement e, Type t, object existing)
        {
            if (t == typeof(string))
            {
                return e.ValueKind == JsonValueKind.String ? e.GetString() : existing;
            }
            if (t == typeof(bool))
            {
                return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            }
            if (t.IsEnum)
            {
                return Enum.ToObject(t, e.GetInt32());
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                return Convert.ChangeType(e.GetDouble(), t, CultureInfo.InvariantCulture);
            }
            if (typeof(IList).IsAssignableFrom(t))
            {
                var element = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                var items = e.ValueKind == JsonValueKind.Array
                    ? e.EnumerateArray().Select(x => typeof(Object).IsAssignableFrom(element) ? null : Read(x, element, null)).ToList()
                    : new List<object>();
                if (t.IsArray)
                {
                    var array = Array.CreateInstance(element, items.Count);
                    for (int i = 0; i < items.Count; i++)
                    {
                        array.SetValue(items[i], i);
                    }
                    return array;
                }
                var list = (IList)Activator.CreateInstance(t);
                items.ForEach(x => list.Add(x));
                return list;
            }
            object target = existing ?? Activator.CreateInstance(t, true);
            if (e.ValueKind != JsonValueKind.Object)
            {
                throw new ArgumentException("JSON parse error: an object was expected.");
            }
            foreach (var f in Fields(t))
            {
                object current = f.GetValue(target);
                if (typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    continue;
                }
                if (e.TryGetProperty(f.Name, out var prop))
                {
                    f.SetValue(target, Read(prop, f.FieldType, current));
                }
                else if (current == null && f.FieldType != typeof(string)
                    && (f.FieldType.IsArray || typeof(IList).IsAssignableFrom(f.FieldType) || f.FieldType.IsSerializable))
                {
                    f.SetValue(target, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType, true));
                }
            }
            return target;
        }
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => ToJson(obj, false);

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null)
            {
                return "";
            }
            var sb = new StringBuilder();
            Serialization.Write(sb, obj, obj.GetType(), prettyPrint, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));

        /// <summary>
        /// Types derived from MonoBehaviour or ScriptableObject are built with Activator here and
        /// filled in. Unity's JsonUtility.FromJson throws an ArgumentException for them and only
        /// allows FromJsonOverwrite.
        /// </summary>
        public static object FromJson(string json, Type type)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                return Serialization.Read(doc.RootElement, type, null);
            }
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            using (var doc = JsonDocument.Parse(json))
            {
                Serialization.Read(doc.RootElement, objectToOverwrite.GetType(), objectToOverwrite);
            }
        }
    }
}
