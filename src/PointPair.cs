using System.Drawing;
namespace SlitherLink {
	/// <summary>
	/// A line between two dots of the grid. Board and Form1 compare p1 and p2 in their own ways.
	/// </summary>
	public class PointPair {
		public Point p1;
		public Point p2;
		public PointPair(Point p1, Point p2) {
			this.p1 = p1;
			this.p2 = p2;
		}
	}
}
