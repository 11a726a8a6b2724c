/// <summary>
/// Serializable pair of a name and an integer button number.
/// </summary>
[System.Serializable]
public class KGTAtlasButtonTable
{
	public string	kName;
	public int	kButton;
}
