/*
 * Reads the item groups of an MSBuild project file. In each group, Reference children become
 * ProjectReference entries, ProjectReference children are skipped, and every other child becomes a
 * ProjectItem. The path overload parses the file and passes its root to the element overload.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Adjunct.Framework.MSBuild
{
    public class ProjectFile
    {
        private readonly List<ProjectItem> _items = new List<ProjectItem>();
        private readonly List<ProjectReference> _references = new List<ProjectReference>();


        public List<ProjectItem> Items
        {
            get { return _items; }
        }

        public List<ProjectReference> References
        {
            get { return _references; }
        }

        public static ProjectFile Load(string filePath)
        {
            var document = XDocument.Load(filePath);
            return Load(document.Root);
        }

        public static ProjectFile Load(XElement element, ProjectFile loadThis = null)
        {
            Guard.NotNull(() => element);
            // The root must be the Project element in the MSBuild namespace; a Project element
            // without that namespace does not match.
            element.EnsureElementNameIs(XNames.ProjectElement);

            // A passed loadThis keeps its existing lists uncleared, so loading two files into one
            // instance collects the entries of both.
            if (loadThis == null)
            {
                loadThis = new ProjectFile();
            }
            // Only children of ItemGroup elements directly under the root are read; PropertyGroup
            // contents are ignored.
            foreach (var itemGroup in element.Elements(XNames.ItemGroupElement))
            {
                foreach (var child in itemGroup.Elements())
                {
                    if (child.Name == XNames.ProjectReferenceElement)
                    {
                        // Skip
                        continue;
                    }

                    if (child.Name == XNames.ReferenceElement)
                    {
                        loadThis.References.Add(ProjectReference.Load(child));
                        continue;
                    }

                    loadThis.Items.Add(ProjectItem.Load(child));
                }
            }

            return loadThis;
        }
    }
}
