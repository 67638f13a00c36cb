using System;
using System.Collections;
using System.Globalization;

/// <summary>
/// Converts XML attribute text and decoded server values (AMF numbers, strings, ASObject maps,
/// object arrays) to the type of the field they are stored in.
/// </summary>
public class TypeHelper
{
    /// <summary>
    /// Numbers take text in invariant culture, an empty text gives 0, and text with a fraction is
    /// cut to a whole number for whole-number fields ("2.7" gives 2). bool takes "1"/"true" (any
    /// case) or a non-zero number. Enums take a name or a number. Arrays take a list, or text split
    /// on '|' (or ',' when there is no '|'). An ASObject fills a new instance of a class, an object
    /// array a new list (both through ObjectHelper). null gives the type's default.
    /// </summary>
    public static object ChangeType(object value, Type type)
    {
        if (type == null)
            return value;
        if (value == null)
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        if (type.IsInstanceOfType(value))
            return value;
        Type underlying = Nullable.GetUnderlyingType(type);
        if (underlying != null)
            return ChangeType(value, underlying);

        string text = value as string;
        if (type == typeof(string))
            return Convert.ToString(value, CultureInfo.InvariantCulture);

        if (type.IsEnum)
        {
            if (text == null)
                return Enum.ToObject(type, Convert.ToInt64(value, CultureInfo.InvariantCulture));
            text = text.Trim();
            long number;
            if (text == string.Empty)
                return Activator.CreateInstance(type);
            if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                return Enum.ToObject(type, number);
            return Enum.Parse(type, text, true);
        }

        if (type == typeof(bool))
        {
            if (text != null)
            {
                text = text.Trim().ToLowerInvariant();
                double n;
                if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out n))
                    return n != 0;
                return text == "true" || text == "yes";
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture) != 0;
        }

        if (type.IsPrimitive || type == typeof(decimal))
        {
            if (value is bool)
                value = (bool)value ? 1 : 0;
            if (text != null)
            {
                text = text.Trim();
                if (text == string.Empty)
                    return Activator.CreateInstance(type);
                if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
                    return Convert.ChangeType(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture), type, CultureInfo.InvariantCulture);
                long whole;
                if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out whole))
                    return Convert.ChangeType(whole, type, CultureInfo.InvariantCulture);
                value = Math.Truncate(double.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture));
            }
            else if ((value is double || value is float) && type != typeof(float) && type != typeof(double) && type != typeof(decimal))
            {
                value = Math.Truncate(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        if (type.IsArray)
        {
            Type element = type.GetElementType();
            IList source;
            if (text != null)
                source = text == string.Empty ? new string[0] : text.Split(text.IndexOf('|') >= 0 ? '|' : ',');
            else
                source = value as IList ?? new object[] { value };
            Array result = Array.CreateInstance(element, source.Count);
            for (int i = 0; i < source.Count; i++)
            {
                result.SetValue(ChangeType(source[i], element), i);
            }
            return result;
        }

        if (value is ASObject || value is object[])
        {
            object instance = Activator.CreateInstance(type);
            ObjectHelper.SetValue(instance, value);
            return instance;
        }
        if (value is IList && typeof(IList).IsAssignableFrom(type))
        {
            IList list = value as IList;
            object[] items = new object[list.Count];
            list.CopyTo(items, 0);
            object instance = Activator.CreateInstance(type);
            ObjectHelper.SetValue(instance, items);
            return instance;
        }
        return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }
}
