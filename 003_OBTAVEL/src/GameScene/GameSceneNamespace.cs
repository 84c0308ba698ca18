// The game scenes' namespace, which the bacteria manager imports; it holds no members of its
// own.
namespace GameScene { }
