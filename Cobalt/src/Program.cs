/*
 * Starts the application: it reads startup switches, loads settings and activation state, and
 * demands activation or a running trial before opening the main window. Switches come from the
 * command line, or only from parameters.txt in the starting working directory when that file
 * exists. The static fields hold state shared across the program, and ShowActivation is public so
 * other windows can reopen the activation dialog with themselves as owner. After the main window
 * closes, the engine is shut down and the settings are saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CobaltLibrary;
using X3ActivationLibrary.Activation;

namespace Cobalt {
    internal static class Program {
        public static CobaltSettings Settings = new CobaltSettings();
        public static CobaltSplashForm Splash = null;
        public static CobaltMainForm CobaltMainForm = null;
        public static Engine CobaltEngine = new Engine();
        public static bool TestModeEnabled = false;

        /// <summary>
        /// True only for an unactivated copy with a trial activated; a full activation always makes
        /// this false, whatever the trial state.
        /// </summary>
        public static bool IsTrial {
            get {
                return !Activation.IsActivated && TrialActivation.IsTrialActivated;
            }
        }

        public static bool IsActivated {
            get {
                return Activation.IsActivated;
            }
        }

        public static TrialActivation TrialActivation = new TrialActivation();
        public static LocalActivation Activation = new LocalActivation();

        // The main entry point for the application.
        [STAThread]
        private static void Main(string[] args)
        {
            var arguments = new List<String>(args);
            // The relative path is resolved against the working directory at launch, because the
            // working directory is only changed to the application folder further down.
            const string parametersFile = @".\parameters.txt";

            if (File.Exists(parametersFile)) {
                // The file's contents replace the command-line arguments entirely rather than
                // adding to them.
                arguments.Clear();

                var contents = "";
                StreamReader reader = null;

                reader = new StreamReader(parametersFile);
                contents = reader.ReadToEnd();
                reader.Close();
                reader.Dispose();

                // Any white space separates switches; empty entries from doubled spaces or a
                // trailing line break are dropped.
                arguments.AddRange(contents.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }

            foreach (var argument in arguments) {
                // Matching is case-insensitive, so "/tm" and "/TestMode" both enable test mode.
                // Any unrecognised switch ends the program before settings are initialized, so
                // nothing is saved on that path.
                switch (argument.ToUpper()) {
                    case "/UTS":
                    case "/USETESTSETTINGS": Settings.UseTestSettings = true;
                        break;
                    case "/TM":
                    case "/TESTMODE":       TestModeEnabled = true;
                        break;
                    default:
                        MessageBox.Show("Invalid Command Line Argument \"" + argument + "\"\nApplication will exit.", Cobalt.Properties.Resources.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                }
            }

            // The switches are applied to Settings before Initialize runs.
            Settings.Initialize();

            Settings.ApplicationFolder = Path.GetDirectoryName(Path.GetFullPath(Application.ExecutablePath));
            // From here on, relative paths resolve against the executable's folder rather than the
            // folder the program was launched from.
            Environment.CurrentDirectory = Settings.ApplicationFolder;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            // A failed load ends the program here, before the splash or any activation prompt is
            // shown. The registry key and value names must match the ones ShowActivation writes
            // after a successful activation.
            if (!Activation.LoadFromRegistry(@"HKLM\Software\IXRONIX Software & Development\Cobalt", "Product Key", "Activation Tag", Path.Combine(Settings.ApplicationFolder, "Cobalt.ADatabase.bin"))) {
                MessageBox.Show("Failed to load activation information for application.", @"IXRONIX Software Activation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            
            if (!TrialActivation.Load(@"HKLM\Software\IXRONIX Software & Development\Cobalt", "Trial", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Cobalt\Cobalt.TInformation.bin"), 30)) {
                MessageBox.Show("Failed to load trial activation information for application.", @"IXRONIX Software Activation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (Settings.ShowSplash == true) {
                Splash = new CobaltSplashForm();
                Splash.ShowDialog();
            }

            // The prompt appears when there is neither an activation nor a trial, or when the copy
            // is unactivated and its trial has expired. For example, an activated copy skips it
            // even with an expired trial, while an unactivated copy with a running trial also
            // skips it.
            if (!(Activation.IsActivated || TrialActivation.IsTrialActivated) || (!Activation.IsActivated && TrialActivation.IsExpired)) {
                // A false result means the user may not continue, so Main returns without running
                // the main form.
                if (!ShowActivation(null)) {
                    return;
                }
            } 
            
            CobaltMainForm =  new CobaltMainForm();
            Application.Run(CobaltMainForm);
            // Both of these run only after the main window closes; the engine is uninitialized only
            // when it was initialized. Every earlier return skips Settings.Save.
            if (CobaltEngine.IsInitialized) CobaltEngine.UnInitialize();
            Settings.Save();
        }
        /// <summary>
        /// Returns true when the caller may keep running and false when it should exit. It returns
        /// at once if already activated, and otherwise maps the modal dialog's result to that
        /// decision.
        /// </summary>
        public static bool ShowActivation(IWin32Window owner) {
            if (IsActivated)
                return true;

            var activationForm = new CobaltActivationForm();
            activationForm.ShowDialog(owner);

            switch (activationForm.ActivationResult) {
                case CobaltActivationForm.ActivationResultEnum.None: {
                        // Closing the dialog with no choice also asks the application to exit, in
                        // addition to returning false.
                        Application.Exit();
                        return false;
                    }
                case CobaltActivationForm.ActivationResultEnum.Activated: {
                    // Persists the new activation under the same key and value names that Main
                    // loads at startup.
                    Activation.SaveToRegistry(@"HKLM\Software\IXRONIX Software & Development\Cobalt", "Product Key", "Activation Tag");
                    MessageBox.Show("Activation Successful! Application will Continue.", @"Cobalt Backup: Activation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return true;
                    }
                    
                case CobaltActivationForm.ActivationResultEnum.Canceled: {
                        // A cancel still lets the program continue if it is activated or the trial
                        // has not expired.
                        if (Activation.IsActivated)
                            return true;

                        if (!TrialActivation.IsExpired)
                            return true;

                        // The tampering message is shown only when evasion was flagged. Otherwise
                        // an expired trial ends the program without a message.
                        if (TrialActivation.IsTrialEvaded)
                            MessageBox.Show("If you tried to continue a trial, ensure your date and time is set correctly.\nTrial tampering was detected. Application will exit.", @"Cobalt Backup: Activation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
                case CobaltActivationForm.ActivationResultEnum.Trial: {
                        if (!TrialActivation.IsExpired) {
                            MessageBox.Show("Trial Started or Continued.", @"Cobalt Backup: Activation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return true;
                        }
                        else {
                            MessageBox.Show("Trial Expired. Application will Exit.", @"Cobalt Backup: Activation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return false;
                        }
                    }
                    
                default: {
                        // Any other dialog result counts as a failed activation, and the message
                        // names tampering when it was detected.
                        if (TrialActivation.IsTrialEvaded)
                            MessageBox.Show("Activation Failed. If you tried to continue a trial, ensure your date and time is set correctly.\nTrial tampering was detected. Application will exit.", @"Cobalt Backup: Activation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        else
                            MessageBox.Show("Activation Failed or there was a problem activating. Application will exit.", @"Cobalt Backup: Activation", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }
            }
        }
    }
}
