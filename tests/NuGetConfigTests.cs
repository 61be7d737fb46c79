/*
 * Exercises the NuGet config types against real files in fresh temporary folders. Covers reading
 * dependencies from packages.config with excluded ids, adding entries to repositories.config and
 * saving it, setting and saving the repository path in nuget.config, and finding the highest
 * installed version of a package in a packages folder.
 */
using System.Xml.Linq;
using Adjunct.Framework.NuGet;
using Xunit;

namespace Adjunct.Framework.Tests;

public class NuGetConfigTests
{
    [Fact]
    public void PackagesConfig_GivesDependenciesLessExcludedIds()
    {
        var path = TestFiles.Write("packages.config", @"<packages>
  <package id=""Log"" version=""2.0"" /><package id=""NUnit"" version=""3.0"" /><package id=""Json"" />
</packages>");

        var config = PackagesConfig.Load(path);

        // The exclusion "nunit" removes NUnit despite the different case. Json has no version
        // attribute, so its joined text ends in a space.
        Assert.Equal(new[] { "Log 2.0", "Json " }, config.GetDependencies(new[] { "nunit" }).Select(d => d.Id + " " + d.Version));
        // With no exclusions given, all three packages come back.
        Assert.Equal(3, config.GetDependencies().Count());
    }

    [Fact]
    public void RepositoriesConfig_LoadsAddsOnceAndSavesSorted()
    {
        var folder = TestFiles.Folder();
        var path = Path.Combine(folder, "repositories.config");
        // The file does not exist yet in the new folder; Load is expected to start an empty config
        // rather than fail.
        var config = RepositoriesConfig.Load(path);

        config.Add(@"b\packages.config");
        config.Add(@"a\packages.config");
        // Adding the same path a second time is expected to leave a single entry.
        config.Add(@"b\packages.config");
        config.Save(path);
        var reloaded = RepositoriesConfig.Load(path);
        reloaded.Add(@"c\packages.config");
        reloaded.Save(path);

        // The paths come back sorted, not in the order they were added. The entries saved before
        // the reload are kept alongside "c".
        Assert.Equal(new[] { @"a\packages.config", @"b\packages.config", @"c\packages.config" },
            XElement.Load(path).Elements("repository").Select(r => (string) r.Attribute("path")));
    }

    [Fact]
    public void NugetConfig_SetsSavesAndReadsBackRepositoryPath()
    {
        var path = Path.Combine(TestFiles.Folder(), "nuget.config");
        var config = new NugetConfig();
        Assert.Equal("", config.RepositoryPath);
        // A config created without a path has nowhere to save, so a Save with no argument throws.
        Assert.Throws<Exception>(() => config.Save());

        config.RepositoryPath = "packages";
        config.Save(path);
        var reloaded = new NugetConfig(path);
        Assert.Equal("packages", reloaded.RepositoryPath);
        reloaded.RepositoryPath = @"..\packages";
        // After loading from a path, Save with no argument writes back to that same file.
        reloaded.Save();

        Assert.Equal(@"..\packages", new NugetConfig(path).RepositoryPath);
        // A config file with no repository path setting throws when the path is read.
        Assert.Throws<Exception>(() => new NugetConfig(TestFiles.Write("nuget.config", "<configuration />")).RepositoryPath);
    }

    [Fact]
    public void PackageDirectory_FindsHighestInstalledVersion()
    {
        var packages = TestFiles.Folder();
        foreach (var folder in new[] { "Foo.1.9.0", "Foo.1.10.0", "Foo.2.0-beta", "Bar.3.0" })
        {
            Directory.CreateDirectory(Path.Combine(packages, folder));
        }

        // The folders compare as versions, not as text, so 1.10.0 beats 1.9.0. The pre-release
        // 2.0-beta is highest until a plain 2.0 folder appears. Bar's folder is ignored.
        Assert.Equal("2.0-beta", PackageDirectory.GetMaxInstalledVersion(packages, "Foo").Value);
        Directory.CreateDirectory(Path.Combine(packages, "Foo.2.0"));
        Assert.Equal("2.0", PackageDirectory.GetMaxInstalledVersion(packages, "Foo").Value);
    }
}
