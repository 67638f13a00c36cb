/*
 * Decodes one AMF3 value at a time from a stream into .NET values. ReadObject reads a marker byte
 * and dispatches on it, and ReadArray and ReadASObject call back into ReadObject for each element.
 * The reader keeps three reference tables for strings, objects and traits, and they grow in the
 * order values are read. A header with its low bit clear is an index into one of these tables, so
 * an index only resolves within the reader that recorded the value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Network.AMF3
{
	/// <summary>
	/// Reads AMF3 values: Integer → int, Number → double, String/Xml → string, Date → DateTime (UTC),
	/// ByteArray → byte[], objects (typed or dynamic) → ASObject, arrays → object[] (dense only) or
	/// ASObject (associative keys plus the dense items under "0", "1", ...). Honours string, object
	/// and traits references. Externalizable objects are not supported.
	/// </summary>
	public class AMF3Reader
	{
		private readonly Stream mStream;
		private readonly List<string> mStrings = new List<string>();
		private readonly List<object> mObjects = new List<object>();
		private readonly List<Traits> mTraits = new List<Traits>();

		private class Traits
		{
			public string name;
			public bool dynamic;
			public string[] members;
		}

		public AMF3Reader(Stream stream)
		{
			mStream = stream;
		}

		/// <summary>The one value held by the bytes (fresh reference tables).</summary>
		public static object Decode(byte[] bytes)
		{
			return new AMF3Reader(new MemoryStream(bytes)).ReadObject();
		}

		public object ReadObject()
		{
			int marker = ReadByte();
			switch (marker)
			{
				case AMF3TypeCode.Undefined:
				case AMF3TypeCode.Null:
					return null;
				case AMF3TypeCode.BooleanFalse:
					return false;
				case AMF3TypeCode.BooleanTrue:
					return true;
				case AMF3TypeCode.Integer:
					// The shifts sign-extend bit 28. For example, U29 0x1FFFFFFF shifted left by 3
					// is -8, and the arithmetic shift right gives -1.
					return (ReadU29() << 3) >> 3; // sign-extend 29 bits
				case AMF3TypeCode.Number:
					return ReadDouble();
				case AMF3TypeCode.String:
					return ReadUTF();
				case AMF3TypeCode.Xml:
				case AMF3TypeCode.Xml2:
				case AMF3TypeCode.DateTime:
				case AMF3TypeCode.ByteArray:
				{
					int header = ReadU29();
					// A low bit of 0 makes the header a reference, and header >> 1 is the index
					// into mObjects.
					if ((header & 1) == 0) return mObjects[header >> 1];
					object value;
					if (marker == AMF3TypeCode.DateTime)
						value = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ReadDouble());
					else if (marker == AMF3TypeCode.ByteArray)
						value = ReadBytes(header >> 1);
					else
						value = Encoding.UTF8.GetString(ReadBytes(header >> 1));
					// A date, byte array or XML string each takes an object index, just as arrays
					// and objects do.
					mObjects.Add(value);
					return value;
				}
				case AMF3TypeCode.Array:
					return ReadArray();
				case AMF3TypeCode.Object:
					return ReadASObject();
			}
			throw new InvalidDataException("AMF3: unsupported type marker " + marker);
		}

		private object ReadArray()
		{
			int header = ReadU29();
			if ((header & 1) == 0) return mObjects[header >> 1];
			int count = header >> 1;
			string key = ReadUTF();
			if (key.Length == 0)
			{
				object[] items = new object[count];
				// The array is registered before its items are read, so an item that refers back
				// to the array finds it at this index.
				mObjects.Add(items);
				for (int i = 0; i < count; i++) items[i] = ReadObject();
				return items;
			}
			ASObject map = new ASObject();
			mObjects.Add(map);
			for (; key.Length > 0; key = ReadUTF()) map[key] = ReadObject();
			// Dense items are stored after the associative keys, so an associative key "0" is
			// overwritten by the first dense item.
			for (int i = 0; i < count; i++) map[i.ToString()] = ReadObject();
			return map;
		}

		private object ReadASObject()
		{
			int header = ReadU29();
			if ((header & 1) == 0) return mObjects[header >> 1];
			Traits traits;
			// With bit 2 clear, the traits come from the table at header >> 2.
			if ((header & 2) == 0)
			{
				traits = mTraits[header >> 2];
			}
			else
			{
				if ((header & 4) != 0) throw new InvalidDataException("AMF3: externalizable objects are not supported");
				// Bit 8 marks a dynamic object, and header >> 4 is the sealed member count. For
				// example, 0x0B is inline, dynamic and has no members.
				traits = new Traits { dynamic = (header & 8) != 0, members = new string[header >> 4] };
				traits.name = ReadUTF();
				for (int i = 0; i < traits.members.Length; i++) traits.members[i] = ReadUTF();
				mTraits.Add(traits);
			}
			ASObject map = new ASObject();
			// The object is registered before its members are read, so self-references resolve.
			mObjects.Add(map);
			foreach (string member in traits.members) map[member] = ReadObject();
			if (traits.dynamic)
			{
				for (string key = ReadUTF(); key.Length > 0; key = ReadUTF()) map[key] = ReadObject();
			}
			return map;
		}

		private string ReadUTF()
		{
			int header = ReadU29();
			if ((header & 1) == 0) return mStrings[header >> 1];
			string s = Encoding.UTF8.GetString(ReadBytes(header >> 1));
			// The empty string is never stored, so it takes no index in the string table.
			if (s.Length > 0) mStrings.Add(s);
			return s;
		}

		/// <summary>
		/// Up to three bytes give 7 bits each while their high bit is set, and a fourth byte gives
		/// all 8 bits. For example, 0x81 0x00 gives 128.
		/// </summary>
		private int ReadU29()
		{
			int value = 0;
			for (int i = 0; i < 3; i++)
			{
				int b = ReadByte();
				if ((b & 0x80) == 0) return (value << 7) | b;
				value = (value << 7) | (b & 0x7F);
			}
			return (value << 8) | ReadByte();
		}

		private double ReadDouble()
		{
			byte[] bytes = ReadBytes(8);
			// AMF3 doubles are big-endian, so the bytes are reversed on little-endian hosts.
			if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
			return BitConverter.ToDouble(bytes, 0);
		}

		private int ReadByte()
		{
			int b = mStream.ReadByte();
			if (b < 0) throw new EndOfStreamException("AMF3: unexpected end of data");
			return b;
		}

		private byte[] ReadBytes(int count)
		{
			byte[] bytes = new byte[count];
			mStream.ReadExactly(bytes, 0, count);
			return bytes;
		}
	}
}
