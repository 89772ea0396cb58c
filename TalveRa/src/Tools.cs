using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Text;
using System.Drawing;
using System.IO;
using TalveRa.Win32;
using TalveRa.Win32.Types;
using TalveRa.Types;

namespace TalveRa
{
	/// <summary>
	/// A class containing static methods that are found to be useful.
	/// </summary>
	public class Tools
	{
		#region string md5(string input)
		/// <summary>
		/// Performs an MD5 hash on a string
		/// </summary>
		/// <param name="input">The string to hash</param>
		/// <returns>Returns the hash of the string</returns>
		public static string md5(string input)
		{
			// create a new MD5CryptoServiceProvider object.
			MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

			// get the byte data of the string
			byte[] data = Encoding.UTF8.GetBytes(input);

			// perform the hash operation on the data.
			data = md5Hasher.ComputeHash(data);

			// Strings are immutable which means that if you
			// try to manipulate it then it gets 'copied' to a
			// different doppleganger string. So we make things
			// easier for ourselves by simply using a variable
			// of type StringBuilder
			StringBuilder sb = new StringBuilder();

			// Convert each byte of data into a string.
			// The trick is passing in lower case x in the 
			// ToString() method, and making sure that the
			// resulting hexidecimal value is at least 2 
			// digits (in the case where the hexidecimal
			// value is less than 0x10), so we pass in '2' as
			// the desired size of the string. If a string of 
			// length less than 2 were generated, then 0's would
			// be added on to the start of the string.

			foreach (byte b in data)
			{
				// "x2" gives two lowercase hex digits per byte. For example, 0x0A becomes "0a", so
				// the 16-byte MD5 gives 32 characters.
				sb.Append(b.ToString("x2").ToLower());
			}

			// return the computed md5 hash
			return sb.ToString();
		}
		#endregion

		#region byte[] md5(byte[] input)
		/// <summary>
		/// Performs an MD5 hash on an array of bytes. Returns the
		/// result as an array of bytes. This is the same as md5(string)
		/// except that it doesn't return a string (and because of that
		/// it might be a bit faster).
		/// </summary>
		/// <param name="input">An array of bytes to hash</param>
		/// <returns>The hashed array of bytes</returns>
		public static byte[] md5(byte[] input)
		{
			// create a new MD5CryptoServiceProvider object.
			MD5CryptoServiceProvider md5Hasher = new MD5CryptoServiceProvider();

			// perform the hash operation on the data.
			return md5Hasher.ComputeHash(input);
		}
		#endregion

		public static string RemoveItemsFromString(string OriginalText, List<string> ItemsToRemove)
		{
			// OriginalText and ItemsToRemove must not be null. An empty list returns OriginalText
			// unchanged.
			string Output = OriginalText;

			foreach (string Item in ItemsToRemove)
			{
				// Items are removed one after another, so the order of the list matters. For
				// example, "aab" with ["b", "ab"] gives "aa", while ["ab", "b"] gives "a".
				// String.Replace throws on an item that is null or empty.
				Output = Output.Replace(Item, null);
			}
			return Output;
		}

		public static string RemoveItemsFromString(string OriginalText, string CharactersToRemove)
		{
			string Output = OriginalText;

			// Every occurrence of each character is removed. An empty CharactersToRemove returns
			// OriginalText unchanged.
			foreach (char c in CharactersToRemove)
			{
				Output = Output.Replace(c.ToString(), null);
			}

			return Output;
		}

		#region string FormatFileSize(long SizeInBytes)
		/// <summary>
		/// Converts a file size to a string that is a lot more readable
		/// </summary>
		/// <param name="SizeInBytes">The size, in bytes, of the file</param>
		/// <returns>A string with a format in the format of x KB/MB/TB or Bytes</returns>
		public static string FormatFileSize(long SizeInBytes)
		{
			string FormattedText = "";

			double TotalBytes = SizeInBytes;
			double TotalKBytes = TotalBytes / 1024;
			double TotalMBytes = TotalKBytes / 1024;
			double TotalGBytes = TotalMBytes / 1024;
			double TotalTBytes = TotalGBytes / 1024;

			// Each test is strictly greater than 1, so an exact boundary stays in the smaller
			// unit. For example, 1024 gives "1024 Bytes", 1536 gives "1.50 KB" and 1048576 gives
			// "1024.00 KB".
			if (TotalTBytes > 1)
			{
				FormattedText = string.Format("{0:F2}", TotalTBytes) + " TB";
			}
			else if (TotalGBytes > 1)
			{
				FormattedText = string.Format("{0:F2}", TotalGBytes) + " GB";
			}
			else if (TotalMBytes > 1)
			{
				FormattedText = string.Format("{0:F2}", TotalMBytes) + " MB";
			}
			else if (TotalKBytes > 1)
			{
				FormattedText = string.Format("{0:F2}", TotalKBytes) + " KB";
			}
			else
			{
				// Zero and negative sizes also end up here. The F2 results above use the current
				// culture's decimal separator.
				FormattedText = TotalBytes.ToString() + " Bytes";
			}
			return FormattedText;
		}
		#endregion

		#region OS GetOperatingSystem()
		/// <summary>
		/// Retrieves the operating system the user is currently running
		/// </summary>
		/// <returns>An enumeration corresponding to the operating system the user is currently running</returns>
		public static OS GetOperatingSystem()
		{
			OperatingSystem osinfo = System.Environment.OSVersion;
			OS OS_Type = OS.Unknown;

			// Any platform other than Win32Windows or Win32NT returns OS.Unknown.
			switch (osinfo.Platform)
			{
				case PlatformID.Win32Windows: // Windows 95/98/Me
					switch (osinfo.Version.Minor)
					{
						case 0: // Windows 95
							OS_Type = OS.Windows95;
							break;
						case 10: // Can be 98 or 98 Second Edition, but Second Edition
							// has a build number of 2222
							if (osinfo.Version.Build == 2222)
								OS_Type = OS.Windows98SecondEdition;
							else
								OS_Type = OS.Windows98;
							break; ;
						case 90: // Windows Me
							OS_Type = OS.WindowsME;
							break;
					}
					break;
				case PlatformID.Win32NT: // Windows NT/2000 or above
					// A major version other than 3, 4, 5 or 6 returns OS.Unknown.
					switch (osinfo.Version.Major)
					{
						case 3: // Windows NT 3.51
							OS_Type = OS.WindowsNT351;
							break;
						case 4: // Windows NT 4
							OS_Type = OS.WindowsNT40;
							break;
						case 5: // Windows 2000/XP (or any other 5.x version in the future)

							// Minor version 0 is treated as the 2000 family. Every other 5.x minor
							// is treated as the XP family.
							if (osinfo.Version.Minor == 0) // Check for 2000 or 2000 with Service Packs
							{
								// The service pack name is matched exactly, and an empty string
								// (no service pack) falls through to default.
								switch (osinfo.ServicePack)
								{
									// Check for service packs = maximum 4 service packs
									case "Service Pack 1":
										OS_Type = OS.Windows2000ServicePack1;
										break;
									case "Service Pack 2":
										OS_Type = OS.Windows2000ServicePack2;
										break;
									case "Service Pack 3":
										OS_Type = OS.Windows2000ServicePack3;
										break;
									case "Service Pack 4":
										OS_Type = OS.Windows2000ServicePack4;
										break;
									default:
										OS_Type = OS.Windows2000;
										break;
								}
							}
							else // Else, Windows .NET 2003/XP
							{
								switch (osinfo.ServicePack)
								{
									case "Service Pack 1":
										OS_Type = OS.WindowsXPServicePack1;
										break;
									case "Service Pack 2":
										OS_Type = OS.WindowsXPServicePack2;
										break;
									case "Service Pack 3":
										OS_Type = OS.WindowsXPServicePack3;
										break;
									case "Service Pack 4":
										OS_Type = OS.WindowsXPServicePack4;
										break;
									default:
										OS_Type = OS.WindowsXP;
										break;
								}
							}
							break;
						case 6: // Vista/Windows 7 (or any other 6.x version in the future)
							// For major version 6, only builds 6000 to 7999 are recognised. Any
							// other build returns OS.Unknown.
							if (osinfo.Version.Build >= 6000 && osinfo.Version.Build < 7000) // Vista
							{
								switch (osinfo.ServicePack)
								{
									case "Service Pack 1":
										OS_Type = OS.WindowsVistaServicePack1;
										break;
									case "Service Pack 2":
										OS_Type = OS.WindowsVistaServicePack2;
										break;
									case "Service Pack 3":
										OS_Type = OS.WindowsVistaServicePack3;
										break;
									case "Service Pack 4":
										OS_Type = OS.WindowsVistaServicePack4;
										break;
									default:
										OS_Type = OS.WindowsVista;
										break;
								}
							}
							else if (osinfo.Version.Build >= 7000 && osinfo.Version.Build < 8000) // Windows 7
							{
								switch (osinfo.ServicePack)
								{
									case "Service Pack 1":
										OS_Type = OS.Windows7ServicePack1;
										break;
									case "Service Pack 2":
										OS_Type = OS.Windows7ServicePack2;
										break;
									case "Service Pack 3":
										OS_Type = OS.Windows7ServicePack3;
										break;
									case "Service Pack 4":
										OS_Type = OS.Windows7ServicePack4;
										break;
									default:
										OS_Type = OS.Windows7;
										break;
								}
							}
							break;
					}
					break;
			}

			return OS_Type;
		}

		/// <summary>
		/// Retrieves a string that contains the name of the operating system the user is
		/// currently using (call GetOperatingSystem() for an enum instead of a string)
		/// </summary>
		/// <returns>A string that is the name of the operating system the user is currently running</returns>
		public static string GetOperatingSystemString()
		{
			// Retrieve the OS
			OS os = GetOperatingSystem();
			string Name = AddSpacesToEnum(os);

			if (Name.Length > 0)
				return Name;

			// If Name is length 0, return "Unknown Operating System" instead of a blank string
			return "Unknown Operating System";
		}
		#endregion


		#region GetMemoryStatus()
		/// <summary>
		/// Retrieves the current status of memory
		/// </summary>
		/// <returns>A MEMORYSTATUSEX object containing the system's memory status, or
		/// null if the method could not retrieve the memory status</returns>
		public static MEMORYSTATUSEX GetMemoryStatus()
		{
			// Create the MEMORYSTATUSEX object and set the dsiplay to the memory information
			// that is returned.
			MEMORYSTATUSEX Status = new MEMORYSTATUSEX();

			// The native call fills Status in place, and a false return gives null instead of a
			// partly filled object.
			if (!Native.GlobalMemoryStatusEx(Status))
				return null;

			// If the memory displayed is 'null' then there was a problem retrieving memory
			return Status;
		}
		#endregion

		#region string CompactPath(string Path, int DesiredLength)
		/// <summary>
		/// Compacts a path to a certain length using the Windows API
		/// </summary>
		/// <returns>A compacted version of the path</returns>
		public static string CompactPath(string Path, int DesiredLength)
		{
			// A length of zero or less returns an empty string without calling the API.
			if (DesiredLength <= 0)
				return string.Empty;

			// PathCompactPathEx counts the terminating null in its maximum, so DesiredLength + 1
			// leaves room for DesiredLength visible characters. For example, 20 gives a
			// 21-character buffer and at most 20 characters of output.
			StringBuilder SB = new StringBuilder(DesiredLength + 1);
			Native.PathCompactPathEx(SB, Path, DesiredLength + 1, 0);
			return SB.ToString();
		}
		#endregion

		#region ulong MakeSignature(string Text)
		/// <summary>
		/// Creates a signature
		/// </summary>
		public static ulong MakeSignature(string Text)
		{
			// string.Copy throws ArgumentNullException on null, so Text must not be null.
			string Temp = string.Copy(Text);

			if (Temp.Length < 8)
			{
				// The text is cut or padded to exactly eight characters so the reader always has
				// eight bytes. For example, "ABC" becomes "ABC" followed by five spaces.
				Temp = Temp.PadRight(8, ' ');
			}
			else if (Temp.Length > 8)
			{
				Temp = Temp.Remove(8);
			}
			// ASCII turns every character outside 0 to 127 into '?', so each character gives
			// exactly one byte and the buffer is always eight bytes long.
			byte[] Buffer = Encoding.ASCII.GetBytes(Temp);

			MemoryStream Mem = new MemoryStream(Buffer, false);
			BinaryReader Reader = new BinaryReader(Mem);

			// ReadUInt64 reads the eight bytes as little-endian, so the first character becomes
			// the lowest byte. For example, "ABCDEFGH" gives 0x4847464544434241.
			ulong Signature = Reader.ReadUInt64();
			Reader.Close();
			return Signature;
		}
		#endregion


		#region string AddSpacesToEnum(Enum e)
		/// <summary>
		/// Adds spaces to an enum by checking for upper case letters.
		/// </summary>
		/// <param name="e">The Enum to add Space to Enum in</param>
		/// <returns>A string that contains the Enumeration's ToString() 
		/// result, with spaces added in between characters.</returns>
		public static string AddSpacesToEnum(System.Enum e)
		{
			return AddSpacesToEnum(e, ' ');
		}
		#endregion

		#region string AddSpacesToEnum(Enum e, char SpaceAlternative)
		/// <summary>
		/// Adds SpaceAlternative to an enum by checking for upper case letters.
		/// </summary>
		/// <param name="e">The Enum to add SpaceAlternative to Enum in</param>
		/// <param name="SpaceAlternative">An alternative character to use for spaces</param>
		/// <returns>A string that contains the Enumeration's ToString() 
		/// result, with SpaceAlternative added in between characters.</returns>
		public static string AddSpacesToEnum(System.Enum e, char SpaceAlternative)
		{
			string ReturnStr = "";
			string ReturnStr2 = "";
			int i = 0;
			char cur;
			// Inserts the separator before each capital except the first and last characters. For
			// example, "WindowsME" becomes "Windows ME", and the final E is not split off.
			for (i = 0; i < e.ToString().Length; i++)
			{
				cur = e.ToString()[i];

				if (char.IsUpper(cur) && i != 0 && i < e.ToString().Length - 1)
				{
					ReturnStr += SpaceAlternative;
				}
				ReturnStr += cur;
			}
			bool HadChar = false;
			// Puts one separator before each run of non-letters that does not already follow a
			// separator. For example, "WindowsNT351" becomes "Windows N T351" after the first loop
			// and "Windows N T 351" here.
			for (int j = 0; j < ReturnStr.Length; j++)
			{
				char c = ReturnStr[j];

				// HadChar stays true through consecutive non-letters, so the digits of one number
				// stay together.
				if (!char.IsLetter(c) && HadChar == false && c != SpaceAlternative)
				{
					ReturnStr2 += SpaceAlternative;
					HadChar = true;
				}
				else if (char.IsLetter(c) || c == SpaceAlternative)
				{
					HadChar = false;
				}
				ReturnStr2 += c;
			}
			return ReturnStr2;
		}
		#endregion

		#region System.Drawing.Bitmap GetScreenShot()
		/// <summary>
		/// Retrieves the a screenshot of the entire desktop.
		/// </summary>
		/// <returns>A bitmap that contains an image of the entire desktop, or null
		/// if the screen shot could not be completed.</returns>
		public static Bitmap GetScreenShot()
		{
			IntPtr hMemDc, hBitmap, hDc;
			int X, Y;

			// First, get a device context. Note that the SCREEN writes a DC (device context),
			// the SYSTEM BITMAP uses an IC (Information context)
			hDc = Native.GetDC(Native.GetDesktopWindow());

			// Now, Create a copy of that device context in memory
			hMemDc = Native.CreateCompatibleDC(hDc);

			// SM_CXSCREEN and SM_CYSCREEN give the primary display size in pixels, so the capture
			// is X by Y starting at 0,0 of that display.
			X = Native.GetSystemMetrics(TalveRa.Win32.Types.SystemMetric.SM_CXSCREEN);
			Y = Native.GetSystemMetrics(TalveRa.Win32.Types.SystemMetric.SM_CYSCREEN);

			// Fill the bitmap with a compatible bitmap
			hBitmap = Native.CreateCompatibleBitmap(hDc, X, Y);

			// CreateCompatibleBitmap returns zero when it fails, and in that case null is
			// returned.
			if (hBitmap != IntPtr.Zero)
			{
				// Set a System Bitmap of the compatible Image to the device
				// context (in memory)
				IntPtr hOldObject = Native.SelectObject(hMemDc, hBitmap);

				// Draw an image of the source device context to the in-memory
				// device context
				Native.BitBlt(hMemDc, 0, 0, X, Y, hDc, 0, 0, TernaryRasterOperations.SRCCOPY);

				// Copy the Image out of the in-memory device context
				Native.SelectObject(hMemDc, hOldObject);

				// Clean up
				Native.DeleteDC(hMemDc);
				// The old object is put back into hMemDc before the DC is deleted, so hBitmap is no
				// longer selected into any DC when the image is read from it.
				Native.ReleaseDC(Native.GetDesktopWindow(), hDc);

				// Get the bitmap object from the image handle
				Bitmap bmp = Image.FromHbitmap(hBitmap);
				// FromHbitmap makes a copy, so the native bitmap is no longer needed.
				Native.DeleteObject(hBitmap);

				return bmp;
			}
			return null;
		}
		#endregion

		#region bool BrowseTextFileImport(string Title, string InitialDirectory, ref DialogResult Result, ref string Text)
		/// <summary>
		/// This method opens a dialog box that allows the user to browse for a 
		/// text file. After the user opens a text file, this method stores the contents
		/// of the text file into the ref parameter 'Text'.
		/// </summary>
		/// <param name="Title">The title of the Open File Dialog</param>
		/// <param name="InitialDirectory">The initial directory the Open File Dialog will try to go
		/// to when it opens</param>
		/// <param name="Result">A Dialog Result that is set to the value of DialogResult
		/// after the Open File Dialog is done opening</param>
		/// <param name="Text">If everything goes well, this ref parameter is set to
		/// the contents of the file the user opened. If DialogResult is set to Cancel, or
		/// the method returns false, this ref parameter will not be set</param>
		/// <returns>Returns true if DialogResult is set to Cancel, or if everything
		/// ran according to plan. This method returns false if there was an error of some
		/// sort</returns>
		public static bool BrowseTextFileImport(string Title, string InitialDirectory, ref DialogResult Result, ref string Text)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.CheckFileExists = true;
			ofd.CheckPathExists = true;
			ofd.Multiselect = false;
			ofd.Title = Title;
			ofd.Filter = "Text Files (*.txt)|*.txt|All files (*.*)|*.*";
			ofd.FilterIndex = 0;
			ofd.InitialDirectory = InitialDirectory;
			Result = ofd.ShowDialog();
			// Only Cancel counts as backing out. Any other result goes on to read the file, and
			// Text is left unchanged on Cancel.
			if (Result == DialogResult.Cancel)
			{
				return true;
			}
			string Contents = "";
			StreamReader sr = null;
			try
			{
				// StreamReader detects the encoding from a byte order mark and otherwise uses
				// UTF-8.
				sr = new StreamReader(ofd.FileName);
				Contents = sr.ReadToEnd();
				sr.Close();
				sr.Dispose();
			}
			catch
			{
				// Any failure to open or read returns false and leaves Text as it was.
				return false;
			}
			// Text is assigned only after the whole file has been read.
			Text = Contents;
			return true;
		}
		#endregion

		#region bool BrowseTextFileExport(string Title, string InitialDirectory, ref DialogResult Result, string Text)
		/// <summary>
		/// This method opens a dialog box that allows the user to browse for a 
		/// text file. After the user closes a text file, thsi method stores the text in
		/// the Text param to a file chosen by the user.
		/// </summary>
		/// <param name="Title">The title of the Save File Dialog</param>
		/// <param name="InitialDirectory">The initial directory the Save File Dialog will try to go
		/// to when it opens</param>
		/// <param name="Result">A Dialog Result that is set to the value of DialogResult
		/// after the Save File Dialog is done opening</param>
		/// <param name="Text">The contents that would be saved to a file</param>
		/// <returns>Returns true if DialogResult is set to Cancel, or if everything
		/// ran according to plan. This method returns false if there was an error of some
		/// sort</returns>
		public static bool BrowseTextFileExport(string Title, string InitialDirectory, ref DialogResult Result, string Text)
		{
			SaveFileDialog sfd = new SaveFileDialog();
			sfd.CheckPathExists = true;
			sfd.Title = Title;
			sfd.Filter = "Text Files (*.txt)|*.txt|All files (*.*)|*.*";
			sfd.FilterIndex = 0;
			sfd.InitialDirectory = InitialDirectory;
			Result = sfd.ShowDialog();
			if (Result == DialogResult.Cancel)
			{
				return true;
			}
			StreamWriter sw = null;
			try
			{
				// This constructor overwrites an existing file and writes UTF-8 without a byte
				// order mark.
				sw = new StreamWriter(sfd.FileName);
				sw.Write(Text);
				sw.Close();
				sw.Dispose();
			}
			catch
			{
				// Any failure to create or write the file returns false.
				if (sw != null) sw.Close();
				return false;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// This method determines whether or no the application is running
		/// with Administrative rights
		/// </summary>
		/// <returns>True if the application is using Administrative rights,
		/// false if otherwise</returns>
		public static bool IsApplicationUsingAdminRights()
		{
			// Under UAC, an administrator running without elevation has a filtered token, so this
			// returns false until the process is elevated.
			return new System.Security.Principal.WindowsPrincipal(System.Security.Principal.WindowsIdentity.GetCurrent()).IsInRole(
				System.Security.Principal.WindowsBuiltInRole.Administrator
			);
		}
	}
}
