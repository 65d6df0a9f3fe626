/*
 * Starts the game on a fresh temporary persistent-data folder and drives the multiplayer menu into
 * the local player-count screen.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuMultiPlayerTests
{
	[Fact]
	public void TheLocalChoiceLeadsToThePlayerCountWhichIsReportedToPlayerManager()
	{
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid()));
		Engine.Launch();
		Engine.Wait(3.0f);

		Engine.Command("click ButtonPlayMulti");
		Engine.Command("select DropdownTypeMultiPlayer 1");
		Engine.Command("click ButtonOK");
		Assert.Equal("SceneMenuMultiPlayer", Engine.SceneName);

		Engine.Command("select DropdownNumberOfPlayers 2");
		// Only one case is checked here: option index 2 in the player-count dropdown is expected
		// to give four players to create.
		Assert.Equal(4, Singleton<PlayerManager>.GetInstance().GetNumberOfPlayersToBeCreated());
	}
}
