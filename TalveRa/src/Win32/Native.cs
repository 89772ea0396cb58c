/*
 * Declares Windows functions from kernel32, user32, gdi32, shlwapi and shell32 for platform
 * invoke, plus the one window message sent through SendMessage. The GDI declarations fit the usual
 * order: get a DC with GetDC, create a compatible DC and bitmap, select the bitmap, BitBlt into
 * it, then select the old object back, delete the bitmap and DC, and release the first DC.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using TalveRa.Win32.Types;

namespace TalveRa.Win32
{
	/// <summary>
	/// Windows API declarations used by TalveRa and its callers. These exist on Windows only.
	/// </summary>
	public static class Native
	{
		/// <summary>
		/// SetLastError lets a caller read the failure code through Marshal.GetLastWin32Error;
		/// dwLength must already hold the structure size, which MEMORYSTATUSEX sets itself.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);

		/// <summary>
		/// pszOut needs a capacity of at least cchMax characters, a count that includes the
		/// terminating null.
		/// </summary>
		[DllImport("shlwapi.dll", CharSet = CharSet.Auto)]
		public static extern bool PathCompactPathEx([Out] StringBuilder pszOut, string szPath, int cchMax, int dwFlags);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDC(IntPtr hWnd);

		[DllImport("user32.dll")]
		public static extern IntPtr GetDesktopWindow();

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

		[DllImport("user32.dll")]
		public static extern int GetSystemMetrics(SystemMetric smIndex);

		[DllImport("gdi32.dll")]
		public static extern IntPtr CreateCompatibleBitmap(IntPtr hdc, int nWidth, int nHeight);

		/// <summary>
		/// Returns the previously selected object, which must be selected back before the DC is
		/// deleted, or the bitmap stays in use.
		/// </summary>
		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, TernaryRasterOperations dwRop);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteDC(IntPtr hdc);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);

		[DllImport("user32.dll")]
		public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

		[DllImport("user32.dll")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public static extern bool GetVolumeInformation(string lpRootPathName, StringBuilder lpVolumeNameBuffer, int nVolumeNameSize, out uint lpVolumeSerialNumber, out uint lpMaximumComponentLength, out uint lpFileSystemFlags, StringBuilder lpFileSystemNameBuffer, int nFileSystemNameSize);

		/// <summary>
		/// Returns an HRESULT, zero on success; pszPath must hold at least MAX_PATH (260)
		/// characters.
		/// </summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		public static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder pszPath);
	}

	/// <summary>
	/// Window messages sent through Native.SendMessage.
	/// </summary>
	public static class Messages
	{
		public const int WM_PRINT = 0x0317;
	}
}
