namespace KEnums
{
	/// <summary>
	/// Level items by index; the key is item 0, the memory card.
	/// </summary>
	public enum KEnumSpecialItem {
		Key = 0
	};
}
