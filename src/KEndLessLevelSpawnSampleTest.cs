/*
 * Value type holding one pool instance id for an endless-level spawn sample.
 */
using UnityEngine;

public struct KEndLessLevelSpawnSampleTest {
	public int kPoolInstanceId;
}
