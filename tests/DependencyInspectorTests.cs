/*
 * Builds a dependency graph from in-memory manifests and checks how its nodes link to each other.
 * The first test then merges the "App.Tests" package into "App" and walks the graph. It expects
 * "App" to take over both the test package's dependencies and its users, and the walk to list each
 * package after everything it depends on. The second test expects the merge to throw when a test
 * package has no matching source package.
 */
using Adjunct.Framework.Dependencies;
using Adjunct.Framework.Nuspec;
using Xunit;

namespace Adjunct.Framework.Tests;

public class DependencyInspectorTests
{
    /// <summary>
    /// Sets only the id and the dependency ids, which is all the graph building reads in these
    /// tests.
    /// </summary>
    static NuspecManifest Manifest(string id, params string[] dependencies)
    {
        var manifest = new NuspecManifest();
        manifest.Metadata.Id = id;
        foreach (var dependency in dependencies)
        {
            manifest.Metadata.Dependencies.Add(dependency);
        }
        return manifest;
    }

    [Fact]
    public void Graph_MergesTestsIntoSourceAndWalksDependenciesFirst()
    {
        // NUnit is named only as a dependency and has no manifest of its own. Runner depends on
        // App.Tests, so the merge has to move that link onto App.
        var terminator = DependencyInspector.BuildGraph(new[]
        {
            Manifest("App.Tests", "App", "NUnit"), Manifest("App", "Core"), Manifest("Core", "Log"), Manifest("Log"),
            Manifest("Runner", "App.Tests")
        });

        Assert.True(terminator.FindUsageOf("Core").HasDirectDependencyOn("Log"));
        Assert.True(terminator.FindUsageOf("Log").HasDirectDependencyOn(DependencyNode.TerminatorId));
        // App's only user before the merge is App.Tests.
        Assert.Equal(1, terminator.FindUsageOf("App").UsedByCount);

        DependencyInspector.MergeTestsNodesWithSource(terminator);

        Assert.Null(terminator.FindUsageOf("App.Tests"));
        Assert.True(terminator.FindUsageOf("App").HasDirectDependencyOn("NUnit"));
        Assert.True(terminator.FindUsageOf("Runner").HasDirectDependencyOn("App"));
        // The walk starts at the terminator; Log and NUnit depend only on it, so they come before
        // Core, App and Runner.
        Assert.Equal(new[] { DependencyNode.TerminatorId, "Log", "NUnit", "Core", "App", "Runner" },
            DependencyInspector.Walk(terminator).Select(n => n.Id));
    }

    [Fact]
    public void Merge_RefusesTestsWithoutSource()
    {
        var terminator = DependencyInspector.BuildGraph(new[] { Manifest("Orphan.Tests", "NUnit") });

        // There is no "Orphan" node for "Orphan.Tests" to merge into.
        Assert.Throws<Exception>(() => DependencyInspector.MergeTestsNodesWithSource(terminator));
    }
}
