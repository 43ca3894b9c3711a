// Stand-in for the Java-port runtime (java.lang / java.util) that the ported code calls and no
// registry serves: only the members the code uses.
using System;

namespace java.lang
{
	public static class JString
	{
		public static string ValueOf(int TValue) {
			return TValue.ToString();
		}
	}
}

namespace java.util
{
	public static class JTool
	{
		/// <summary>
		/// Builds a jagged array of type T (sbyte[][], short[][], ...) with the given lengths, all zero.
		/// </summary>
		public static T MakeArray<T>(int[] TDims) {
			return (T)(object)JTool.MakeLevel(typeof(T), TDims, 0);
		}
		private static Array MakeLevel(Type TType, int[] TDims, int TLevel) {
			Array ret = Array.CreateInstance(TType.GetElementType(), TDims[TLevel]);
			if (TLevel + 1 < TDims.Length) {
				int i = 0;
				while (i < TDims[TLevel]) {
					ret.SetValue(JTool.MakeLevel(TType.GetElementType(), TDims, TLevel + 1), i);
					i++;
				}
			}
			return ret;
		}
	}
}
