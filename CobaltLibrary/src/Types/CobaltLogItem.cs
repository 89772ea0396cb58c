/*
 * Records one log entry: backup name, time, code, a category derived from the code, a problem path
 * and extra text. Each public constructor goes through Initialize. Initialize replaces null
 * strings with "N/A", picks the category from the numeric range the code falls in and stamps the
 * current time. An item can be turned into bytes and back with BinaryFormatter or SoapFormatter,
 * and both readers go through a binder that accepts a fixed list of types. The internal Write and
 * Read pair writes the fields one by one and reads them back in the same order.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;

namespace CobaltLibrary.Types
{
    /// <summary>
    /// Required by BinaryFormatter and SoapFormatter, which serialize the private fields below.
    /// </summary>
    [Serializable]
    public class CobaltLogItem
    {
        // private members
        private string mBackupName = string.Empty;
        /// <summary>
        /// Holds DateTime.ToBinary output, so the Time property restores both the value and its
        /// local kind with FromBinary.
        /// </summary>
        private long mTime = 0;
        /// <summary>
        /// Derived from the code in Initialize, but taken as stored when Read loads an item.
        /// </summary>
        private CobaltLogCodeType mCodeType = CobaltLogCodeType.None;
        private CobaltLogCode mCode = CobaltLogCode.None;
        private string mProblemPath = string.Empty;
        private string mExtraInformation = string.Empty;

        // public properties
        public string BackupName
        { 
            get
            {
                return mBackupName;
            }
        }

        public DateTime Time
        {
            get
            {
                return DateTime.FromBinary(mTime);
            }
        }

        public CobaltLogCodeType CodeType
        {
            get
            {
                return mCodeType;
            }
        }

        public CobaltLogCode Code
        {
            get
            {
                return mCode;
            }
        }

        public string ProblemPath
        {
            get
            {
                return mProblemPath;
            }
        }

        public string ExtraInformation
        {
            get
            {
                return mExtraInformation;
            }
        }

        /// <summary>
        /// Used by FromCobaltLogFile to create a blank item that Read then fills. Read overwrites
        /// the values and the time stamp set here.
        /// </summary>
        protected CobaltLogItem()
        {
            Initialize(string.Empty, CobaltLogCode.None, string.Empty, string.Empty);
        }

        public CobaltLogItem(string pBackupName, CobaltLogCode pCode, string pProblemPath, string pExtraInformation)
        {
            Initialize(pBackupName, pCode, pProblemPath, pExtraInformation);
        }

        public CobaltLogItem(CobaltLogCode pCode, string pProblemPath, string pExtraInformation)
        {
            Initialize(null, pCode, pProblemPath, pExtraInformation);
        }

        public CobaltLogItem(CobaltLogCode pCode, string pExtraInformation)
        {
            Initialize(null, pCode, null, pExtraInformation);
        }

        // only the log item and the types of its fields may be read back
        private sealed class LogItemBinder : SerializationBinder
        {
            /// <summary>
            /// Matches on the full type name only; the assembly name is ignored. Any other name
            /// throws SerializationException and ends deserialization.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type[] allowed = new Type[]
                {
                    typeof(CobaltLogItem),
                    typeof(CobaltLogCodeType),
                    typeof(CobaltLogCode),
                    typeof(string),
                    typeof(long),
                    typeof(int)
                };

                foreach (Type t in allowed)
                {
                    if (t.FullName == typeName)
                    {
                        return t;
                    }
                }

                throw new SerializationException("Unexpected type in log item data: " + typeName);
            }
        }

        // serialization and de-serialization

        public static byte[] SerializeBinary(CobaltLogItem pObject)
        {
            BinaryFormatter binform = new BinaryFormatter();
            binform.FilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;

            MemoryStream memory = new MemoryStream();
            binform.Serialize(memory, pObject);

            // ToArray returns exactly the bytes written, not the whole internal buffer.
            byte[] b = memory.ToArray();

            memory.Close();

            return b;
        }

        public static CobaltLogItem DeSerializeBinary(byte[] pBytes)
        {
            MemoryStream memory = new MemoryStream(pBytes);
            memory.Position = 0;

            BinaryFormatter binform = new BinaryFormatter();
            binform.FilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
            // With this binder, a stream that names any type outside the binder's list fails with
            // SerializationException before the cast.
            binform.Binder = new LogItemBinder();
            CobaltLogItem cli = (CobaltLogItem)binform.Deserialize(memory);

            memory.Close();

            return cli;
        }

        public static byte[] SerializeXML(CobaltLogItem pObject)
        {
            // Produces SOAP XML as bytes, which DeSerializeXML reads back.
            SoapFormatter xmlform = new SoapFormatter();
            MemoryStream memory = new MemoryStream();
            xmlform.Serialize(memory, pObject);

            byte[] b = memory.ToArray();

            memory.Close();

            return b;
        }

        public static CobaltLogItem DeSerializeXML(byte[] pBytes)
        {
            SoapFormatter xmlform = new SoapFormatter();
            xmlform.FilterLevel = System.Runtime.Serialization.Formatters.TypeFilterLevel.Low;
            // Uses the same binder as the binary reader, so both readers accept the same types.
            xmlform.Binder = new LogItemBinder();
            MemoryStream memory = new MemoryStream(pBytes);
            memory.Position = 0;
            CobaltLogItem cli = (CobaltLogItem)xmlform.Deserialize(memory);

            memory.Close();

            return cli;
        }

        // private methods

        private void Initialize(string pBackupName, CobaltLogCode pCode, string pProblemPath, string pExtraInformation)
        {
            // Only null becomes "N/A"; an empty string is kept as given.
            if (pBackupName == null)
            {
                mBackupName = "N/A";
            }
            else
            {
                mBackupName = pBackupName;
            }

            if (pProblemPath == null)
            {
                mProblemPath = "N/A";
            }
            else
            {
                mProblemPath = pProblemPath;
            }

            if (pExtraInformation == null)
            {
                mExtraInformation = "N/A";
            }
            else
            {
                mExtraInformation = pExtraInformation;
            }

            // setup code type
            if ((int)pCode < (int)CobaltLogCodeType.Log)
            {
                // misc code
                mCodeType = CobaltLogCodeType.Miscellaneous;
            }
            else if ((int)pCode >= (int)CobaltLogCodeType.Log && (int)pCode < (int)CobaltLogCodeType.Backup)
            {
                // log code
                mCodeType = CobaltLogCodeType.Log;
            }
            else if ((int)pCode >= (int)CobaltLogCodeType.Backup && (int)pCode < (int)CobaltLogCodeType.Engine)
            {
                // backup code
                mCodeType = CobaltLogCodeType.Backup;
            }
            else if ((int)pCode >= (int)CobaltLogCodeType.Engine && (int)pCode < (int)CobaltLogCodeType.Directory)
            {
                // engine code
                mCodeType = CobaltLogCodeType.Engine;
            }
            else if ((int)pCode >= (int)CobaltLogCodeType.Directory && (int)pCode < (int)CobaltLogCodeType.File)
            {
                // directory code
                mCodeType = CobaltLogCodeType.Directory;
            }
            else if ((int)pCode >= (int)CobaltLogCodeType.File && (int)pCode < (int)CobaltLogCodeType.BackupStarted)
            {
                // file code
                mCodeType = CobaltLogCodeType.File;
            }
            else if ((int)pCode >= (int)CobaltLogCodeType.BackupStarted && (int)pCode < (int)CobaltLogCodeType.BackupFinished)
            {
                // backup started code
                mCodeType = CobaltLogCodeType.BackupStarted;
            }
            else if ((int)pCode >= (int)CobaltLogCodeType.BackupFinished && (int)pCode < 800)
            {
                // backup finished code
                mCodeType = CobaltLogCodeType.BackupFinished;
            }
            else
            {
                // Reached when none of the ranges above holds the code. The last range stops
                // before 800, so if the type values rise in order, any code of 800 or more ends up
                // here.
                mCodeType = CobaltLogCodeType.None;
            }

            // initialize other variables
            mCode = pCode;
            // Stamps the time of construction; Read replaces it with the stored time.
            mTime = DateTime.Now.ToBinary();
        }

        // public methods

        public bool IsFailure()
        {
            // Only these five codes count as success. Any other value, including one outside the
            // enum, is a failure.
            switch (Code)
            {
                case CobaltLogCode.None:
                case CobaltLogCode.Success:
                case CobaltLogCode.UserAction:
                case CobaltLogCode.BackupStartSuccess:
                case CobaltLogCode.BackupFinishSuccess:
                    return false;
            }

            return true;
        }

        public bool IsSuccessful()
        {
            return !IsFailure();
        }

        /// <summary>
        /// Adds the string lengths in characters to the byte sizes of the time and the two codes.
        /// For example, the name "Docs", problem path "N/A" and empty extra text give 4 + 8 + 4 + 4
        /// + 3 + 0 = 23.
        /// </summary>
        internal int Size()
        {
            int size = 0;

            size += mBackupName.Length;
            size += sizeof(long);
            size += sizeof(int);
            size += sizeof(int);
            size += mProblemPath.Length;
            size += mExtraInformation.Length;

            return size;
        }

        /// <summary>
        /// Reads in exactly the order Write writes. A read error returns false after some fields
        /// may already have been replaced; FromCobaltLogFile then discards the item.
        /// </summary>
        internal bool Read(BinaryReader Reader)
        {
            if (Reader == null)
            {
                return false;
            }

            try
            {
                mBackupName = Reader.ReadString();
                mTime = Reader.ReadInt64();
                mCodeType = (CobaltLogCodeType)Reader.ReadInt32();
                mCode = (CobaltLogCode)Reader.ReadInt32();
                mProblemPath = Reader.ReadString();
                mExtraInformation = Reader.ReadString();
            }
            catch
            {
                return false;
            }

            try
            {
                // FromBinary throws for a value outside the DateTime range. A bad time value
                // therefore marks the item unreadable here rather than later, when Time is read.
                DateTime.FromBinary(mTime);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// BinaryWriter puts a length prefix before each string, which is how ReadString knows
        /// where each one ends.
        /// </summary>
        internal bool Write(BinaryWriter Writer)
        {
            if (Writer == null)
            {
                return false;
            }

            try
            {
                Writer.Write(mBackupName);
                Writer.Write(mTime);
                Writer.Write((int)mCodeType);
                Writer.Write((int)mCode);
                Writer.Write(mProblemPath);
                Writer.Write(mExtraInformation);
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false for a null writer or item, or when Write fails. After a failed Write, the
        /// stream may already hold part of the item.
        /// </summary>
        internal static bool ToCobaltLogFile(BinaryWriter Writer, CobaltLogItem pItem)
        {
            if (Writer == null || pItem == null)
            {
                return false;
            }

            if (!pItem.Write(Writer))
            {
                return false;
            }

            return true;
        }

        internal static CobaltLogItem FromCobaltLogFile(BinaryReader Reader)
        {
            if (Reader == null)
            {
                return null;
            }

            CobaltLogItem cli = new CobaltLogItem();
            // A failed read returns null, so a partly filled item is never handed out.
            if (!cli.Read(Reader))
            {
                return null;
            }

            return cli;
        }

        public static int SizeOf(CobaltLogItem pItem)
        {
            // A null item counts as size zero.
            if (pItem == null)
            {
                return 0;
            }

            return pItem.Size();
        }
    }
}
