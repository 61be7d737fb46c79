namespace System.Xml.Linq
{
    using System.Linq;

    internal static class XmlExtensions
    {
        public static void EnsureElementNameIs(this XElement element, XName name)
        {
            if (element.Name != name)
            {
                throw new Exception(string.Format("Expected element {0} but found {1}.", name, element.Name));
            }
        }

        public static XElement EnsureElement(this XElement element, XName name)
        {
            var child = element.Element(name);
            if (child == null)
            {
                throw new Exception(string.Format("Element {0} has no {1} element.", element.Name, name));
            }

            return child;
        }

        /// <summary>
        /// A missing attribute gives the default, which is null when none is given.
        /// </summary>
        public static string AttributeValue(this XElement element, XName name, string defaultValue = null)
        {
            var attribute = element.Attribute(name);
            return attribute != null ? attribute.Value : defaultValue;
        }

        /// <summary>
        /// A missing child element gives the default, which is null when none is given.
        /// </summary>
        public static string ChildElementValue(this XElement element, XName name, string defaultValue = null)
        {
            var child = element.Element(name);
            return child != null ? child.Value : defaultValue;
        }

        /// <summary>
        /// May be called on a null element, which gives the default.
        /// </summary>
        public static bool ValueAsBool(this XElement element, bool defaultValue)
        {
            return element != null ? (bool) element : defaultValue;
        }

        /// <summary>
        /// Renames the element and all its descendants in place, dropping their namespace
        /// declarations so the element can still be written.
        /// </summary>
        public static void ChangeNamespaceTo(this XElement element, XNamespace ns)
        {
            foreach (var e in element.DescendantsAndSelf())
            {
                e.Name = ns + e.Name.LocalName;
                e.Attributes().Where(a => a.IsNamespaceDeclaration).Remove();
            }
        }

        /// <summary>
        /// Writes the attributes and child nodes into an element the writer has already opened.
        /// </summary>
        public static void WriteAsCurrentElementTo(this XElement element, XmlWriter writer)
        {
            foreach (var attribute in element.Attributes())
            {
                writer.WriteAttributeString(attribute.Name.LocalName, attribute.Name.NamespaceName, attribute.Value);
            }

            foreach (var node in element.Nodes())
            {
                node.WriteTo(writer);
            }
        }

        public static XAttribute ToXAttribute(this string value, XName name)
        {
            return new XAttribute(name, value ?? string.Empty);
        }

        public static XAttribute ToXAttributeIfNotEmpty(this string value, XName name)
        {
            return string.IsNullOrEmpty(value) ? null : value.ToXAttribute(name);
        }

        public static XElement ToXElement(this string value, XName name)
        {
            return new XElement(name, value);
        }

        public static XElement ToXElementIfNotEmpty(this string value, XName name)
        {
            return string.IsNullOrEmpty(value) ? null : value.ToXElement(name);
        }

        public static XElement ToXElement(this bool value, XName name)
        {
            return new XElement(name, value);
        }
    }
}
