/*
 * Holds one framework assembly entry of a nuspec manifest: an assembly name and an optional target
 * framework. The type offers explicit casts to and from its XML element and a Clone that copies
 * both values. ProjectReference converts into this type and fills only the assembly name.
 */
using System.Xml.Linq;

namespace Adjunct.Framework.Nuspec
{
    public class NuspecFrameworkReference
    {
        public NuspecFrameworkReference(string assemblyName, string targetFramework = null)
        {
            AssemblyName = assemblyName;
            TargetFramework = targetFramework;
        }

		public string AssemblyName { get; set; }
        public string TargetFramework { get; set; }

        public NuspecFrameworkReference Clone()
        {
            return new NuspecFrameworkReference(AssemblyName, TargetFramework);
        }

        public static explicit operator XElement(
            NuspecFrameworkReference frameworkReference)
        {
            // A null reference converts to null, which a containing XElement skips.
            return (frameworkReference != null)
                ? new XElement(XNames.Package.Metadata.FrameworkAssemblies.FrameworkAssembly.ElementName,
                    frameworkReference.AssemblyName.ToXAttribute(XNames.Package.Metadata.FrameworkAssemblies.FrameworkAssembly.AssemblyName),
                    frameworkReference.TargetFramework.ToXAttributeIfNotEmpty(XNames.Package.Metadata.FrameworkAssemblies.FrameworkAssembly.TargetFramework)
                    )
                : null;
        }

        public static explicit operator NuspecFrameworkReference(XElement element)
        {
            if (element == null)
            {
                return null;
            }
            // The element name is checked before any attribute is read.
            element.EnsureElementNameIs(XNames.Package.Metadata.FrameworkAssemblies.FrameworkAssembly.ElementName);
            return new NuspecFrameworkReference(
                element.AttributeValue(XNames.Package.Metadata.FrameworkAssemblies.FrameworkAssembly.AssemblyName),
                element.AttributeValue(XNames.Package.Metadata.FrameworkAssemblies.FrameworkAssembly.TargetFramework, null));
        }
    }
}
