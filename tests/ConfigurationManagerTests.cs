using System;
using System.IO;
using Xunit;

public class ConfigurationManagerTests
{
	[Fact]
	public void SettingsAreReadFromTheGamesSettingsFile()
	{
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid()));
		ConfigurationManager configuration = Singleton<ConfigurationManager>.CreateInstance();

		Assert.Equal(ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH, configuration.GetLanguageID());
		Assert.Equal(0.5f, configuration.GetVolume(0));
		Assert.False(configuration.IsKidModeEnabled());
	}
}
