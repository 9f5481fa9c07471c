using Xunit;
public class SmokeTests
{
	[Fact]
	public void MenuStarts()
	{
		World.Start();
		Assert.Equal("FR", PlayerManager.manager.currentCountry);
		Assert.True(World.Find<MenuChooseCountry>() == null);
	}
}
