namespace Spine {
	/// <summary>
	/// Unload takes object rather than a texture type, so implementations cast to their own texture
	/// class.
	/// </summary>
	public interface TextureLoader {
		/// <summary>The returned object is saved in AtlasPage.rendererObject unless it has been set already.</summary>
		void Load (AtlasPage page, string path);
		/// <summary>Unload the given texture. When creating textures in <see cref="Load"/>, rendererObject of type AtlasPage can
		/// be an object referencing the texture. Such textures can be disposed in this method.</summary>
		void Unload (object texture);
	}
}
