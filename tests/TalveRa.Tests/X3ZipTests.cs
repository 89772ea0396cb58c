/*
 * Exercises the X3Zip archive and resource formats end to end on real files. Each test instance
 * gets its own folder under the temp path, created in the constructor and deleted recursively in
 * Dispose, which xUnit calls after every test, so the files of one test never meet another's.
 */
using System;
using System.Drawing;
using System.IO;
using TalveRa.X3Zip;
using Xunit;

namespace TalveRa.Tests
{
	public class X3ZipTests : IDisposable
	{
		private string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

		public X3ZipTests()
		{
			Directory.CreateDirectory(Folder);
		}

		public void Dispose()
		{
			Directory.Delete(Folder, true);
		}

		private static byte[] Block(int Length)
		{
			byte[] Data = new byte[Length];
			// The pattern repeats every seven bytes (i = 3 gives 93, i = 7 gives 0 again), so it
			// compresses well; the largest value, 6 × 31 = 186, fits in a byte.
			for (int i = 0; i < Length; i++)
				Data[i] = (byte)(i % 7 * 31);
			return Data;
		}

		[Fact]
		public void ArchiveIsSavedReopenedAndExtractedByteIdentical()
		{
			string Source = Path.Combine(Folder, "small.txt");
			File.WriteAllText(Source, "small file");
			string ArchiveFile = Path.Combine(Folder, "test.x3z");
			Archive Writer = new Archive();
			Assert.True(Writer.Open(ArchiveFile));
			Assert.NotNull(Writer.AddFile(Source, "small.txt", "Docs"));
			Assert.True(Writer.AddData(new MemoryStream(Block(3000)), "block.bin", "Docs/Sub").Compressed);
			Writer.Close();

			Archive Reader = new Archive();
			Assert.True(Reader.Open(ArchiveFile, true));
			Assert.False(Reader.IsNew);
			Assert.True(Reader.IsEntry("block.bin", "Docs/Sub"));
			// This holds only if at least one entry was actually stored compressed.
			Assert.True(Reader.DataSize < Reader.DataSizeOriginal);
			string Output = Path.Combine(Folder, "out");
			Assert.True(Reader.ExtractAll(Output));
			Assert.False(Reader.ChecksumFailed);
			Reader.Close();
			Assert.Equal("small file", File.ReadAllText(Path.Combine(Output, "Docs", "small.txt")));
			Assert.Equal(Block(3000), File.ReadAllBytes(Path.Combine(Output, "Docs", "Sub", "block.bin")));
		}

		[Fact]
		public void FileThatIsNoArchiveOrIsDamagedIsRefusedAndReleased()
		{
			string Plain = Path.Combine(Folder, "plain.txt");
			File.WriteAllText(Plain, "not an archive");
			Archive Text = new Archive();
			Assert.False(Text.Open(Plain, true));
			Assert.False(Text.IsOpen);

			// The reserved data's length field, 16 bytes from the end, damaged to claim 2 GB.
			string Damaged = Path.Combine(Folder, "damaged.x3z");
			Archive Zip = new Archive();
			// Opening a path that does not exist yet and closing it writes an empty archive, which
			// is then damaged.
			Assert.True(Zip.Open(Damaged));
			Zip.Close();
			byte[] Bytes = File.ReadAllBytes(Damaged);
			BitConverter.GetBytes(int.MaxValue).CopyTo(Bytes, Bytes.Length - 16);
			File.WriteAllBytes(Damaged, Bytes);
			// The same instance is reused after Close, and the failed Open must leave it closed.
			Assert.False(Zip.Open(Damaged, true));
			Assert.False(Zip.IsOpen);
		}

		[Fact]
		public void ExistingEntryIsRefused()
		{
			Archive Zip = new Archive();
			Assert.True(Zip.Open(Path.Combine(Folder, "twice.x3z")));
			Assert.NotNull(Zip.AddData(new MemoryStream(Block(10)), "a.bin", "Data"));
			// Differs only in case from the first entry, so names and folders are expected to
			// compare without regard to case.
			Assert.Null(Zip.AddData(new MemoryStream(Block(20)), "A.BIN", "data"));
			Assert.Null(Zip.AddFolder("Data", ""));
			// Adding a.bin already created the folder Data, so the two entries are a.bin and that
			// folder.
			Assert.Equal(2, Zip.TotalEntries);
			Zip.Close();
		}

		[Fact]
		public void ResourceFileRoundTripsTextDataAndImage()
		{
			string ResourceFile = Path.Combine(Folder, "test.x3r");
			Bitmap Picture = new Bitmap(3, 2);
			Picture.SetPixel(2, 1, Color.FromArgb(255, 10, 200, 30));
			Resources Writer = new Resources();
			Assert.True(Writer.Open(ResourceFile));
			Assert.True(Writer.Add("Text", "Hello, resources"));
			Assert.True(Writer.Add("Data", Block(700)));
			Assert.True(Writer.Add("Image", Picture));
			Writer.Close();

			Resources Reader = new Resources();
			Assert.True(Reader.IsResourceFile(ResourceFile));
			Assert.True(Reader.Open(ResourceFile));
			Assert.Equal("Hello, resources", Reader.ExtractText("Text"));
			Assert.Equal(Block(700), Reader.ExtractBinary("Data"));
			Assert.Null(Reader.ExtractText("Data"));
			Bitmap Back = Reader.ExtractBitmap("Image");
			Assert.Equal(new Size(3, 2), Back.Size);
			Assert.Equal(Color.FromArgb(255, 10, 200, 30).ToArgb(), Back.GetPixel(2, 1).ToArgb());
			Reader.Close();

			string Plain = Path.Combine(Folder, "plain.x3z");
			Archive Zip = new Archive();
			Assert.True(Zip.Open(Plain));
			Zip.Close();
			// A file written by Archive must be rejected both by the check and by Open.
			Assert.False(Reader.IsResourceFile(Plain));
			Assert.False(Reader.Open(Plain));
		}

		[Fact]
		public void ZipCompressesAndRestoresABuffer()
		{
			byte[] Packed = null;
			byte[] Restored = null;
			// The third argument sets the direction: true compresses into Packed and false
			// restores into Restored, with Zip creating each buffer through ref.
			Assert.True(TalveRa.X3Zip.Tools.Zip(Block(5000), ref Packed, true));
			Assert.True(Packed.Length < 5000);
			Assert.True(TalveRa.X3Zip.Tools.Zip(Packed, ref Restored, false));
			Assert.Equal(Block(5000), Restored);
		}
	}
}
