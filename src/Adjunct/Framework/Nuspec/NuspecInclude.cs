/*
 * Models one file entry (source, target, exclude) of a nuspec files section and converts it to and
 * from its XML element; a null object and a null element each convert to null.
 */
using System.Linq;
using System.Xml.Linq;

namespace Adjunct.Framework.Nuspec
{
	public class NuspecInclude
	{
		public NuspecInclude(string source = null, string target = null, string exclude = null)
		{
			Source = source;
			Target = target;
			Exclude = exclude;
		}

		public string Exclude { get; set; }
		public string Source { get; set; }
		public string Target { get; set; }

		public NuspecInclude Clone()
		{
			return new NuspecInclude(Source, Target, Exclude);
		}

		public static explicit operator XElement(NuspecInclude include)
		{
			if (include != null)
			{
				// Source goes through ToXAttribute while Target and Exclude use the IfNotEmpty
				// variant, matching the read side where only those two pass null as a default.
				return new XElement(XNames.Package.Files.File.ElementName,
					include.Source.ToXAttribute(XNames.Package.Files.File.Source),
					include.Target.ToXAttributeIfNotEmpty(XNames.Package.Files.File.Target),
					include.Exclude.ToXAttributeIfNotEmpty(XNames.Package.Files.File.Exclude));
			}

			return null;
		}

		public static explicit operator NuspecInclude(XElement element)
		{
			if (element == null)
				return null;

			element.EnsureElementNameIs(XNames.Package.Files.File.ElementName);
			return new NuspecInclude(element.AttributeValue(XNames.Package.Files.File.Source),
				element.AttributeValue(XNames.Package.Files.File.Target, null), element.AttributeValue(XNames.Package.Files.File.Exclude, null));
		}
	}
}
