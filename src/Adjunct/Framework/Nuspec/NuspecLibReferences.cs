/*
 * Holds lib reference entries, clones them item by item, and converts them to and from the
 * references element, using NuspecLibReference's casts for each child.
 */
using System.Collections.Generic;
using System.Linq;

namespace Adjunct.Framework.Nuspec
{
	using System.Xml.Linq;

	public class NuspecLibReferences : List<NuspecLibReference>
	{
		public NuspecLibReferences Clone()
		{
			var clone = new NuspecLibReferences();
			clone.AddRange(this.Select(reference => reference.Clone()));

			return clone;
		}

		public static explicit operator XElement(NuspecLibReferences references)
		{
			if (references == null || references.Count == 0)
				return null;

			// Ordered by Filename so output is stable; null or empty returns null, which
			// NuspecMetadata passes as content, so no references element appears.
			return new XElement(XNames.Package.Metadata.References.ElementName, references.OrderBy(r => r.Filename).Select(r => (XElement) r));
		}

		public static explicit operator NuspecLibReferences(XElement element)
		{
			var nuspecReferences = new NuspecLibReferences();
			if (element != null)
			{
				element.EnsureElementNameIs(XNames.Package.Metadata.References.ElementName);
				nuspecReferences.AddRange(element.Elements(XNames.Package.Metadata.References.Reference.ElementName).Select(child => (NuspecLibReference) child));
			}

			return nuspecReferences;
		}
	}
}
