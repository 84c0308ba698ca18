namespace Spine {
	/// <summary>
	/// Extends IUpdatable, so every constraint must also implement Update().
	/// </summary>
	public interface IConstraint : IUpdatable {
		/// <summary>The ordinal of this constraint for sorting. The constraints with the same order value are sorted by phases, bones, and constraints instance respectively. </summary>
		int Order { get; }
	}
}
