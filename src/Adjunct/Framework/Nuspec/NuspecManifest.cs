/*
 * Represents a nuspec package manifest as a metadata part and a files part, read from and written
 * to the package XML element. Both parts are created empty on first access, so Metadata and
 * Includes never return null. Load fills either a new manifest or the one passed in, which is how
 * ReadXml fills this instance. ToXElement builds the package element that Save, WriteXml and the
 * XElement cast write out.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Adjunct.Framework.Nuspec
{
    public class NuspecManifest : IXmlSerializable
    {
        private NuspecIncludes _includes;
        private NuspecMetadata _metadata;

        public NuspecManifest() : this(null, null)
        {
        }

        public NuspecManifest(
            NuspecMetadata metadata = null,
            NuspecIncludes includes = null)
        {
            _metadata = metadata;
            _includes = includes;
        }

        public NuspecIncludes Includes
        {
            get { return _includes ?? (_includes = new NuspecIncludes()); }
            private set { _includes = value; }
        }

        public NuspecMetadata Metadata
        {
            get { return _metadata ?? (_metadata = new NuspecMetadata()); }
            private set { _metadata = value; }
        }

        public NuspecManifest Clone()
        {
            // Goes through the properties, so parts that were never touched are cloned empty.
            return new NuspecManifest(Metadata.Clone(), Includes.Clone());
        }

        public void Save(string path, bool includeFiles = true)
        {
            // Null, empty and whitespace-only paths are rejected before anything is written.
            if (String.IsNullOrWhiteSpace(path))
            {
                throw new Exception("Nuspec.Save(): No path specified.");
            }
            var document = new XDocument(this.ToXElement(includeFiles));
            document.Save(path);
        }

        public XElement ToXElement(bool includeFiles = true)
        {
            // With includeFiles false the files part is passed as null, and XElement leaves it
            // out.
            return new XElement(XNames.Package.ElementName,
                (XElement) this.Metadata,
                includeFiles ? (XElement) this.Includes : null);
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            // Returning null is the expected answer for IXmlSerializable.GetSchema.
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // The reader's current element is loaded into this instance, replacing both parts.
            Load(XElement.Load(reader), this);
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            this.ToXElement().WriteAsCurrentElementTo(writer);
        }

        public static NuspecManifest Load(string filePath)
        {
            var document = XDocument.Load(filePath);
            return Load(document.Root);
        }

        public static NuspecManifest Load(
            XElement element,
            NuspecManifest loadThis = null)
        {
            Guard.NotNull(() => element);
            // The element's namespace is changed to none before the name check, so a package root
            // that carries a schema namespace still matches the plain package name.
            if (element.Name.Namespace != XNamespace.None)
            {
                element.ChangeNamespaceTo(XNamespace.None);
            }
            element.EnsureElementNameIs(XNames.Package.ElementName);

            if (loadThis == null)
            {
                loadThis = new NuspecManifest();
            }
            // Metadata goes through EnsureElement, while files uses Element, which returns null
            // when the element is absent. Both assignments replace whatever parts loadThis already
            // had.
            loadThis.Metadata = (NuspecMetadata) element.EnsureElement(XNames.Package.Metadata.ElementName);
            loadThis.Includes = (NuspecIncludes) element.Element(XNames.Package.Files.ElementName);

            return loadThis;
        }

        /// <summary>
        /// Both casts map null to null. This one always includes the files part, and the reverse
        /// cast always builds a new manifest.
        /// </summary>
        public static explicit operator XElement(NuspecManifest nuspecManifest)
        {
            return (nuspecManifest != null)
                ? nuspecManifest.ToXElement()
                : null;
        }

        public static explicit operator NuspecManifest(XElement element)
        {
            return (element != null)
                ? NuspecManifest.Load(element)
                : null;
        }
    }
}
