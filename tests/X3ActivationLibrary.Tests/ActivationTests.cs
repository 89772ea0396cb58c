/*
 * Exercises the trial and local activation classes against a GUID-named key under the current user
 * and a temporary file, and removes both afterwards. The trial test starts a trial and reloads it
 * to read its length and remaining days. It then deletes the file while the key remains, and that
 * trial reports as evaded and expired. The local test writes a key code and tag to the registry
 * and reads them back without activating.
 */
using System;
using System.IO;
using Microsoft.Win32;
using X3ActivationLibrary.Activation;
using Xunit;

namespace X3ActivationLibrary.Tests
{
	public class ActivationTests
	{
		[Fact]
		public void TrialStartsOnceIsSeenAgainAndAMissingFileCountsAsEvaded()
		{
			string Key = @"HKCU\Software\X3ActivationTests\" + Guid.NewGuid().ToString("N");
			string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string File = Path.Combine(Folder, "Trial.bin");
			try
			{
				TrialActivation Trial = new TrialActivation();
				// Load is given 30 and Activate 14, and the length read back is 14.
				Assert.True(Trial.Load(Key, "Trial", File, 30));
				Assert.False(Trial.IsTrialActivated);
				Assert.True(Trial.Activate(14));
				// A second Activate on a started trial fails.
				Assert.False(Trial.Activate(14));

				TrialActivation Again = new TrialActivation();
				Assert.True(Again.Load(Key, "Trial", File, 30));
				Assert.True(Again.IsTrialActivated);
				Assert.Equal(14u, Again.TrialLength);
				// Right after starting, all 14 days remain.
				Assert.Equal(14, Again.TrialRemaining);
				Assert.True(Again.Check());
				Assert.False(Again.IsExpired);

				System.IO.File.Delete(File);
				TrialActivation Evaded = new TrialActivation();
				Assert.True(Evaded.Load(Key, "Trial", File, 30));
				Assert.True(Evaded.IsTrialEvaded);
				Assert.True(Evaded.IsExpired);
				Assert.False(Evaded.Check());
			}
			finally
			{
				// With false, the cleanup does not throw when the key was never created.
				Registry.CurrentUser.DeleteSubKeyTree(Key.Substring(5), false);
				Directory.Delete(Folder, true);
			}
		}

		[Fact]
		public void KeyCodeAndTagGoToTheRegistryAndBackWithoutActivating()
		{
			string Key = @"HKCU\Software\X3ActivationTests\" + Guid.NewGuid().ToString("N");
			string KeyFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".bin");
			try
			{
				LocalActivation Fresh = new LocalActivation();
				Assert.True(Fresh.LoadFromRegistry(Key, "Product Key", "Activation Tag", KeyFile));
				// An empty key loads twice without failing and gives an empty key code.
				Assert.True(Fresh.LoadFromRegistry(Key, "Product Key", "Activation Tag", KeyFile));
				Assert.Equal("", Fresh.KeyCode);
				Assert.False(Fresh.IsActivated);

				LocalActivation Saved = new LocalActivation();
				// Load only sets values in memory. IsActivated stays false even after saving and
				// reloading them.
				Saved.Load("ACDE FGHJKL MNPQ RSTV WXYZ", new byte[] { 1, 2, 3 }, KeyFile);
				Assert.True(Saved.SaveToRegistry(Key, "Product Key", "Activation Tag"));

				LocalActivation Loaded = new LocalActivation();
				Assert.True(Loaded.LoadFromRegistry(Key, "Product Key", "Activation Tag", KeyFile));
				Assert.Equal("ACDE FGHJKL MNPQ RSTV WXYZ", Loaded.KeyCode);
				Assert.Equal(new byte[] { 1, 2, 3 }, Loaded.ActivationTag);
				// The file path given to LoadFromRegistry is kept as KeyCodeDatabaseFile.
				Assert.Equal(KeyFile, Loaded.KeyCodeDatabaseFile);
				Assert.False(Loaded.IsActivated);
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(Key.Substring(5), false);
			}
		}
	}
}
