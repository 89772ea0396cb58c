namespace TalveRa.X3Zip.Types
{
	/// <summary>
	/// The kind of data a resource holds; stored in the resource file as a byte.
	/// </summary>
	public enum ResourceType : byte
	{
		Binary,
		Text,
		Image
	}
}
