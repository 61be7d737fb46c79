/*
 * Keeps a duplicate-free list of repository paths, fills it from an XML file's repository elements
 * and writes it back sorted, so output order doesn't depend on insertion order.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Adjunct.Framework.NuGet
{
	public class RepositoriesConfig
	{
		readonly List<string> _paths = new List<string>();

		public void Add(string relativePathtoPackagesConfig)
		{
			if (!_paths.Contains(relativePathtoPackagesConfig))
				_paths.Add(relativePathtoPackagesConfig);
		}

		public void Save(string path)
		{
			var repositories = _paths.OrderBy(p => p).Select(p => new XElement("repository", new XAttribute("path", p)));
			var document = new XDocument(new XElement("repositories", repositories));
			document.Save(path);
		}

		public static RepositoriesConfig Load(string path)
		{
			var repositoriesConfig = new RepositoriesConfig();
			// A missing file gives an empty config instead of an error, so a later Save can create
			// it.
			if (File.Exists(path))
			{
				var document = XDocument.Load(path);
				foreach(var repository in document.Root.Elements("repository"))
					repositoriesConfig.Add(repository.AttributeValue("path"));
			}

			return repositoriesConfig;
		}
	}
}
