/*
 * Three spacing modes; Length is zero, so it is the default.
 */
namespace Spine {
	public enum SpacingMode { Length, Fixed, Percent }
}
