/*
 * Wraps one reference file name and converts it to and from a reference element that carries it as
 * an attribute; null converts to null either way.
 */
using System.Xml.Linq;

namespace Adjunct.Framework.Nuspec
{
	public class NuspecLibReference
	{
		public NuspecLibReference(string filename = null)
		{
			Filename = filename;
		}

		public string Filename { get; set; }

		public NuspecLibReference Clone()
		{
			return new NuspecLibReference(Filename);
		}

		public static explicit operator XElement(NuspecLibReference reference)
		{
			if (reference != null)
			{
				return new XElement(XNames.Package.Metadata.References.Reference.ElementName,
					reference.Filename.ToXAttribute(XNames.Package.Metadata.References.Reference.File));
			}

			return null;
		}

		public static explicit operator NuspecLibReference(XElement element)
		{
			if (element == null)
				return null;

			element.EnsureElementNameIs(XNames.Package.Metadata.References.Reference.ElementName);

			// The file attribute is read with no default argument, unlike the optional attributes
			// elsewhere that pass null.
			return new NuspecLibReference(element.AttributeValue(XNames.Package.Metadata.References.Reference.File));
		}
	}
}
