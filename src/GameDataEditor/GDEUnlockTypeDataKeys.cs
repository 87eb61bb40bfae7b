namespace GameDataEditor
{
	// The keys of the UnlockType records, as in GDEItemKeys (UnlockType_*); ToString() gives the key.
	public enum GDEUnlockTypeDataKeys
	{
		Dollar,
		Gift
	}
}
