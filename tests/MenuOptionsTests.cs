/*
 * Drives the options menu through engine commands and reads the results back from the UI and from
 * a newly created configuration. The first test works on a temporary copy of the data files, so
 * the settings it saves stay there. The second test only checks that the credits scene shows text.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuOptionsTests
{
	[Fact]
	public void ALanguageOrVolumeChosenInTheOptionsRelabelsTheScreenAndIsKeptOnTheNextStart()
	{
		// Spanish texts are copied alongside English so that the language switch has a file to
		// load.
		StartTests.UseDataPathWith("Scenes.txt", "XML/Settings.xml", "XML/TextsEN.xml", "XML/TextsES.xml");
		try
		{
			Engine.Launch();
			Engine.Wait(3.0f);
			Engine.Command("click ButtonOptions");
			Assert.Equal(7, GameObject.Find("DropdownLanguage").GetComponent<Dropdown>().options.Count);

			// The slider value 40 is expected to read back as 0.4, checked to three decimals.
			Engine.Command("slide SliderVolumeMusic 40");
			Engine.Command("select DropdownLanguage " + (int)ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH);

			Assert.Equal("Volver", GameObject.Find("ButtonMenuMain").GetComponentInChildren<Text>().text);
			Assert.Equal(0.4f, Singleton<SoundManager>.GetInstance().GetVolume(SoundManager.VolumeID.VOLUME_ID_MUSIC), 3);
			// A new instance reads the settings file again, so these asserts only pass if the
			// change was written to disk.
			ConfigurationManager saved = Singleton<ConfigurationManager>.CreateInstance();
			Assert.Equal(ConfigurationManager.LanguageID.LANGUAGE_ID_SPANISH, saved.GetLanguageID());
			Assert.Equal(0.4f, saved.GetVolume((int)SoundManager.VolumeID.VOLUME_ID_MUSIC), 3);
			saved.SetLanguageID(ConfigurationManager.LanguageID.LANGUAGE_ID_ENGLISH);
		}
		finally
		{
			// Clearing the variable makes later tests fall back to the default data folder.
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	[Fact]
	public void TheCreditsAreFilledFromTheTexts()
	{
		Engine.Launch();
		Engine.Wait(3.0f);
		Engine.Command("click ButtonOptions");
		Engine.Command("click ButtonMenuCredits");

		Assert.Equal("SceneMenuCredits", Engine.SceneName);
		Assert.NotEqual("", GameObject.Find("TextMenuCreditsContent1B").GetComponent<Text>().text);
		Assert.Equal("Credits", GameObject.Find("TextMenuCreditsTitle").GetComponent<Text>().text);
	}
}
