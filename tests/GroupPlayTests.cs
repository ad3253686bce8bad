/*
 * Checks SGPManager.Instance against the Android classes under com.unity3d.player and game: status
 * and readiness calls, and dropped or closed sessions that the activity reports back to the game
 * by message. Each instance builds a new scene, whose reset also puts a new activity in
 * UnityPlayer.currentActivity, so Phone is read through a property rather than kept.
 */
using com.unity3d.player;
using game;
using UnityEngine;
using Xunit;

public class GroupPlayTests
{
	readonly Scene scene = Scene.Build();
	readonly SGPManager gp = SGPManager.Instance;
	GroupPlayActivity Phone => (GroupPlayActivity)UnityPlayer.currentActivity;

	[Fact]
	public void DropPausesConnectionResumesAndClosedSessionLeaves()
	{
		scene.Tap(10, 10);
		Phone.dropConnection();
		Assert.True(Time.timeScale == 0 && scene.ball.pauseObj.activeSelf);
		gp.RunGroupPlay();
		Assert.True(Time.timeScale == 1 && !scene.ball.pauseObj.activeSelf);
		Phone.closeSession();
		Assert.Equal("Load_Exit", Application.loadedLevelName);
	}

	[Fact]
	public void CallsReachTheGroupPlayService()
	{
		Assert.Equal(GroupPlayStatus.NO_SESSION, gp.GroupPlayStatus);
		Assert.False(gp.HasSession());
		gp.RunGroupPlay();
		Assert.Equal(GroupPlayStatus.HOST_SESSION, gp.GroupPlayStatus);
		Assert.True(gp.HasSession());
		gp.StartGP();
		Assert.True(gp.IsReady);
		gp.Stop();
		Assert.False(gp.IsReady);
	}

	[Fact]
	public void WithoutTheSdkResumeClosesTheSessionAndStopThrowsAndWithoutAListenerEventsAreDropped()
	{
		gp.Cleanup();
		gp.Resume();
		Assert.Equal("Load_Exit", Application.loadedLevelName);
		Assert.Throws<System.NullReferenceException>(gp.Stop);
		gp.GpConnectionListener = null;
		Phone.dropConnection();
		// With no listener, the drop leaves the time scale at 1 instead of pausing.
		Assert.Equal(1, Time.timeScale);
	}
}
