/*
 * Describes a store product and serializes it field by field through binary KIO writers and
 * readers. The abstract base fixes the fields and operations. The sealed product adds a price
 * string, exposes the protected purchase state through a getter and setter, and implements binary
 * Write and Read in matching order. Buy and Consume return false.
 */
using System;

[Serializable]
public abstract class KBaseIAPProduct
{
    public string kReferenceName = "IAP01";
    public string kProductid =  "com.kodarigames.gamename.productid";
    public string kDescription = "Prodcut Information";
    public KEnumIAPProductType kType;
    protected KEnumIAPPurchaseState kPurchaseState;

    public abstract bool Write(KIOWriter writer);
    public abstract bool Read(KIOReader reader);
    public abstract bool Buy();
    public abstract bool Consume();
}

[Serializable]
public sealed class KIAPProduct : KBaseIAPProduct
{
    public String kPrice = "0.0";

    public KIAPProduct()
    {
    }

    public void SetPurchaseState(KEnumIAPPurchaseState state)
    {
        kPurchaseState = state;

    }

    public KEnumIAPPurchaseState GetPurchaseState()
    {
        return kPurchaseState;
    }

    public override bool Write(KIOWriter writer)
    {
        // Any writer that is not binary, or is not a KIOBinaryFileWriter, writes nothing and
        // returns false.
        if (writer.kIOType == KEnumIOType.K_IO_BINARY)
        {
            var binary_writer = writer as KIOBinaryFileWriter;
            if(binary_writer != null)
            {
                // Enums are stored as integers, and Read consumes the fields in this exact order,
                // so both methods must change together.
                binary_writer.WriteInterger((int)kType);
                binary_writer.WriteString(kReferenceName);
                binary_writer.WriteString(kProductid);
                binary_writer.WriteString(kPrice);
                binary_writer.WriteString(kDescription);
                binary_writer.WriteInterger((int)kPurchaseState);
                return true;
            }
        }
        return false;
    }

    public override bool Read(KIOReader reader)
    {
        if (reader.kIOType == KEnumIOType.K_IO_BINARY)
        {
            var binary_reader = reader as KIOBinaryFileReader;
            if(binary_reader != null)
            {
                // Casting the stored integer gives the enum member with that value, so renumbering
                // the enum changes what saved data means.
                kType = (KEnumIAPProductType)binary_reader.ReadInterger();
                kReferenceName = binary_reader.ReadString();
                kProductid = binary_reader.ReadString();
                kPrice = binary_reader.ReadString();
                kDescription = binary_reader.ReadString();
                kPurchaseState = (KEnumIAPPurchaseState)binary_reader.ReadInterger();
                return true;
            }
        }
        return false;
    }

    public override bool Buy()
    {
        return false;
    }

    public override bool Consume()
    {
        return false;
    }   
}
