namespace SlitherLink {
	/// <summary>
	/// Tells whether this copy is the demo. This build carries no registration, so it always is.
	/// </summary>
	public class V {
		public static bool v() {
			return true;
		}
	}
}
