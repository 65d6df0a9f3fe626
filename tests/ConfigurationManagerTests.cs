/*
 * Checks that a newly created configuration reads English, a slot-0 volume of 0.5 and kid mode off
 * from the game's settings file.
 */
using Xunit;

public class ConfigurationManagerTests
{
	[Fact]
	public void SettingsAreReadFromTheGamesSettingsFile()
	{
		ConfigurationManager configuration = Singleton<ConfigurationManager>.CreateInstance();

		Assert.Equal(ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH, configuration.GetLanguageID());
		Assert.Equal(0.5f, configuration.GetVolume(0));
		Assert.False(configuration.IsKidModeEnabled());
	}
}
