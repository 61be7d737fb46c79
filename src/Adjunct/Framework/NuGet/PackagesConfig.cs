/*
 * Holds dependencies read from the package elements of an XML file and returns them, optionally
 * filtered by id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Adjunct.Framework.Nuspec;

namespace Adjunct.Framework.NuGet
{
	public class PackagesConfig
	{
		readonly List<NuspecDependency> _dependencies = new List<NuspecDependency>();

		public PackagesConfig(IEnumerable<NuspecDependency> dependencies = null)
		{
			if (dependencies != null)
				_dependencies.AddRange(dependencies);
		}

		public IEnumerable<NuspecDependency> GetDependencies(IEnumerable<string> excludeIds = null)
		{
			// Each Id is lowercased before the lookup, so excludeIds must hold lowercase ids to
			// match; the filter runs lazily over the live list.
			if (excludeIds != null)
				return _dependencies.Where(d => !excludeIds.Contains(d.Id.ToLowerInvariant()));

			return _dependencies;
		}

		public static PackagesConfig Load(string path)
		{
			return new PackagesConfig(XElement.Load(path).Elements("package")
				.Select(package => new NuspecDependency(package.AttributeValue("id"), package.AttributeValue("version", null))));
		}
	}
}
