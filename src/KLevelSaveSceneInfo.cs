/*
 * Names a scene and an index, which default to "NONE" and -1 and are streamed as a string and then
 * an integer; Clone copies both fields into a new instance.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

[Serializable]
public class KLevelSaveSceneInfo : KLevelSaveIO
{
	public string kName="NONE";
	public int kIndex=-1;
	public KLevelSaveSceneInfo()
	{
	}
	protected override void ReadInfo(KIOBinaryFileReader binaryreader)
	{
		if(binaryreader!=null){
			kName=binaryreader.ReadString();
			kIndex=binaryreader.ReadInterger();
		}
	}
	
	protected override void WriteInfo(KIOBinaryFileWriter binarywriter)
	{
		if(binarywriter!=null){
			binarywriter.WriteString(kName);
			binarywriter.WriteInterger(kIndex);
		}
	}
	/*to save some work here*/
	public KLevelSaveSceneInfo Clone()
	{
		return new KLevelSaveSceneInfo(){
			kIndex=kIndex,
			kName=kName.ToString(),
		};
	}
}
