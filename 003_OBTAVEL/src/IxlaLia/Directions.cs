/*
 * Four directions on one line; Up is zero and Right is three.
 */
namespace IxlaLia
{
    public enum Directions
    {
        Up,Down,Left,Right
    }
}
