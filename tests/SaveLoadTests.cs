/*
 * Checks that an environment integer and bool, an in-app product's purchase state and an
 * achievement's completion, changed on one KApplication and saved, are read back by a second
 * application after the engine is reset. BuildApplication is called for both, so the two instances
 * start from the same defaults and differ only by what the save carries; Scene.Fresh first points
 * the persistent data path at a new temporary folder.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	static KApplication BuildApplication()
	{
		KApplication app = null;
		EngineHost.Build(() =>
		{
			GameObject go = new GameObject("KApplication");
			app = go.AddComponent<KApplication>();
			KApplicationEnvironment env = go.AddComponent<KApplicationEnvironment>();
			env.GetIntegerList().Add(new KEnvironmentVariableInteger("Keys", 0));
			env.GetBoolList().Add(new KEnvironmentVariableBool("MusicOn", true));
			KIAP iap = go.AddComponent<KIAP>();
			// kIAPProducts and kListOfAchievements are reached by name through Scene.Get, which
			// reads the field via FirstScene.Field.
			Scene.Get<List<KIAPProduct>>(iap, "kIAPProducts").Add(new KIAPProduct { kProductid = "com.game.coins" });
			KSimpleSpyAchievement achievements = go.AddComponent<KSimpleSpyAchievement>();
			Scene.Get<List<KAchievement>>(achievements, "kListOfAchievements").Add(new KAchievement("First"));
		});
		return app;
	}

	[Fact]
	public void SettingsProductsAndAchievementsSurviveARestart()
	{
		Scene.Fresh();
		KApplication app = BuildApplication();
		app.GetEnvironment().SetInteger("Keys", 7);
		app.GetEnvironment().SetBool("MusicOn", false);
		Scene.Get<List<KIAPProduct>>(app.GetComponent<KIAP>(), "kIAPProducts")[0].SetPurchaseState(KEnumIAPPurchaseState.K_PURCHASED);
		app.GetAchievement().GetAchievement(0).kIsCompleted = true;
		app.Save();

		// The reset drops the first engine's objects, so only saved data can carry the values over
		// to the rebuilt application.
		EngineHost.Reset();
		KApplication reloaded = BuildApplication();

		// BuildApplication starts Keys at 0 and MusicOn at true, so 7 and false can only come from
		// the save.
		Assert.Equal(7, reloaded.GetEnvironment().GetInterger("Keys"));
		Assert.False(reloaded.GetEnvironment().GetBool("MusicOn"));
		Assert.Equal(KEnumIAPPurchaseState.K_PURCHASED, Scene.Get<List<KIAPProduct>>(reloaded.GetComponent<KIAP>(), "kIAPProducts")[0].GetPurchaseState());
		Assert.True(reloaded.GetAchievement().IsCompeleted(0));
	}
}
