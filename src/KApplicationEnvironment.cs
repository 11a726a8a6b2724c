/*
 * Holds typed game settings as integer, float, string and boolean key-value pairs. These pairs are
 * configured in Unity-serialized lists and copied into dictionaries by Init. After Init, reads and
 * writes use only the dictionaries, and Set methods change existing keys but never add any, so the
 * serialized lists fix the key set. Save writes each dictionary as a count followed by pairs, in
 * the order integer, float, string, boolean. Load reads that layout back and applies only keys
 * already known.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The base Write and Read do nothing and report true; each typed subclass writes or reads the key
/// first and then the value.
/// </summary>
[Serializable]
public class KEnvironmentVariablePair<T>
{
	public String kKey;
	public T kValue;
	public KEnvironmentVariablePair(){}
	public KEnvironmentVariablePair(String key, T value)
	{
		kKey = key;
		kValue = value;
	}
	public virtual bool Write(KIOWriter writer)
	{
		return true;
	}
	public virtual bool Read(KIOReader reader)
	{
		return true;
	}
}
[Serializable]
public sealed class KEnvironmentVariableInteger : KEnvironmentVariablePair<int>
{
	public KEnvironmentVariableInteger(String key, int value)
	{
		kKey = key;
		kValue = value;
	}
	/// <summary>
	/// A null writer is skipped but still reported as success; the same holds for every Read and
	/// Write below.
	/// </summary>
	public override bool Write(KIOWriter writer)
	{
		if (writer != null)
		{
			writer.WriteString(kKey);
			writer.WriteInterger(kValue);
		}
		return true;
	}
	public override bool Read(KIOReader reader)
	{
		if (reader != null)
		{
			kKey = reader.ReadString();
			kValue = reader.ReadInterger();
		}
		return true;
	}
}
[Serializable]
public class KEnvironmentVariableFloat : KEnvironmentVariablePair<float>
{
	public KEnvironmentVariableFloat(String key, float value)
	{
		kKey = key;
		kValue = value;
	}
	public override bool Write(KIOWriter writer)
	{
		if (writer != null)
		{
			writer.WriteString(kKey);
			writer.WriteFloat(kValue);
		}
		return true;
	}
	public override bool Read(KIOReader reader)
	{
		if (reader != null)
		{
			kKey = reader.ReadString();
			kValue = reader.ReadFloat();
		}
		return true;
	}
}
[Serializable]
public class KEnvironmentVariableString : KEnvironmentVariablePair<string>
{
	public KEnvironmentVariableString(String key, string value)
	{
		kKey = key;
		kValue = value;
	}
	public override bool Write(KIOWriter writer)
	{
		if (writer != null)
		{
			writer.WriteString(kKey);
			writer.WriteString(kValue);
		}
		return true;
	}
	public override bool Read(KIOReader reader)
	{
		if (reader != null)
		{
			kKey = reader.ReadString();
			kValue = reader.ReadString();
		}
		return true;
	}

}
[Serializable]
public class KEnvironmentVariableBool : KEnvironmentVariablePair<bool>
{
	public KEnvironmentVariableBool(String key, bool value)
	{
		kKey = key;
		kValue = value;
	}
	public override bool Write(KIOWriter writer)
	{
		if (writer != null)
		{
			writer.WriteString(kKey);
			writer.WriteBool(kValue);
		}
		return true;
	}
	public override bool Read(KIOReader reader)
	{
		if (reader != null)
		{
			kKey = reader.ReadString();
			kValue = reader.ReadBool();
		}
		return true;
	}
	
}
/// <summary>
/// Add throws on a duplicate key and Get throws on a missing one, while Set inserts or replaces.
/// </summary>
[Serializable]
public sealed class KEnvironmentVariable<T>
{
	private Dictionary<string, T> kVariables = new Dictionary<string, T>();
	public string kName = "UserVariable01";
	public KEnvironmentVariable() { }
	public void Clear()
	{
		kVariables.Clear();
	}
	public Dictionary<string, T> GetDictionary()
	{
		return kVariables;
	}
	public void Add(string key, T value)
	{
		kVariables.Add(key, value);
	}
	public void Remove(string key)
	{
		kVariables.Remove(key);
	}
	public Boolean IsKey(string key)
	{
		return kVariables.ContainsKey(key);
	}
	public T Get(string key)
	{
		return kVariables[key];
	}
	public void Set(string key, T value)
	{
		kVariables[key] = value;
	}
	public bool Write(KIOWriter writer)
	{
		return true;
	}
	public bool Read(KIOReader reader)
	{
		return true;
	}
}
public class KApplicationEnvironment : KBaseComponent
{
	/// <summary>
	/// These lists are the configured defaults and the only source CreateDictionary copies from.
	/// </summary>
	[SerializeField][HideInInspector]
	private List<KEnvironmentVariableInteger> kIntergerlist = new List<KEnvironmentVariableInteger>();
	[SerializeField][HideInInspector]
	private List<KEnvironmentVariableFloat> kFloatList = new List<KEnvironmentVariableFloat>();
	[SerializeField][HideInInspector]
	private List<KEnvironmentVariableString> kStringList = new List<KEnvironmentVariableString>();
	[SerializeField][HideInInspector]
	private List<KEnvironmentVariableBool> kBooleanList = new List<KEnvironmentVariableBool>();
	//environment variable abstraction
	private KEnvironmentVariable<int> kIntegers = new KEnvironmentVariable<int>();
	private KEnvironmentVariable<float> kFloats = new KEnvironmentVariable<float>();
	private KEnvironmentVariable<string> kStrings = new KEnvironmentVariable<string>();
	private KEnvironmentVariable<Boolean> kBools = new KEnvironmentVariable<Boolean>();
	void Awake()
	{

	}
	void Start()
	{
	}

	public override void Init()
	{
		base.Init();
		CreateDictionary();
	}
	/// <summary>
	/// Clearing first lets a repeated Init succeed, but any changes made through Set are lost; a
	/// key listed twice in one list makes Add throw and stops the rebuild.
	/// </summary>
	private void CreateDictionary()
	{
		int i = 0;
		kIntegers.Clear();
		for (i = 0; i < kIntergerlist.Count; i++)
		{
			kIntegers.Add(kIntergerlist[i].kKey, kIntergerlist[i].kValue);
		}
		kFloats.Clear();
		for (i = 0; i < kFloatList.Count; i++)
		{
			kFloats.Add(kFloatList[i].kKey, kFloatList[i].kValue);
		}
		kStrings.Clear();
		for (i = 0; i < kStringList.Count; i++)
		{
			kStrings.Add(kStringList[i].kKey, kStringList[i].kValue);
		}
		kBools.Clear();
		for (i = 0; i < kBooleanList.Count; i++)
		{
			kBools.Add(kBooleanList[i].kKey, kBooleanList[i].kValue);
		}
	}
	public List<KEnvironmentVariableInteger> GetIntegerList()
	{
		return kIntergerlist;
	}
	public List<KEnvironmentVariableFloat> GetFloatList()
	{
		return kFloatList; 
	}
	public List<KEnvironmentVariableString> GetStringList()
	{
		return kStringList;
	}
	public List<KEnvironmentVariableBool> GetBoolList()
	{
		return kBooleanList;
	}
	/// <summary>
	/// Checks the serialized lists, not the dictionaries, so it works before Init; any type other
	/// than int, float, string or bool gives false.
	/// </summary>
	public bool IsKey(String key, Type type)
	{
		if (type == typeof(int))
		{
			for (int i  = 0; i < kIntergerlist.Count; i++)
			{
				if (key == kIntergerlist[i].kKey)
				{
					return true;
				}
			}
		}
		else if (type == typeof(float))
		{
			for (int i  = 0; i < kFloatList.Count; i++)
			{
				if (key == kFloatList[i].kKey)
				{
					return true;
				}
			}
		}
		else if (type == typeof(string))
		{
			for (int i  = 0; i < kStringList.Count; i++)
			{
				if (key == kStringList[i].kKey)
				{
					return true;
				}
			}
		}
		else if(type == typeof(bool))
		{
			for (int i  = 0; i < kBooleanList.Count; i++)
			{
				if (key == kBooleanList[i].kKey)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// A missing key gives -1, which looks the same as a stored -1; GetFloat returns -1.0, GetBool
	/// false and GetString null in the same way.
	/// </summary>
	public int GetInterger(string key)
	{
		if (kIntegers.IsKey(key) == true)
		{
			return kIntegers.Get(key);
		}
		return -1;
	}
	/// <summary>
	/// Unknown keys are ignored without error, so a setting must be in the serialized list and Init
	/// must have run before it can be stored.
	/// </summary>
	public void SetInteger(string key, int value)
	{
		if (kIntegers.IsKey(key) == true)
		{
			kIntegers.Set(key, value);
		}
	}
	public float GetFloat(string key)
	{
		if (kFloats.IsKey(key) == true)
		{
			return kFloats.Get(key);
		}
		return -1.0f;
	}
	public void SetFloat(string key, float value)
	{
		if (kFloats.IsKey(key) == true)
		{
			kFloats.Set(key, value);
		}
	}
	public bool GetBool(string key)
	{
		if (kBools.IsKey(key) == true)
		{
			return kBools.Get(key);
		}
		return false;
	}
	public void SetBool(string key, bool value)
	{
		if (kBools.IsKey(key) == true)
		{
			kBools.Set(key, value);
		}
	}
	public string GetString(string key)
	{
		if (kStrings.IsKey(key) == true)
		{
			return kStrings.Get(key);
		}
		return null;
	}
	public void SetString(string key, string value)
	{
		if (kStrings.IsKey(key) == true)
		{
			kStrings.Set(key, value);
		}
	}
	/// <summary>
	/// Load matches by key, so dictionary enumeration order does not matter. Example with two
	/// integers and nothing else: count 2, key, value, key, value, then three zero counts.
	/// </summary>
	public bool Save(KIOWriter writer)
	{
		if (writer != null)
		{

			Dictionary<string, int> temp_integers = kIntegers.GetDictionary();
			writer.WriteInterger(temp_integers.Count);
			foreach(KeyValuePair<string, int> int_pair in temp_integers)
			{
				writer.WriteString(int_pair.Key);
				writer.WriteInterger(int_pair.Value);
			}
			Dictionary<string, float> temp_floats = kFloats.GetDictionary();
			writer.WriteInterger(temp_floats.Count);
			foreach(KeyValuePair<string, float> float_pair in temp_floats)
			{
				writer.WriteString(float_pair.Key);
				writer.WriteFloat(float_pair.Value);
			}
			Dictionary<string, string> temp_strings = kStrings.GetDictionary();
			writer.WriteInterger(temp_strings.Count);
			foreach(KeyValuePair<string, string> string_pair in temp_strings)
			{
				writer.WriteString(string_pair.Key);
				writer.WriteString(string_pair.Value);
			}
			Dictionary<string, bool> temp_bools = kBools.GetDictionary();
			writer.WriteInterger(temp_bools.Count);
			foreach(KeyValuePair<string, bool> boolean_pair in temp_bools)
			{
				writer.WriteString(boolean_pair.Key);
				writer.WriteBool(boolean_pair.Value);
			}
		}
		return true;
	}
	/// <summary>
	/// Each pair is read even when its key is unknown, which keeps the stream aligned for later
	/// sections and for the achievement data that follows in the application file.
	/// </summary>
	public bool Load(KIOReader reader)
	{
		if (reader != null)
		{
			int i_count = reader.ReadInterger();
			for (int i = 0; i < i_count; i++)
			{
				string key = reader.ReadString();
				int value = reader.ReadInterger();
				if (kIntegers.IsKey(key) == true)
				{
					kIntegers.Set(key, value);
				}
			}
			i_count = reader.ReadInterger();
			for (int i = 0; i < i_count; i++)
			{
				string key = reader.ReadString();
				float value = reader.ReadFloat();
				if (kFloats.IsKey(key) == true)
				{
					kFloats.Set(key, value);
				}
			}
			i_count = reader.ReadInterger();
			for (int i = 0; i < i_count; i++)
			{
				string key = reader.ReadString();
				string value = reader.ReadString();
				if (kStrings.IsKey(key) == true)
				{
					kStrings.Set(key, value);
				}
			}
			i_count = reader.ReadInterger();
			for (int i = 0; i < i_count; i++)
			{
				string key = reader.ReadString();
				Boolean value = reader.ReadBool();
				if (kBools.IsKey(key) == true)
				{
					kBools.Set(key, value);
				}
			}
		}
		return true;
	}
}
