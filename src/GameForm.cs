/*
 * Finds routes across the tile grid and rebuilds per-building counters from what surrounds each
 * building, both working on static GameForm arrays such as MapIndex, MapData and the building
 * tables. SerchRoad runs a multi-head flood search from a start cell, or a start building's
 * footprint, to a goal cell or footprint, with MapCheck deciding which tiles can be entered. It
 * then walks the recorded directions back to fill the HumanPX/HumanPY waypoint list of index t in
 * world units. SerchSenmon2 clears BillSenmon and refills it by testing 4x4 windows around enabled
 * buildings against each entry's four requirement slots, calling SubInputSenmon to raise nearby
 * buildings' counters up to 100. DebugCode is overwritten with a progress number at each step, so
 * after a failure it shows the last step reached.
 */
using System;

namespace form
{
	public partial class GameForm : MyFormBase
	{
		/// <summary>
		/// Returns 1 when the tile may be entered and 0 otherwise: mode 0 accepts only MapIndex
		/// value 1, mode 1 accepts 1 or 2, and any other mode accepts nothing. No bounds are
		/// checked, so callers must keep x and y inside the map arrays.
		/// </summary>
		public int MapCheck(int x, int y, int TMode) {
			int ret = 0;
			if(TMode == 0 && GameForm.MapIndex[x][y] == 1){
				ret = 1;
			}else if(TMode == 1){
				if(GameForm.MapIndex[x][y] == 1 || GameForm.MapIndex[x][y] == 2){
					ret = 1;
				}
			}
			return ret;
		}
		/// <summary>
		/// Returns 1 if SchoolCar slot 2 or slot 4 holds 1, else 0; the two tests are independent,
		/// so both being set still gives 1.
		/// </summary>
		public int HumanRoadMode() {
			int ret = 0;
			if (GameForm.SchoolCar[2] == 1) {
				ret = 1;
			}
			if (GameForm.SchoolCar[4] == 1) {
				ret = 1;
			}
			return ret;
		}
		/// <summary>
		/// Returns 0 for a reachable goal when T_Go is 0, the number of route cells when T_Go is 1,
		/// and -1 when no route is found or the cells fail the bounds test. routeMap codes are 0
		/// for unvisited, 5 for start cells, 6 for goal cells, and 1 to 4 for the step that entered
		/// a cell, each pointing back to its predecessor: 1 came from Y-1, 2 from X+1, 3 from Y+1
		/// and 4 from X-1.
		/// </summary>
		public int SerchRoad(int t, int X1, int Y1, int X2, int Y2, int T_Go, int TJump, int TMode) {
			GameForm.DebugCode = 750;
			int ret = -1;
			// Identical start and goal with T_Go 0 count as reachable at length 0. With any other
			// T_Go, the search below is marked failed before it starts, and -1 is returned.
			if (X1 == X2 && Y1 == Y2 && T_Go == 0) {
				ret = 0;
				return ret;
			}
			GameForm.DebugCode = 751;
			// The two-cell margin keeps neighbour and footprint reads at offsets from -2 to +1
			// around these cells inside routeMap and the map arrays.
			if (X1 >= 2 && Y1 >= 2 && X2 <= GameForm.MapMaxX - 3 && Y2 <= GameForm.MapMaxY - 3) {
				GameForm.DebugCode = 752;
				int i;
				int queueCount = 0;
				// routeMap is created for each call, and the search treats 0 as unvisited.
				sbyte[][] routeMap = java.util.JTool.MakeArray<sbyte[][]>(new int[] { GameForm.MapMaxX, GameForm.MapMaxY });
				// Each queue entry is a moving search head, not a single visited cell. The sbyte
				// coordinates require map coordinates of 127 or less. A head is queued for each free
				// side of every cell entered, up to three a cell besides the start's, so the queue
				// holds four for each cell of the map.
				int queueSize = GameForm.MapMaxX * GameForm.MapMaxY * 4;
				sbyte[] queueX = new sbyte[ queueSize ];
				sbyte[] queueY = new sbyte[ queueSize ];
				// queueDone[i] becomes 1 once head i can no longer move or has found the goal;
				// queueWait[i] counts the passes head i must sit out before it is processed.
				sbyte[] queueDone = new sbyte[ queueSize ];
				sbyte[] queueWait = new sbyte[ queueSize ];
				GameForm.DebugCode = 753;
				// One head is queued at the start for each enterable side. The first to move marks
				// its side visited, so a start with two road sides sends its two heads off in
				// different directions.
				if (this.MapCheck(X1, Y1 - 1, TMode) > 0) {
					queueX[queueCount] = (sbyte)X1;
					queueY[queueCount] = (sbyte)Y1;
					queueCount++;
				}
				if (this.MapCheck(X1, Y1 + 1, TMode) > 0) {
					queueX[queueCount] = (sbyte)X1;
					queueY[queueCount] = (sbyte)Y1;
					queueCount++;
				}
				if (this.MapCheck(X1 - 1, Y1, TMode) > 0) {
					queueX[queueCount] = (sbyte)X1;
					queueY[queueCount] = (sbyte)Y1;
					queueCount++;
				}
				if (this.MapCheck(X1 + 1, Y1, TMode) > 0) {
					queueX[queueCount] = (sbyte)X1;
					queueY[queueCount] = (sbyte)Y1;
					queueCount++;
				}
				// The 5 mark stops the backtrack; heads look for the 6 mark in their own or an
				// adjacent cell.
				routeMap[X1][Y1] = 5;
				routeMap[X2][Y2] = 6;
				GameForm.DebugCode = 754;
				int goalIsBill = 0;
				// When the start is a building tile and T_Go is 0 or 1, the anchor and the extra
				// footprint cells chosen by KentikuKatati also become starts. Their heads get
				// queueWait 1, so they sit out the first pass and move one pass behind the heads
				// at the start cell.
				if (T_Go <= 1 && GameForm.MapIndex[X1][Y1] == 3) {
					int billX = GameForm.BillPointX[GameForm.MapData[X1][Y1]];
					int billY = GameForm.BillPointY[GameForm.MapData[X1][Y1]];
					// Skipped when the anchor is already marked, as when the start tile is the
					// anchor itself (5) or the goal cell (6).
					if (routeMap[billX][billY] == 0) {
						if (this.MapCheck(billX, billY - 1, TMode) > 0) {
							queueX[queueCount] = (sbyte)billX;
							queueY[queueCount] = (sbyte)billY;
							queueWait[queueCount] = 1;
							queueCount++;
						}
						if (this.MapCheck(billX, billY + 1, TMode) > 0) {
							queueX[queueCount] = (sbyte)billX;
							queueY[queueCount] = (sbyte)billY;
							queueWait[queueCount] = 1;
							queueCount++;
						}
						if (this.MapCheck(billX - 1, billY, TMode) > 0) {
							queueX[queueCount] = (sbyte)billX;
							queueY[queueCount] = (sbyte)billY;
							queueWait[queueCount] = 1;
							queueCount++;
						}
						if (this.MapCheck(billX + 1, billY, TMode) > 0) {
							queueX[queueCount] = (sbyte)billX;
							queueY[queueCount] = (sbyte)billY;
							queueWait[queueCount] = 1;
							queueCount++;
						}
						routeMap[billX][billY] = 5;
					}
					// Shapes 1 and 3 include the cell at X-1 of the anchor. Its heads face west,
					// north and south, since its east side is the anchor.
					if (GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X1][Y1]]] == 1 || GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X1][Y1]]] == 3) {
						if (routeMap[billX - 1][billY] == 0) {
							routeMap[billX - 1][billY] = 5;
							if (this.MapCheck(billX - 1 - 1, billY, TMode) > 0) {
								queueX[queueCount] = (sbyte)(billX - 1);
								queueY[queueCount] = (sbyte)billY;
								queueWait[queueCount] = 1;
								queueCount++;
							}
							if (this.MapCheck(billX - 1, billY - 1, TMode) > 0) {
								queueX[queueCount] = (sbyte)(billX - 1);
								queueY[queueCount] = (sbyte)billY;
								queueWait[queueCount] = 1;
								queueCount++;
							}
							if (this.MapCheck(billX - 1, billY + 1, TMode) > 0) {
								queueX[queueCount] = (sbyte)(billX - 1);
								queueY[queueCount] = (sbyte)billY;
								queueWait[queueCount] = 1;
								queueCount++;
							}
						}
					}
					// Shapes 2 and 3 include the cell at Y-1. Its heads face north, west and east,
					// since its south side is the anchor.
					if (GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X1][Y1]]] == 2 || GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X1][Y1]]] == 3) {
						if (routeMap[billX][billY - 1] == 0) {
							routeMap[billX][billY - 1] = 5;
							if (this.MapCheck(billX, billY - 1 - 1, TMode) > 0) {
								queueX[queueCount] = (sbyte)billX;
								queueY[queueCount] = (sbyte)(billY - 1);
								queueWait[queueCount] = 1;
								queueCount++;
							}
							if (this.MapCheck(billX - 1, billY - 1, TMode) > 0) {
								queueX[queueCount] = (sbyte)billX;
								queueY[queueCount] = (sbyte)(billY - 1);
								queueWait[queueCount] = 1;
								queueCount++;
							}
							if (this.MapCheck(billX + 1, billY - 1, TMode) > 0) {
								queueX[queueCount] = (sbyte)billX;
								queueY[queueCount] = (sbyte)(billY - 1);
								queueWait[queueCount] = 1;
								queueCount++;
							}
						}
					}
					// Shape 3 also includes the diagonal cell at X-1, Y-1, and only its west and
					// north sides lie outside the footprint.
					if (GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X1][Y1]]] == 3) {
						if (routeMap[billX - 1][billY - 1] == 0) {
							routeMap[billX - 1][billY - 1] = 5;
							if (this.MapCheck(billX - 1 - 1, billY - 1, TMode) > 0) {
								queueX[queueCount] = (sbyte)(billX - 1);
								queueY[queueCount] = (sbyte)(billY - 1);
								queueWait[queueCount] = 1;
								queueCount++;
							}
							if (this.MapCheck(billX - 1, billY - 2, TMode) > 0) {
								queueX[queueCount] = (sbyte)(billX - 1);
								queueY[queueCount] = (sbyte)(billY - 1);
								queueWait[queueCount] = 1;
								queueCount++;
							}
						}
					}
				}
				GameForm.DebugCode = 755;
				// A goal building marks its extra footprint cells as goals too, so touching any
				// side of the building ends the search. Footprint cells already marked as starts
				// keep their 5.
				if (GameForm.MapIndex[X2][Y2] == 3) {
					goalIsBill = 1;
					if (GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X2][Y2]]] == 1 && routeMap[X2 - 1][Y2] == 0) {
						routeMap[X2 - 1][Y2] = 6;
					}
					if (GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X2][Y2]]] == 2 && routeMap[X2][Y2 - 1] == 0) {
						routeMap[X2][Y2 - 1] = 6;
					}
					if (GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[X2][Y2]]] == 3) {
						if (routeMap[X2 - 1][Y2] == 0) {
							routeMap[X2 - 1][Y2] = 6;
						}
						if (routeMap[X2][Y2 - 1] == 0) {
							routeMap[X2][Y2 - 1] = 6;
						}
						if (routeMap[X2 - 1][Y2 - 1] == 0) {
							routeMap[X2 - 1][Y2 - 1] = 6;
						}
					}
				}
				GameForm.DebugCode = 756;
				int doneCount = 0;
				// searchState is 0 while searching, 1 when the goal is reached with curX/curY on
				// the goal cell, and 2 when there is no route.
				int searchState = 0;
				int beforeGoalX = 0;
				int beforeGoalY = 0;
				int goalDirec = 0;
				// With no enterable side at the start and no building heads queued, nothing can
				// move, so the search fails before the loop.
				if (queueCount == 0) {
					searchState = 2;
				}
				if (X1 == X2 && Y1 == Y2) {
					searchState = 2;
				}
				int curX = 0;
				int curY = 0;
				GameForm.DebugCode = 757;
				// Each pass visits the heads in queue order, and each free head either finds the
				// goal beside it or advances one cell. queueCount is re-read on every step, so
				// heads appended during a pass are handled later in that same pass.
				while (searchState == 0) {
					// doneCount restarts each pass. It reaches queueCount only when the last head
					// is visited and every head in the queue is done.
					doneCount = 0;
					GameForm.DebugCode = 7570;
					i = 0;
					while (i < queueCount) {
						GameForm.DebugCode = 7571;
						// Waiting heads are neither moved nor counted as done; the else branch at
						// the end of this test lowers their wait by one per pass.
						if (queueWait[i] == 0) {
							GameForm.DebugCode = 7572;
							if (queueDone[i] == 0) {
								GameForm.DebugCode = 7573;
								// A head standing on a goal cell ends the search with that cell as
								// the backtrack start, and goalDirec stays 0.
								if (routeMap[queueX[i]][queueY[i]] == 6) {
									queueDone[i] = 1;
									curX = queueX[i];
									curY = queueY[i];
									searchState = 1;
									break;
								}
								GameForm.DebugCode = 7574;
								// When the goal is a building, a head may step into it only from a
								// cell MapCheck accepts, so a head still on a start building tile
								// cannot step straight into an adjoining goal building. Neighbours
								// are tested in the order +X, -X, +Y, -Y, and the first goal found
								// wins.
								if ((goalIsBill == 1 && this.MapCheck(queueX[i], queueY[i], TMode) > 0) || goalIsBill == 0) {
									GameForm.DebugCode = 7575;
									// The direction code overwrites the goal mark so the backtrack
									// can leave the goal cell, and beforeGoal keeps the cell the
									// final step came from.
									if (routeMap[queueX[i] + 1][queueY[i]] == 6) {
										queueDone[i] = 1;
										routeMap[queueX[i] + 1][queueY[i]] = 4;
										curX = queueX[i] + 1;
										curY = queueY[i];
										goalDirec = 4;
										searchState = 1;
										beforeGoalX = queueX[i];
										beforeGoalY = queueY[i];
										break;
									}
									if (routeMap[queueX[i] - 1][queueY[i]] == 6) {
										queueDone[i] = 1;
										routeMap[queueX[i] - 1][queueY[i]] = 2;
										curX = queueX[i] - 1;
										curY = queueY[i];
										goalDirec = 2;
										searchState = 1;
										beforeGoalX = queueX[i];
										beforeGoalY = queueY[i];
										break;
									}
									if (routeMap[queueX[i]][queueY[i] + 1] == 6) {
										queueDone[i] = 1;
										routeMap[queueX[i]][queueY[i] + 1] = 1;
										curX = queueX[i];
										curY = queueY[i] + 1;
										goalDirec = 1;
										searchState = 1;
										beforeGoalX = queueX[i];
										beforeGoalY = queueY[i];
										break;
									}
									if (routeMap[queueX[i]][queueY[i] - 1] == 6) {
										queueDone[i] = 1;
										routeMap[queueX[i]][queueY[i] - 1] = 3;
										curX = queueX[i];
										curY = queueY[i] - 1;
										goalDirec = 3;
										searchState = 1;
										beforeGoalX = queueX[i];
										beforeGoalY = queueY[i];
										break;
									}
								}
								GameForm.DebugCode = 7576;
								int moved = 0;
								// A head takes the first unvisited enterable neighbour in the
								// order -Y, +Y, -X, +X and writes the direction code into it. It
								// then queues a new head at the new cell for each further
								// unvisited enterable side. Those heads are processed later in the
								// same pass, so a cell's exits can be taken before the head that
								// entered it is visited again.
								if (routeMap[queueX[i]][queueY[i] - 1] == 0 && this.MapCheck(queueX[i], queueY[i] - 1, TMode) > 0) {
									GameForm.DebugCode = 7577;
									queueY[i]--;
									routeMap[queueX[i]][queueY[i]] = 3;
									if (routeMap[queueX[i] + 1][queueY[i]] == 0 && this.MapCheck(queueX[i] + 1, queueY[i], TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i] - 1][queueY[i]] == 0 && this.MapCheck(queueX[i] - 1, queueY[i], TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i]][queueY[i] + 1] == 0 && this.MapCheck(queueX[i], queueY[i] + 1, TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i]][queueY[i] - 1] == 0 && this.MapCheck(queueX[i], queueY[i] - 1, TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									moved = 1;
								} else if (routeMap[queueX[i]][queueY[i] + 1] == 0 && this.MapCheck(queueX[i], queueY[i] + 1, TMode) > 0) {
									GameForm.DebugCode = 7578;
									queueY[i]++;
									routeMap[queueX[i]][queueY[i]] = 1;
									if (routeMap[queueX[i] + 1][queueY[i]] == 0 && this.MapCheck(queueX[i] + 1, queueY[i], TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i] - 1][queueY[i]] == 0 && this.MapCheck(queueX[i] - 1, queueY[i], TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i]][queueY[i] + 1] == 0 && this.MapCheck(queueX[i], queueY[i] + 1, TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i]][queueY[i] - 1] == 0 && this.MapCheck(queueX[i], queueY[i] - 1, TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									moved = 1;
								} else if (routeMap[queueX[i] - 1][queueY[i]] == 0 && this.MapCheck(queueX[i] - 1, queueY[i], TMode) > 0) {
									GameForm.DebugCode = 7579;
									queueX[i]--;
									routeMap[queueX[i]][queueY[i]] = 2;
									GameForm.DebugCode = 75790;
									if (routeMap[queueX[i] + 1][queueY[i]] == 0 && this.MapCheck(queueX[i] + 1, queueY[i], TMode) > 0) {
										GameForm.DebugCode = 75791;
										queueX[queueCount] = queueX[i];
										GameForm.DebugCode = 75792;
										queueY[queueCount] = queueY[i];
										GameForm.DebugCode = 75793;
										queueCount++;
									}
									GameForm.DebugCode = 75794;
									if (routeMap[queueX[i] - 1][queueY[i]] == 0 && this.MapCheck(queueX[i] - 1, queueY[i], TMode) > 0) {
										GameForm.DebugCode = 75795;
										queueX[queueCount] = queueX[i];
										GameForm.DebugCode = 75796;
										queueY[queueCount] = queueY[i];
										GameForm.DebugCode = 75797;
										queueCount++;
									}
									GameForm.DebugCode = 757971;
									if (routeMap[queueX[i]][queueY[i] + 1] == 0 && this.MapCheck(queueX[i], queueY[i] + 1, TMode) > 0) {
										GameForm.DebugCode = 75798;
										queueX[queueCount] = queueX[i];
										GameForm.DebugCode = 75799;
										queueY[queueCount] = queueY[i];
										GameForm.DebugCode = 75780;
										queueCount++;
									}
									GameForm.DebugCode = 7579801;
									if (routeMap[queueX[i]][queueY[i] - 1] == 0 && this.MapCheck(queueX[i], queueY[i] - 1, TMode) > 0) {
										GameForm.DebugCode = 75781;
										queueX[queueCount] = queueX[i];
										GameForm.DebugCode = 75782;
										queueY[queueCount] = queueY[i];
										GameForm.DebugCode = 75783;
										queueCount++;
									}
									moved = 1;
								} else if (routeMap[queueX[i] + 1][queueY[i]] == 0 && this.MapCheck(queueX[i] + 1, queueY[i], TMode) > 0) {
									GameForm.DebugCode = 7580;
									queueX[i]++;
									routeMap[queueX[i]][queueY[i]] = 4;
									if (routeMap[queueX[i] + 1][queueY[i]] == 0 && this.MapCheck(queueX[i] + 1, queueY[i], TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i] - 1][queueY[i]] == 0 && this.MapCheck(queueX[i] - 1, queueY[i], TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i]][queueY[i] + 1] == 0 && this.MapCheck(queueX[i], queueY[i] + 1, TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									if (routeMap[queueX[i]][queueY[i] - 1] == 0 && this.MapCheck(queueX[i], queueY[i] - 1, TMode) > 0) {
										queueX[queueCount] = queueX[i];
										queueY[queueCount] = queueY[i];
										queueCount++;
									}
									moved = 1;
								}
								// A head with no free enterable side is retired, and once every
								// head is retired the search fails.
								if (moved == 0) {
									queueDone[i] = 1;
								}
							} else {
								doneCount++;
								if (queueCount <= doneCount) {
									// The log line is printed only for a waypoint search (T_Go 1)
									// whose HumanRoadCancel entry is 0.
									if (T_Go == 1 && GameForm.HumanRoadCancel[t] == 0) {
										Print("キャンセル " + X1 + " " + Y1 + " " + X2 + " " + Y2);
									}
									searchState = 2;
								}
							}
						} else {
							queueWait[i]--;
						}
						i++;
					}
				}
				GameForm.DebugCode = 758;
				int routeLength = 0;
				int lastDirec = 0;
				int prevX = 0;
				int prevY = 0;
				int turnCount = 0;
				// These hold the cells where the direction code changes along the backtrack, goal
				// end first, up to 256 of them.
				sbyte[] turnX = new sbyte[ 256 ];
				sbyte[] turnY = new sbyte[ 256 ];
				int reached = 0;
				// T_Go 0 only asks whether the goal is reachable, so no backtrack runs and no
				// waypoints change.
				if (searchState == 1 && T_Go == 0) {
					ret = 0;
				}
				GameForm.DebugCode = 759;
				if (searchState == 1 && T_Go == 1) {
					// Each code counts one route cell and moves to its predecessor, and a cell
					// whose code differs from the previous one is recorded as a turn, so the goal
					// cell is always the first turn. prevX/prevY end on the last route cell before
					// the start mark. Example: start (5,5) with road only along +Y to goal (5,8)
					// gives code 1 at (5,8), (5,7) and (5,6). That makes one turn at (5,8),
					// routeLength 3 and prevX/prevY (5,6).
					while (reached == 0) {
						prevX = curX;
						prevY = curY;
						if (routeMap[curX][curY] == 1) {
							routeLength++;
							if (lastDirec != routeMap[curX][curY]) {
								turnX[turnCount] = (sbyte)curX;
								turnY[turnCount] = (sbyte)curY;
								turnCount++;
							}
							lastDirec = routeMap[curX][curY];
							curY--;
						} else if (routeMap[curX][curY] == 2) {
							routeLength++;
							if (lastDirec != routeMap[curX][curY]) {
								turnX[turnCount] = (sbyte)curX;
								turnY[turnCount] = (sbyte)curY;
								turnCount++;
							}
							lastDirec = routeMap[curX][curY];
							curX++;
						} else if (routeMap[curX][curY] == 3) {
							routeLength++;
							if (lastDirec != routeMap[curX][curY]) {
								turnX[turnCount] = (sbyte)curX;
								turnY[turnCount] = (sbyte)curY;
								turnCount++;
							}
							lastDirec = routeMap[curX][curY];
							curY++;
						} else if (routeMap[curX][curY] == 4) {
							routeLength++;
							if (lastDirec != routeMap[curX][curY]) {
								turnX[turnCount] = (sbyte)curX;
								turnY[turnCount] = (sbyte)curY;
								turnCount++;
							}
							lastDirec = routeMap[curX][curY];
							curX--;
						}
						if (routeMap[curX][curY] == 5) {
							reached = 1;
						}
					}
					// A turn count that does not fit the waypoint array is logged here, and the
					// size test below then skips the write.
					if (GameForm.HumanPX[0].Length - 1 < turnCount) {
						Print("SerchRoadｴﾗｰ SerchPMax=" + turnCount);
					}
					if (routeLength >= 0) {
						ret = routeLength;
					}
					// The list is rebuilt only when the backtrack reached a start cell and the
					// turns leave room for the extra points. HumanNarabuDirec receives the code of
					// the final step into the goal.
					if (reached == 1 && GameForm.HumanPX[0].Length - 1 > turnCount && T_Go == 1) {
						GameForm.HumanNarabuDirec[t] = (sbyte)goalDirec;
						if (TJump == 1) {
							// World units are cell times 600 plus 300, half a cell, so cell 10
							// gives 6300. The short cast holds this only for cell indices up to
							// 54, which gives 32700.
							GameForm.HumanX[t] = (short)(X1 * 40 * 15 + 300);
							GameForm.HumanY[t] = (short)(Y1 * 40 * 15 + 300);
						}
						GameForm.HumanPNow[t] = 0;
						GameForm.HumanPMax[t] = 0;
						// Waypoints run from start to goal. The first route cell out of the start
						// is added first unless it is itself the turn nearest the start; then the
						// turns are added in reverse of the order they were recorded.
						if (prevX != turnX[turnCount - 1] || prevY != turnY[turnCount - 1]) {
							GameForm.HumanPX[t][GameForm.HumanPMax[t]] = (short)(prevX * 40 * 15 + 300);
							GameForm.HumanPY[t][GameForm.HumanPMax[t]] = (short)(prevY * 40 * 15 + 300);
							GameForm.HumanPMax[t] += 1;
						}
						i = 0;
						while (i < turnCount) {
							// Just before the goal cell, which is the last turn, the cell the
							// final step came from is added unless it already ends the list. In
							// the example the list becomes cells (5,6), (5,7), (5,8), with
							// HumanPMax 3.
							if (i == turnCount - 1) {
								if (!(GameForm.HumanPMax[t] > 0 && GameForm.HumanPX[t][GameForm.HumanPMax[t] - 1] == beforeGoalX * 40 * 15 + 300 && GameForm.HumanPY[t][GameForm.HumanPMax[t] - 1] == beforeGoalY * 40 * 15 + 300)) {
									GameForm.HumanPX[t][GameForm.HumanPMax[t]] = (short)(beforeGoalX * 40 * 15 + 300);
									GameForm.HumanPY[t][GameForm.HumanPMax[t]] = (short)(beforeGoalY * 40 * 15 + 300);
									GameForm.HumanPMax[t] += 1;
								}
							}
							GameForm.HumanPX[t][GameForm.HumanPMax[t]] = (short)(turnX[turnCount - 1 - i] * 40 * 15 + 300);
							GameForm.HumanPY[t][GameForm.HumanPMax[t]] = (short)(turnY[turnCount - 1 - i] * 40 * 15 + 300);
							GameForm.HumanPMax[t] += 1;
							i++;
						}
					}
				}
				GameForm.DebugCode = 760;
				// A T_Go 0 success leaves routeLength at 0, so NextKensakuLong gets 0 then, the
				// route length for T_Go 1, and -1 on failure.
				if (ret >= 0) {
					GameForm.NextKensakuLong = routeLength;
				} else {
					GameForm.NextKensakuLong = -1;
				}
			} else {
				// A bounds failure only logs a message; ret stays -1, and NextKensakuLong is left
				// as it was.
				Print("目的地にたどり着けない");
			}
			return ret;
		}
		/// <summary>
		/// Rebuilds BillSenmon: it keeps the old values in oldSenmon, reallocates the table, and
		/// raises counters again from the surroundings of every enabled building whose KentikuMode
		/// is not 5. With TMode 0 it then compares old and new values to raise notices and rebuilds
		/// SenmonPointList and SenmonEnabled. The closing loop that posts first-appearance messages
		/// runs for any TMode.
		/// </summary>
		internal static void SerchSenmon2(int TMode) {
			int i = 0;
			int j = 0;
			GameForm.DebugCode = 802;
			// Only enabled buildings are copied, so rows of other buildings stay 0 in the
			// snapshot.
			sbyte[][] oldSenmon = java.util.JTool.MakeArray<sbyte[][]>(new int[] { GameForm.BillEnabled.Length, 32 });
			i = 0;
			while (i < GameForm.BillMax) {
				if (GameForm.BillEnabled[i] == 1) {
					j = 0;
					while (j < GameForm.BillSenmon[0].Length) {
						oldSenmon[i][j] = GameForm.BillSenmon[i][j];
						j++;
					}
				}
				i++;
			}
			GameForm.DebugCode = 803;
			GameForm.BillSenmon = java.util.JTool.MakeArray<sbyte[][]>(new int[] { GameForm.BillEnabled.Length, 32 });
			GameForm.DebugCode = 804;
			// checkedMap is shared across all buildings, so a tile lying near several buildings is
			// used as a window centre only once per call.
			sbyte[][] checkedMap = java.util.JTool.MakeArray<sbyte[][]>(new int[] { GameForm.MapMaxX, GameForm.MapMaxY });
			int bill = 0;
			while (bill < GameForm.BillMax) {
				if (GameForm.BillEnabled[bill] == 1 && GameForm.KentikuMode[GameForm.BillKentiku[bill]] != 5) {
					GameForm.DebugCode = 805;
					int offX = 0;
					// Window centres range from BillPoint-1 to BillPoint+2 on each axis, 16 per
					// building.
					while (offX < 4) {
						int offY = 0;
						while (offY < 4) {
							GameForm.DebugCode = 806;
							int centerX = GameForm.BillPointX[bill] - 1 + offX;
							int centerY = GameForm.BillPointY[bill] - 1 + offY;
							if (centerX >= 2 && centerY >= 2 && centerX < GameForm.MapMaxX - 2 && centerY < GameForm.MapMaxY - 2) {
								GameForm.DebugCode = 807;
								if (checkedMap[centerX][centerY] == 0) {
									GameForm.DebugCode = 808;
									checkedMap[centerX][centerY] = 1;
									// The counts cover the 4x4 window from centre-2 to centre+1
									// and are taken per tile, so a building with four tiles in the
									// window adds four to buildingCount. kentikuCount is indexed
									// by KentikuPoint value, which must stay below 108.
									int[] kentikuCount = new int[ 108 ];
									int specialCount = 0;
									int heightCount = 0;
									int tile2Count = 0;
									int roadObjCount = 0;
									int buildingCount = 0;
									int areaX = 0;
									while (areaX < 4) {
										int areaY = 0;
										while (areaY < 4) {
											int tileX = centerX - 2 + areaX;
											int tileY = centerY - 2 + areaY;
											if (tileX >= 2 && tileY >= 2 && tileX < GameForm.MapMaxX - 2 && tileY < GameForm.MapMaxY - 2) {
												// A tile adds to heightCount when its MapTakasa is
												// not a multiple of 20.
												if (GameForm.MapTakasa[tileX][tileY] % 20 != 0) {
													heightCount++;
												}
												if (GameForm.MapIndex[tileX][tileY] == 1) {
													if (GameForm.MapData[tileX][tileY] >= 120 && GameForm.MapData[tileX][tileY] < 140) {
														roadObjCount++;
													}
												} else if (GameForm.MapIndex[tileX][tileY] == 2) {
													tile2Count++;
												} else if (GameForm.MapIndex[tileX][tileY] == 3 && GameForm.BillKouzi[GameForm.MapData[tileX][tileY]] == 0) {
													kentikuCount[GameForm.KentikuPoint[GameForm.BillKentiku[GameForm.MapData[tileX][tileY]]]]++;
													if (GameForm.KentikuPoint[GameForm.BillKentiku[GameForm.MapData[tileX][tileY]]] == 6 || GameForm.KentikuPoint[GameForm.BillKentiku[GameForm.MapData[tileX][tileY]]] == 7 || GameForm.KentikuPoint[GameForm.BillKentiku[GameForm.MapData[tileX][tileY]]] == 8 || GameForm.KentikuPoint[GameForm.BillKentiku[GameForm.MapData[tileX][tileY]]] == 79) {
														specialCount++;
													}
													buildingCount++;
												}
											}
											areaY++;
										}
										areaX++;
									}
									GameForm.DebugCode = 809;
									// A window needs at least two building tiles before any entry
									// is tested, and one two-tile building alone meets this.
									if (buildingCount >= 2) {
										int senmon = 0;
										while (senmon < GameForm.SenmonMax) {
											int[] matched = new int[4];
											GameForm.DebugCode = 80900;
											i = 0;
											// Each of an entry's four slots is judged by the first
											// branch whose test fits, so a point value in the
											// special set is judged by specialCount even when its
											// mode would fit the next branch. A slot holding 0, or
											// one that fits no branch, stays unmatched.
											while (i < 4) {
												GameForm.DebugCode = 80901;
												if (GameForm.SenmonKentikuP[senmon][i] == 0) {
													GameForm.DebugCode = 80902;
													matched[i] = 0;
												} else if (GameForm.KentikuPoint[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 6 || GameForm.KentikuPoint[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 7 || GameForm.KentikuPoint[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 8 || GameForm.KentikuPoint[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 79) {
													GameForm.DebugCode = 80905;
													if (specialCount > 0) {
														GameForm.DebugCode = 80906;
														matched[i] = 1;
													}
												} else if (GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 2 || GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 5 || GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 3 || GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 7 || GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 8) {
													GameForm.DebugCode = 80903;
													if (kentikuCount[GameForm.SenmonKentikuP[senmon][i]] > 0) {
														GameForm.DebugCode = 80904;
														matched[i] = 1;
													}
												} else if (GameForm.KentikuPoint[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 12) {
													GameForm.DebugCode = 80907;
													if (tile2Count > 0) {
														GameForm.DebugCode = 80908;
														matched[i] = 1;
													}
												} else if (GameForm.KentikuPoint[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 14) {
													GameForm.DebugCode = 80909;
													if (heightCount > 0) {
														GameForm.DebugCode = 80910;
														matched[i] = 1;
													}
												} else if (GameForm.KentikuPoint[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 55) {
													GameForm.DebugCode = 80911;
													if (roadObjCount > 0) {
														GameForm.DebugCode = 80912;
														matched[i] = 1;
													}
												}
												i++;
											}
											GameForm.DebugCode = 80913;
											// Slots 0 and 1 must both match, plus at least one of
											// slots 2 and 3. An entry with slot 0 or 1 empty, or
											// with both 2 and 3 empty, therefore never applies.
											// Example: matched values 1,1,0,1 pass; 1,0,1,1 fail.
											if (matched[0] == 1 && matched[1] == 1 && (matched[2] == 1 || matched[3] == 1)) {
												GameForm.DebugCode = 80914;
												// On a match, each building tile in the window whose
												// point value equals a nonzero slot of mode 2, 3, 7
												// or 8 triggers SubInputSenmon, while mode 5 counts
												// only when matching. This runs per tile, per slot
												// and per window, so one building can be raised many
												// times in a call.
												int scanX = 0;
												while (scanX < 4) {
													int scanY = 0;
													while (scanY < 4) {
														GameForm.DebugCode = 80915;
														int pointX = centerX - 2 + scanX;
														int pointY = centerY - 2 + scanY;
														GameForm.DebugCode = 80916;
														if (pointX >= 2 && pointY >= 2 && pointX < GameForm.MapMaxX - 2 && pointY < GameForm.MapMaxY - 2) {
															i = 0;
															while (i < 4) {
																if (GameForm.SenmonKentikuP[senmon][i] > 0) {
																	GameForm.DebugCode = 80917;
																	if (GameForm.MapIndex[pointX][pointY] == 3) {
																		GameForm.DebugCode = 80918;
																		if (GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 2 || GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 3 || GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 7 || GameForm.KentikuMode[GameForm.KentikuPointIndex[GameForm.SenmonKentikuP[senmon][i]]] == 8) {
																			GameForm.DebugCode = 80919;
																			if (GameForm.SenmonKentikuP[senmon][i] == GameForm.KentikuPoint[GameForm.BillKentiku[GameForm.MapData[pointX][pointY]]]) {
																				GameForm.DebugCode = 80920;
																				GameForm.SubInputSenmon(pointX, pointY, GameForm.SenmonPoint[senmon]);
																			}
																		}
																	}
																}
																i++;
															}
														}
														scanY++;
													}
													scanX++;
												}
											}
											senmon++;
										}
									}
								}
							}
							offY++;
						}
						offX++;
					}
				}
				bill++;
			}
			GameForm.DebugCode = 810;
			GameForm.DebugCode = 811;
			// In this loop SenmonPointList is indexed by point value, through SenmonPoint[j].
			if (TMode == 0) {
				i = 0;
				while (i < GameForm.SenmonPointList.Length) {
					GameForm.SenmonPointList[i] = 0;
					i++;
				}
				i = 0;
				while (i < GameForm.BillMax) {
					if (GameForm.BillEnabled[i] == 1) {
						GameForm.DebugCode = 812;
						j = 0;
						while (j < GameForm.BillSenmon[0].Length) {
							GameForm.DebugCode = 813;
							// A column that rose since the snapshot fires AddEvent once while
							// EventCall[28] guards it. It also calls CallFuki on the building's
							// BillObjec unless its KentikuMode is 1, once for each raised column.
							if (oldSenmon[i][j] < GameForm.BillSenmon[i][j]) {
								GameForm.DebugCode = 814;
								if (GameForm.EventCall[28] == 0) {
									GameForm.EventCall[28] = 1;
									AddEvent(12, 3, 0);
								}
								GameForm.DebugCode = 815;
								if (GameForm.KentikuMode[GameForm.BillKentiku[i]] != 1) {
									CallFuki(0, 78, 0, 50, GameForm.BillObjec[i]);
								}
							}
							// Each building with a nonzero column adds one to that point's
							// SenmonPointList slot and sets the matching SenmonEnabled entry, so
							// the list ends up counting buildings per point value.
							if (GameForm.BillSenmon[i][j] > 0) {
								GameForm.DebugCode = 816;
								GameForm.SenmonPointList[GameForm.SenmonPoint[j]]++;
								GameForm.DebugCode = 817;
								GameForm.SenmonEnabled[GameForm.SenmonPointIndex[GameForm.SenmonPoint[j]]] = 1;
							}
							j++;
						}
					}
					i++;
				}
			}
			i = 0;
			while (i < GameForm.SenmonMax) {
				// The EventCall slot at 200 plus the point value lets each message appear only
				// while that flag is 0. With TMode other than 0, the list tested here is the one
				// left by an earlier call.
				if (GameForm.SenmonPointList[i] > 0 && GameForm.EventCall[200 + GameForm.SenmonPoint[i]] == 0) {
					GameForm.EventCall[200 + GameForm.SenmonPoint[i]] = 1;
					AddMessage(0, 0, MyFormBase.LT("『<0>』が初誕生しました!!", MyFormBase.LT(GameForm.SenmonName[GameForm.SenmonPointIndex[i]])));
				}
				i++;
			}
		}
		/// <summary>
		/// Adds one, up to a cap of 100, to column SenmonPointIndex[TSenP] of each building with
		/// KentikuMode 1, 2, 3, 7 or 8, once for each of its tiles in the area. If the given tile
		/// belongs to such a building, the area is that building's footprint padded by one cell on
		/// every side; otherwise it is the 3x3 block around the tile. Any exception, such as an
		/// index leaving the arrays, is logged and ends the update, and the increments already made
		/// are kept.
		/// </summary>
		internal static void SubInputSenmon(int x, int y, int TSenP) {
			try {
				GameForm.DebugCode = 80921;
				int baseX = x;
				int baseY = y;
				int katati = 0;
				if (GameForm.MapIndex[x][y] == 3) {
					GameForm.DebugCode = 80922;
					if (GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[x][y]]] == 1 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[x][y]]] == 2 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[x][y]]] == 3 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[x][y]]] == 7 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[x][y]]] == 8) {
						GameForm.DebugCode = 80923;
						katati = GameForm.KentikuKatati[GameForm.BillKentiku[GameForm.MapData[x][y]]];
						GameForm.DebugCode = 80924;
						baseX = GameForm.BillPointX[GameForm.MapData[x][y]];
						GameForm.DebugCode = 80925;
						baseY = GameForm.BillPointY[GameForm.MapData[x][y]];
					}
				}
				// Shape 0, or a tile outside such a building, uses the 3x3 block from base-1 to
				// base+1.
				int width = 3;
				int height = 3;
				int offX = 0;
				int offY = 0;
				GameForm.DebugCode = 80926;
				// The footprint shapes are as follows. Katati 1 spans base-2..base+1 in X and
				// base-1..base+1 in Y. Katati 2 spans base-1..base+1 in X and base-2..base+1 in Y.
				// Katati 3 spans base-2..base+1 in both X and Y.
				if (katati == 1) {
					width = 4;
					height = 3;
					offX = -1;
					offY = 0;
				} else if (katati == 2) {
					width = 3;
					height = 4;
					offX = 0;
					offY = -1;
				} else if (katati == 3) {
					width = 4;
					height = 4;
					offX = -1;
					offY = -1;
				}
				GameForm.DebugCode = 80927;
				// Example: a shape-1 building anchored at (10,10) covers (9,10) and (10,10), so
				// the area is X 8 to 11 and Y 9 to 11, and the building itself gains 2.
				int ix = 0;
				while (ix < width) {
					int iy = 0;
					while (iy < height) {
						if (GameForm.MapIndex[baseX - 1 + offX + ix][baseY - 1 + offY + iy] == 3) {
							GameForm.DebugCode = 80928;
							if (GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]]] == 1 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]]] == 2 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]]] == 3 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]]] == 7 || GameForm.KentikuMode[GameForm.BillKentiku[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]]] == 8) {
								GameForm.DebugCode = 80929;
								GameForm.BillSenmon[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]][GameForm.SenmonPointIndex[TSenP]]++;
								GameForm.DebugCode = 80930;
								if (GameForm.BillSenmon[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]][GameForm.SenmonPointIndex[TSenP]] > 100) {
									GameForm.DebugCode = 80931;
									GameForm.BillSenmon[GameForm.MapData[baseX - 1 + offX + ix][baseY - 1 + offY + iy]][GameForm.SenmonPointIndex[TSenP]] = 100;
								}
							}
						}
						iy++;
					}
					ix++;
				}
				// MapDrawFlag is set to 0 only when the whole area was processed without an
				// exception.
				GameForm.MapDrawFlag = 0;
			} catch (System.Exception ex) {
				Print("SubInputSenmon " + ex.ToString());
			}
		}
		/// <summary>
		/// Forwards to the three-argument overload with both extra parameters set to 0.
		/// </summary>
		public void CommonCode(int TIndex) {
			this.CommonCode(TIndex, 0, 0);
		}
		public void CommonCode(int TIndex, int TPara0, int TPara1) {
		}
	}
}
