using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The level object (KSimpleSpyLevel, a KLevel) logs users in and out, creates and removes them, and fires
/// its KLevelGameEvent's events.
/// </summary>
public class UserTests
{
	/// <summary>The scene's own level event handler: it notes each user event it is sent.</summary>
	class RecordingLevelGameEvent : KLevelGameEvent
	{
		public readonly List<string> kEvents = new List<string>();

		public override void OnUserLogin(string userid) { kEvents.Add("login " + userid); }
		public override void OnUserLogout(string userid) { kEvents.Add("logout " + userid); }
		public override void OnUserLogError(string userid, string error) { kEvents.Add("error " + userid + " " + error); }
		public override void OnLevelEnter() { }
		public override void OnLevelExit() { }
		public override void OnLevelStart() { }
		public override void OnLevelEnd() { }
	}

	[Fact]
	public void UsersAreCreatedLoggedInAndOutAndRemovedWithTheirEvents()
	{
		Scene.Fresh();
		KSimpleSpyLevel level = null;
		RecordingLevelGameEvent events = null;
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("KApplication");
			go.AddComponent<KApplication>();
			go.AddComponent<KApplicationEnvironment>().GetIntegerList().Add(new KEnvironmentVariableInteger("UserID", 0));
			level = go.AddComponent<KSimpleSpyLevel>();
			level.kLevelSave = FirstScene.LevelTemplate();
			events = go.AddComponent<RecordingLevelGameEvent>();
		});
		// The application's start logs in user 0 of the environment; there is none yet.
		Assert.Equal(new[] { "error unknown invalid" }, events.kEvents);
		events.kEvents.Clear();

		KLevelUser ann = new KLevelUser { kUserName = "Ann" };
		KLevelUser bob = new KLevelUser { kUserName = "Bob" };
		level.CreateUser(ann, level.kLevelSave);
		level.CreateUser(bob, level.kLevelSave);
		Assert.Equal(2, level.GetUserCount());
		Assert.Equal(FirstScene.Worlds, ann.GetInfo().GetLevelCount());
		Assert.NotSame(level.kLevelSave, ann.GetInfo());

		Assert.True(level.Login("Ann"));
		Assert.Same(ann, level.GetUser());
		Assert.True(level.Login(1));
		Assert.Same(bob, level.GetUser());
		level.RemoveUser(ann);
		Assert.Null(level.GetUser("Ann"));
		Assert.Same(bob, level.GetUser(0));
		Assert.True(level.Logout());
		Assert.Null(level.GetUser());
		Assert.False(level.Login("Ann"));
		Assert.False(level.Login(3));

		Assert.Equal(new[]
		{
			"error unknown nologged", "login " + ann.kUserId,
			"logout " + ann.kUserId, "login " + bob.kUserId,
			"logout " + bob.kUserId,
			"error unknown invalid"
		}, events.kEvents);
		Assert.Empty(EngineHost.Exceptions);
	}
}
