/*
 * Runs the host's reachability scene against a file URL and checks the status it prints:
 * NetVerified when the page holds the expected text, Mismatch when it lacks it, and Error when the
 * file is missing.
 */
using System;
using System.IO;
using Xunit;

public class ReachabilityTests : SceneTest
{
    [Theory]
    [InlineData("page.txt", "reachable", "NetVerified")]
    [InlineData("page.txt", "absent", "Mismatch")]
    [InlineData("missing.txt", "reachable", "Error")]
    public void TheExampleTellsWhetherTheCheckPageHoldsTheExpectedText(string file, string expected, string status)
    {
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "page.txt"), "net reachable");

        Host.RunReachabilityScene(new Uri(Path.Combine(AppContext.BaseDirectory, file)).AbsoluteUri, expected);

        Assert.Contains("Net status changed: " + status, Output);
        Assert.Contains("Status: " + status, Output);
    }
}
