/*
 * Converts the dependencies section of a nuspec manifest between XML and a list of
 * NuspecDependency entries, each an id with an optional version. Both directions are explicit
 * casts, and the list casts delegate to the per-entry casts. Clone copies each entry, so the copy
 * can be edited without changing the original.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Adjunct.Framework.Nuspec
{
    public class NuspecDependencies : List<NuspecDependency>
    {
        /// <summary>
        /// Because the class is an enumerable list, this overload lets a collection initializer
        /// such as { { "A", "1.0" } } add entries by id and version.
        /// </summary>
        public void Add(string id, string version = null)
        {
            this.Add(new NuspecDependency(id, version));
        }

        public NuspecDependencies Clone()
        {
            var dependencies = new NuspecDependencies();
            dependencies.AddRange(this.Select(dependency => dependency.Clone()));
            return dependencies;
        }
        
        public static explicit operator XElement(NuspecDependencies dependencies)
        {
            // An empty list becomes null rather than an empty element. XElement skips null
            // content, so a manifest without dependencies writes no dependencies section.
            if (dependencies == null || dependencies.Count == 0)
            {
                return null;
            }

            // Entries are written ordered by Id with the default string comparer, so the output
            // order does not follow the order of insertion.
            return new XElement(XNames.Package.Metadata.Dependencies.ElementName,
                 dependencies
                    .OrderBy(d => d.Id)
                    .Select(d => (XElement) d));
        }

        public static explicit operator NuspecDependencies(XElement element)
        {
            var dependencies = new NuspecDependencies();
            // A null element, such as a missing dependencies section, reads as an empty list
            // rather than null.
            if (element != null)
            {
                element.EnsureElementNameIs(XNames.Package.Metadata.Dependencies.ElementName);
                // Only dependency children are read; any other element inside the section is
                // ignored.
                dependencies.AddRange(
                    element.Elements(XNames.Package.Metadata.Dependencies.Dependency.ElementName)
                    .Select(child => (NuspecDependency) child));
            }
            return dependencies;
        }
    }

    public class NuspecDependency
    {
        public NuspecDependency(string id = null, string version = null)
        {
            Id = id;
            Version = version;
        }

        public string Id { get; set; }
        public string Version { get; set; }

        public NuspecDependency Clone()
        {
            return new NuspecDependency(Id, Version);
        }

        public static explicit operator XElement(NuspecDependency dependency)
        {
            // A null entry converts to null, which a containing XElement skips.
            return (dependency != null)
                ? new XElement(XNames.Package.Metadata.Dependencies.Dependency.ElementName,
                    dependency.Id.ToXAttribute(XNames.Package.Metadata.Dependencies.Dependency.Id),
                    dependency.Version.ToXAttributeIfNotEmpty(XNames.Package.Metadata.Dependencies.Dependency.Version)
                    )
                : null;
        }

        public static explicit operator NuspecDependency(XElement element)
        {
            // Null in gives null out, mirroring the cast to XElement.
            if (element == null)
            {
                return null;
            }
            element.EnsureElementNameIs(XNames.Package.Metadata.Dependencies.Dependency.ElementName);
            return new NuspecDependency(
                element.AttributeValue(XNames.Package.Metadata.Dependencies.Dependency.Id),
                element.AttributeValue(XNames.Package.Metadata.Dependencies.Dependency.Version, null));
        }
    }
}
