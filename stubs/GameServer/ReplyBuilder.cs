// Stand-in for the game server: builds the reply objects named by the reply files (JSON) by
// reflection over the client's [ProtoContract] types and serializes them with protobuf-net.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using LitJson;
using ProtoBuf.Meta;

/// <summary>
/// Reply values from JSON: "type" is the simple name of a class in GameClient (or "int", "string"...);
/// "data" gives its fields by name: numbers, strings, booleans, nested objects for class-typed
/// fields, arrays for T[] / List&lt;T&gt;, built recursively. An unknown field name is an error.
/// </summary>
public static class ReplyBuilder
{
    private static readonly Dictionary<string, Type> sTypes = BuildTypeTable();

    private static Dictionary<string, Type> BuildTypeTable()
    {
        Dictionary<string, Type> types = new Dictionary<string, Type>(StringComparer.Ordinal)
        {
            { "int", typeof(int) }, { "long", typeof(long) }, { "string", typeof(string) },
            { "bool", typeof(bool) }, { "float", typeof(float) }, { "double", typeof(double) }
        };
        foreach (Type type in typeof(ActionResult).Assembly.GetTypes())
        {
            if (type.IsNested || type.IsGenericTypeDefinition) continue;
            types[type.FullName] = type;
            if (!types.ContainsKey(type.Name)) types[type.Name] = type;
        }
        return types;
    }

    public static Type FindType(string name)
    {
        Type type;
        if (name != null && sTypes.TryGetValue(name, out type)) return type;
        throw new ArgumentException("no reply type named '" + name + "' in GameClient");
    }

    /// <summary>An object of the named type filled from the JSON value (null JSON: an empty object).</summary>
    public static object Build(string typeName, JsonData data)
    {
        Type type = FindType(typeName);
        if (data == null && !type.IsPrimitive && type != typeof(string)) return Activator.CreateInstance(type, true);
        return Convert(data, type, typeName);
    }

    public static byte[] Serialize(object value)
    {
        MemoryStream stream = new MemoryStream();
        if (value != null) RuntimeTypeModel.Default.Serialize(stream, value);
        return stream.ToArray();
    }

    private static object Convert(JsonData json, Type type, string where)
    {
        Type nullable = Nullable.GetUnderlyingType(type);
        if (nullable != null) return json == null ? null : Convert(json, nullable, where);
        if (json == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type == typeof(object)) return Scalar(json) ?? json.ToJson();
        if (type == typeof(string)) return json.IsString ? (string)json : (json.IsObject || json.IsArray ? json.ToJson() : System.Convert.ToString(Scalar(json), CultureInfo.InvariantCulture));
        if (type.IsEnum) return json.IsString ? Enum.Parse(type, (string)json, true) : Enum.ToObject(type, Scalar(json));
        if (type.IsPrimitive || type == typeof(decimal))
        {
            object scalar = Scalar(json);
            if (scalar == null) throw new FormatException(where + ": expected a " + type.Name + ", got " + json.ToJson());
            return System.Convert.ChangeType(scalar, type, CultureInfo.InvariantCulture);
        }
        if (type.IsArray)
        {
            Type element = type.GetElementType();
            IList items = Items(json, element, where);
            Array array = Array.CreateInstance(element, items.Count);
            items.CopyTo(array, 0);
            return array;
        }
        if (type.IsGenericType && typeof(IList).IsAssignableFrom(type))
        {
            IList list = (IList)Activator.CreateInstance(type);
            foreach (object item in Items(json, type.GetGenericArguments()[0], where)) list.Add(item);
            return list;
        }
        if (type.IsGenericType && typeof(IDictionary).IsAssignableFrom(type))
        {
            IDictionary map = (IDictionary)Activator.CreateInstance(type);
            Type[] kv = type.GetGenericArguments();
            foreach (string key in json.Keys)
                map[System.Convert.ChangeType(key, kv[0], CultureInfo.InvariantCulture)] = Convert(json[key], kv[1], where + "." + key);
            return map;
        }
        if (!json.IsObject) throw new FormatException(where + ": expected an object for " + type.Name + ", got " + json.ToJson());
        object value = Activator.CreateInstance(type, true);
        foreach (string key in json.Keys)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            FieldInfo field = type.GetField(key, flags) ?? type.GetField(key, flags | BindingFlags.IgnoreCase);
            PropertyInfo property = field != null ? null : type.GetProperty(key, flags) ?? type.GetProperty(key, flags | BindingFlags.IgnoreCase);
            if (field != null) field.SetValue(value, Convert(json[key], field.FieldType, where + "." + key));
            else if (property != null && property.CanWrite) property.SetValue(value, Convert(json[key], property.PropertyType, where + "." + key));
            else throw new FormatException(where + ": " + type.Name + " has no field '" + key + "'");
        }
        return value;
    }

    private static IList Items(JsonData json, Type element, string where)
    {
        List<object> items = new List<object>();
        if (!json.IsArray) throw new FormatException(where + ": expected an array, got " + json.ToJson());
        for (int i = 0; i < json.Count; i++) items.Add(Convert(json[i], element, where + "[" + i + "]"));
        return items;
    }

    private static object Scalar(JsonData json)
    {
        if (json.IsInt) return (int)json;
        if (json.IsLong) return (long)json;
        if (json.IsDouble) return (double)json;
        if (json.IsBoolean) return (bool)json;
        if (json.IsString) return (string)json;
        return null;
    }
}
