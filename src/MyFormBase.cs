using System;
using System.Windows.Forms;

namespace form
{
	public class MyFormBase : Form
	{
		/// <summary>
		/// Gives the player-facing text itself; the game holds no translation table.
		/// </summary>
		public static string LT(string TText) {
			return TText;
		}
		/// <summary>
		/// Puts the values into the text's &lt;0&gt;, &lt;1&gt;, ...; several values are separated
		/// by a tab.
		/// </summary>
		public static string LT(string TText, string TValues) {
			string[] values = TValues.Split('\t');
			int i = 0;
			while (i < values.Length) {
				TText = TText.Replace("<" + i + ">", values[i]);
				i++;
			}
			return TText;
		}
		public static string LT(string TText, long TValue) {
			return MyFormBase.LT(TText, TValue.ToString());
		}
		/// <summary>
		/// Writes one line of the game's own log to standard output.
		/// </summary>
		public static void Print(string TText) {
			Console.WriteLine(TText);
		}
	}
}
