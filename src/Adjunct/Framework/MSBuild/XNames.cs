/*
 * Names for matching MSBuild project elements, which sit in the MSBuild namespace. Include carries
 * no namespace because unprefixed attributes are never in the default namespace.
 */
using System.Xml.Linq;

namespace Adjunct.Framework.MSBuild
{
    internal static class XNames
    {
        internal static readonly XNamespace Namespace = "http://schemas.microsoft.com/developer/msbuild/2003";
        internal static XName IncludeAttribute = "Include";
        internal static XName ItemGroupElement = Namespace + "ItemGroup";
        internal static XName LinkElement = Namespace + "Link";
        internal static XName ProjectElement = Namespace + "Project";
        internal static XName ProjectReferenceElement = Namespace + "ProjectReference";
        internal static XName PropertyGroupElement = Namespace + "PropertyGroup";
        internal static XName ReferenceElement = Namespace + "Reference";
    }
}
