/*
 * Checks how SemanticVersion orders and parses version strings, and how release notes are read
 * from a text file and looked up by their full version string.
 */
using Adjunct.Framework.Releases;
using Xunit;

namespace Adjunct.Framework.Tests;

public class VersionTests
{
    [Fact]
    public void SemanticVersion_OrdersByNumbersThenReleaseThenTagThenBuild()
    {
        // Listed in ascending order, with "Beta" expected before "alpha". Build suffixes compare
        // as numbers, so ~2 comes before ~10, and a tag without a build comes after its built
        // forms.
        var ordered = new[] { "1.0-Beta", "1.0-alpha~2", "1.0-alpha~10", "1.0-alpha", "1.0.0", "1.0.0.1", "1.9", "1.10.0" };

        var sorted = ordered.Reverse().Select(v => new SemanticVersion(v)).OrderBy(v => v).Select(v => v.Value);

        Assert.Equal(ordered, sorted);
        // A missing trailing zero does not change the value, and any version compares above null.
        Assert.Equal(0, new SemanticVersion("1.0").CompareTo(new SemanticVersion("1.0.0")));
        Assert.Equal(1, new SemanticVersion("1.0").CompareTo(null));
    }

    [Fact]
    public void SemanticVersion_RefusesInvalidString()
    {
        // A four-part number with a pre-release tag is refused.
        Assert.Throws<Exception>(() => new SemanticVersion("1.0.0.0-beta"));
    }

    [Fact]
    public void ReleaseNotes_FindsEachNoteByItsFullVersion()
    {
        // The heading "Changes" is not a version, so it starts no note. Each note's text runs up
        // to the next version line.
        var path = TestFiles.Write("ReleaseNotes.txt", "Changes\n1.0.0\n- first\n1.1-beta\n- second\n1.1-beta~2\n- third\n1.2.3.4\n- fourth\n");

        var notes = ReleaseNotes.Load(path);

        Assert.Equal(4, notes.Count);
        Assert.Equal("\n- first\n", notes["1.0.0"].Text);
        Assert.Equal("\n- second\n", notes["1.1-beta"].Text);
        Assert.Equal("\n- third\n", notes["1.1-beta~2"].Text);
        // The last note is expected without the newlines around it.
        Assert.Equal("- fourth", notes["1.2.3.4"].Text);
        // "1.1" is not a full match for "1.1-beta", and a missing key gives null instead of
        // throwing.
        Assert.Null(notes["1.1"]);
    }
}
