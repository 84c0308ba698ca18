namespace Spine {
	/// <summary>
	/// Returned by spine runtimes to indicate information about
	/// the object rendered at this particular slot.
	/// </summary>
	public interface IHasRendererObject {
		/// <summary>
		/// <para>
		/// If <see cref="Slot.Data.IsClipping"/> return value is true, the type is <see cref="ClippingAttachment"/>.
		/// </para>
		/// <para>
		/// In the spine-unity runtime, this is otherwise an <see cref="AtlasRegion"/>, and can be cast to <see cref="AtlasRegion"/> or <see cref="UnityEngine.U2D.SpriteAtlas"/>.
		/// </para>
		/// </summary>
		object RendererObject { get; }
	}
}
