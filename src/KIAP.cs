/*
 * Persists a component's in-app product list through KIO readers and writers: Save writes the
 * count and then each product, and Load reads them back into the existing entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class KIAP : KBaseComponent
{
    [SerializeField]
    protected List<KIAPProduct> kIAPProducts = new List<KIAPProduct>();

    public KIAP()
	{
	}

    override public void Awake()
	{
		base.Awake();
	}

    public void Save(KIOWriter writer)
    {
        if (writer != null)
        {
            writer.WriteInterger(kIAPProducts.Count);
            for (int i = 0; i < kIAPProducts.Count; ++i)
            {
                kIAPProducts[i].Write(writer);
            }
        }
    }

    public void Load(KIOReader reader)
    {
        int count = reader.ReadInterger();
        for (int i = 0; i < count; ++i)
        {
            // Load only fills products already in the list; surplus records in the stream are left
            // unread.
            if (i >= kIAPProducts.Count)
            {
                break;
            }
            kIAPProducts[i].Read(reader);
        }
    }
}
