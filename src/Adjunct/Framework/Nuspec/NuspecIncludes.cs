/*
 * Holds a nuspec's file entries, clones them item by item, and converts them to and from the files
 * element, with each child handled by NuspecInclude's casts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Adjunct.Framework.Nuspec
{
	public class NuspecIncludes : List<NuspecInclude>
	{
		public void Add(string source, string target = null, string exclude = null)
		{
			Add(new NuspecInclude(source, target, exclude));
		}

		public NuspecIncludes Clone()
		{
			var clone = new NuspecIncludes();
			clone.AddRange(this.Select(include => include.Clone()));

			return clone;
		}

		public static explicit operator XElement(NuspecIncludes includes)
		{
			if (includes == null || includes.Count == 0)
				return null;

			// Sorting by Source keeps written XML order stable; a null or empty list returns null
			// so a parent adding it as content writes nothing.
			return new XElement(XNames.Package.Files.ElementName, includes.OrderBy(i => i.Source).Select(i => (XElement) i));
		}

		public static explicit operator NuspecIncludes(XElement element)
		{
			var includes = new NuspecIncludes();
			if (element != null)
			{
				element.EnsureElementNameIs(XNames.Package.Files.ElementName);
				includes.AddRange(element.Elements(XNames.Package.Files.File.ElementName).Select(child => (NuspecInclude) child));
			}

			return includes;
		}
	}
}
