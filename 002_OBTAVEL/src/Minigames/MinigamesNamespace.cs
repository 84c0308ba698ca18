// The framework's mini-game namespace, which the game's level sequence imports; it holds no
// members of its own.
namespace OBTAVEL.Minigames { }
