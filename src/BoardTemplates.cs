using System;
namespace SlitherLink {
	/// <summary>
	/// Hand-made loop shapes, one string a row and one character a cell: '#' inside the loop, '.'
	/// outside. The inside of each shape is one piece with no outside cell enclosed and no two
	/// inside cells meeting only at a corner, so its border is one simple loop. r is seeded by
	/// Form1_Load and also serves Board.generate.
	/// </summary>
	public class BoardTemplates {
		public static Random r;
		private static string[][] easy = {
			new string[] {
				".......",
				".#####.",
				".#...#.",
				".##.##.",
				"..#.#..",
				".##.##.",
				"......."},
			new string[] {
				".......",
				".###...",
				".#.#...",
				".#.####",
				".#.....",
				".######",
				"......."},
			new string[] {
				"..###..",
				"..#.#..",
				"###.###",
				"#.....#",
				"###.###",
				"..#.#..",
				"..#.#.."}
		};
		private static string[][] medium = {
			new string[] {
				".........",
				".#######.",
				".#.....#.",
				".#.###.#.",
				".#.#.#.#.",
				".#.#.###.",
				".........",
				".........",
				"........."},
			new string[] {
				".........",
				".#.#.#.#.",
				".#.#.#.#.",
				".#######.",
				"....#....",
				".#######.",
				".#....#..",
				".####.#..",
				"........."},
			new string[] {
				".........",
				".##...##.",
				".###.###.",
				"..#####..",
				"....#....",
				"..#####..",
				".###.###.",
				".##...##.",
				"........."}
		};
		private static string[][] hard = {
			new string[] {
				"...........",
				".#########.",
				".#.......#.",
				".#.#####.#.",
				".#.#...#.#.",
				".#.#.#.#.#.",
				".#.#.#.#.#.",
				".#.###.###.",
				".#.........",
				".#########.",
				"..........."},
			new string[] {
				"...........",
				".#.#.#.#.#.",
				".#########.",
				".....#.....",
				".#########.",
				".#.......#.",
				".#.##.##.#.",
				".#.#...#.#.",
				".###...###.",
				"...........",
				"..........."},
			new string[] {
				"...........",
				".##.....##.",
				".###...###.",
				"..###.###..",
				"...#####...",
				"....###....",
				"...#####...",
				"..###.###..",
				".###...###.",
				".##.....##.",
				"..........."}
		};
		/// <summary>
		/// Picks one of the shapes of the given size with r. Sizes other than 7 and 9 get the
		/// 11-cell shapes, as the hard layout takes every other size.
		/// </summary>
		public static string[] getTemplate(int size) {
			string[][] shapes = hard;
			if (size == 7) {
				shapes = easy;
			} else if (size == 9) {
				shapes = medium;
			}
			return shapes[r.Next(shapes.Length)];
		}
	}
}
