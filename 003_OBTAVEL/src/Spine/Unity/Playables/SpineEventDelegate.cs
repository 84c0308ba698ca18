/*
 * Callback signature taking one Spine.Event and returning nothing.
 */
namespace Spine.Unity.Playables {
	public delegate void SpineEventDelegate (Spine.Event e);
}
