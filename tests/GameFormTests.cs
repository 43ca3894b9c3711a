/*
 * Exercises GameForm's route search and district detection by writing small towns straight into
 * its static arrays, then checking the values those calls leave behind. Road and Build paint map
 * cells the way the program's tables describe, and W turns a cell into the coordinate the route
 * arrays store. Every test shares the same static state, so parallel runs are disabled, and
 * Dispose, which xUnit calls after each test, zeroes the arrays and empties the three lists.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace form.Tests
{
	// Each test lays a small town into GameForm's static state and clears it afterwards.
	public class GameFormTests : IDisposable
	{
		// Building types of the program's tables.
		const int House = 0, Shop = 1, Office = 2, Factory = 3, Store = 4, Temple = 5, Park = 6;

		public void Dispose() {
			Clear(GameForm.MapIndex, GameForm.MapData, GameForm.MapTakasa, GameForm.SchoolCar, GameForm.BillEnabled,
				GameForm.BillKentiku, GameForm.BillPointX, GameForm.BillPointY, GameForm.BillKouzi, GameForm.BillObjec,
				GameForm.BillSenmon, GameForm.SenmonPointList, GameForm.SenmonEnabled, GameForm.EventCall,
				GameForm.HumanX, GameForm.HumanY, GameForm.HumanPX, GameForm.HumanPY, GameForm.HumanPNow,
				GameForm.HumanPMax, GameForm.HumanNarabuDirec);
			GameForm.MessageList.Clear();
			GameForm.EventList.Clear();
			GameForm.FukiList.Clear();
		}
		/// <summary>
		/// Jagged arrays match Array[] through array covariance, so each row of an sbyte[][] is
		/// cleared in turn; an object[] such as BillObjec does not match and is cleared flat.
		/// </summary>
		static void Clear(params Array[] TArrays) {
			foreach (Array array in TArrays) {
				if (array is Array[] rows) {
					Clear(rows);
				} else {
					Array.Clear(array, 0, array.Length);
				}
			}
		}
		/// <summary>
		/// Both bounds are inclusive, so Road(8, 3, 8, 7) paints five cells.
		/// </summary>
		static void Road(int TX1, int TY1, int TX2, int TY2) {
			for (int x = TX1; x <= TX2; x++) {
				for (int y = TY1; y <= TY2; y++) {
					GameForm.MapIndex[x][y] = 1;
				}
			}
		}
		// Places building TBill of type TType at anchor (TX, TY) with the cells its katati adds
		// to the left and up.
		static void Build(int TBill, int TType, int TX, int TY) {
			GameForm.BillEnabled[TBill] = 1;
			GameForm.BillKentiku[TBill] = (short)TType;
			GameForm.BillPointX[TBill] = (sbyte)TX;
			GameForm.BillPointY[TBill] = (sbyte)TY;
			GameForm.BillObjec[TBill] = "bill" + TBill;
			int katati = GameForm.KentikuKatati[TType];
			// Katati 3 covers the anchor, the cell to its left, the cell above and the diagonal,
			// so a store at (12, 9) fills x 11 to 12 and y 8 to 9.
			for (int x = (katati == 1 || katati == 3) ? TX - 1 : TX; x <= TX; x++) {
				for (int y = (katati == 2 || katati == 3) ? TY - 1 : TY; y <= TY; y++) {
					GameForm.MapIndex[x][y] = 3;
					GameForm.MapData[x][y] = (short)TBill;
				}
			}
		}
		/// <summary>
		/// Each cell spans 600 units and W gives 300 past its start, so cell 4 becomes 2700.
		/// </summary>
		static short W(int TCell) {
			return (short)(TCell * 600 + 300);
		}
		// Shop, office, park and house side by side: the requirements of district 0.
		static void LayDowntown() {
			// The shop fills (10, 10) and (10, 11) and the office (11, 10) and (12, 10), so the
			// four buildings make one 3 by 2 block.
			Build(0, Shop, 10, 11);
			Build(1, Office, 12, 10);
			Build(2, Park, 11, 11);
			Build(3, House, 12, 11);
		}

		[Fact]
		public void SerchRoadWritesTheRouteOfAResident() {
			Road(3, 3, 8, 3);
			Road(8, 3, 8, 7);
			using (GameForm form = new GameForm()) {
				// Nine is the 5 steps east plus the 4 steps south along the L-shaped road.
				Assert.Equal(9, form.SerchRoad(0, 3, 3, 8, 7, 1, 1, 0));
			}
			Assert.Equal(9, GameForm.NextKensakuLong);
			Assert.Equal(4, GameForm.HumanPMax[0]);
			// In cells the four waypoints are (4, 3), (8, 3), (8, 6) and (8, 7).
			Assert.Equal(new short[] { W(4), W(8), W(8), W(8) }, GameForm.HumanPX[0].Take(4));
			Assert.Equal(new short[] { W(3), W(3), W(6), W(7) }, GameForm.HumanPY[0].Take(4));
			Assert.Equal(W(3), GameForm.HumanX[0]);
			Assert.Equal(W(3), GameForm.HumanY[0]);
			Assert.Equal(1, GameForm.HumanNarabuDirec[0]);
		}

		[Fact]
		public void SerchRoadTellsWhetherAGoalIsReachable() {
			Road(3, 3, 8, 3);
			// An office whose left cell touches no road, and a 2x2 store reached only at its top
			// left cell.
			Build(0, Office, 6, 5);
			Build(1, Store, 12, 9);
			Road(7, 5, 7, 8);
			Road(7, 8, 10, 8);
			// Open ground between two roads.
			Road(3, 12, 5, 12);
			GameForm.MapIndex[6][12] = 2;
			Road(7, 12, 9, 12);
			using (GameForm form = new GameForm()) {
				// With 0 in the sixth and seventh arguments, a reachable goal yields 0 and an
				// unreachable one yields -1.
				Assert.Equal(0, form.SerchRoad(0, 3, 3, 8, 3, 0, 0, 0));
				Assert.Equal(-1, form.SerchRoad(0, 3, 3, 20, 20, 0, 0, 0));
				Assert.Equal(-1, GameForm.NextKensakuLong);
				Assert.Equal(-1, form.SerchRoad(0, 1, 3, 8, 3, 0, 0, 0));
				Assert.Equal(-1, form.SerchRoad(0, 3, 1, 8, 3, 0, 0, 0));
				Assert.Equal(0, form.SerchRoad(0, 20, 20, 20, 20, 0, 0, 0));
				// The start is the office's left cell, which has no road beside it; the road at x
				// 7 meets the office's right cell and leads to (10, 8), next to the store's top
				// left cell (11, 8).
				Assert.Equal(0, form.SerchRoad(0, 5, 5, 12, 9, 0, 0, 0));
				// The open ground at (6, 12) blocks the way when the last argument is 0 and is
				// crossed when it is 1.
				Assert.Equal(-1, form.SerchRoad(0, 3, 12, 9, 12, 0, 0, 0));
				Assert.Equal(0, form.SerchRoad(0, 3, 12, 9, 12, 0, 0, 1));
				Assert.Equal(0, form.HumanRoadMode());
				// Setting either SchoolCar[2] or SchoolCar[4] switches the mode to 1.
				GameForm.SchoolCar[2] = 1;
				Assert.Equal(1, form.HumanRoadMode());
				GameForm.SchoolCar[2] = 0;
				GameForm.SchoolCar[4] = 1;
				Assert.Equal(1, form.HumanRoadMode());
				// Open ground over the whole town, crossed in mode 1.
				for (int x = 2; x <= 33; x++) {
					for (int y = 2; y <= 31; y++) {
						GameForm.MapIndex[x][y] = 2;
					}
				}
				Assert.Equal(0, form.SerchRoad(0, 2, 2, 33, 31, 0, 0, 1));
			}
		}

		[Fact]
		public void SerchSenmon2AnnouncesANewDistrict() {
			LayDowntown();
			using (GameForm form = new GameForm()) {
				// Showing the form gives the list box a binding context, so its Items reflect
				// MessageList.
				form.Show();
				GameForm.SerchSenmon2(0);
				// The second call must not announce the district again.
				GameForm.SerchSenmon2(0);
				Assert.Equal(new[] { "『繁華街』が初誕生しました!!" }, ((ListBox)form.Controls[0]).Items.Cast<string>());
			}
			// The shop, office and house are credited to district 0, and the park is not.
			Assert.True(GameForm.BillSenmon[0][0] > 0);
			Assert.True(GameForm.BillSenmon[1][0] > 0);
			Assert.Equal(0, GameForm.BillSenmon[2][0]);
			Assert.True(GameForm.BillSenmon[3][0] > 0);
			Assert.Equal(1, GameForm.SenmonEnabled[0]);
			Assert.Equal(new[] { 12, 3, 0 }, GameForm.EventList.Single());
			Assert.Equal(new object[] { "bill0", "bill1" }, GameForm.FukiList.Select(f => f[4]));
		}

		[Fact]
		public void SerchSenmon2CountsOnlyWhatMeetsTheRules() {
			LayDowntown();
			// A nonzero BillKouzi on the office keeps the shop at 0.
			GameForm.BillKouzi[1] = 1;
			GameForm.SerchSenmon2(0);
			Assert.Equal(0, GameForm.BillSenmon[0][0]);
			GameForm.BillKouzi[1] = 0;
			// With argument 1 the credit is given, but no event, balloon or message follows.
			GameForm.SerchSenmon2(1);
			Assert.True(GameForm.BillSenmon[0][0] > 0);
			Assert.Empty(GameForm.EventList);
			Assert.Empty(GameForm.FukiList);
			Assert.Empty(GameForm.MessageList);
			// Clears the first town so the second one starts from zero.
			this.Dispose();
			// A lone factory with open ground and uneven height beside it; a store, a temple and a
			// road object.
			Build(0, Factory, 10, 10);
			GameForm.MapIndex[11][10] = 2;
			GameForm.MapTakasa[11][11] = 10;
			Build(1, Store, 21, 21);
			Build(2, Temple, 22, 20);
			Road(22, 21, 22, 21);
			GameForm.MapData[22][21] = 120;
			GameForm.SerchSenmon2(0);
			Assert.Equal(0, GameForm.BillSenmon[0][1]);
			Assert.True(GameForm.BillSenmon[1][2] > 0);
			Assert.Equal(0, GameForm.BillSenmon[2][2]);
			// Adding the house beside the factory is what makes district 1 form.
			Build(3, House, 10, 11);
			GameForm.SerchSenmon2(0);
			Assert.True(GameForm.BillSenmon[0][1] > 0);
			// District 2 forms on the first call and district 1 only on the second, which fixes
			// the order of the messages.
			Assert.Equal(new[] { "『門前町』が初誕生しました!!", "『工業地帯』が初誕生しました!!" }, GameForm.MessageList);
		}

		[Fact]
		public void SubInputSenmonCreditsTheFootprintUpTo100() {
			Build(0, Store, 10, 10);
			Build(1, Shop, 8, 10);
			Build(2, Shop, 12, 10);
			GameForm.BillSenmon[0][2] = 98;
			// The store's 98 rises by 2 to exactly 100; the shop on its left gets 2, while the
			// shop one column away from it gets nothing.
			GameForm.SubInputSenmon(10, 10, 2);
			Assert.Equal(100, GameForm.BillSenmon[0][2]);
			Assert.Equal(2, GameForm.BillSenmon[1][2]);
			Assert.Equal(0, GameForm.BillSenmon[2][2]);
		}

		[Fact]
		public void LabelsShowClassAndNumber() {
			Assert.Equal("無所属", GameForm.JClass(0));
			Assert.Equal("3年3組", GameForm.JClass(23));
			Assert.Equal("3年生", GameForm.JClass(23, 1));
			using (GameForm form = new GameForm()) {
				// Two decimal places turn 1234 into 12.34.
				Assert.Equal("12.34", form.JComma(1234, 2));
			}
		}
	}
}
