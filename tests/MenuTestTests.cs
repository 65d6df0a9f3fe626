/*
 * Opens the test-selection menu on a fresh persistent-data folder and plays through its two paths.
 * An open test starts the quiz scene through OK. A blocked test hides OK until its access code is
 * entered on the digit buttons.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTestTests
{
	[Fact]
	public void AnOpenTestIsStartedWithOKAndABlockedOneHidesOKUntilItsCodeIsTyped()
	{
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid()));
		Engine.Launch();
		Engine.Wait(3.0f);
		Engine.Command("click ButtonPlayTest");
		Dropdown dropdown = GameObject.Find("DropdownTestSelection").GetComponent<Dropdown>();
		// The dropdown has one option per test in the collection.
		Assert.Equal(QuestionGroupManager.GetInstance().GetTestCollection().Count, dropdown.options.Count);
		Assert.Equal("Silver # 1", dropdown.options[1].text);

		Engine.Command("select DropdownTestSelection 1");
		Engine.Command("click ButtonOK");
		Assert.Equal("SceneGameQuiz", Engine.SceneName);
		Assert.Contains("Silver # 1", GameObject.Find("TextLaunchTest").GetComponent<Text>().text);

		Engine.Wait(2.0f);
		Engine.Command("click ButtonLaunchCancel");
		Engine.Command("click ButtonPlayTest");
		// The last option is a blocked test: OK is not found and no test has been started, so the
		// index stays -1.
		Engine.Command("select DropdownTestSelection " + (dropdown.options.Count - 1));
		Assert.Null(GameObject.Find("ButtonOK"));
		Assert.Equal(-1, QuestionGroupManager.GetInstance().GetCurrentTestIndex());

		// A stray digit first: the last eight digits typed are the code.
		foreach (char digit in "2" + MenuTestControl.ACESS_CODE_1)
		{
			// The button index is the digit minus '1', so the character '2' clicks ButtonCode1.
			Engine.Command("click ButtonCode" + (digit - '1'));
		}
		Assert.Equal("SceneGameQuiz", Engine.SceneName);
		// After the code, the started test is expected at the collection count minus the blocked
		// count, for example index 9 for twelve tests with three blocked.
		Assert.Equal(QuestionGroupManager.GetInstance().GetTestCollection().Count - MenuTestControl.NUMBER_OF_ACCESS_BLOCKED_TESTS, QuestionGroupManager.GetInstance().GetCurrentTestIndex());
	}
}
