namespace TalveRa.Types
{
	/// <summary>
	/// The operating systems told apart by Tools.GetOperatingSystem, in release order so that
	/// versions can be compared.
	/// </summary>
	public enum OS
	{
		Unknown = 0,
		Windows95,
		WindowsNT351,
		WindowsNT40,
		Windows98,
		Windows98SecondEdition,
		Windows2000,
		Windows2000ServicePack1,
		Windows2000ServicePack2,
		Windows2000ServicePack3,
		Windows2000ServicePack4,
		WindowsME,
		WindowsXP,
		WindowsXPServicePack1,
		WindowsXPServicePack2,
		WindowsXPServicePack3,
		WindowsXPServicePack4,
		WindowsVista,
		WindowsVistaServicePack1,
		WindowsVistaServicePack2,
		WindowsVistaServicePack3,
		WindowsVistaServicePack4,
		Windows7,
		Windows7ServicePack1,
		Windows7ServicePack2,
		Windows7ServicePack3,
		Windows7ServicePack4
	}
}
