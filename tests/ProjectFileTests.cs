/*
 * Loads a classic MSBuild project file and checks its content items and framework references. Also
 * checks how they convert to nuspec includes and nuspec framework references. A second test
 * expects a project without the MSBuild namespace, such as an SDK-style one, to be refused.
 */
using Adjunct.Framework.MSBuild;
using Adjunct.Framework.Nuspec;
using Xunit;

namespace Adjunct.Framework.Tests;

public class ProjectFileTests
{
    [Fact]
    public void Load_ReadsItemsAndReferencesAndTurnsThemIntoNuspecEntries()
    {
        var path = TestFiles.Write("Core.csproj", @"<Project ToolsVersion=""4.0"" xmlns=""http://schemas.microsoft.com/developer/msbuild/2003"">
  <PropertyGroup><OutputType>Library</OutputType></PropertyGroup>
  <ItemGroup>
    <Reference Include=""System.Xml, Version=4.0.0.0"" />
    <ProjectReference Include=""..\Other\Other.csproj"" />
  </ItemGroup>
  <ItemGroup>
    <Content Include=""tools\init.ps1"" />
    <None Include=""..\shared\readme.txt""><Link>docs\readme.txt</Link></None>
    <Content Include=""lib\**\*.dll"" />
  </ItemGroup>
</Project>");

        var project = ProjectFile.Load(path);

        // Items keep their order in the file. Only the None item has a Link. The ProjectReference
        // is not among the references.
        Assert.Equal(new[] { @"Content tools\init.ps1 ", @"None ..\shared\readme.txt docs\readme.txt", @"Content lib\**\*.dll " },
            project.Items.Select(i => i.Action + " " + i.File + " " + i.Link));
        // The include target is the Link when there is one, otherwise the include path. For the
        // wildcard lib\**\*.dll it is only "lib", the folder before the first wildcard.
        Assert.Equal(new[] { "tools\\init.ps1", "docs\\readme.txt", "lib" },
            project.Items.Select(i => ((NuspecInclude) i).Target));
        Assert.Equal(@"..\shared\readme.txt", ((NuspecInclude) project.Items[1]).Source);
        var reference = project.References.Single();
        Assert.Equal("System.Xml", reference.AssemblyName);
        // The reference's own AssemblyName stops before the comma. The converted framework
        // reference keeps the whole Include text.
        Assert.Equal("System.Xml, Version=4.0.0.0", ((NuspecFrameworkReference) reference).AssemblyName);
        // The item's XML is written back without the MSBuild namespace declaration.
        Assert.Equal(@"<Content Include=""tools\init.ps1"" />", project.Items[0].ToXmlString());
        Assert.Equal(@"<None Include=""..\shared\readme.txt""><Link>docs\readme.txt</Link></None>", project.Items[1].ToXmlString());
    }

    [Fact]
    public void Load_RefusesProjectOutsideMsBuildNamespace()
    {
        // The Project element is in no namespace, so Load throws.
        var path = TestFiles.Write("Sdk.csproj", @"<Project Sdk=""Microsoft.NET.Sdk""><ItemGroup><None Include=""a.txt"" /></ItemGroup></Project>");

        Assert.Throws<Exception>(() => ProjectFile.Load(path));
    }
}
