namespace Adjunct.Framework.Tests;

/// <summary>
/// Gives each test its own temporary folder to write its files into.
/// </summary>
static class TestFiles
{
    public static string Folder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "adjunct-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static string Write(string name, string contents)
    {
        var path = Path.Combine(Folder(), name);
        File.WriteAllText(path, contents);
        return path;
    }
}
