/*
 * Turns a set of nuspec manifests into a dependency graph that hangs off a terminator node. It can
 * then fold each node whose id ends in ".Tests" into the node with the same id minus that suffix,
 * and list the nodes so that each comes after its direct dependencies. All three methods reach
 * nodes only by starting at the terminator and following UsedBy edges, so a node not reachable
 * that way is invisible to them. The two later methods take a terminator such as the one
 * BuildGraph returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Adjunct.Framework.Nuspec;

namespace Adjunct.Framework.Dependencies
{
    public class DependencyInspector
    {
        public static DependencyNode BuildGraph(IEnumerable<NuspecManifest> manifests)
        {
            var terminator = DependencyNode.NewTerminator();
            foreach (var manifest in manifests)
            {
                // A manifest whose id is already in the graph, from an earlier manifest or as
                // another manifest's dependency, reuses that node; otherwise the node starts as a
                // direct user of the terminator.
                DependencyNode dependedUpon = terminator.FindUsageOf(manifest.Metadata.Id) ?? terminator.AddUsage(manifest.Metadata.Id);
                foreach (var dependency in manifest.Metadata.Dependencies)
                {
                    // AddDependency drops the node's direct edge to the terminator once it depends
                    // on a real node. A dependency id not seen before becomes a new user of the
                    // terminator.
                    dependedUpon.AddDependency(dependency.Id);
                }
            }
            return terminator;
        }

        ///<summary>
        ///  For every Xyzz.Tests:
        ///  * Find Xyzz
        ///  * Merge the usages and dependencies of Xyzz.Tests into Xyzz
        ///</summary>
        ///<param name="terminator">The terminator node of the graph.</param>
        public static void MergeTestsNodesWithSource(DependencyNode terminator)
        {
            var visited = new HashSet<string>();
            // The Where filter is lazy and reads visited while the loop adds to it, so a node that
            // the traversal reaches a second time is skipped.
            var nodesPriorToMergeAction = terminator
                .Traverse(n => n.UsedBy)
                .Where(n => !visited.Contains(n.Id));
            foreach (var nodeInTraversal in nodesPriorToMergeAction)
            {
                if (nodeInTraversal.Id.EndsWith(".Tests"))
                {
                    // Example: "Foo.Tests" gives "Foo", which is searched for among all nodes
                    // reachable from the terminator.
                    var sourceName = nodeInTraversal.Id.SafeTrimEnd(".Tests", StringComparison.OrdinalIgnoreCase);
                    var node = terminator.FindUsageOf(sourceName);
                    if (node == null)
                    {
                        throw new Exception("Source not found for Tests: " + nodeInTraversal.Id);
                    }

                    nodeInTraversal.MergeInto(node);
                }
                visited.Add(nodeInTraversal.Id);
            }
        }

        public static IEnumerable<DependencyNode> Walk(DependencyNode terminator)
        {
            // visits counts how many of a node's direct dependencies have been yielded so far. An
            // entry created from a yielded dependency therefore starts at 1, not 0.
            var visits = new Dictionary<string, int>();
            foreach (var node in terminator.Traverse(n => n.UsedBy))
            {
                if (!visits.ContainsKey(node.Id))
                {
                    visits.Add(node.Id, 0);
                }

                // A node is yielded only when its count equals DependsOnCount, and the increment
                // after yielding lifts the count above that, so each id is yielded at most once.
                // Example: C depends on A and B; once both are yielded visits[C] is 2, which
                // matches DependsOnCount, so C is yielded the next time the traversal reaches it.
                if (visits[node.Id] != node.DependsOnCount)
                {
                    continue;
                }

                visits[node.Id]++;
                yield return node;

                foreach (var usage in node.UsedBy)
                {
                    if (!visits.ContainsKey(usage.Id))
                    {
                        visits.Add(usage.Id, 1);
                    }
                    else
                    {
                        visits[usage.Id]++;
                    }
                }
            }
        }
    }
}
