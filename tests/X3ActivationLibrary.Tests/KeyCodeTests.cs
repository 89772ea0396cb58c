/*
 * Exercises the key code builder and its entry control. It covers formatting, validating and
 * unformatting keys, generating a binary or CSV key file with progress events, saving and loading
 * project settings, and the control's change event as its groups fill. The static calls use 5, 4,
 * 4, 6, the same layout the generated keys follow. That layout is a 4-character group, a
 * 6-character group and three more of 4.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using X3ActivationLibrary.KeyCode;
using X3ActivationLibrary.KeyCode.Events;
using X3ActivationLibrary.KeyCode.Types;
using Xunit;

namespace X3ActivationLibrary.Tests
{
	public class KeyCodeTests
	{
		[Fact]
		public void KeyIsFormattedValidatedAndUnformatted()
		{
			KeyCodeBuilder Builder = new KeyCodeBuilder(null);
			Builder.GroupSeperator = GroupSeperatorEnum.Hyphen;
			string Key = Builder.GenerateKeyCode();
			Assert.Matches("^[A-Z0-9]{4}-[A-Z0-9]{6}(-[A-Z0-9]{4}){3}$", Key);
			string Plain = KeyCodeBuilder.UnformatKeyCode(Key);
			// Unformatting drops the four hyphens, leaving 4 + 6 + 3 × 4 = 22 characters.
			Assert.Equal(22, Plain.Length);
			// Formatting upper-cases its input, so lowercase text gives back the same key.
			Assert.Equal(Key, Builder.FormatKeyCode(Plain.ToLower()));
			// A valid key comes back in the builder's hyphen format whatever separator it was
			// typed with. An invalid one, here a character short, gives null.
			Assert.Equal(Key, Builder.IsKeyCodeValid(Key.Replace('-', ' ')));
			Assert.Null(Builder.IsKeyCodeValid(Key.Substring(1)));
			// One extra character makes the length wrong for the layout.
			Assert.False(KeyCodeBuilder.IsKeyCodeValid(5, 4, 4, 6, GroupSeperatorEnum.Default, Plain + "A"));
			// Default stands for a space.
			Assert.Equal(Key.Replace('-', ' '), KeyCodeBuilder.FormatKeyCode(5, 4, 4, 6, GroupSeperatorEnum.Default, Plain));
		}

		[Fact]
		public void GeneratedFileHoldsTheReportedKeysAndNoOther()
		{
			string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Folder);
			using (Form Owner = new Form())
			{
				// Creating the owner's handle lets events raised through it reach this thread,
				// where the DoEvents loop below runs them.
				IntPtr Handle = Owner.Handle;
				KeyCodeBuilder Builder = new KeyCodeBuilder(Owner);
				Builder.FileFormat = FileFormat.Binary;
				Builder.NumberOfKeysNeeded = 20;
				Builder.KeyCodeFile = Path.Combine(Folder, "Keys.bin");
				List<string> Reported = null;
				List<int> Progress = new List<int>();
				Builder.EventKeyCodeFileBuild += delegate(EventKeyCodeFileBuildArgs Args)
				{
					if (Args.EventType == EventKeyCodeFileBuildType.Generating)
						Progress.Add(Args.KeyCodeList.Count);
					if (Args.EventType == EventKeyCodeFileBuildType.Finished)
						Reported = Args.KeyCodeList;
				};
				Assert.True(Builder.GenerateKeyCodeFiles());
				// Up to 200 rounds of message pumping wait for the Finished event.
				for (int I = 0; I < 200 && Reported == null; I++)
					Application.DoEvents();
				Assert.Equal(20, Reported.Count);
				// Each progress event holds the keys made so far, as they were when it was raised.
				Assert.Equal(Enumerable.Range(1, 20), Progress);
				foreach (string Key in Reported)
					Assert.True(KeyCodeBuilder.IsKeyCodeInFile(Key, false, Builder.KeyCodeFile));
				// Passing the key's MD5KeyCode form with true also finds it in the file.
				Assert.True(KeyCodeBuilder.IsKeyCodeInFile(KeyCodeBuilder.MD5KeyCode(Reported[0]), true, Builder.KeyCodeFile));
				// A newly generated key is not in the file.
				Assert.False(KeyCodeBuilder.IsKeyCodeInFile(Builder.GenerateKeyCode(), false, Builder.KeyCodeFile));
			}

			// Without an owner form the events come on the generating thread.
			KeyCodeBuilder Unowned = new KeyCodeBuilder(null);
			Unowned.NumberOfKeysNeeded = 3;
			Unowned.KeyCodeFile = Path.Combine(Folder, "Keys.csv");
			List<EventKeyCodeFileBuildType> Events = new List<EventKeyCodeFileBuildType>();
			Unowned.EventKeyCodeFileBuild += delegate(EventKeyCodeFileBuildArgs Args) { Events.Add(Args.EventType); };
			Assert.True(Unowned.GenerateKeyCodeFiles());
			// GenerateKeyCodeFiles returns only after every event has run in order. That order is
			// Initializing, one Generating for each of the 3 keys, then Finished.
			Assert.Equal("Initializing Generating Generating Generating Finished", string.Join(" ", Events));
			Directory.Delete(Folder, true);
		}

		[Fact]
		public void ProjectFileSavesAndLoadsItsSettings()
		{
			string File = Path.GetTempFileName();
			KeyCodeBuilder Saved = new KeyCodeBuilder(null);
			Saved.ElementsPerGroup = 5;
			Saved.TotalGroups = 6;
			Saved.FirstPrefix = "ACDEF";
			Saved.SecondPrefixBasedOnDate = false;
			Saved.SecondPrefix = "GHJ";
			Saved.UseGroupSeperator = false;
			Saved.GroupSeperator = GroupSeperatorEnum.Comma;
			Saved.NumberOfKeysNeeded = 42;
			Saved.KeyCodeFile = "/tmp/keys.csv";
			Saved.FileFormat = FileFormat.CSV;
			Saved.UseBinaryMD5 = true;
			Assert.True(Saved.SaveProject(File));

			KeyCodeBuilder Loaded = new KeyCodeBuilder(null);
			Assert.True(Loaded.LoadProject(File));
			// Every saved setting comes back, and ProjectFile becomes the path loaded from.
			Assert.Equal(new object[] { 5, 6, "ACDEF", "GHJ", false, false, GroupSeperatorEnum.Comma, 42u, "/tmp/keys.csv", FileFormat.CSV, true, File },
				new object[] { Loaded.ElementsPerGroup, Loaded.TotalGroups, Loaded.FirstPrefix, Loaded.SecondPrefix, Loaded.SecondPrefixBasedOnDate, Loaded.UseGroupSeperator,
					Loaded.GroupSeperator, Loaded.NumberOfKeysNeeded, Loaded.KeyCodeFile, Loaded.FileFormat, Loaded.UseBinaryMD5, Loaded.ProjectFile });

			// A file of 16 zero bytes is rejected, so LoadProject returns false.
			System.IO.File.WriteAllBytes(File, new byte[16]);
			Assert.False(Loaded.LoadProject(File));
			System.IO.File.Delete(File);
		}

		[Fact]
		public void ControlReportsAValidKeyOnceAllGroupsAreFilled()
		{
			// SeperateKeyCode with the same layout splits a generated key into its five groups.
			string[] Groups = KeyCodeBuilder.SeperateKeyCode(5, 4, 4, 6, new KeyCodeBuilder(null).GenerateKeyCode());
			using (KeyCodeControl Control = new KeyCodeControl())
			{
				Control.FirstPrefixLength = 4;
				Control.SecondPrefixLength = 6;
				Control.GroupSeperator = GroupSeperatorEnum.Hyphen;
				EventKeyCodeChangedArgs Last = null;
				Control.EventKeyCodeChanged += delegate(EventKeyCodeChangedArgs Args) { Last = Args; };

				// A resize snaps back and keeps what was typed; a setup change puts new boxes in
				// place of the old ones, which are disposed.
				TextBox First = (TextBox)Control.Controls["KeyCodeText0"];
				First.Text = Groups[0];
				Size Built = Control.Size;
				Control.Size = new Size(Built.Width + 100, Built.Height + 10);
				Assert.Equal(Built, Control.Size);
				Assert.Equal(Groups[0], Control.Controls["KeyCodeText0"].Text);
				Control.GroupSpacing = 3;
				Assert.True(First.IsDisposed);

				for (int I = 0; I < Groups.Length; I++)
				{
					Control.Controls["KeyCodeText" + I].Text = Groups[I];
					if (I < Groups.Length - 1)
					{
						// Until the last box is filled, the event reports invalid with an empty
						// key code.
						Assert.False(Last.Valid);
						Assert.Equal("", Last.KeyCode);
					}
				}
				Assert.True(Last.Valid);
				// The full key is the groups joined by the chosen hyphen.
				Assert.Equal(string.Join("-", Groups), Last.KeyCode);
				Assert.Equal(Last.KeyCode, Control.KeyCode);

				Control.StatusImageHideWaiting = true;
				// Once StatusImageHideWaiting is set, the designer sees it as a value to
				// serialise.
				Assert.True(TypeDescriptor.GetProperties(Control)["StatusImageHideWaiting"].ShouldSerializeValue(Control));
			}
		}
	}
}
