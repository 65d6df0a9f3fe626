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
		Assert.InRange(progress, 0.1f, 0.9f);

		Engine.Wait(3.0f);
		Assert.Equal("SceneMenuMain", Engine.SceneName);
		Assert.Equal("Single player", GameObject.Find("ButtonPlay").GetComponentInChildren<UnityEngine.UI.Text>().text);
	}
}
