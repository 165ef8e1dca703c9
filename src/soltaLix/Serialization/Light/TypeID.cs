namespace soltaLix.Serialization.Light
{
	/// <summary>
	/// First byte of a serialized pack: which pack class follows the four header bytes.
	/// </summary>
	public enum TypeID : byte
	{
		Function,
		BytePack,
		SBytePack,
		BoolPack,
		IntPack,
		FloatPack,
		StringPack
	}
}
