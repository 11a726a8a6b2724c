/*
 * Tests an endless stage run by KEndLessLevelManager: a camera that a rigidbody moves right, a
 * pool of block and spike clones, a sample bank whose samples pick those clones by index, and four
 * timed difficulty levels. Level and Sample build the data, and BuildStage wires it together. The
 * tests step frames and read each pool entry's clone array to check placement, recycling and the
 * reported difficulty.
 */
using UnityEngine;
using Xunit;

/// <summary>KEndLessLevelManager generates and recycles level samples and raises difficulty over time.</summary>
public class EndlessTests
{
	static KEndLessLevel Level(KEnumEndLessLevelType type, float time, int bankIndex)
	{
		KEndLessLevelGroup group = new KEndLessLevelGroup();
		group.kLevelSamples.Add(new KEndLessLevelObject { kEndLessSampleBankIndex = bankIndex, kPlatformWidth = 8 });
		// Min and max times are equal, so the type changes exactly `time` seconds in. A gap of 1
		// puts each platform 9 after the last (width 8 plus 1).
		KEndLessLevel level = new KEndLessLevel { kLevelType = type, kMinTimeToChangeLevelGenerationType = time, kMaxTimeToChangeLevelGenerationType = time, kMinDistanceBetweenPlatforms = 1, kMaxDistanceBetweenPlatforms = 1 };
		level.kLevelSamplesGroup.Add(group);
		return level;
	}

	static KEndLessLevelSample Sample(string name, int poolObjectIndex)
	{
		KEndLessLevelSample sample = new KEndLessLevelSample { kNameOfTheSample = name, kWidthOfTheSample = 8 };
		// Pool group 0 is the Platforms group. Object index 0 is Block and 1 is Spike, in the
		// order BuildStage adds them. Each piece sits at y -2.
		sample.Add(new KEndLessLevelSampleObject { kPoolGroupIndex = 0, kPoolObjectIndex = poolObjectIndex, kLocalPosition = new Vector3(0, -2, 0) });
		return sample;
	}

	/// <summary>
	/// An endless stage along x: platform samples 8 wide with gaps of 1 come from a level pool of blocks (easy) and
	/// spikes (medium and hard); the camera runs right at 10 units a second.
	/// </summary>
	static KEndLessLevelManager BuildStage(out KPoolObject blocks, out KPoolObject spikes)
	{
		KEndLessLevelManager manager = null;
		KPoolObject b = null, s = null;
		// Build runs Awake and OnEnable only after the lambda returns, so the manager sees its
		// camera, bank and levels already set.
		EngineHost.Build(() =>
		{
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			Camera camera = cam.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = 5;
			cam.AddComponent<KCamera>();
			cam.transform.position = new Vector3(0, 0, -10);
			Rigidbody body = cam.AddComponent<Rigidbody>();
			body.useGravity = false;
			// With gravity off, only this x velocity moves the camera, at 10 units a second.
			body.velocity = new Vector3(10, 0, 0);

			b = new KPoolObject { kName = "Block", kNumberOfClone = 3, kPoolGameObject = Scene.Prefab("Block") };
			s = new KPoolObject { kName = "Spike", kNumberOfClone = 3, kPoolGameObject = Scene.Prefab("Spike") };
			KEndLessLevelPoolManager pool = new GameObject("LevelPool").AddComponent<KEndLessLevelPoolManager>();
			pool.kPoolObjectGroups.Add(new KPoolObjectGroup { kNameOfPoolGroup = "Platforms", kPoolObjects = new[] { b, s } });

			KEndLessLevelSampleBank bank = new GameObject("SampleBank").AddComponent<KEndLessLevelSampleBank>();
			bank.kLevelPoolManger = pool;
			bank.Add(Sample("Flat", 0));
			bank.Add(Sample("Spiky", 1));

			manager = new GameObject("EndLessLevel").AddComponent<KEndLessLevelManager>();
			manager.kCameraOfTheLevel = camera;
			manager.kSamplesBank = bank;
			manager.kStartSampleCount = 3;
			// Each level lasts 2.5 s. Easy uses bank sample 0 (Flat, blocks) and the rest use
			// sample 1 (Spiky, spikes). At about 3.1 s (a frame plus 2.1 s plus 1 s) the stage is
			// medium, at 5.6 s hard, and at 8.1 s very hard.
			manager.kEndLessLevels.Add(Level(KEnumEndLessLevelType.K_ENDLESS_EASY, 2.5f, 0));
			manager.kEndLessLevels.Add(Level(KEnumEndLessLevelType.K_ENDLESS_MEDIUM, 2.5f, 1));
			manager.kEndLessLevels.Add(Level(KEnumEndLessLevelType.K_ENDLESS_HARD, 2.5f, 1));
			manager.kEndLessLevels.Add(Level(KEnumEndLessLevelType.K_ENDLESS_VERYHARD, 2.5f, 1));
		});
		blocks = b;
		spikes = s;
		return manager;
	}

	static KPoolInstanceGameObject[] Clones(KPoolObject entry)
	{
		// Reads the entry's kPoolGameObjectInstances field by name through Scene.Get.
		return Scene.Get<KPoolInstanceGameObject[]>(entry, "kPoolGameObjectInstances");
	}

	[Fact]
	public void SamplesAreSpawnedAheadRecycledBehindTheCameraAndGetHarderOverTime()
	{
		Scene.Fresh();
		KPoolObject blocks, spikes;
		KEndLessLevelManager manager = BuildStage(out blocks, out spikes);

		EngineHost.Step(Scene.Frame);
		KPoolInstanceGameObject[] b = Clones(blocks);
		Assert.All(b, c => Assert.True(c.kIsSpawned && c.kPoolGameObject.activeSelf));
		float first = b[0].kPoolGameObject.transform.position.x;
		// A start count of 3 uses all three block clones, placed 9 apart.
		Assert.Equal(first + 9, b[1].kPoolGameObject.transform.position.x, 3);
		Assert.Equal(first + 18, b[2].kPoolGameObject.transform.position.x, 3);
		Assert.Equal(-2, b[0].kPoolGameObject.transform.position.y, 3);

		// The first platform leaves the view behind the camera: its block goes back to the pool and is spawned
		// again after the last platform.
		Scene.Run(2.1f);
		Assert.True(b[0].kIsSpawned);
		// After 21 units of camera travel, the first block is recycled and placed after the third
		// (first+18), at first+27.
		Assert.Equal(first + 27, b[0].kPoolGameObject.transform.position.x, 3);
		Assert.Equal(KEnumEndLessLevelType.K_ENDLESS_EASY, manager.kEndLessLevelGanerationType);

		// After 2.5 s the stage is medium: the next recycled slot holds the medium level's spiky sample.
		Scene.Run(1.0f);
		Assert.Equal(KEnumEndLessLevelType.K_ENDLESS_MEDIUM, manager.kEndLessLevelGanerationType);
		// The second block goes back to the pool, and its slot at first+36 now takes the Spiky
		// sample with the first spike clone.
		Assert.False(b[1].kIsSpawned);
		Assert.False(b[1].kPoolGameObject.activeSelf);
		Assert.True(Clones(spikes)[0].kIsSpawned);
		Assert.Equal(first + 36, Clones(spikes)[0].kPoolGameObject.transform.position.x, 3);

		Scene.Run(2.5f);
		Assert.Equal(KEnumEndLessLevelType.K_ENDLESS_HARD, manager.kEndLessLevelGanerationType);
		Scene.Run(2.5f);
		Assert.Equal(KEnumEndLessLevelType.K_ENDLESS_VERYHARD, manager.kEndLessLevelGanerationType);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void AStageWithOnlyEasyLevelsGoesOnWithThemWhenTheTimerMovesOn()
	{
		Scene.Fresh();
		KPoolObject blocks, spikes;
		KEndLessLevelManager manager = BuildStage(out blocks, out spikes);
		// Removes indices 1 to 3, leaving only the easy level.
		manager.kEndLessLevels.RemoveRange(1, 3);

		EngineHost.Step(Scene.Frame);
		float first = Clones(blocks)[0].kPoolGameObject.transform.position.x;
		Scene.Run(3.1f);
		// The reported type still moves to medium at 2.5 s, yet the slot at first+36 gets the easy
		// Flat sample with the second block clone.
		Assert.Equal(KEnumEndLessLevelType.K_ENDLESS_MEDIUM, manager.kEndLessLevelGanerationType);
		Assert.True(Clones(blocks)[1].kIsSpawned);
		Assert.Equal(first + 36, Clones(blocks)[1].kPoolGameObject.transform.position.x, 3);
		Assert.Empty(EngineHost.Exceptions);
	}
}
