/*
 * Contract for readers: open with Read(path), pull bool, int, float and string values in file
 * order, then Close.
 */
using UnityEngine;
public abstract class KIOReader : KIO
{
    public override KEnumIOType kIOType { get { return KEnumIOType.K_IO_BASE; } }
    public abstract bool Read(string path);
    public abstract bool Close();
    public abstract bool ReadBool();
    public abstract int ReadInterger();
    public abstract float ReadFloat();
    public abstract string ReadString();
}
