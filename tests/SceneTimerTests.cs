/*
 * Checks that a scene timer clicks every button tagged ButtonGhost once its duration has passed,
 * and only once.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SceneTimerTests
{
	[Fact]
	public void GhostButtonsAreClickedOnceWhenTheTimeIsUp()
	{
		int clicks = 0;
		GameObject ghost = new GameObject("ButtonGhost") { tag = "ButtonGhost" };
		ghost.AddComponent<Button>().onClick.AddListener(() => clicks++);
		new GameObject("Timer").AddComponent<SceneTimer>().mSecondsDuration = 0.5f;

		// At 0.4 s the 0.5 s duration has not run out yet.
		Engine.Wait(0.4f);
		Assert.Equal(0, clicks);
		Engine.Wait(1.0f);
		Assert.Equal(1, clicks);
	}
}
