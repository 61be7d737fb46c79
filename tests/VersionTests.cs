using Xunit;

namespace Adjunct.Framework.Tests;

public class VersionTests
{
    [Fact]
    public void SemanticVersion_OrdersByNumbersThenReleaseThenTagThenBuild()
    {
        var ordered = new[] { "1.0-Beta", "1.0-alpha~2", "1.0-alpha~10", "1.0-alpha", "1.0.0", "1.0.0.1", "1.9", "1.10.0" };

        var sorted = ordered.Reverse().Select(v => new SemanticVersion(v)).OrderBy(v => v).Select(v => v.Value);

        Assert.Equal(ordered, sorted);
        Assert.Equal(0, new SemanticVersion("1.0").CompareTo(new SemanticVersion("1.0.0")));
        Assert.Equal(1, new SemanticVersion("1.0").CompareTo(null));
    }

    [Theory]
    [InlineData("1")]
    [InlineData("1.0-")]
    [InlineData("1.0.0.0-beta")]
    public void SemanticVersion_RefusesInvalidString(string value)
    {
        Assert.Throws<Exception>(() => new SemanticVersion(value));
    }
}
