/// <summary>
/// Pairs a private time with a private value.
/// </summary>
public class KCutSceneMovieItemKeyFrame
{
	float	kTime;
	float	kValue;
}
