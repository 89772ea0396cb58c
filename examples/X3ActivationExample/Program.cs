// Builds a key code file with KeyCodeBuilder and checks keys against it; given a portal address,
// logs in to the activation portal and adds an account.
// Usage: X3ActivationExample <folder> [<portal address> <user> <password>]
using System;
using System.IO;
using X3ActivationLibrary.KeyCode;
using X3ActivationLibrary.KeyCode.Types;
using X3ActivationLibrary.Portal;
using X3ActivationLibrary.Portal.Types;

namespace X3ActivationExample
{
	class Program
	{
		static int Main(string[] Args)
		{
			if (Args.Length != 1 && Args.Length != 4)
			{
				Console.Error.WriteLine("Usage: X3ActivationExample <folder> [<portal address> <user> <password>]");
				return 1;
			}

			// No owner form: without a handler for its events the builder runs on this thread alone.
			KeyCodeBuilder Builder = new KeyCodeBuilder(null);
			Builder.FileFormat = FileFormat.All;
			Builder.NumberOfKeysNeeded = 5;
			Builder.KeyCodeFile = Path.Combine(Path.GetFullPath(Args[0]), "ExampleKeys.bin");
			if (!Builder.GenerateKeyCodeFiles())
			{
				Console.Error.WriteLine("Could not build the key code file.");
				return 1;
			}
			string[] Keys = File.ReadAllText(Path.ChangeExtension(Builder.KeyCodeFile, "txt")).Split('\n');
			Console.WriteLine("Keys written to " + Builder.KeyCodeFile + ":");
			foreach (string Key in Keys)
				Console.WriteLine("  " + Key);
			string Other = Builder.GenerateKeyCode();
			Console.WriteLine(Keys[0] + " in the file: " + KeyCodeBuilder.IsKeyCodeInFile(Keys[0], false, Builder.KeyCodeFile));
			Console.WriteLine(Other + " in the file: " + KeyCodeBuilder.IsKeyCodeInFile(Other, false, Builder.KeyCodeFile));

			if (Args.Length == 1)
				return 0;

			Client Portal = new Client();
			if (!Portal.Login(Args[2], Args[3], Args[1]))
			{
				Console.Error.WriteLine("Login failed: " + Portal.FailInfo);
				return 1;
			}
			Console.WriteLine("Logged in to \"" + Portal.PortalName + "\" (version " + Portal.PortalVersion + ") at " + Portal.WebAddress);
			PrintAccounts(Portal);
			if (!Portal.AccountNew("example", "example password", false))
			{
				Console.Error.WriteLine("Could not add the account: " + Portal.FailInfo);
				return 1;
			}
			Console.WriteLine("Added the account \"example\".");
			PrintAccounts(Portal);
			return 0;
		}

		static void PrintAccounts(Client Portal)
		{
			Console.WriteLine("Accounts:");
			foreach (Account A in Portal.AccountList)
				Console.WriteLine("  " + A.User + (A.IsSuperAdmin ? " (super administrator)" : ""));
		}
	}
}
