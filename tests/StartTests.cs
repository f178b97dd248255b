/*
 * Checks that the splash screen switches to the menu between 2.9 and 3.1 seconds.
 */
using Xunit;

public class StartTests : Play
{
	[Fact]
	public void SplashScreenLeadsToTheMenuAfterItsDelay()
	{
		Assert.Equal("SplashScreen", Scene);

		Run("wait 2.9");
		Assert.Equal("SplashScreen", Scene);

		Run("wait 0.2");
		Assert.Equal("MenuScreen", Scene);
		Assert.NotNull(Find("MenuScreenCanvas"));
	}
}
