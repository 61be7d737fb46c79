/*
 * Models a dependency graph rooted at one terminator node with the reserved id "++". A node that
 * has no other dependency is linked directly to the root, so FindTerminator can reach the root
 * from any attached node by following DependsOn. Each edge is stored twice, in the user's
 * _dependsOn and in the dependency's _usedBy, and the mutating methods update both sides. Apart
 * from NewTerminator, nodes are created only inside AddUsage and AddDependency. These first look
 * up the id among the terminator's transitive users, so a repeated id reuses the existing node.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Adjunct.Framework.Dependencies
{
    [DebuggerDisplay("Id[{_id}] Depends[{_dependsOn.Count}] Usages[{_usedBy.Count}]")]
    public class DependencyNode
    {
        /// <summary>
        /// Reserved id of the root. AddDependency refuses to run on the node with this id, and
        /// AddUsage refuses to add it as a user.
        /// </summary>
        public const string TerminatorId = "++";
        private readonly List<DependencyNode> _dependsOn = new List<DependencyNode>();
        private readonly List<DependencyNode> _usedBy = new List<DependencyNode>();

        private DependencyNode(string id)
        {
            Id = id;
        }

        public IEnumerable<DependencyNode> DependsOn
        {
            get { return _dependsOn; }
        }

        /// <summary>
        /// Walk compares this count with the number of this node's dependencies it has already
        /// yielded.
        /// </summary>
        public int DependsOnCount
        {
            get { return _dependsOn.Count; }
        }
        public string Id
        {
            get;
            private set;
        }

        public IEnumerable<DependencyNode> UsedBy
        {
            get { return _usedBy; }
        }

        public int UsedByCount
        {
            get { return _usedBy.Count; }
        }

        public DependencyNode AddDependency(string id)
        {
            if (Id == TerminatorId)
            {
                throw new Exception("You cannot add dependencies to the terminator");
            }

            // A node never depends on itself; asking for that returns the node unchanged and adds
            // no edge.
            if (Id == id)
            {
                return this;
            }

            var dependency = DependsOn.FirstOrDefault(d => d.Id == id);
            if (dependency == null)
            {
                // Once the node depends on a real node, its direct link to the terminator is
                // removed on both sides. That same terminator is then used to look up or create
                // the dependency.
                DependencyNode t = DependsOn.FirstOrDefault(d => d.Id == TerminatorId);
                if (t != null)
                {
                    RemoveDependencyInternal(t);
                    t.RemoveUsageInternal(this);
                }
                else
                {
                    // Without a direct link, the terminator is found by following dependencies
                    // down from this node.
                    t = FindTerminator();
                }
                // An id not yet in the graph is created as a direct user of the terminator, so it
                // depends on the root until it gets dependencies of its own.
                dependency = t.FindUsageOf(id) ?? t.AddUsage(id);
                AddDependencyInternal(dependency);
                dependency.AddUsageInternal(this);
            }

            return dependency;
        }

        public DependencyNode AddUsage(string id)
        {
            if (id == TerminatorId)
            {
                throw new Exception("You cannot add the terminator as a usage.");
            }

            if (Id == id)
            {
                return this;
            }

            var u = UsedBy.FirstOrDefault(d => d.Id == id);
            if (u == null)
            {
                var t = FindTerminator();
                // If the node with this id hangs directly off the terminator, that link is
                // dropped, because from now on it depends on this node.
                u = t.UsedBy.FirstOrDefault(d => d.Id == id);
                if (u != null)
                {
                    u.RemoveDependencyInternal(t);
                    t.RemoveUsageInternal(u);
                }
                else
                {
                    // Otherwise a node found deeper in the graph gains this node as an extra
                    // dependency. If none is found, a new node is made whose only dependency is
                    // this node.
                    u = t.FindUsageOf(id) ?? new DependencyNode(id);
                }
                AddUsageInternal(u);
                u.AddDependencyInternal(this);
            }

            return u;
        }

        /// <summary>
        /// Follows DependsOn edges transitively. HasDependencyOn gives the same search as a yes/no
        /// answer, while HasDirectDependencyOn looks only one level down.
        /// </summary>
        public DependencyNode FindDependencyOn(string id)
        {
            return this
                .Traverse(n => n.DependsOn)
                .FirstOrDefault(n => n.Id == id);
        }

        /// <summary>
        /// Follows UsedBy edges transitively. Started from the terminator, this is how every
        /// attached node is looked up by id.
        /// </summary>
        public DependencyNode FindUsageOf(string id)
        {
            return this
                .Traverse(dn => dn.UsedBy)
                .FirstOrDefault(dn => dn.Id == id);
        }

        public bool HasDependencyOn(string id)
        {
            return this
                .Traverse(n => n.DependsOn)
                .Any(n => n.Id == id);
        }

        public bool HasDirectDependencyOn(string id)
        {
            return DependsOn
                .Any(d => d.Id == id);
        }

        public bool IsDirectlyUsedBy(string id)
        {
            return UsedBy
                .Any(d => d.Id == id);
        }

        public bool IsUsedBy(string id)
        {
            return this
                .Traverse(dn => dn.UsedBy)
                .Any(dn => dn.Id == id);
        }

        /// <summary>
        /// Afterwards this node has no edges left: its former users depend on target, and target
        /// depends on each of its former dependencies.
        /// </summary>
        public void MergeInto(DependencyNode target)
        {
            var thisTerminator = FindTerminator();
            var otherTerminator = target.FindTerminator();
            // Both nodes must lead to the same terminator object, because the edges are rebuilt by
            // id lookups through each node's own terminator.
            if (!ReferenceEquals(thisTerminator, otherTerminator))
            {
                throw new Exception("Nodes are not from the same graph and cannot be merged.");
            }

            // move usages to depend on target node
            foreach (var @using in UsedBy)
            {
                // The edge to the target is added before the edge to this node goes, so a user
                // whose only dependency is this node still reaches the terminator meanwhile.
                @using.AddDependency(target.Id);
                @using.RemoveDependencyInternal(this);
            }
            // Each user already dropped its edge to this node in the loop above, so clearing this
            // list completes both sides.
            _usedBy.Clear();

            // move the dependencies to be used by the target node
            foreach (var dependency in DependsOn)
            {
                // The dependency is re-added to target by id, so target keeps a single edge if it
                // already depended on that node. Target's terminator link is dropped if this is
                // its first real dependency.
                dependency.RemoveUsageInternal(this);
                target.AddDependency(dependency.Id);
            }
            _dependsOn.Clear();
        }

        private void AddDependencyInternal(DependencyNode node)
        {
            _dependsOn.Add(node);
            // Sorting after every insert keeps the list in ordinal id order, so the order seen
            // when enumerating does not depend on the order of insertion.
            _dependsOn.Sort((left, right) => String.CompareOrdinal(left.Id, right.Id));
        }

        private void AddUsageInternal(DependencyNode node)
        {
            _usedBy.Add(node);
            _usedBy.Sort((left, right) => String.CompareOrdinal(left.Id, right.Id));
        }

        private DependencyNode FindTerminator()
        {
            // Relies on every attached node reaching the root through DependsOn edges.
            return FindDependencyOn(TerminatorId);
        }

        private void RemoveDependencyInternal(DependencyNode node)
        {
            // List.Remove drops only the first matching entry and leaves the remaining entries in
            // sorted order.
            _dependsOn.Remove(node);
        }

        private void RemoveUsageInternal(DependencyNode node)
        {
            _usedBy.Remove(node);
        }

        /// <summary>
        /// Creates a root with no edges; every other node of its graph is created from it through
        /// AddUsage or AddDependency.
        /// </summary>
        public static DependencyNode NewTerminator()
        {
            return new DependencyNode(TerminatorId);
        }
    }
}
