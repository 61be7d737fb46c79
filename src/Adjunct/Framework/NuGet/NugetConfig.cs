/*
 * Reads and edits the repositoryPath setting of a nuget.config document, which is either loaded
 * from a path or started as an empty settings element, and writes the document back to disk. The
 * root is checked lazily through Settings. A file whose root is not settings therefore loads
 * without error and fails only on the first RepositoryPath access.
 */
using System.Xml.Linq;

namespace Adjunct.Framework.NuGet
{
    public class NugetConfig
    {
        private readonly XDocument _document;
        private readonly string _path;
        private XElement _settings;

        public NugetConfig(string path = null)
        {
            _path = path;
            // if no path is provided, we are just starting something fresh
            _document = path != null
                            ? XDocument.Load(_path)
                            : XDocument.Parse("<settings />");
        }

        public string RepositoryPath
        {
            get
            {
                // A missing repositoryPath element reads as an empty string, so callers cannot
                // tell it apart from an empty value.
                var rpath = Settings.Element("repositoryPath");
                return rpath != null
                           ? rpath.Value
                           : string.Empty;
            }
            set
            {
                var rpath = Settings.Element("repositoryPath");
                if (rpath == null)
                {
                    // The element is created directly under the root the first time a value is
                    // set.
                    rpath = new XElement("repositoryPath", value);
                    Settings.Add(rpath);
                    return;
                }
                rpath.Value = value;
            }
        }

        private XElement Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = _document.Root;
                    if (_settings == null || _settings.Name != "settings")
                    {
                        throw new System.Exception("not a valid nuget.config");
                    }
                }
                return _settings;
            }
        }

        public void Save(string pathOverride = null)
        {
            // An override does not replace the stored path. A config created without a path must
            // be given one on every Save.
            var path = pathOverride ?? _path;
            if (path == null)
            {
                throw new System.Exception("No path specified to save the nuget.config file to.");
            }
            _document.Save(path);
        }
    }
}
