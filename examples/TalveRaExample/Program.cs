// Packs the files of a folder into an X3Zip archive, reopens it, lists and extracts its entries
// and checks their checksums; writes a resource file with a text and an image and reads both
// back; with /wizard, opens a window with a Wizard of two pages.
// Usage: TalveRaExample <folder> [/wizard]
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Windows.Forms;
using TalveRa.Wizard;
using TalveRa.X3Zip;
using TalveRa.X3Zip.Types;

namespace TalveRaExample
{
	/// <summary>
	/// Main validates the arguments and empties a fixed work folder under the temp path. It then
	/// runs the archive round trip and the resource round trip, so every output lands in that one
	/// folder and is replaced on the next run. The exit code is 0 only when both round trips
	/// succeed. The wizard window opens only after the console results are printed, and Main
	/// returns once that window closes.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] Args)
		{
			// Accepts one or two arguments. A second argument must be exactly "/wizard" (the check
			// is case-sensitive), and the first must name an existing folder.
			if (Args.Length < 1 || Args.Length > 2 || (Args.Length == 2 && Args[1] != "/wizard") || !Directory.Exists(Args[0]))
			{
				Console.Error.WriteLine("Usage: TalveRaExample <folder> [/wizard]");
				return 1;
			}
			// Trimming the trailing separator lets PackAndExtract cut relative paths with
			// Source.Length + 1. For example, "C:\Data\" becomes "C:\Data", so "C:\Data\a\b.txt"
			// yields "a\b.txt".
			string Source = Path.GetFullPath(Args[0]).TrimEnd(Path.DirectorySeparatorChar);
			string Work = Path.Combine(Path.GetTempPath(), "TalveRaExample");
			// The recursive delete clears archives and extracted copies left by an earlier run
			// before anything is written.
			if (Directory.Exists(Work))
				Directory.Delete(Work, true);
			Directory.CreateDirectory(Work);

			bool Good = PackAndExtract(Source, Path.Combine(Work, "Example." + Archive.DefaultExtension), Path.Combine(Work, "Extracted"));
			// Good is placed after the call so the resource round trip runs even when the archive
			// round trip failed.
			Good = WriteAndReadResources(Path.Combine(Work, "Example." + Resources.DefaultExtension), Path.Combine(Work, "Picture.png")) && Good;
			Console.WriteLine(Good ? "Round trip OK." : "Round trip FAILED.");

			if (Args.Length == 2)
				ShowWizard();
			return Good ? 0 : 1;
		}

		static bool PackAndExtract(string Source, string ArchiveFile, string Target)
		{
			Archive Zip = new Archive();
			if (!Zip.Open(ArchiveFile))
			{
				Console.Error.WriteLine("Could not create " + ArchiveFile);
				return false;
			}
			Zip.Name = Path.GetFileName(Source);
			foreach (string File in Directory.GetFiles(Source, "*", SearchOption.AllDirectories))
			{
				// The relative path is split into a name and a folder inside the archive.
				// "a\b.txt" gives "b.txt" in "a", and a top-level file gets the folder "".
				string Relative = File.Substring(Source.Length + 1);
				if (Zip.AddFile(File, Path.GetFileName(Relative), Path.GetDirectoryName(Relative), false) == null)
					Console.Error.WriteLine("Could not add " + Relative);
			}
			// Close saves the directory and header that the unsaved adds left to do.
			Zip.Close();
			Console.WriteLine("Packed " + Source + " into " + ArchiveFile + " (" + new FileInfo(ArchiveFile).Length + " bytes)");

			if (!Zip.Open(ArchiveFile, true))
			{
				Console.Error.WriteLine("Could not reopen " + ArchiveFile);
				return false;
			}
			Console.WriteLine("Archive \"" + Zip.Name + "\": " + Zip.TotalEntries + " entries, " + Zip.DataSizeOriginal + " bytes stored as " + Zip.DataSize);
			bool Good = true;
			// Folder entries are extracted but do not count toward Good. Only file entries are
			// verified.
			foreach (Entry e in Zip.Directory)
			{
				if (e.IsFolder)
				{
					Console.WriteLine("  folder " + e.Destination);
					Zip.Extract(e, Target);
					continue;
				}
				// A file passes only if Extract succeeds and the archive reports no checksum
				// failure for that entry.
				bool Extracted = Zip.Extract(e, Target) && !Zip.ChecksumFailed;
				string Copy = Path.Combine(Target, e.Destination);
				// Short-circuiting skips hashing the copy when extraction already failed.
				// Otherwise the MD5 of the extracted copy must match the MD5 of the source file at
				// the same relative path.
				bool Same = Extracted && TalveRa.X3Zip.Tools.ChecksumCompare(TalveRa.X3Zip.Tools.Checksum(Copy), TalveRa.X3Zip.Tools.Checksum(Path.Combine(Source, e.Destination)));
				Console.WriteLine("  " + e.Destination + ": " + e.SizeOriginal + " bytes, stored " + e.SizeStored + (e.Compressed ? " compressed" : "") + ", extracted " + (Same ? "OK" : "FAILED"));
				Good = Good && Same;
			}
			Zip.Close();
			Console.WriteLine("Extracted into " + Target);
			return Good;
		}

		static bool WriteAndReadResources(string ResourceFile, string PictureFile)
		{
			// The text includes the current time, so each run stores a different note.
			string Text = "Made by TalveRaExample on " + DateTime.Now;
			Bitmap Picture = new Bitmap(120, 60);
			using (Graphics g = Graphics.FromImage(Picture))
			using (Brush Fill = new LinearGradientBrush(new Rectangle(0, 0, 120, 60), Color.SteelBlue, Color.Gold, 0f))
			{
				g.FillRectangle(Fill, 0, 0, 120, 60);
				g.FillEllipse(Brushes.White, 40, 10, 40, 40);
			}

			Resources Writer = new Resources();
			if (!Writer.Open(ResourceFile) || !Writer.Add("Note", Text) || !Writer.Add("Picture", Picture))
			{
				Console.Error.WriteLine("Could not write " + ResourceFile);
				return false;
			}
			Writer.Close();

			Resources Reader = new Resources();
			Console.WriteLine(ResourceFile + " is a resource file: " + Reader.IsResourceFile(ResourceFile));
			if (!Reader.Open(ResourceFile, true))
			{
				Console.Error.WriteLine("Could not reopen " + ResourceFile);
				return false;
			}
			foreach (ResourceInfo Info in Reader.ResourceList)
				Console.WriteLine("  " + Info.Name + ": " + Info.TypeAsEnum + ", " + Info.DataSize + " bytes");
			string TextBack = Reader.ExtractText("Note");
			Bitmap PictureBack = Reader.ExtractBitmap("Picture");
			// Point (60,30) is the centre of the white circle and (5,5) lies in the gradient, so
			// both drawn regions are checked along with the size.
			bool Good = TextBack == Text && PictureBack != null && PictureBack.Size == Picture.Size &&
				PictureBack.GetPixel(60, 30).ToArgb() == Picture.GetPixel(60, 30).ToArgb() &&
				PictureBack.GetPixel(5, 5).ToArgb() == Picture.GetPixel(5, 5).ToArgb();
			// The image is saved after the verdict, so a failed save does not change the result.
			Reader.ExtractBitmapToFile("Picture", PictureFile, System.Drawing.Imaging.ImageFormat.Png);
			Reader.Close();
			Console.WriteLine("Text read back: \"" + TextBack + "\"");
			Console.WriteLine("Image read back and saved to " + PictureFile + ": " + (Good ? "OK" : "FAILED"));
			return Good;
		}

		static void ShowWizard()
		{
			Form Window = new Form();
			Window.Text = "TalveRa Wizard";
			Window.ClientSize = new Size(500, 426);
			TalveRa.Wizard.Wizard Steps = new TalveRa.Wizard.Wizard();
			Steps.Dock = DockStyle.Fill;
			Steps.BrandText = "TalveRaExample";
			WizardPage First = new WizardPage();
			First.PageName = "Welcome";
			First.PageDescription = "The first of two pages.";
			First.Controls.Add(new Label { Text = "Press Next to go on.", Location = new Point(20, 20), AutoSize = true });
			WizardPage Second = new WizardPage();
			Second.PageName = "Done";
			Second.PageDescription = "The last page: Next closes the window.";
			Second.ButtonTextNext = "&Finish";
			Second.Controls.Add(new Label { Text = "Press Finish to close, or Previous to go back.", Location = new Point(20, 20), AutoSize = true });
			Steps.Pages.Add(First, false);
			Steps.Pages.Add(Second, false);
			// Shown holds the page last reported as activated. The Next handler uses it to tell
			// whether Finish was pressed.
			WizardPage Shown = null;
			Steps.WizardPageActivatedEvent += e => { Shown = e.ActivePage; Console.WriteLine("Page shown: " + e.ActivePage.PageName); };
			// Next on the second page closes the window instead of moving on. Cancel is never set,
			// so earlier pages advance normally.
			Steps.WizardNextEvent += e => { if (Shown == Second) Window.Close(); };
			Steps.WizardCancelEvent += (s, e) => Window.Close();
			Window.Controls.Add(Steps);
			// This call blocks until the window is closed by Finish, Cancel or the user.
			Application.Run(Window);
		}
	}
}
