/*
 * Fills objects from loosely typed data by reflection: ASObject key/value pairs go into public
 * instance fields of the same name, and object[] items go into a generic list, each value passing
 * through TypeHelper.ChangeType. The by-name helpers read, set or add to a single public field,
 * logging failures instead of throwing. The private GetString overloads build indented text for
 * ASObject pairs, arrays and an object's public fields, with each nested value passed to
 * GetString(object, int).
 */
using System;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;

public class ObjectHelper 
{
    /// <summary>
    /// T needs a public parameterless constructor for Activator.CreateInstance; if SetValue rejects
    /// the data, the freshly constructed instance is returned unchanged.
    /// </summary>
    public static T Get<T>(object value)
    {
        Type type = typeof(T);
        object instance = Activator.CreateInstance(type);
        SetValue(instance, value);
        return (T)instance;
    }

    public static void SetValue(object instance, object value)
    {
        // Any value other than an ASObject or object[] is logged and leaves the instance as it
        // was.
        if (!(value is ASObject) && !(value is object[]))
        {
            Logger.Log("Do not support data format!!");
            return;
        }

        if (value is ASObject)
        {
            Type instanceType = instance.GetType();
            ASObject asobjValue = value as ASObject;
            foreach (KeyValuePair<string, object> pair in asobjValue)
            {
                // Keys match only public instance fields by exact name, so properties and
                // non-public fields are logged as failures and skipped.
                FieldInfo info = instanceType.GetField(pair.Key, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
                // A failed key is logged and the loop goes on, so the object can end up partly
                // filled.
                try
                {
                    if (info != null)
                    {
                        object convertedValue = TypeHelper.ChangeType(pair.Value, info.FieldType);
                        info.SetValue(instance, convertedValue);
                    }
                    else
                    {
                        Logger.Log(instanceType.FullName + "." + pair.Key + " set value failed.");
                    }
                }
                catch (Exception exc)
                {
                    Logger.Log(exc.Message + "\n" + instanceType.FullName + "." + pair.Key + " set value failed.");
                }
            }
        }
        else if (value is object[])
        {
            Type instanceType = instance.GetType();
            // Here the instance must implement IList and have a generic argument; the first one is
            // the element type, so List<int> converts each item to int.
            Type genericType = instanceType.GetGenericArguments()[0];
            IList ilist = instance as IList;
            object[] objArray = value as object[];

            // Clearing first means the array replaces any existing entries instead of being
            // appended to them.
            ilist.Clear();
            for(int i=0;i<objArray.Length;i++)
            {
                try
                {
                    // An item that fails conversion is logged and skipped, so the list can be
                    // shorter than the array.
                    object convertedValue = TypeHelper.ChangeType(objArray[i], genericType);
                    ilist.Add(convertedValue);
                }
                catch
                {
                    Logger.Log(genericType.FullName + " set value failed!!");
                }              
            }
        }
    }

    /// <summary>
    /// The value is assigned without conversion, so it must already fit the field type; a missing
    /// field makes fi null, and the resulting exception is caught and logged.
    /// </summary>
    public static void SetValue(object instance,string fieldName,object value)
    {
        Type classType = instance.GetType();
        FieldInfo fi = classType.GetField(fieldName);
        try
        {
            fi.SetValue(instance, value);
        }
        catch
        {
            Logger.Log(fieldName + " set value failed!!");
        }
    }

    /// <summary>
    /// Adds an int to an int field: a field holding 5 with value 3 becomes 8. Either side not being
    /// a boxed int makes the unboxing throw, which is logged and leaves the field unchanged.
    /// </summary>
    public static void ChangeValue(object instance, string fieldName, object value)
    {
        Type classType = instance.GetType();
        FieldInfo fi = classType.GetField(fieldName);
        try
        {
            object n1 = fi.GetValue(instance);
            int n = (int)n1 + (int)value;
            fi.SetValue(instance, n);
        }
        catch
        {
            Logger.Log(fieldName + " change value failed!!");
        }
    }

    /// <summary>
    /// Null comes back both when the field is missing or unreadable and when the field itself holds
    /// null.
    /// </summary>
    public static object GetValue(object instance, string fieldName)
    {
        Type classType = instance.GetType();
        FieldInfo fi = classType.GetField(fieldName);
        object o = null;
        try
        {
            o = fi.GetValue(instance);
        }
        catch
        {
            Logger.Log(fieldName + " get value failed!!");
        }
        return o;
    } 

    /// <summary>
    /// Four spaces per level, so depth 2 gives eight spaces and zero or negative depth gives an
    /// empty string.
    /// </summary>
    private static string GetIndent(int depth)
    {
        string str = string.Empty;
        for (int i = 0; i < depth; ++i)
        {
            str += "    ";
        }
        return str;
    }

    private static string GetPropertyName(string name, bool isInsideCollection)
    {
        if (name == string.Empty)
        {
            return string.Empty;
        }
        if (isInsideCollection)
        {
            return "/*" + name + "*/: ";
        }
        return name + ": ";
    }

    /// <summary>
    /// Each pair goes on its own line at the given depth, and the closing brace sits one level
    /// shallower.
    /// </summary>
    private static string GetString(ASObject asObj, int depth)
    {
        string str = "{\n";
        foreach (KeyValuePair<string, object> pair in asObj)
        {
            str += GetIndent(depth);
            str += GetPropertyName(pair.Key, false);
            str = str + GetString(pair.Value, depth) + "\n";
        }
        str = str + GetIndent(depth - 1) + "}";
        return str;
    }

    /// <summary>
    /// Elements are boxed to object so the general GetString(object, int) overload formats them.
    /// </summary>
    private static string GetString(int[] element, int depth)
    {
        string str = "[\n";
        for (int i = 0; i < element.Length; i++)
        {
            str += GetIndent(depth);
            str += GetPropertyName(i.ToString(), true);
            str = str + GetString((object)element[i], depth) + "\n";
        }
        str = str + GetIndent(depth - 1) + "]";
        return str;
    }

    private static string GetString(object[] element, int depth)
    {
        string str = "[\n";
        for (int i = 0; i < element.Length; i++)
        {
            str += GetIndent(depth);
            str += GetPropertyName(i.ToString(), true);
            str = str + GetString(element[i], depth) + "\n";
        }
        str = str + GetIndent(depth - 1) + "]";
        return str;
    }

    private static string GetString(string[] element, int depth)
    {
        string str = "[\n";
        for (int i = 0; i < element.Length; i++)
        {
            str += GetIndent(depth);
            str += GetPropertyName(i.ToString(), true);
            str = str + GetString((object)element[i], depth) + "\n";
        }
        str = str + GetIndent(depth - 1) + "]";
        return str;
    }

    /// <summary>
    /// Lists the public instance fields of the given type with their values read from element.
    /// </summary>
    private static string GetString(object element, Type type, int depth)
    {
        string str = "{\n";
        FieldInfo[] fields = type.GetFields(BindingFlags.Instance | 
            BindingFlags.Public);
        foreach (FieldInfo info in fields)
        {
            str += GetIndent(depth);
            str += GetPropertyName(info.Name, false);
            str = str + GetString(info.GetValue(element), depth) + "\n";
        }
        str = str + GetIndent(depth - 1) + "}";
        return str;
    }

    /// <summary>
    /// Returns an empty string for every element and depth.
    /// </summary>
    public static string GetString(object element, int depth = 0)
    {
        return string.Empty;
    }
}
