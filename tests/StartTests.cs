/*
 * Checks the start of the game: the loading scene, kid mode being saved, and the question files
 * being written. UseDataPathWith points the game at a temporary copy of chosen data files through
 * GAME_DATA_PATH, and other test classes use it too. Parallel test runs are switched off for the
 * assembly because tests share environment variables and singletons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void TheLoadingScreenFillsAndMovesOnToTheMainMenu()
	{
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid()));
		Engine.Launch();
		Assert.Equal("SceneLoading", Engine.SceneName);

		Engine.Wait(0.5f);
		float progress = GameObject.Find("SliderLoading").GetComponent<UnityEngine.UI.Slider>().value;
		// Half a second in, the loading bar must be partly filled, neither empty nor full.
		Assert.InRange(progress, 0.1f, 0.9f);

		Engine.Wait(3.0f);
		Assert.Equal("SceneMenuMain", Engine.SceneName);
		Assert.Equal("Single player", GameObject.Find("ButtonPlay").GetComponentInChildren<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void TheKidModeButtonTogglesKidModeAndItIsKeptOnTheNextStart()
	{
		UseDataPathWith("Scenes.txt", "XML/Settings.xml", "XML/TextsEN.xml");
		try
		{
			Engine.Launch();
			Engine.Wait(3.0f);
			// The starting state is read first, so the test works whichever mode the copied
			// settings hold.
			bool wasKidModeEnabled = QuestionGroupManager.GetInstance().IsKidModeEnabled();

			Engine.Command("click ButtonKid");

			Assert.NotEqual(wasKidModeEnabled, QuestionGroupManager.GetInstance().IsKidModeEnabled());
			// A new configuration reads the settings file again, so the toggle must have been
			// saved.
			Assert.NotEqual(wasKidModeEnabled, Singleton<ConfigurationManager>.CreateInstance().IsKidModeEnabled());
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	[Fact]
	public void TheStartWritesEveryLanguagesQuestionFileFromTheSourceAndReadsItBack()
	{
		string dataPath = UseDataPathWith("Scenes.txt", "XML/Settings.xml", "XML/TextsEN.xml", "XML/Questions.xml");
		try
		{
			Engine.Launch();
			Engine.Wait(3.0f);
			// One question file is expected for each of seven languages, written from the copied
			// Questions.xml.
			foreach (string lang in new[] { "En", "Es", "Fr", "Ar", "Eu", "Ga", "De" })
			{
				Assert.Contains("CommonID", File.ReadAllText(Path.Combine(dataPath, "Resources", "XML", "Questions" + lang + ".xml")));
			}
			int questionCount = Singleton<QuestionManager>.GetInstance().GetQuestionCount();
			Assert.True(questionCount > 0);

			// Loading again from the written files must give the same number of questions.
			Singleton<QuestionManager>.GetInstance().LoadQuestions();

			Assert.Equal(questionCount, Singleton<QuestionManager>.GetInstance().GetQuestionCount());
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_DATA_PATH", null);
		}
	}

	/// <summary>
	/// Each name is a path under Resources, so "XML/Settings.xml" needs the XML folder created
	/// first. File.Copy throws if a listed file is missing from the build output. Callers clear
	/// GAME_DATA_PATH again in finally.
	/// </summary>
	internal static string UseDataPathWith(params string[] files)
	{
		string dataPath = Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid());
		Directory.CreateDirectory(Path.Combine(dataPath, "Resources", "XML"));
		foreach (string file in files)
		{
			File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", file), Path.Combine(dataPath, "Resources", file));
		}
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		return dataPath;
	}
}
