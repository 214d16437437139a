using System;
using System.Collections;
namespace SlitherLink {
	/// <summary>
	/// All state and methods are static, so the game holds a single board at a time.
	/// </summary>
	public class Board {
		public static int size;
		public static int[][] hints;
		public static bool[][] hasHint;
		public static ArrayList links;
		public static ArrayList key;
		public Board() {}
		public static ArrayList getLinks() {
			return links;
		}
		public static void addLink(PointPair p) {
			if (links == null) {
				links = new ArrayList();
			}
			links.Add(p);
		}
		public static void removeLink(PointPair p) {
			// Removes only the last stored segment whose endpoints match in the same order. A pair
			// given with its ends swapped is not found. Links must already exist.
			for (int i = links.Count - 1; i >= 0; i--) {
				PointPair link = (PointPair) links[i];
				if (link.p1.X == p.p1.X && link.p1.Y == p.p1.Y && link.p2.X == p.p2.X && link.p2.Y == p.p2.Y) {
					links.RemoveAt(i);
					return;
				}
			}
		}
		public static bool hasCrossings(ArrayList list) {
			if (list == null || list.Count < 2) {
				return false;
			}
			PointPair[] links = new PointPair[list.Count];
			for (int i = 0; i < links.Length; i++) {
				links[i] = (PointPair)list[i];
			}
			for (int i = 0; i < links.Length; i++) {
				int paths1 = 0;
				int paths2 = 0;
				System.Drawing.Point pp1 = links[i].p1;
				System.Drawing.Point pp2 = links[i].p2;
				// Counts segments touching each endpoint among this link and the later ones. More
				// than two at one dot means too many segments meet there.
				for (int j = i; j < links.Length; j++) {
					if (links[j].p1 == pp1 || links[j].p2 == pp1) {
						paths1++;
					}
					if (links[j].p1 == pp2 || links[j].p2 == pp2) {
						paths2++;
					}
				}
				if (paths1 > 2 || paths2 > 2) {
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Makes a new puzzle of the current size from a template, flipped left-right and
		/// top-bottom by a draw of BoardTemplates.r each. key holds the loop's sides, a top side
		/// as (x,y)-(x+1,y) and a left side as (x,y)-(x,y+1) as the arrow buttons store them, and
		/// about half of the numbers are shown. links starts empty.
		/// </summary>
		public static void generate() {
			string[] template = BoardTemplates.getTemplate(size);
			bool flipX = BoardTemplates.r.Next(2) == 1;
			bool flipY = BoardTemplates.r.Next(2) == 1;
			bool[][] inside = new bool[size][];
			for (int x = 0; x < size; x++) {
				inside[x] = new bool[size];
				for (int y = 0; y < size; y++) {
					inside[x][y] = template[flipY ? mirror(y) : y][flipX ? mirror(x) : x] == '#';
				}
			}
			// A side is in the loop when the cells on either side of it differ. Column and row
			// size hold only the right and bottom sides of the last cells.
			key = new ArrayList();
			for (int x = 0; x <= size; x++) {
				for (int y = 0; y <= size; y++) {
					if (isInside(inside, x, y) != isInside(inside, x, y - 1)) {
						key.Add(new PointPair(new System.Drawing.Point(x, y), new System.Drawing.Point(x + 1, y)));
					}
					if (isInside(inside, x, y) != isInside(inside, x - 1, y)) {
						key.Add(new PointPair(new System.Drawing.Point(x, y), new System.Drawing.Point(x, y + 1)));
					}
				}
			}
			hints = new int[size][];
			hasHint = new bool[size][];
			for (int x = 0; x < size; x++) {
				hints[x] = new int[size];
				hasHint[x] = new bool[size];
				for (int y = 0; y < size; y++) {
					int[,] sides = {{x, y - 1}, {x, y + 1}, {x - 1, y}, {x + 1, y}};
					for (int i = 0; i < 4; i++) {
						if (inside[x][y] != isInside(inside, sides[i, 0], sides[i, 1])) {
							hints[x][y]++;
						}
					}
					hasHint[x][y] = BoardTemplates.r.Next(2) == 0;
				}
			}
			links = new ArrayList();
		}
		private static bool isInside(bool[][] inside, int x, int y) {
			// Beyond the grid counts as outside.
			return x >= 0 && y >= 0 && x < size && y < size && inside[x][y];
		}
		private static int mirror(int x) {
			// Example: size 5 maps 0 to 4 and 4 to 0.
			return (size - x) - 1;
		}
		public static bool isLoop() {
			if (links == null || links.Count < 2) {
				return false;
			}
			PointPair[] lines = new PointPair[links.Count];
			for (int i = 0; i < lines.Length; i++) {
				lines[i] = (PointPair)links[i];
			}
			int linesInLoop = 1;
			bool isClosed = true;
			bool isLinked = false;
			System.Drawing.Point checkPoint = lines[0].p2;
			System.Drawing.Point firstPoint = lines[0].p1;
			int prevIndex = 0;
			// The walk starts at the first segment's p2 and must end at its p1.
			lines[0] = null;
			while (isClosed) {
				isLinked = false;
				for (int i = 0; i < lines.Length; i++) {
					if (lines[i] != null) {
						if (lines[i].p1.Equals(checkPoint) || lines[i].p2.Equals(checkPoint)) {
							if (i != prevIndex) {
								linesInLoop++;
								isLinked = true;
								if (lines[i].p1.Equals(checkPoint)) {
									// Update checking point
									checkPoint = lines[i].p2; 
									// The previous segment is cleared only once the next one is
									// found. Until then, the i != prevIndex check keeps the walk
									// from stepping back onto it.
									lines[prevIndex] = null;
									prevIndex = i;
									break;
								} else if (lines[i].p2.Equals(checkPoint)) {
									// Update checking point
									checkPoint = lines[i].p1;
									lines[prevIndex] = null;
									prevIndex = i;
									break;
								}
							}
						}
					}
				}
				// Every stored segment must be used. A closed loop plus any stray segment is
				// rejected.
				if (checkPoint.Equals(firstPoint) && linesInLoop == lines.Length) {
					return true;
				} else if (!isLinked) {
					// No unused segment touches the current dot, so the chain is open.
					isClosed = false;
				}
			}
			return false;
		}
	}
}
