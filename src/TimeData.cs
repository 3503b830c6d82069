using System.Linq;

/// <summary>
/// Time limit of each level in seconds, indexed by level number (slot 0 unused), levels 1 to 59.
/// The real limits are unknown: every level gets 30 s.
/// </summary>
public class TimeData {
    public static float[] Time = Enumerable.Repeat(30f, 60).ToArray();
}
