/*
 * Three seconds after start, Presentation shows myStyle drawn at 512 360.
 */
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheStartOpensTheMainMenu()
	{
		Run("seconds 3");
		Assert.Contains("scene Presentation", lines);
		Assert.Contains("button myStyle at 512 360", Shown());
		NoErrors();
	}
}
