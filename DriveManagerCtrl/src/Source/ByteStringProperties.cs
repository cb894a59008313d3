/*
 * Describes a value made of a number of components joined by one separator character, read either
 * from COM static parameter properties or from snapshot or XML static properties. Both factories
 * return null when no components are given, so a non-null instance always has a positive count.
 */
using System;
using System.Text;
using PARAMETERDLLLib;

namespace DriveManagerCtrl.Source
{
	#region public class ByteStringProperties
	public class ByteStringProperties
	{
		public uint NumberOfBytes { get; private set; }
		public char Separator { get; private set; }

		private ByteStringProperties(uint numberOfBytes, char separator) {
			NumberOfBytes = numberOfBytes;
			Separator = separator;
		}

		public bool IsIpAddress() {
			// True for four dot-separated components, e.g. 192.168.0.1.
			return NumberOfBytes == 4 && Separator == '.';
		}

		private static uint GetNumOfComponentsValue(IStaticParameterProperties2 staticProp2) {
			if (staticProp2 == null) {
				return 0;
			}
			// Only a count boxed as ulong is accepted; any other type, or a null interface, gives
			// 0, which makes Create return null.
			dynamic v = staticProp2["COMPONENTCOUNT"];
			if (v is ulong) {
				return Convert.ToUInt32(v);
			}
			return 0;
		}

		private static char GetSeparatorValue(IStaticParameterProperties2 staticProp2) {
			if (staticProp2 == null) {
				return ' ';
			}
			dynamic v = staticProp2["COMPONENTSEPARATOR"];
			if (v is ushort) {
				// The ushort's two bytes are read as one UTF-16 code unit; if that does not give
				// exactly one character, a space is used, as for a null interface.
				byte[] bytes = BitConverter.GetBytes(v);
				string s = Encoding.Unicode.GetString(bytes);
				if (s.Length == 1) {
					return s[0];
				}
			}
			return ' ';
		}

		/// <summary>
		/// Same rule over the static properties of a snapshot or XML parameter: the first character
		/// of the separator, a space when there is none.
		/// </summary>
		internal static ByteStringProperties Create(P600Xml.IStaticProps staticProps) {
			if (staticProps.ComponentCount <= 0) {
				return null;
			}
			string separator = staticProps.ComponentSeparator;
			return new ByteStringProperties((uint)staticProps.ComponentCount, string.IsNullOrEmpty(separator) ? ' ' : separator[0]);
		}

		public static ByteStringProperties Create(IStaticParameterProperties2 staticProp2) {

			uint numberOfComponents = GetNumOfComponentsValue(staticProp2);
			char separator = GetSeparatorValue(staticProp2);
			if (numberOfComponents == 0) {
				return null;
			}
			return new ByteStringProperties(numberOfComponents, separator);
		}
	}
	#endregion // public class ByteStringProperties
}
