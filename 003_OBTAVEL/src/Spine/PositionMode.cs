/*
 * Two position modes: Fixed is zero and Percent is one.
 */
namespace Spine {
	public enum PositionMode { Fixed, Percent }
}
