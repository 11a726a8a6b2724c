/*
 * Base for saveable progress records: Save and Load accept only a binary writer or reader, cast it
 * and delegate to the subclass's WriteInfo or ReadInfo, and return false for any other I/O type.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;
public abstract class KLevelSaveIO
{
	protected KLevelSaveIO()
	{
	}
	public virtual bool Save(KIOWriter writer)
	{
		// Both the type tag and the cast must agree; a writer tagged binary but of another class
		// also yields false.
		if(writer.kIOType==KEnumIOType.K_IO_BINARY){
			KIOBinaryFileWriter binarywriter=writer as KIOBinaryFileWriter;
			if(binarywriter!=null){
				WriteInfo(binarywriter);
				return true;
			}
		}
		return false;
	}
	public virtual bool Load(KIOReader reader)
	{
		if(reader.kIOType==KEnumIOType.K_IO_BINARY){
			KIOBinaryFileReader binaryreader=reader as KIOBinaryFileReader;
			if(binaryreader!=null){
				ReadInfo(binaryreader);
				return true;
			}
		}
		return false;
	}
	protected abstract void ReadInfo(KIOBinaryFileReader binaryreader);
	protected abstract void WriteInfo(KIOBinaryFileWriter binarywriter);

}
