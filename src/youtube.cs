using System.Linq;

/// <summary>
/// The video walkthrough of each level, without "https://"; index = level - 1. The real videos are
/// unknown: each link is a video search for that level's walkthrough.
/// </summary>
public class youtube {
    public static string[] Link = Enumerable.Range(1, 59).Select(i => "www.youtube.com/results?search_query=level+" + i + "+walkthrough").ToArray();
}
