using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace Network.AMF3
{
	/// <summary>
	/// Writes values in AMF3: null, bool, integers (Integer in the 29-bit range, else Number),
	/// float/double/decimal (Number), string (with the string reference table), byte[] (ByteArray), DateTime,
	/// maps (ASObject / IDictionary, as anonymous dynamic objects), any other list (dense array),
	/// and other objects by their public fields and properties (anonymous dynamic objects).
	/// Objects are always written inline (no object references). AMF3Reader reads it back.
	/// </summary>
	public class AMF3Writer
	{
		private readonly Stream mStream;
		private readonly Dictionary<string, int> mStrings = new Dictionary<string, int>();

		public AMF3Writer(Stream stream)
		{
			mStream = stream;
		}

		/// <summary>AMF3 bytes of one value (a fresh reference table).</summary>
		public static byte[] Encode(object value)
		{
			MemoryStream ms = new MemoryStream();
			new AMF3Writer(ms).WriteObject(value);
			return ms.ToArray();
		}

		public void WriteObject(object value)
		{
			switch (value)
			{
				case null:
					mStream.WriteByte(AMF3TypeCode.Null);
					return;
				case bool b:
					mStream.WriteByte(b ? AMF3TypeCode.BooleanTrue : AMF3TypeCode.BooleanFalse);
					return;
				case string s:
					mStream.WriteByte(AMF3TypeCode.String);
					WriteUTF(s);
					return;
				case Enum e:
					WriteInteger(Convert.ToDouble(e));
					return;
				case float _:
				case double _:
				case decimal _:
					mStream.WriteByte(AMF3TypeCode.Number);
					WriteDouble(Convert.ToDouble(value));
					return;
				case byte[] bytes:
					mStream.WriteByte(AMF3TypeCode.ByteArray);
					WriteU29((bytes.Length << 1) | 1);
					mStream.Write(bytes, 0, bytes.Length);
					return;
				case DateTime date:
					mStream.WriteByte(AMF3TypeCode.DateTime);
					WriteU29(1);
					WriteDouble((date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalMilliseconds);
					return;
				case IDictionary map:
					mStream.WriteByte(AMF3TypeCode.Object);
					WriteU29(0x0B); // inline traits, dynamic, no sealed members
					WriteUTF(string.Empty); // anonymous class
					foreach (DictionaryEntry entry in map)
					{
						WriteUTF(Convert.ToString(entry.Key));
						WriteObject(entry.Value);
					}
					WriteUTF(string.Empty);
					return;
				case IEnumerable list:
					List<object> items = new List<object>();
					foreach (object item in list) items.Add(item);
					mStream.WriteByte(AMF3TypeCode.Array);
					WriteU29((items.Count << 1) | 1);
					WriteUTF(string.Empty); // no associative part
					foreach (object item in items) WriteObject(item);
					return;
			}
			TypeCode code = Type.GetTypeCode(value.GetType());
			if (code >= TypeCode.SByte && code <= TypeCode.UInt64)
			{
				WriteInteger(Convert.ToDouble(value));
				return;
			}
			if (code == TypeCode.Char)
			{
				WriteObject(value.ToString());
				return;
			}
			// Any other object: its public fields and properties as a dynamic object.
			ASObject fields = new ASObject();
			foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				fields[field.Name] = field.GetValue(value);
			foreach (PropertyInfo property in value.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				if (property.CanRead && property.GetIndexParameters().Length == 0)
					fields[property.Name] = property.GetValue(value, null);
			WriteObject(fields);
		}

		/// <summary>Integer marker in the 29-bit signed range, Number otherwise.</summary>
		private void WriteInteger(double number)
		{
			if (number >= -(1 << 28) && number < (1 << 28))
			{
				mStream.WriteByte(AMF3TypeCode.Integer);
				WriteU29((int)number & 0x1FFFFFFF);
			}
			else
			{
				mStream.WriteByte(AMF3TypeCode.Number);
				WriteDouble(number);
			}
		}

		private void WriteDouble(double number)
		{
			byte[] bytes = BitConverter.GetBytes(number);
			if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
			mStream.Write(bytes, 0, 8);
		}

		/// <summary>A string without marker: a reference when written before; "" is never referenced.</summary>
		private void WriteUTF(string s)
		{
			int index;
			if (s.Length > 0 && mStrings.TryGetValue(s, out index))
			{
				WriteU29(index << 1);
				return;
			}
			if (s.Length > 0) mStrings[s] = mStrings.Count;
			byte[] bytes = Encoding.UTF8.GetBytes(s);
			WriteU29((bytes.Length << 1) | 1);
			mStream.Write(bytes, 0, bytes.Length);
		}

		private void WriteU29(int value)
		{
			value &= 0x1FFFFFFF;
			if (value < 0x80)
			{
				mStream.WriteByte((byte)value);
			}
			else if (value < 0x4000)
			{
				mStream.WriteByte((byte)((value >> 7) | 0x80));
				mStream.WriteByte((byte)(value & 0x7F));
			}
			else if (value < 0x200000)
			{
				mStream.WriteByte((byte)((value >> 14) | 0x80));
				mStream.WriteByte((byte)(((value >> 7) & 0x7F) | 0x80));
				mStream.WriteByte((byte)(value & 0x7F));
			}
			else
			{
				mStream.WriteByte((byte)((value >> 22) | 0x80));
				mStream.WriteByte((byte)(((value >> 15) & 0x7F) | 0x80));
				mStream.WriteByte((byte)(((value >> 8) & 0x7F) | 0x80));
				mStream.WriteByte((byte)(value & 0xFF));
			}
		}
	}
}
