using System;
using System.IO;
using System.Threading;
using CobaltLibrary;
using CobaltLibrary.Events;
using CobaltLibrary.Types;

namespace CobaltLibrary.Tests
{
	/// <summary>
	/// An engine joined as Cobalt joins it, with its configuration, alerts and log in a temporary
	/// folder. New backups are in edit mode and scheduled tomorrow, so the engine's timer leaves
	/// them alone and each test decides when one runs.
	/// </summary>
	public abstract class EngineFixture : IDisposable
	{
		protected readonly string Folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		protected Engine Engine;

		protected string ConfigurationFile { get { return Path.Combine(Folder, "Settings", "Configuration.XML"); } }
		protected string Target { get { return Path.Combine(Folder, "Target"); } }

		protected EngineFixture()
		{
			Directory.CreateDirectory(Folder);
			Engine = StartEngine();
		}

		protected Engine StartEngine()
		{
			Engine Started = new Engine();
			if (!Started.Initialize(null, ConfigurationFile, Target, 5, true))
				throw new InvalidOperationException("The engine did not start.");
			return Started;
		}

		public void Dispose()
		{
			Engine.UnInitialize();
			if (Engine.CobaltLog.IsOpen)
				Engine.CobaltLog.Close();
			Directory.Delete(Folder, true);
		}

		/// <summary>
		/// Makes a folder named Name holding Files (paths below it, each with its own path as text)
		/// and a backup of it into Target.
		/// </summary>
		protected Backup NewBackup(string Name, params string[] Files)
		{
			string Source = Path.Combine(Folder, "Source", Name);
			Directory.CreateDirectory(Source);
			foreach (string File in Files)
				Write(Path.Combine(Source, File), File);
			Backup b = Engine.CobaltFile.CreateBackup(Name, "Test backup", true);
			b.ScheduledTime = DateTime.Now.AddDays(1);
			b.CreateItem(Source);
			b.BackupTarget.Path = Target;
			return b;
		}

		protected static void Write(string File, string Text)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(File));
			System.IO.File.WriteAllText(File, Text);
		}

		/// <summary>
		/// Starts b and, when it started, waits for EventBackupEnded and for the engine to be free.
		/// </summary>
		protected StartBackupResult Run(Backup b)
		{
			ManualResetEvent Ended = new ManualResetEvent(false);
			EventBackupEndedDelegate Handler = delegate { Ended.Set(); };
			Engine.EventBackupEnded += Handler;
			StartBackupResult Result = Engine.StartBackup(b);
			if (Result == StartBackupResult.Success)
			{
				Ended.WaitOne(10000);
				SpinWait.SpinUntil(() => !Engine.IsBackupInProgress, 5000);
			}
			Engine.EventBackupEnded -= Handler;
			return Result;
		}
	}
}
