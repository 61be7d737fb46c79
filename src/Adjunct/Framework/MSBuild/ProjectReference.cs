/*
 * Holds the Include value of an MSBuild Reference element and converts it implicitly into a nuspec
 * framework reference.
 */
using System;
using System.Xml.Linq;
using Adjunct.Framework.Nuspec;

namespace Adjunct.Framework.MSBuild
{
    public class ProjectReference
    {
        public String FullAssembly { get; set; }

        public String AssemblyName
        {
            get
            {
                if (FullAssembly == null) { return null; }

                var index = FullAssembly.IndexOf(',');
                if (index != -1)
                {
                    return FullAssembly.Substring(0, index);
                }

                return FullAssembly;
            }
        }

        internal static ProjectReference Load(XElement element, ProjectReference loadThis = null)
        {
            if (loadThis == null)
            {
                loadThis = new ProjectReference();
            }

            loadThis.FullAssembly = element.AttributeValue(XNames.IncludeAttribute);

            return loadThis;
        }

        /// <summary>
        /// The conversion passes the full Include value rather than AssemblyName, and it leaves the
        /// target framework unset.
        /// </summary>
        public static implicit operator NuspecFrameworkReference(ProjectReference reference)
        {
            return new NuspecFrameworkReference(reference.FullAssembly);
        }
    }
}
