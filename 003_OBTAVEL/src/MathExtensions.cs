using UnityEngine;
using UnityEngine.UI;

public static class MathExtensions
{
    //Get the time according to a start, end and speed values
    public static float GetTimeBySpeed(Vector3 start, Vector3 end, float speed)
    {
        // Example: a distance of 10 at speed 2 gives 5; a speed of zero gives infinity or NaN.
        return (end - start).magnitude / speed;
    }

    /// <summary>
    /// This is a clamp, not a rescale: Normalize(1.5f) returns 1 and Normalize(-2f) returns 0.
    /// </summary>
    public static float Normalize(float value, float min = 0f, float max = 1f)
    {
        return Mathf.Min(Mathf.Max(value, min), max);
    }

    /// <summary>
    /// When min &gt; max the result is always max.
    /// </summary>
    public static int Normalize(int value, int min, int max)
    {
        return Mathf.Min(Mathf.Max(value, min), max);
    }
}
