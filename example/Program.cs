using System;
using System.Linq;
using Adjunct.Framework.Dependencies;
using Adjunct.Framework.Nuspec;

// Prints the packages named by the .nuspec files given as arguments in build order,
// dependencies before the packages that use them, with test packages merged into their sources.
var terminator = DependencyInspector.BuildGraph(args.Select(NuspecManifest.Load));
DependencyInspector.MergeTestsNodesWithSource(terminator);
foreach (var node in DependencyInspector.Walk(terminator).Where(n => n.Id != DependencyNode.TerminatorId))
{
    Console.WriteLine(node.Id);
}
