/*
 * Tests reading a .nuspec file into NuspecManifest, both without the nuspec namespace and with it.
 * Also covers saving the manifest, cloning it and round-tripping it through XmlSerializer. The
 * load tests check each metadata field, the dependency, framework and reference lists, and the
 * file includes. The save tests check the order of the elements, the sorting of the lists, that
 * empty parts are left out, and that loading the saved file gives the same XML again.
 */
using System.Xml.Linq;
using System.Xml.Serialization;
using Adjunct.Framework.Nuspec;
using Xunit;

namespace Adjunct.Framework.Tests;

public class NuspecManifestTests
{
    /// <summary>
    /// Runs once with no namespace and once with the nuspec namespace; both runs expect the same
    /// values.
    /// </summary>
    [Theory]
    [InlineData("")]
    [InlineData(" xmlns=\"http://schemas.microsoft.com/packaging/2010/07/nuspec.xsd\"")]
    public void Load_ReadsMetadataListsAndFiles(string xmlns)
    {
        var path = TestFiles.Write("Core.nuspec", $@"<?xml version=""1.0""?>
<package{xmlns}>
  <metadata>
    <id>Core</id><version>1.2.0</version><title>Core library</title><authors>Ann</authors>
    <description>Core things</description><requireLicenseAcceptance>true</requireLicenseAcceptance>
    <dependencies><dependency id=""Log"" version=""2.0"" /><dependency id=""Json"" /></dependencies>
    <frameworkAssemblies><frameworkAssembly assemblyName=""System.Xml"" targetFramework=""net40"" /></frameworkAssemblies>
    <references><reference file=""Core.dll"" /></references>
  </metadata>
  <files><file src=""bin\Core.dll"" target=""lib"" /></files>
</package>");

        var manifest = NuspecManifest.Load(path);

        var metadata = manifest.Metadata;
        // The XML has no owners element, so Owners stays null.
        Assert.Equal(new[] { "Core", "1.2.0", "Core library", "Ann", "Core things", null },
            new[] { metadata.Id, metadata.Version, metadata.Title, metadata.Authors, metadata.Description, metadata.Owners });
        Assert.True(metadata.LicenseAcceptance);
        // Json has no version attribute, so its joined text ends in a space.
        Assert.Equal(new[] { "Log 2.0", "Json " }, metadata.Dependencies.Select(d => d.Id + " " + d.Version));
        Assert.Equal("System.Xml net40", metadata.FrameworkReferences.Single().AssemblyName + " " + metadata.FrameworkReferences.Single().TargetFramework);
        Assert.Equal("Core.dll", metadata.LibReferences.Single().Filename);
        var include = manifest.Includes.Single();
        // The file element has no exclude attribute, so Exclude is null.
        Assert.Equal(new[] { @"bin\Core.dll", "lib", null }, new[] { include.Source, include.Target, include.Exclude });
    }

    [Fact]
    public void Load_RefusesMissingMetadataOtherRootAndNull()
    {
        // Missing metadata and a root element other than package each throw. A null element throws
        // ArgumentNullException naming the "element" parameter.
        Assert.Throws<Exception>(() => NuspecManifest.Load(XElement.Parse("<package><files /></package>")));
        Assert.Throws<Exception>(() => NuspecManifest.Load(XElement.Parse("<project><metadata /></project>")));
        Assert.Equal("element", Assert.Throws<ArgumentNullException>(() => NuspecManifest.Load((XElement) null)).ParamName);
    }

    /// <summary>
    /// Adds the dependencies and the includes in reverse alphabetical order, so the save tests can
    /// see them sorted.
    /// </summary>
    static NuspecManifest NewManifest()
    {
        var manifest = new NuspecManifest();
        manifest.Metadata.Id = "App";
        manifest.Metadata.Version = "1.0";
        manifest.Metadata.Authors = "Ann";
        manifest.Metadata.Description = "An app";
        manifest.Metadata.Dependencies.Add("Zed", "1.0");
        manifest.Metadata.Dependencies.Add("Alpha");
        manifest.Includes.Add(@"bin\b.dll", "lib");
        manifest.Includes.Add(@"bin\a.dll");
        return manifest;
    }

    [Fact]
    public void Save_WritesSortedListsLeavesOutEmptyOnesAndReadsBack()
    {
        var manifest = NewManifest();
        var path = Path.Combine(TestFiles.Folder(), "App.nuspec");

        manifest.Save(path);

        var saved = XElement.Load(path);
        var metadata = saved.Element("metadata");
        // The elements are expected in this fixed order. Unset fields such as title and owners are
        // left out, and so are the empty framework and reference lists.
        Assert.Equal(new[] { "id", "authors", "description", "version", "requireLicenseAcceptance", "dependencies" },
            metadata.Elements().Select(e => e.Name.LocalName));
        // Unlike the unset fields, the license flag is written even at its default false.
        Assert.Equal("false", metadata.Element("requireLicenseAcceptance").Value);
        Assert.Equal(new[] { "Alpha", "Zed" }, metadata.Descendants("dependency").Select(d => (string) d.Attribute("id")));
        // Alpha was added without a version, so its dependency has no version attribute at all.
        Assert.Null(metadata.Descendants("dependency").First().Attribute("version"));
        Assert.Equal(new[] { @"bin\a.dll", @"bin\b.dll" }, saved.Descendants("file").Select(f => (string) f.Attribute("src")));
        // Loading the saved file and writing it again gives exactly the same XML.
        Assert.Equal(saved.ToString(), NuspecManifest.Load(path).ToXElement().ToString());

        // With includeFiles set to false, no files element is written.
        manifest.Save(path, includeFiles: false);
        Assert.Null(XElement.Load(path).Element("files"));
        // A whitespace-only path is refused.
        Assert.Throws<Exception>(() => manifest.Save(" "));
    }

    [Fact]
    public void Clone_CopiesListsDeeply()
    {
        var manifest = NewManifest();

        // The clone's lists are expected to be separate copies: editing an item, adding an item or
        // changing an include on the clone leaves the original unchanged.
        var clone = manifest.Clone();
        clone.Metadata.Dependencies[0].Id = "Changed";
        clone.Metadata.Dependencies.Add("Added");
        clone.Includes[0].Target = "changed";

        Assert.Equal(new[] { "Zed", "Alpha" }, manifest.Metadata.Dependencies.Select(d => d.Id));
        Assert.Equal("lib", manifest.Includes[0].Target);
        Assert.Equal("Changed", clone.Metadata.Dependencies[0].Id);
        // Cloning a new manifest still gives an Includes list that can be read, and it is empty.
        Assert.Empty(new NuspecManifest().Clone().Includes);
    }

    [Fact]
    public void XmlSerializer_RoundTripsManifest()
    {
        // The root name is given as "package" to match the nuspec layout rather than the class
        // name.
        var serializer = new XmlSerializer(typeof(NuspecManifest), new XmlRootAttribute("package"));
        var writer = new StringWriter();

        serializer.Serialize(writer, NewManifest());
        var manifest = (NuspecManifest) serializer.Deserialize(new StringReader(writer.ToString()));

        Assert.Equal("App", manifest.Metadata.Id);
        // The lists come back sorted, unlike the add order in NewManifest. Trim drops the trailing
        // space left by Alpha's missing version.
        Assert.Equal(new[] { "Alpha", "Zed 1.0" }, manifest.Metadata.Dependencies.Select(d => (d.Id + " " + d.Version).Trim()));
        Assert.Equal(new[] { @"bin\a.dll", @"bin\b.dll" }, manifest.Includes.Select(i => i.Source));
    }
}
