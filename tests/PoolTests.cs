/*
 * Checks the pools in an otherwise empty scene. A gun draws bullets from
 * TalreLorEntityPoolManager, which makes a set number of clones per entry and reuses expired ones
 * rather than adding more. KResourceCacheManager hands out clones of a cached prefab, recycles one
 * when all are busy, and releases them at once or after a delay.
 */
using UnityEngine;
using Xunit;

/// <summary>The entity pool, the object pool and the resource cache spawn, reuse and release.</summary>
public class PoolTests
{
	/// <summary>The program started and gone on to an empty scene, where a test builds its level.</summary>
	static void StartInAnEmptyScene()
	{
		// Boot plus one frame lands in the scene at index 1 of FirstScene.SceneNames, which each
		// test fills through EntityPool and Gun.
		Scene.Boot();
		EngineHost.Step(Scene.Frame);
		Assert.Equal(FirstScene.SceneNames[1], Application.loadedLevelName);
	}

	/// <summary>The scene's entity pool manager with one group holding the given entries.</summary>
	static TalreLorEntityPoolManager EntityPool(params KPoolGameEntity[] entries)
	{
		TalreLorEntityPoolManager pool = new GameObject("EntityPool").AddComponent<TalreLorEntityPoolManager>();
		KPoolGameEntityGroup group = new KPoolGameEntityGroup { kNameOfPoolGroup = "Ammo" };
		group.kPoolGameEntities.AddRange(entries);
		pool.kPoolObjectGroups.Add(group);
		return pool;
	}

	static KPoolInstanceGameEntity[] Clones(KPoolGameEntity entry)
	{
		return Scene.Get<KPoolInstanceGameEntity[]>(entry, "kPoolGameEntityInstances");
	}

	/// <summary>A gun at the origin firing to the right every 0.4 s, bullets from the pool.</summary>
	static KGunEntity Gun(KAmmunition ammo)
	{
		KGunEntity gun = new GameObject("Gun").AddComponent<KGunEntity>();
		gun.kAmmunition = ammo;
		gun.kFireOnStart = true;
		gun.kRateOfFire = 0.4f;
		gun.kGoingToEjectAt = 0.3f;
		gun.kSpeedOfAmmo = 10.0f;
		gun.kGunPointA = new GameObject("PointA").transform;
		gun.kGunPointA.parent = gun.transform;
		gun.kGunPointB = new GameObject("PointB").transform;
		gun.kGunPointB.parent = gun.transform;
		gun.kGunPointB.localPosition = new Vector3(0, -1, 0);
		return gun;
	}

	[Fact]
	public void GunBulletsComeFromThePoolAndAreReusedOnceTheyExpire()
	{
		StartInAnEmptyScene();
		KPoolGameEntity bullets = null;
		EngineHost.Build(() =>
		{
			KBulletEntity bullet = Scene.Prefab<KBulletEntity>("Bullet");
			bullet.kLife = 0.5f;
			// Two clones with a 0.5 s life each, against a gun firing every 0.4 s.
			bullets = new KPoolGameEntity { kName = "Bullet", kNumberOfClone = 2, kPoolGameEntity = bullet };
			EntityPool(bullets);
			Gun(bullet);
		});

		Scene.Run(0.2f);
		KPoolInstanceGameEntity[] clones = Clones(bullets);
		Assert.Equal(2, clones.Length);
		Assert.Equal("Bullet0", clones[0].kPoolGameEntity.name);
		Assert.True(clones[0].kPoolGameEntity.kIsSpawned);
		Assert.True(clones[0].kPoolGameEntity.gameObject.activeSelf);
		// An x beyond 1 at speed 10 means this bullet has flown for more than 0.1 s.
		Assert.True(clones[0].kPoolGameEntity.kPosition.x > 1.0f);
		Assert.False(clones[1].kPoolGameEntity.gameObject.activeSelf);

		// By 0.7 s the first bullet's 0.5 s life is over, so it is despawned and hidden, and the
		// next shot has taken the second clone.
		Scene.Run(0.5f);
		Assert.False(clones[0].kPoolGameEntity.kIsSpawned);
		Assert.False(clones[0].kPoolGameEntity.gameObject.activeSelf);
		Assert.True(clones[1].kPoolGameEntity.kIsSpawned);

		// At 0.9 s the first clone is back in use near the gun: x at most 1.5 means at most 0.15 s
		// of flight, and still only two bullet objects exist.
		Scene.Run(0.2f);
		Assert.True(clones[0].kPoolGameEntity.kIsSpawned);
		Assert.True(clones[0].kPoolGameEntity.gameObject.activeSelf);
		Assert.InRange(clones[0].kPoolGameEntity.kPosition.x, 0.0f, 1.5f);
		Assert.Equal(2, Object.FindObjectsOfType<KBulletEntity>().Length);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AnEntryLeftWithNoClonesSpawnsNothing()
	{
		StartInAnEmptyScene();
		EngineHost.Build(() =>
		{
			KBulletEntity bullet = Scene.Prefab<KBulletEntity>("Bullet");
			// kNumberOfClone is left unset here, and the gun is expected to fire nothing at all.
			EntityPool(new KPoolGameEntity { kName = "Bullet", kPoolGameEntity = bullet });
			Gun(bullet);
		});

		Scene.Run(0.5f);
		Assert.Empty(Object.FindObjectsOfType<KBulletEntity>());
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void TheResourceCacheHandsOutItsClonesRecyclesOneWhenFullAndReleasesThem()
	{
		Scene.Fresh();
		GameObject smoke = null;
		EngineHost.Build(() =>
		{
			smoke = Scene.Prefab("Smoke");
			new GameObject("Puff").transform.parent = smoke.transform;
			KResourceCacheManager cache = new GameObject("ResourceCache").AddComponent<KResourceCacheManager>();
			// The cache holds two clones of the Smoke prefab, which has a Puff child.
			cache.talreLorObjects = new[] { new TalreLorObjectCache { kName = "Smoke", kCacheSize = 2, talreLorObject = smoke } };
		});
		EngineHost.Step(Scene.Frame);

		KResourceCacheManager manager = KResourceCacheManager.kInstance;
		TalreLorObjectCacheObject first = manager.KInstantiate(smoke, new Vector3(1, 2, 0), Quaternion.identity);
		TalreLorObjectCacheObject second = manager.KInstantiate(smoke, new Vector3(3, 4, 0), Quaternion.identity);
		Assert.NotSame(first, second);
		Assert.True(first.kCacheGameObjects.activeSelf);
		Assert.True(first.kTransform.Find("Puff").gameObject.activeSelf);
		Assert.Equal(new Vector3(3, 4, 0), second.kTransform.position);

		// With both clones active, a third request reuses the first clone and moves it to the new
		// position; both clones stay active.
		TalreLorObjectCacheObject third = manager.KInstantiate(smoke, new Vector3(5, 6, 0), Quaternion.identity);
		Assert.Same(first, third);
		Assert.True(first.kActive && second.kActive);
		Assert.Equal(new Vector3(5, 6, 0), third.kTransform.position);

		TalreLorObjectCacheObject other = second;
		// KDestroy by game object deactivates that clone, so the next request gets the same clone
		// back.
		manager.KDestroy(other.kCacheGameObjects);
		Assert.False(other.kActive);
		Assert.False(other.kCacheGameObjects.activeSelf);
		Assert.Same(other, manager.KInstantiate(smoke, Vector3.zero, Quaternion.identity));

		// A delayed KDestroy keeps the clone active at 0.3 s and hides it by 0.6 s, after the 0.5
		// s delay.
		manager.KDestroy(third, 0.5f);
		Scene.Run(0.3f);
		Assert.True(third.kActive);
		Scene.Run(0.3f);
		Assert.False(third.kCacheGameObjects.activeSelf);
		// A prefab with no cache entry gets null instead of a new object.
		Assert.Null(manager.KInstantiate(new GameObject("NotCached"), Vector3.zero, Quaternion.identity));
		Assert.Empty(EngineHost.Exceptions);
	}
}
