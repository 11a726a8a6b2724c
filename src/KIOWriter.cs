/*
 * Contract for writers: open with Write(path), write values in the order readers will read them
 * back, then Close; each call reports success.
 */
using UnityEngine;

public abstract class KIOWriter : KIO
{
    public override KEnumIOType kIOType { get { return KEnumIOType.K_IO_BASE; } }
    public abstract bool Write(string path);
    public abstract bool Close();
    public abstract bool WriteBool(bool value);
    public abstract bool WriteInterger(int value);
    public abstract bool WriteFloat(float value);
    public abstract bool WriteString(string value);
}
