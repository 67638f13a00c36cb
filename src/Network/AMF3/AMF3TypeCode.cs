/*
 * Byte markers that tag each value in an AMF3 stream, one constant per value type, from 0 for
 * undefined through 12 for a byte array.
 */
namespace Network.AMF3
{
	public class AMF3TypeCode
	{
		public const byte Undefined = 0;

		public const byte Null = 1;

		public const byte BooleanFalse = 2;

		public const byte BooleanTrue = 3;

		public const byte Integer = 4;

		public const byte Number = 5;

		public const byte String = 6;

		public const byte Xml2 = 7;

		public const byte DateTime = 8;

		public const byte Array = 9;

		public const byte Object = 10;

		public const byte Xml = 11;

		public const byte ByteArray = 12;
	}
}
