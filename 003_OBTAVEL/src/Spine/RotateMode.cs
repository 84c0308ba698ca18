/*
 * Three rotate modes; Tangent is zero and ChainScale is two.
 */
namespace Spine {
	public enum RotateMode { Tangent, Chain, ChainScale }
}
