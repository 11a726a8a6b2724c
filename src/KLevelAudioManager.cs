/// <summary>
/// Lazily created global instance: the first read of kInstance finds an existing KLevelAudioManager
/// in the scene, or else creates a new GameObject carrying one, and caches the result.
/// </summary>
public class KLevelAudioManager : KAudioManager
{
	private static	KLevelAudioManager	_kLevelAudioManager = null;
	public static KLevelAudioManager kInstance
	{
		get
		{
			if (_kLevelAudioManager == null)
			{
				_kLevelAudioManager = UnityEngine.Object.FindObjectOfType(typeof(KLevelAudioManager)) as KLevelAudioManager;
				if(_kLevelAudioManager == null)
				{
					UnityEngine.GameObject obj = new UnityEngine.GameObject("KLevelAudioManager");
					_kLevelAudioManager = obj.AddComponent<KLevelAudioManager>();
				}
			}
			return _kLevelAudioManager;
		}
	}
}
