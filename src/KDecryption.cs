/// <summary>
/// Holds a read-only decryption key string, set from the constructor argument or, without one, from
/// GenerateKey, which returns null.
/// </summary>
public class KDecryption
{
    private string _kDecryptSecretKey;
	
    public KDecryption()
    {
        _kDecryptSecretKey = GenerateKey();
    }
	
	public KDecryption(string kDecryptSecretKey)
	{
        _kDecryptSecretKey = kDecryptSecretKey;
	}

    public string kDecryptSecretKey
    {
        get { return _kDecryptSecretKey; }
    }

    public string GenerateKey()
    {
        return null;
    }
}
