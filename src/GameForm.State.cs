using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		public static int DebugCode = 0;
		// Building types: 0 house, 1 shop, 2 office, 3 factory, 4 department store, 5 temple,
		// 6 park, 7 field, 8 slope, 9 street lamp. KentikuKatati is the footprint from the
		// anchor: 0 the anchor alone, 1 and the cell to its left, 2 and the cell above, 3 two by
		// two to the left and up. KentikuPoint stays below 108.
		public static int[] KentikuKatati = { 0, 2, 1, 0, 3, 0, 0, 0, 0, 0 };
		public static int[] KentikuMode = { 1, 2, 3, 7, 8, 0, 5, 0, 0, 0 };
		public static int[] KentikuPoint = { 1, 2, 3, 4, 5, 6, 9, 12, 14, 55 };
		// Point to type, filled from KentikuPoint.
		public static int[] KentikuPointIndex = new int[ 108 ];
		// Districts; each one's point equals its index. SenmonKentikuP holds four requirement
		// points, 0 for none.
		public static int SenmonMax = 3;
		public static string[] SenmonName = { "繁華街", "工業地帯", "門前町" };
		public static int[] SenmonPoint = { 0, 1, 2 };
		public static int[] SenmonPointIndex = { 0, 1, 2 };
		public static int[][] SenmonKentikuP = {
			new int[] { 2, 3, 9, 0 },
			new int[] { 4, 12, 14, 0 },
			new int[] { 5, 6, 55, 0 },
		};
		// The town, empty at the start. MapIndex: 0 nothing, 1 road, 2 open ground, 3 building.
		// MapData: a building cell's building number, on a road 120 to 139 for a road object.
		public static int MapMaxX = 36;
		public static int MapMaxY = 34;
		public static sbyte[][] MapIndex = java.util.JTool.MakeArray<sbyte[][]>(new int[] { GameForm.MapMaxX, GameForm.MapMaxY });
		public static short[][] MapData = java.util.JTool.MakeArray<short[][]>(new int[] { GameForm.MapMaxX, GameForm.MapMaxY });
		public static short[][] MapTakasa = java.util.JTool.MakeArray<short[][]>(new int[] { GameForm.MapMaxX, GameForm.MapMaxY });
		public static int MapDrawFlag = 0;
		public static sbyte[] SchoolCar = new sbyte[ 5 ];
		public static int BillMax = 100;
		public static sbyte[] BillEnabled = new sbyte[ GameForm.BillMax ];
		public static short[] BillKentiku = new short[ GameForm.BillMax ];
		public static sbyte[] BillPointX = new sbyte[ GameForm.BillMax ];
		public static sbyte[] BillPointY = new sbyte[ GameForm.BillMax ];
		public static short[] BillKouzi = new short[ GameForm.BillMax ];
		public static object[] BillObjec = new object[ GameForm.BillMax ];
		public static sbyte[][] BillSenmon = java.util.JTool.MakeArray<sbyte[][]>(new int[] { GameForm.BillMax, 32 });
		public static int[] SenmonPointList = new int[ GameForm.SenmonMax ];
		public static sbyte[] SenmonEnabled = new sbyte[ GameForm.SenmonMax ];
		public static sbyte[] EventCall = new sbyte[ 200 + GameForm.SenmonMax ];
		// Residents and their route waypoints.
		public static short[] HumanX = new short[ 100 ];
		public static short[] HumanY = new short[ 100 ];
		public static short[][] HumanPX = java.util.JTool.MakeArray<short[][]>(new int[] { 100, 32 });
		public static short[][] HumanPY = java.util.JTool.MakeArray<short[][]>(new int[] { 100, 32 });
		public static int[] HumanPNow = new int[ 100 ];
		public static int[] HumanPMax = new int[ 100 ];
		public static sbyte[] HumanNarabuDirec = new sbyte[ 100 ];
		public static sbyte[] HumanRoadCancel = new sbyte[ 100 ];
		public static int NextKensakuLong = 0;
		// The message log that the window shows.
		public static BindingList<string> MessageList = new BindingList<string>();
		// Queued events, three values each; their handler is not part of this code.
		public static List<int[]> EventList = new List<int[]>();
		// Balloons to draw, four values and the object each; the renderer is not part of this code.
		public static List<object[]> FukiList = new List<object[]>();

		static GameForm() {
			int i = 0;
			while (i < GameForm.KentikuPoint.Length) {
				GameForm.KentikuPointIndex[GameForm.KentikuPoint[i]] = i;
				i++;
			}
		}
		public GameForm() {
			ListBox messageBox = new ListBox();
			messageBox.Dock = DockStyle.Fill;
			messageBox.DataSource = GameForm.MessageList;
			this.Controls.Add(messageBox);
		}
		internal static void AddMessage(int TType, int TPara, string TText) {
			GameForm.MessageList.Add(TText);
		}
		internal static void AddEvent(int TEvent, int TPara0, int TPara1) {
			GameForm.EventList.Add(new int[] { TEvent, TPara0, TPara1 });
		}
		internal static void CallFuki(int TType, int TFuki, int TPara0, int TPara1, object TObjec) {
			GameForm.FukiList.Add(new object[] { TType, TFuki, TPara0, TPara1, TObjec });
		}
	}
}
