using System;
using System.Linq;
using System.Windows.Forms;
using form;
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
		static void Clear(params Array[] TArrays) {
			foreach (Array array in TArrays) {
				if (array is Array[] rows) {
					Clear(rows);
				} else {
					Array.Clear(array, 0, array.Length);
				}
			}
		}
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
			for (int x = (katati == 1 || katati == 3) ? TX - 1 : TX; x <= TX; x++) {
				for (int y = (katati == 2 || katati == 3) ? TY - 1 : TY; y <= TY; y++) {
					GameForm.MapIndex[x][y] = 3;
					GameForm.MapData[x][y] = (short)TBill;
				}
			}
		}
		static short W(int TCell) {
			return (short)(TCell * 600 + 300);
		}
		[Fact]
		public void SerchRoadWritesTheRouteOfAResident() {
			Road(3, 3, 8, 3);
			Road(8, 3, 8, 7);
			using (GameForm form = new GameForm()) {
				Assert.Equal(9, form.SerchRoad(0, 3, 3, 8, 7, 1, 1, 0));
			}
			Assert.Equal(9, GameForm.NextKensakuLong);
			Assert.Equal(4, GameForm.HumanPMax[0]);
			Assert.Equal(new short[] { W(4), W(8), W(8), W(8) }, GameForm.HumanPX[0].Take(4));
			Assert.Equal(new short[] { W(3), W(3), W(6), W(7) }, GameForm.HumanPY[0].Take(4));
			Assert.Equal(W(3), GameForm.HumanX[0]);
			Assert.Equal(W(3), GameForm.HumanY[0]);
			Assert.Equal(1, GameForm.HumanNarabuDirec[0]);
		}
	}
}
