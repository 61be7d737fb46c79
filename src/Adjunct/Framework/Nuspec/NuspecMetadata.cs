/*
 * Represents a nuspec metadata block: strings for package identity and descriptive text, a license
 * flag, and three collection sections created on first read, so their getters never return null.
 * Clone copies the strings and clones each collection, giving the copy separate list objects. The
 * two explicit casts map the object to and from the metadata element in a fixed child order, with
 * the lib and framework sections dropped when empty.
 */
using System;
using System.Diagnostics;
using System.Xml.Linq;

namespace Adjunct.Framework.Nuspec
{
	[DebuggerDisplay("{Id}: {Version}")]
	public class NuspecMetadata
	{
		/// <summary>
		/// Backing fields for the lazy collection properties; a setter may store null, and the next
		/// get replaces it with a fresh empty list.
		/// </summary>
		NuspecDependencies _dependencies;
		NuspecFrameworkReferences _frameworkReferences;
		NuspecLibReferences _libReferences;
		public string Authors { get; set; }
		public string Copyright { get; set; }

		public NuspecDependencies Dependencies
		{
			get { return _dependencies ?? (_dependencies = new NuspecDependencies()); }
			set { _dependencies = value; }
		}

		public string Description { get; set; }

		public NuspecFrameworkReferences FrameworkReferences
		{
			get { return _frameworkReferences ?? (_frameworkReferences = new NuspecFrameworkReferences()); }
			set { _frameworkReferences = value; }
		}

		public string IconUrl { get; set; }
		public string Id { get; set; }
		public string Language { get; set; }

		public NuspecLibReferences LibReferences
		{
			get { return _libReferences ?? (_libReferences = new NuspecLibReferences()); }
			set { _libReferences = value; }
		}

		public bool LicenseAcceptance { get; set; }
		public string LicenseUrl { get; set; }
		public string Owners { get; set; }
		public string ProjectUrl { get; set; }
		public string ReleaseNotes { get; set; }
		public string Summary { get; set; }
		public string Tags { get; set; }
		public string Title { get; set; }
		public string Version { get; set; }

		/// <summary>
		/// Reading through the properties rather than the fields creates any untouched collection
		/// on the source first, so Clone is never called on null.
		/// </summary>
		public NuspecMetadata Clone()
		{
			return new NuspecMetadata
			{
				Id = Id,
				Title = Title,
				Authors = Authors,
				Owners = Owners,
				Copyright = Copyright,
				Description = Description,
				Summary = Summary,
				Version = Version,
				ReleaseNotes = ReleaseNotes,
				Language = Language,
				ProjectUrl = ProjectUrl,
				IconUrl = IconUrl,
				LicenseUrl = LicenseUrl,
				LicenseAcceptance = LicenseAcceptance,
				Tags = Tags,
				Dependencies = Dependencies.Clone(),
				LibReferences = LibReferences.Clone(),
				FrameworkReferences = FrameworkReferences.Clone()
			};
		}

		public static explicit operator XElement(NuspecMetadata metadata)
		{
			if (metadata != null)
			{
				// Argument order sets the order of children in the written XML. Id, Authors,
				// Description, Version and the license flag use plain ToXElement while the rest
				// use the IfNotEmpty variant; the last three arguments are collection casts, and
				// an empty lib or framework list becomes null, which XElement skips as content.
				return new XElement(XNames.Package.Metadata.ElementName,
					metadata.Id.ToXElement(XNames.Package.Metadata.Id),
					metadata.Title.ToXElementIfNotEmpty(XNames.Package.Metadata.Title),
					metadata.Authors.ToXElement(XNames.Package.Metadata.Authors),
					metadata.Owners.ToXElementIfNotEmpty(XNames.Package.Metadata.Owners),
					metadata.Copyright.ToXElementIfNotEmpty(XNames.Package.Metadata.Copyright),
					metadata.Description.ToXElement(XNames.Package.Metadata.Description),
					metadata.Summary.ToXElementIfNotEmpty(XNames.Package.Metadata.Summary),
					metadata.Version.ToXElement(XNames.Package.Metadata.Version),
					metadata.ReleaseNotes.ToXElementIfNotEmpty(XNames.Package.Metadata.ReleaseNotes),
					metadata.Language.ToXElementIfNotEmpty(XNames.Package.Metadata.Language),
					metadata.ProjectUrl.ToXElementIfNotEmpty(XNames.Package.Metadata.ProjectUrl),
					metadata.IconUrl.ToXElementIfNotEmpty(XNames.Package.Metadata.IconUrl),
					metadata.LicenseUrl.ToXElementIfNotEmpty(XNames.Package.Metadata.LicenseUrl),
					metadata.LicenseAcceptance.ToXElement(XNames.Package.Metadata.RequireLicenseAcceptance),
					metadata.Tags.ToXElementIfNotEmpty(XNames.Package.Metadata.Tags), (XElement) metadata.Dependencies,
					(XElement) metadata.LibReferences, (XElement) metadata.FrameworkReferences);
			}

			return null;
		}

		public static explicit operator NuspecMetadata(XElement element)
		{
			if (element == null)
				return null;

			element.EnsureElementNameIs(XNames.Package.Metadata.ElementName);

			// Id, Authors, Description and Version are read with no default argument, mirroring
			// the fields written unconditionally, while the optional fields pass null. The license
			// flag falls back to false through ValueAsBool. A missing references or framework
			// element casts to an empty list, so those properties are set to a list, not null.
			return new NuspecMetadata
			{
				Id = element.ChildElementValue(XNames.Package.Metadata.Id),
				Title = element.ChildElementValue(XNames.Package.Metadata.Title, null),
				Authors = element.ChildElementValue(XNames.Package.Metadata.Authors),
				Owners = element.ChildElementValue(XNames.Package.Metadata.Owners, null),
				Copyright = element.ChildElementValue(XNames.Package.Metadata.Copyright, null),
				Description = element.ChildElementValue(XNames.Package.Metadata.Description),
				Summary = element.ChildElementValue(XNames.Package.Metadata.Summary, null),
				Version = element.ChildElementValue(XNames.Package.Metadata.Version),
				ReleaseNotes = element.ChildElementValue(XNames.Package.Metadata.ReleaseNotes, null),
				Language = element.ChildElementValue(XNames.Package.Metadata.Language, null),
				ProjectUrl = element.ChildElementValue(XNames.Package.Metadata.ProjectUrl, null),
				IconUrl = element.ChildElementValue(XNames.Package.Metadata.IconUrl, null),
				LicenseUrl = element.ChildElementValue(XNames.Package.Metadata.LicenseUrl, null),
				LicenseAcceptance = element.Element(XNames.Package.Metadata.RequireLicenseAcceptance).ValueAsBool(false),
				Tags = element.ChildElementValue(XNames.Package.Metadata.Tags, null),
				Dependencies = (NuspecDependencies) element.Element(XNames.Package.Metadata.Dependencies.ElementName),
				LibReferences = (NuspecLibReferences) element.Element(XNames.Package.Metadata.References.ElementName),
				FrameworkReferences =
					(NuspecFrameworkReferences) element.Element(XNames.Package.Metadata.FrameworkAssemblies.ElementName)
			};
		}
	}
}
