namespace Spine {
	/// <summary>Interface for components that track changes in their data (e.g. constraints).</summary>
	public interface IUpdatable {
		/// <summary>Computes the world SRT from the local SRT for each bone (for performance, recommended to call <see cref="Skeleton.updateWorldTransform(Bone)"/> based on these changes).
		/// 
		/// Some values are computed lazily and require this method to be called in order to ensure they are up to date. For these values, see the
		/// corresponding getter's documentation for details.</summary>
		void Update();
	}
}
