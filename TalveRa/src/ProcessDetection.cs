using System;
using System.Diagnostics;

namespace TalveRa
{
	/// <summary>
	/// Enables a system to detect its application running on the running system. For example, this
	/// can detect if it is the only application running and can act accordingly.
	/// </summary>
	/// <example>
	/// if (ProcessDetection.Detect() == true)
	/// {
	///		//Another instance of this program is already running.
	/// }
	/// else
	/// {
	///		//No other instance of this program is running.
	/// }
	/// </example>
	public class ProcessDetection
	{
		/// <summary>
		/// Return the current process information of the running application (Process name).
		/// </summary>
		public static Process CurrentProcess
		{
			get
			{
				// This creates a new Process object on every call, and both Detect loops call it
				// once per process.
				return Process.GetCurrentProcess();
			}
		}

		/// <summary>
		/// Retrieve the current path module (App.exe).
		/// </summary>
		/// <remarks>
		/// This will return the path that the current exe was launched from. This allows the exe to uniquely
		/// identify its actual process.
		/// </remarks>
		public static string CurrentModuleFile
		{
			get
			{
				try
				{
					// MainModule can throw, for example on access denied. The result is then "",
					// and DetectModule treats "" as not running.
					return Process.GetCurrentProcess().MainModule.FileName;
				}
				catch
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Return the name of the current application that is executing (exe name only).
		/// </summary>
		public static string CurrentProcessName
		{
			get
			{
				try
				{
					return Process.GetCurrentProcess().ProcessName;
				}
				catch
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Detect if this application is the only one running of its kind.
		/// </summary>
		/// <returns>False if this application is the only instance of this application currently running</returns>
		public static bool Detect()
		{
			return Detect(ProcessDetection.CurrentProcessName);
		}

		/// <summary>
		/// Detect if the specified application (exe name only) is running on the system.
		/// </summary>
		/// <param name="ProcessName"></param>
		/// <returns>True if it is running, else false if it is not.</returns>
		public static bool Detect(string ProcessName)
		{
			//If the process name is bad, then that application most likely isn't on the system.
			if (ProcessName.Length <= 0)
			{
				// An empty name gives false, and a null name throws.
				return false;
			}

			//Obtain a list of processes on the local machine with the correct program...
			Process[] Programs = Process.GetProcessesByName(ProcessName);
			int Count = 0;

			//Count the processes.
			foreach (Process p in Programs)
			{
				//Make sure this isn't the current process.
				if (p.Id != ProcessDetection.CurrentProcess.Id)
				{
					Count++;
				}
			}

			if (Count <= 0)
			{
				return false;
			}

			//It is running
			return true;
		}

		/// <summary>
		/// Detect if this application is the only one running of its kind.
		/// </summary>
		/// <returns>False if this application is the only instance of this application currently running</returns>
		/// <remarks>
		/// This checks the file path. No two applications can have the same path! It uses the application path
		/// as it was launched to compair all other instances of the program.
		/// </remarks>
		public static bool DetectModule()
		{
			return DetectModule(ProcessDetection.CurrentModuleFile);
		}

		/// <summary>
		/// Detect if the specified application file is running on the system.
		/// </summary>
		/// <param name="ModuleFile">The application file path (Path\App.exe)</param>
		/// <returns>True if it is running, else false if it is not.</returns>
		/// <remarks>
		/// This checks the file path. No two applications can have the same path! It uses the application path
		/// as it was launched to compair all other instances of the program.
		/// </remarks>
		public static bool DetectModule(string ModuleFile)
		{
			//If the process name is bad, then that application most likely isn't on the system.
			if (ModuleFile.Length <= 0)
			{
				return false;
			}

			//Obtain a list of processes on the local machine with the correct program...
			Process[] Programs = Process.GetProcesses();
			int Count = 0;

			//Count the processes.
			foreach (Process p in Programs)
			{
				//Make sure this isn't the current process.
				if (p.Id != ProcessDetection.CurrentProcess.Id)
				{
					//Reset the path...
					string ProcessModuleFile = "";
					
					//Try to obtain the file path
					try
					{
						// Processes skipped here never count as matches, so an instance the caller
						// cannot inspect goes unseen.
						ProcessModuleFile = p.MainModule.FileName;
					}
					catch
					{
						//Process.MainModule can fail for a process launched by another user.
						//Lets try the next process...
						continue;
					}

					//Compare. Ingore case since we don't want to get application by creating A.exe while trying to kill a.exe from working. Its best
					//to rule this one out before relying on windows to do so.
					if(String.Compare(ProcessModuleFile, ModuleFile, true) == 0)
					{
						Count++;
					}
				}
			}

			//Check the result...
			if (Count <= 0)
			{
				return false;
			}

			//It is running
			return true;
		}
	}
}
