/*
 * Calls the network client singleton directly and reads each request's status through a
 * retrieve-and-reset call. Each call answers true only when the stored status matches the asked
 * one, and then clears it. The first test signs out in its finally block and clears that status,
 * so later tests start signed out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static NetClientManager;

public class NetClientManagerTests
{
	[Fact]
	public void ABusySlotDropsARequestOnlyTheAskedStatusIsRetrievedAndTheTwoStepDownloadMarksBothSlots()
	{
		Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "quiz-tests-" + Guid.NewGuid()));
		Engine.Launch();
		Engine.Wait(3.0f);
		NetClientManager net = Singleton<NetClientManager>.GetInstance();
		try
		{
			Singleton<PlayerManager>.GetInstance().SetLocalPlayerNickname("Dee");
			net.Request(RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, "pw1");
			// The first sign-in still holds the slot, so this second call with the wrong password
			// is expected to be dropped.
			net.Request(RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, "wrong");

			// Asking for the wrong status returns false and leaves the stored SUCCESS in place for
			// the next call.
			Assert.False(net.IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, RequestStatus.REQUEST_STATUS_FAIL));
			Assert.True(net.IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, RequestStatus.REQUEST_STATUS_SUCCESS));
			// The previous call reset the slot, so the same status cannot be read twice.
			Assert.False(net.IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_SIGN_IN, RequestStatus.REQUEST_STATUS_SUCCESS));

			net.Request(RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, "Global");
			// A leaderboard request fills two slots, and each must be read and reset on its own;
			// the order of reading does not matter.
			Assert.True(net.IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD_PART_2, RequestStatus.REQUEST_STATUS_SUCCESS));
			Assert.True(net.IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, RequestStatus.REQUEST_STATUS_SUCCESS));
		}
		finally
		{
			net.Request(RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT);
			// The sign-out status is read to empty that slot as well.
			net.IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_SIGN_OUT, RequestStatus.REQUEST_STATUS_SUCCESS);
		}
	}

	[Fact]
	public void SignedOutTheRankingScreensRequestFailsWithoutStallingIt()
	{
		Engine.Launch();
		Engine.Wait(3.0f);
		Engine.Launch("SceneMenuRanking");
		Engine.Wait(0.5f);

		Assert.True(GameObject.Find("DropdownRegion").GetComponent<Dropdown>().interactable);
		// False means no FAIL status is still waiting in the slot half a second after the ranking
		// screen opened.
		Assert.False(Singleton<NetClientManager>.GetInstance().IsRequestStatusRetrievedAndReset(RequestType.REQUEST_TYPE_REQUEST_GET_LEADERBOARD, RequestStatus.REQUEST_STATUS_FAIL));
	}
}
