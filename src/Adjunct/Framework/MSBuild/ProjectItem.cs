/*
 * Holds one MSBuild item: its element name, its Include path and an optional Link. The item can be
 * read from XML, written back as an XML string, or converted implicitly to a NuspecInclude.
 */
using System;
using System.Security;
using System.Text;
using System.Xml.Linq;
using Adjunct.Framework.Nuspec;

namespace Adjunct.Framework.MSBuild
{
    public class ProjectItem
    {
        public ProjectItem(string action = null, string file = null, string link = null)
        {
            Action = action;
            File = file;
            Link = link;
        }

        public string Action { get; set; }
        public string File { get; set; }
        public string Link { get; set; }

        public string ToXmlString()
        {
            var stringBuilder = new StringBuilder();
            // Example: Action "Content", File "a.txt" and Link "b\a.txt" give <Content
            // Include="a.txt"><Link>b\a.txt</Link></Content>. With a blank Link the result is
            // <Content Include="a.txt" />.
            stringBuilder.AppendFormat("<{0}", Action);
            // The values are escaped, so file names containing quotes or angle brackets stay valid XML.
            stringBuilder.AppendFormat(" Include=\"{0}\"", SecurityElement.Escape(File));
            if (string.IsNullOrWhiteSpace(Link))
            {
                stringBuilder.Append(" />");
            }
            else
            {
                stringBuilder.AppendFormat("><Link>{0}</Link></{1}>", SecurityElement.Escape(Link), Action);
            }
            return stringBuilder.ToString();
        }

        internal static ProjectItem Load(XElement element, ProjectItem loadThis = null)
        {
            if (loadThis == null)
            {
                loadThis = new ProjectItem();
            }
            // LocalName drops the MSBuild namespace, so Action holds a plain name such as Compile.
            loadThis.Action = element.Name.LocalName;
            loadThis.File = element.AttributeValue(XNames.IncludeAttribute);
            loadThis.Link = element.ChildElementValue(XNames.LinkElement);
            return loadThis;
        }

        public static implicit operator NuspecInclude(ProjectItem item)
        {
            // Example: File "lib\**\*.dll" gives globIdx 3 and a second argument of "lib". A File
            // without "\**", or one that starts with it, passes Link when it is set and File
            // otherwise.
            var globIdx = item.File.IndexOf("\\**", StringComparison.Ordinal);
            var firstPart = (globIdx > 0)
                                ? item.File.Substring(0, globIdx)
                                : (item.Link ?? item.File);
            return new NuspecInclude(item.File, firstPart);
        }
    }
}
