using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Cobalt.Tests
{
	/// <summary>Tests that share Program's static state run one at a time.</summary>
	[CollectionDefinition("Program", DisableParallelization = true)]
	public class ProgramCollection
	{
	}

	internal static class Windows
	{
		/// <summary>
		/// Loads the activation, then the trial, as Program.Main does, and starts the trial, as the
		/// Trial button does, when none is started.
		/// </summary>
		public static void StartTrial()
		{
			Assert.True(Program.Activation.LoadFromRegistry(@"HKLM\Software\IXRONIX Software & Development\Cobalt", "Product Key", "Activation Tag",
				Path.Combine(Program.Settings.ApplicationFolder, "Cobalt.ADatabase.bin")));
			Assert.True(Program.TrialActivation.Load(@"HKLM\Software\IXRONIX Software & Development\Cobalt", "Trial",
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Cobalt\Cobalt.TInformation.bin"), 30));
			if (!Program.TrialActivation.IsTrialActivated)
				Assert.True(Program.TrialActivation.Activate());
			Assert.False(Program.TrialActivation.IsExpired);
		}

		/// <summary>
		/// Runs Show, which opens a modal window, and from a timer on the window's thread runs one
		/// step a tick once a window of type T is shown. A step that fails, or a window still open
		/// after 20 seconds, closes every open form, so no test hangs on a modal box. A message box that
		/// Mono's file dialog opens over itself is not closed so.
		/// </summary>
		public static void Drive<T>(Action Show, params Action<T>[] Steps) where T : Form
		{
			Exception Failure = null;
			int Step = 0, Ticks = 0;
			Timer Timer = new Timer();
			Timer.Interval = 100;
			Timer.Tick += delegate
			{
				if (++Ticks > 200 && Failure == null)
					Failure = new TimeoutException("Still open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(Open => Open.GetType().Name + " \"" + Open.Text + "\"")));
				T Window = null;
				foreach (Form Open in Application.OpenForms)
					if (Open is T && Open.Visible)
						Window = (T)Open;
				try
				{
					if (Failure == null && Window != null && Step < Steps.Length)
						Steps[Step++](Window);
				}
				catch (Exception e)
				{
					Failure = e;
				}
				if (Failure != null)
				{
					foreach (Form Open in Application.OpenForms.Cast<Form>().ToArray())
						Open.Close();
				}
			};
			Timer.Start();
			try
			{
				Show();
			}
			finally
			{
				Timer.Dispose();
			}
			if (Failure != null)
				throw new Exception("Driving " + typeof(T).Name + " failed", Failure);
			Assert.Equal(Steps.Length, Step);
		}

		/// <summary>Finds a control anywhere below Parent by name.</summary>
		public static T Find<T>(Control Parent, string Name) where T : Control
		{
			return (T)Parent.Controls.Find(Name, true)[0];
		}
	}
}
