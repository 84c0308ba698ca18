/// <summary>
/// Holds one static difficulty state that every caller shares; it stays none until something
/// assigns it.
/// </summary>
public static class LevelDifficultStateManager {
    public static DifficultStates DifficultState = DifficultStates.none;
}   
