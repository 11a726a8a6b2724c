/*
 * Binary reader and writer built on System.IO BinaryReader and BinaryWriter. Each object holds at
 * most one open stream. Read or Write first closes any stream it already holds, then opens the
 * path, and Close releases the stream and clears the field. Values must be read back in the same
 * order and types they were written, since the binary format carries no field tags.
 */
using UnityEngine;
using System.IO;

public sealed class KIOBinaryFileReader : KIOReader
{
    BinaryReader kBinaryReader;
    public override KEnumIOType kIOType { get { return KEnumIOType.K_IO_BINARY; } }

    public KIOBinaryFileReader()
    {
        kBinaryReader = null;
    }

    public override bool Read(string path)
    {
        // Existence is checked before Close, so a missing path still closes any earlier stream and
        // leaves the reader with none open.
        bool bEx = File.Exists(path);
        Close();
        if (!bEx)
        {
            return false;
        }
        kBinaryReader = new BinaryReader(File.Open(path, FileMode.Open));
        if (kBinaryReader != null)
        {
            kBinaryReader.BaseStream.Seek(0, SeekOrigin.Begin);
            return true;
        }
        return false;
    }
    public override bool Close()
    {
        if (kBinaryReader != null)
        {
            kBinaryReader.Close();
            kBinaryReader = null;
            return true;
        }
        return false;
    }
    public override bool ReadBool()
    {
        // Requires a successful Read first; kBinaryReader is null before that and after Close.
        return kBinaryReader.ReadBoolean();
    }
    public override int ReadInterger()
    {
        return kBinaryReader.ReadInt32();
    }
    public override float ReadFloat()
    {
        return kBinaryReader.ReadSingle();
    }
    public override string ReadString()
    {
        // Expects the length-prefixed string form that BinaryWriter.Write(string) produces.
        return kBinaryReader.ReadString();
    }
}
public sealed class KIOBinaryFileWriter : KIOWriter
{
    BinaryWriter kBinaryWriter;
    public override KEnumIOType kIOType { get { return KEnumIOType.K_IO_BINARY; } }
    public KIOBinaryFileWriter()
    {
        kBinaryWriter = null;
    }
    public override bool Write(string path)
    {
        bool bEx = File.Exists(path);
        Close();
        // FileMode.Create truncates an existing file or creates a new one.
        kBinaryWriter = new BinaryWriter(File.Open(path, FileMode.Create));
        if (kBinaryWriter != null)
        {
            return true;
        }
        return false;
    }
    public override bool Close()
    {
        if (kBinaryWriter != null)
        {
            kBinaryWriter.Close();
            kBinaryWriter = null;
            return true;
        }
        return false;
    }
    public override bool WriteBool(bool value)
    {
        // Writes return false instead of throwing when no file is open.
        if (kBinaryWriter != null)
        {
            kBinaryWriter.Write(value);
            return true;
        }
        return false;
    }
    public override bool WriteInterger(int value)
    {
        if (kBinaryWriter != null)
        {
            kBinaryWriter.Write(value);
            return true;
        }
        return false;
    }
    public override bool WriteFloat(float value)
    {
        if (kBinaryWriter != null)
        {
            kBinaryWriter.Write(value);
            return true;
        }
        return false;
    }
    public override bool WriteString(string value)
    {
        if (kBinaryWriter != null)
        {
            kBinaryWriter.Write(value);
            return true;
        }
        return false;
    }
}
