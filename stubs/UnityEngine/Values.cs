// Stand-in for the Unity engine, which cannot run here: vectors, random numbers, the console,
// input, waits, quitting and attributes, with only the members that the game's scripts call.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
    public float x;
    public float y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }
}

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z = 0)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

    public static float Distance(Vector3 a, Vector3 b) =>
        (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
}

public static class Mathf
{
    public static float Abs(float f) => System.Math.Abs(f);
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static float Range(float minInclusive, float maxInclusive) =>
        minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

    // The upper bound is left out.
    public static int RandomRange(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    static string last;

    // Prints the message, unless it equals the one just before it (the console's collapse).
    public static void Log(object message)
    {
        string line = message?.ToString() ?? "Null";
        if (line != last)
        {
            System.Console.WriteLine(line);
        }
        last = line;
    }
}

public enum KeyCode
{
    Escape,
}

// Axes hold the value last set; a button or key is down for one frame.
public static class Input
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    internal static readonly HashSet<string> down = new HashSet<string>();

    public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;

    public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

    public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Application
{
    // Ends the run after this frame.
    public static void Quit() => Engine.quit = true;
}

public class SerializeField : System.Attribute
{
}

public class RangeAttribute : System.Attribute
{
    public RangeAttribute(float min, float max)
    {
    }
}
