/// <summary>
/// The entity scripts' names for the layers of KLayerManager.
/// </summary>
public class KLayer
{
	public const int K_RAYCAST_PLAYER = KLayerManager.Player;

	public const int K_PLATFORM = KLayerManager.Floor;

	public const int K_ENTITIES_BLACK = KLayerManager.Floor;

	public const int K_ENTITIES_GREEN = KLayerManager.Green;

	public const int K_ENTITIES_RED = KLayerManager.Red;

	public const int K_ENTITIES_DUMMY = KLayerManager.Dummy;

	public const int K_TRIGGER = KLayerManager.Trigger;
}

/// <summary>
/// Layers by number; ENTITY is the player's layer, the one the beams act on.
/// </summary>
public enum KEnumLayer {
	ENTITY = KLayerManager.Player,
	LAYER17 = KLayerManager.Red
};
