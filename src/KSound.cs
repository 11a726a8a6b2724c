/// <summary>
/// Indices of the "fx" audio manager's sounds; 0 to 4 are footstep, land, death, level end and card.
/// </summary>
public class KSound
{
	public const int POWERSWITCH = 5;
}
