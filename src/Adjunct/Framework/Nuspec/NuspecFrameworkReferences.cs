/*
 * Collects framework assembly references and converts them to and from their XML section,
 * delegating each child to NuspecFrameworkReference's own casts. Clone builds a new list from each
 * item's Clone rather than sharing the items.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Adjunct.Framework.Nuspec
{
	public class NuspecFrameworkReferences : List<NuspecFrameworkReference>
	{
		public void Add(string assemblyName, string targetFramework = null)
		{
			Add(new NuspecFrameworkReference(assemblyName, targetFramework));
		}

		public NuspecFrameworkReferences Clone()
		{
			var clone = new NuspecFrameworkReferences();
			clone.AddRange(this.Select(reference => reference.Clone()));

			return clone;
		}

		public static explicit operator XElement(NuspecFrameworkReferences frameworkReferences)
		{
			// An empty list returns null instead of an empty element, and because LINQ to XML
			// ignores null content, a parent such as NuspecMetadata then writes no section.
			if (frameworkReferences == null || frameworkReferences.Count == 0)
				return null;

			return new XElement(XNames.Package.Metadata.FrameworkAssemblies.ElementName,
				frameworkReferences.OrderBy(r => r.AssemblyName).Select(r => (XElement) r));
		}

		public static explicit operator NuspecFrameworkReferences(XElement element)
		{
			var nuspecFrameworkReferences = new NuspecFrameworkReferences();
			// A missing element yields an empty list, never null, so callers can iterate the
			// result directly.
			if (element != null)
			{
				element.EnsureElementNameIs(XNames.Package.Metadata.FrameworkAssemblies.ElementName);
				nuspecFrameworkReferences.AddRange(
					element.Elements(XNames.Package.Metadata.FrameworkAssemblies.FrameworkAssembly.ElementName)
						.Select(child => (NuspecFrameworkReference) child));
			}

			return nuspecFrameworkReferences;
		}
	}
}
