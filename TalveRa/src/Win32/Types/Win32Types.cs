/*
 * Declares the structure and enum values passed to the Native Windows functions, laid out
 * sequentially so the marshaller matches the native layout.
 */
using System.Runtime.InteropServices;

namespace TalveRa.Win32.Types
{
	/// <summary>
	/// The memory status filled in by Native.GlobalMemoryStatusEx.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
	public class MEMORYSTATUSEX
	{
		/// <summary>
		/// Must hold the structure's own size before the call, so it is set at construction.
		/// </summary>
		public uint dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
		public uint dwMemoryLoad;
		public ulong ullTotalPhys;
		public ulong ullAvailPhys;
		public ulong ullTotalPageFile;
		public ulong ullAvailPageFile;
		public ulong ullTotalVirtual;
		public ulong ullAvailVirtual;
		public ulong ullAvailExtendedVirtual;
	}

	public enum SystemMetric
	{
		SM_CXSCREEN = 0,
		SM_CYSCREEN = 1
	}

	public enum TernaryRasterOperations : uint
	{
		SRCCOPY = 0x00CC0020
	}
}
