/*
 * Gathers the XML element and attribute names used to read or write a package manifest, so every
 * lookup shares one set of XName values. The nested classes follow the element tree: package holds
 * files and metadata, files holds file entries, and metadata holds dependencies,
 * frameworkAssemblies and references. Element names add a local name to Namespace. Attribute names
 * are plain local names, since unprefixed XML attributes take no namespace from their element.
 */
namespace Adjunct.Framework.Nuspec
{
    using System.Xml.Linq;

    internal static class XNames
    {
        #region Fields

        /// <summary>
        /// Every nested class's field initializers read this value. Touching a nested class first
        /// runs XNames's own static initialization, so Namespace is set before any element name is
        /// built from it.
        /// </summary>
        internal static readonly XNamespace Namespace = @"";

        #endregion

        /// <summary>
        /// Changing Namespace changes every element name here and in the nested classes, but none
        /// of the attribute names.
        /// </summary>
        internal static class Package
        {
            #region Fields

            internal static XName ElementName = Namespace + "package";

            #endregion

            internal static class Files
            {
                #region Fields

                internal static XName ElementName = Namespace + "files";

                #endregion

                internal static class File
                {
                    #region Fields

                    internal static XName ElementName = Namespace + "file";

                    /// <summary>
                    /// These are attribute names on the file element. Exclude, src and target carry
                    /// no namespace, so they match attributes written without a prefix.
                    /// </summary>
                    internal static XName Exclude = "exclude";

                    internal static XName Source = "src";

                    internal static XName Target = "target";

                    #endregion
                }
            }

            internal static class Metadata
            {
                #region Fields

                internal static XName Authors = Namespace + "authors";

                internal static XName Copyright = Namespace + "copyright";

                internal static XName Description = Namespace + "description";

                /// <summary>
                /// ElementName names the metadata element itself, while the other fields in this
                /// class name its child elements.
                /// </summary>
                internal static XName ElementName = Namespace + "metadata";

                internal static XName IconUrl = Namespace + "iconUrl";

                internal static XName Id = Namespace + "id";

                internal static XName Language = Namespace + "language";

                internal static XName LicenseUrl = Namespace + "licenseUrl";

                internal static XName Owners = Namespace + "owners";

                internal static XName ProjectUrl = Namespace + "projectUrl";

                internal static XName ReleaseNotes = Namespace + "releaseNotes";

                internal static XName RequireLicenseAcceptance = Namespace + "requireLicenseAcceptance";

                internal static XName Summary = Namespace + "summary";

                internal static XName Tags = Namespace + "tags";

                internal static XName Title = Namespace + "title";

                internal static XName Version = Namespace + "version";

                #endregion

                internal static class Dependencies
                {
                    #region Fields

                    internal static XName ElementName = Namespace + "dependencies";

                    #endregion

                    internal static class Dependency
                    {
                        #region Fields

                        internal static XName ElementName = Namespace + "dependency";

                        /// <summary>
                        /// These are attributes of a dependency element, not child elements.
                        /// </summary>
                        internal static XName Id = "id";

                        internal static XName Version = "version";

                        #endregion
                    }
                }

                internal static class FrameworkAssemblies
                {
                    #region Fields

                    internal static XName ElementName = Namespace + "frameworkAssemblies";

                    #endregion

                    internal static class FrameworkAssembly
                    {
                        #region Fields

                        /// <summary>
                        /// AssemblyName and TargetFramework are attributes of frameworkAssembly,
                        /// unlike ElementName, which is combined with Namespace.
                        /// </summary>
                        internal static XName AssemblyName = "assemblyName";

                        internal static XName ElementName = Namespace + "frameworkAssembly";

                        internal static XName TargetFramework = "targetFramework";

                        #endregion
                    }
                }

                internal static class References
                {
                    #region Fields

                    internal static XName ElementName = Namespace + "references";

                    #endregion

                    internal static class Reference
                    {
                        #region Fields

                        internal static XName ElementName = Namespace + "reference";

                        /// <summary>
                        /// This attribute names the referenced file on a reference element.
                        /// </summary>
                        internal static XName File = "file";

                        #endregion
                    }
                }
            }
        }
    }
}
