/*
 * Ties a key code to this machine by hashing the system volume serial number, the Windows
 * DigitalProductId registry value and the key code's bytes into an activation tag. Activate checks
 * the code against a key-code database file and stores a freshly generated tag. IsActivated later
 * repeats the database check, regenerates the tag and compares the two byte by byte. The key code,
 * tag and database path are shared state. They are set through Load, LoadFromRegistry,
 * LoadFromFile or Activate and saved through SaveToRegistry or SaveToFile, and IsActivated can
 * only return true once they are loaded.
 */
using System;
using System.Timers;
using System.Windows.Forms;
using X3ActivationLibrary.KeyCode;
using X3ActivationLibrary.Properties;
using X3ActivationLibrary.Activation.Events;


namespace X3ActivationLibrary.Activation
{
    public class LocalActivation
    {
        /// <summary>
        /// Returns false for an empty key code, a missing tag, an absent database file or a code
        /// not listed there. Only after those checks does it regenerate the tag from the current
        /// machine, so a saved code and tag moved to a machine with a different volume serial or
        /// product ID fail the final comparison.
        /// </summary>
        public bool IsActivated
        {
            get
            {
                if (mKeyCode == null || mKeyCode.Length <= 0)
                    return false;
                if (mActivationTag == null || mActivationTag.Length <= 0)
                    return false;
                if (mKeyCodeDatabaseFile == null || mKeyCodeDatabaseFile.Length <= 0 || System.IO.File.Exists(mKeyCodeDatabaseFile) == false)
                    return false;
                if (KeyCodeBuilder.IsKeyCodeInFile(mKeyCode, false, KeyCodeDatabaseFile) == false)
                    return false;

                byte[] ActivationTagTest = GenerateActivationTag();
                if (CompareActivationTags(mActivationTag, ActivationTagTest) == true)
                    return true;
                else
                    return false;
            }
        }
        public string KeyCode
        {
            get { return mKeyCode; }
        }
        public byte[] ActivationTag
        {
            get { return mActivationTag; }
        }
        public string KeyCodeDatabaseFile
        {
            get { return mKeyCodeDatabaseFile; }
        }


        private string mKeyCode = string.Empty;
        private byte[] mActivationTag;
        private string mKeyCodeDatabaseFile = string.Empty;
        /// <summary>
        /// Checks the lengths first and returns false at once on a mismatch, then compares element
        /// by element; two empty arrays compare equal.
        /// </summary>
        protected bool CompareActivationTags(byte[] TagA, byte[] TagB)
        {
            if (TagA.Length != TagB.Length)
                return false;
            for (int i = 0; i < TagA.Length; i++)
            {
                if (TagA[i] != TagB[i]) return false;
            }
            return true;
        }


        private static string WindowsDigitalProductId
        {
            get
            {
                System.Text.ASCIIEncoding Encoder = new System.Text.ASCIIEncoding();
                string ProductID = Encoder.GetString(WindowsDigitalProductIdBytes);
                return ProductID;
            }
        }
        /// <summary>
        /// Reads DigitalProductId as raw bytes from the local machine's Windows NT CurrentVersion
        /// registry key; GenerateActivationTag uses these bytes directly.
        /// </summary>
        private static byte[] WindowsDigitalProductIdBytes
        {
            get
            {
                Microsoft.Win32.RegistryKey NTCurrentKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion");
                byte[] Value = (byte[])NTCurrentKey.GetValue("DigitalProductId");
                return Value;
            }
        }

        private static uint VolumeSerialNumber
        {
            get
            {
                // Starts from the system folder and reduces it to its drive root, so the serial
                // comes from the volume Windows runs on.
                string RootPath = Environment.GetFolderPath(Environment.SpecialFolder.System);

                // Make sure it looks like "C:\"
                if (RootPath.Length > 1)
                    RootPath = System.IO.Path.GetPathRoot(RootPath);
                // A one-character root such as "C" becomes "C:\" here.
                if (RootPath.Length < 2)
                    RootPath = RootPath + ":\\";
                // A root like "C:" gains the trailing separator, giving "C:\".
                if (RootPath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) == false)
                    RootPath = RootPath + System.IO.Path.DirectorySeparatorChar;

                return TalveRa.FileSystem.GetVolumeSerialNumber(RootPath);
            }
        }
        private static byte[] VolumeSerialNumberBytes
        {
            get
            {
                // BitConverter.GetBytes on a uint always yields four bytes, in the machine's byte
                // order.
                return System.BitConverter.GetBytes(VolumeSerialNumber);
            }
        }


        private byte[] KeyCodeBytes
        {
            get
            {
                // The key code goes through KeyCodeBuilder.UnformatKeyCode before it is turned
                // into bytes, so the tag depends on that unformatted form rather than on mKeyCode
                // as stored.
                string ActivationKeyCode = KeyCodeBuilder.UnformatKeyCode(mKeyCode);
                return TalveRa.StringTools.GetStringBytes(ActivationKeyCode);
            }
        }

        /// <summary>
        /// Returns null when there is no key code. Otherwise it gathers the volume-serial,
        /// product-ID and key-code bytes into one buffer sized to hold all three and returns
        /// Tools.md5 of that buffer. IsActivated can reproduce a stored tag only because this
        /// method reads the same three sources the same way every time.
        /// </summary>
        protected byte[] GenerateActivationTag()
        {
            if (mKeyCode == null || mKeyCode.Length <= 0)
                return null;



            byte[] PIDBytes = VolumeSerialNumberBytes;
            byte[] CDKeyBytes = WindowsDigitalProductIdBytes;
            byte[] KCBytes = KeyCodeBytes;

            byte[] CombinedBytes = new byte[PIDBytes.Length + CDKeyBytes.Length + KCBytes.Length];

            if (PIDBytes == null)
                return null;
            PIDBytes.CopyTo(CombinedBytes, 0);

            if (CDKeyBytes == null)
                return null;
            CDKeyBytes.CopyTo(CombinedBytes, PIDBytes.Length);

            if (KCBytes == null)
                return null;
            KCBytes.CopyTo(CombinedBytes, CDKeyBytes.Length);


            // Compress the bytes using the MD5 Crypt
            CombinedBytes = Tools.md5(CombinedBytes);

            return CombinedBytes;
        }




        /// <summary>
        /// Only stores the three values, with no validation, and always returns true; IsActivated
        /// does the checking later.
        /// </summary>
        public bool Load(string pKeyCode, byte[] pActivationTag, string pKeyCodeDatabaseFile)
        {
            mKeyCode = pKeyCode;
            mActivationTag = pActivationTag;
            mKeyCodeDatabaseFile = pKeyCodeDatabaseFile;
            return true;
        }
        /// <summary>
        /// If OpenRegistryKey with true returns null, it is called again with false, and the two
        /// values are seeded with an empty string and a one-byte array. That path returns true with
        /// mKeyCode and mActivationTag left as they were.
        /// </summary>
        public bool LoadFromRegistry(string pRegistryKeyPath, string pKeyCodeValueName, string pActivationTagValueName, string pKeyCodeDatabaseFile)
        {
            mKeyCodeDatabaseFile = pKeyCodeDatabaseFile;


            Microsoft.Win32.RegistryKey rRoot = TalveRa.RegistryTools.OpenRegistryKey(pRegistryKeyPath, true);
            if (rRoot == null)
            {
                // Generate one
#pragma warning disable
                Microsoft.Win32.RegistryKey rRootNew = TalveRa.RegistryTools.OpenRegistryKey(pRegistryKeyPath, false);
                if (rRootNew == null)
                    return false;
                // Make the default values
                try
                {
                    rRootNew.SetValue(pKeyCodeValueName, "");
                    rRootNew.SetValue(pActivationTagValueName, new byte[1]);
                }
#pragma warning restore
                catch { return false; }
                return true;
            }


            // Read the key code from registry
            try
            {
                // A value stored with any registry kind other than String fails the load,
                // returning false before any cast is attempted.
                if (rRoot.GetValueKind(pKeyCodeValueName) != Microsoft.Win32.RegistryValueKind.String)
                {
                    rRoot.Close();
                    return false;
                }
                mKeyCode = (string)rRoot.GetValue(pKeyCodeValueName, string.Empty);
            }
            catch
            {
                rRoot.Close();
            }

            // Read the activation tag from registry
            try
            {
                // Likewise the tag must be a Binary value; the seeded one-byte array passes this
                // check.
                if (rRoot.GetValueKind(pActivationTagValueName) != Microsoft.Win32.RegistryValueKind.Binary)
                {
                    rRoot.Close();
                    return false;
                }
                mActivationTag = (byte[])rRoot.GetValue(pActivationTagValueName, null);
            }
            catch
            {
                // On failure, any tag bytes already held are zeroed in place.
                if (mActivationTag != null)
                    System.Array.Clear(mActivationTag, 0, mActivationTag.Length);
                rRoot.Close();
            }

            return true;
        }
        /// <summary>
        /// Reads a key-code string followed by a length-prefixed tag, the layout SaveToFile writes.
        /// Open or read failures clear all state, including the database path just set, and still
        /// return true, so callers learn of failure through IsActivated rather than through the
        /// return value.
        /// </summary>
        public bool LoadFromFile(string pFile, string pKeyCodeDatabaseFile)
        {
            mKeyCodeDatabaseFile = pKeyCodeDatabaseFile;


            System.IO.FileStream Fs = null;
            System.IO.BinaryReader Reader = null;

            try
            {
                Fs = new System.IO.FileStream(pFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                if (Fs != null)
                {
                    Reader = new System.IO.BinaryReader(Fs);
                }
            }
            catch
            {
                Clear();
                return true;
            }


            try
            {
                mKeyCode = Reader.ReadString();
                int ActivationTagLength = Reader.ReadInt32();
                // A zero length, which SaveToFile writes for a null tag, leaves mActivationTag
                // unchanged.
                if (ActivationTagLength > 0)
                {
                    mActivationTag = Reader.ReadBytes(ActivationTagLength);
                }
            }
            catch
            {
                Clear();
                Reader.Close();
                return true;
            }


            return true;

        }
        /// <summary>
        /// Resets to the same state as a new instance: empty key code and database path, and a null
        /// tag.
        /// </summary>
        public void Clear()
        {
            mKeyCode = string.Empty;
            mActivationTag = null;
            mKeyCodeDatabaseFile = string.Empty;
        }
        /// <summary>
        /// Refuses empty codes and codes not found in the database file, and shows an error dialog
        /// when the file itself is absent. On success it stores the code and a tag generated for
        /// this machine but does not save them, so SaveToRegistry or SaveToFile must follow.
        /// </summary>
        public bool Activate(string pKeyCode)
        {
            if (pKeyCode == null || pKeyCode.Length <= 0)
                return false;

            // KeyCodeDatabaseFile must already be set by one of the Load methods, because Activate
            // takes no path.
            if (System.IO.File.Exists(KeyCodeDatabaseFile) == false)
            {
                System.Windows.Forms.MessageBox.Show("This application contains no key codes. You will need to reinstall to activate.",
                    "IXRONIX Software Activation",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }

            if (KeyCodeBuilder.IsKeyCodeInFile(pKeyCode, false, KeyCodeDatabaseFile) == false)
                return false;


            this.mKeyCode = pKeyCode;
            this.mActivationTag = GenerateActivationTag();


            return true;
        }

        /// <summary>
        /// Writes the key code as a string and the tag as a byte array, the value kinds
        /// LoadFromRegistry requires; any write failure closes the key and returns false.
        /// </summary>
        public bool SaveToRegistry(string pRegistryKeyPath, string pKeyCodeValueName, string pActivationTagValueName)
        {
            Microsoft.Win32.RegistryKey Root = TalveRa.RegistryTools.OpenRegistryKey(pRegistryKeyPath, false);
            if (Root == null)
                return false;
            // Set the key code value
            try { Root.SetValue(pKeyCodeValueName, this.KeyCode); }
            catch { Root.Close(); return false; }
            // Set the activation tag value
            try { Root.SetValue(pActivationTagValueName, this.ActivationTag); }
            catch { Root.Close(); return false; }

            return true;
        }
        /// <summary>
        /// Writes the layout LoadFromFile reads: the key code as a length-prefixed BinaryWriter
        /// string, then an Int32 tag length, then the tag bytes, with length 0 standing for a null
        /// tag. FileMode.Open means the file must already exist.
        /// </summary>
        public bool SaveToFile(string pFile)
        {
            System.IO.FileStream Fs = null;
            System.IO.BinaryWriter Writer = null;

            try
            {
                Fs = new System.IO.FileStream(pFile, System.IO.FileMode.Open, System.IO.FileAccess.Write, System.IO.FileShare.Read);
                if (Fs != null)
                    Writer = new System.IO.BinaryWriter(Fs);
            }
            catch { return false; }

            try
            {
                Writer.Write(this.mKeyCode);
                if (this.mActivationTag != null)
                {
                    Writer.Write(this.mActivationTag.Length);
                    Writer.Write(this.mActivationTag);
                }
                else
                {
                    Writer.Write((int)0);
                }
            }
            catch { return false; }


            return true;
        }

    }
}
