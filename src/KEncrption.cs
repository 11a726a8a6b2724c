/// <summary>
/// Holds a read-only encryption key string, taken from the constructor argument or from
/// GenerateKey, which returns null.
/// </summary>
public class KEncrption
{
    private string _kEncryptSecretKey;
	
    public KEncrption()
    {
        _kEncryptSecretKey = GenerateKey();
    }
	
	public KEncrption(string kEncryptSecretKey)
	{
        _kEncryptSecretKey = kEncryptSecretKey;
	}

    public string kEncryptSecretKey
    {
        get { return _kEncryptSecretKey; }
    }

    public string GenerateKey()
    {
        return null;
    }
}
