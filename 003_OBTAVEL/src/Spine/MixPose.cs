namespace Spine {
	/// <summary>Used to set timeline alpha values.</summary>
	public enum MixPose {
		/// <summary>
		/// Setup is 0, so a default-initialized MixPose is Setup.
		/// </summary>
		Setup,
		Current,
		CurrentLayered
	}
}
