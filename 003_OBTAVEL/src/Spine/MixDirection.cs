namespace Spine {
	/** Indicates whether a timeline's {@code alpha} is mixing out over time toward 0 (the setup or current pose) or mixing in toward 1 (the
 * timeline's pose). */
	public enum MixDirection {
		/// <summary>
		/// In is 0 and Out is 1; these are not alpha values.
		/// </summary>
		In, Out
	}
}
