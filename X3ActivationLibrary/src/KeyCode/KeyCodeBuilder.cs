/*
 * Generates activation key codes, formats, splits and hashes them, writes batches to CSV, newline
 * or binary files, checks a code against a binary file, and saves its settings as a project file.
 * A code is two prefix groups followed by random groups, shaped by the builder's properties.
 * GenerateKeyCode reads those properties and builds one key. GenerateKeyCodeFiles calls it once
 * per key and raises progress events, and GenerateKeyCodeFileAsync runs that loop on a worker
 * thread that GenerationKeyCodeFileAsyncAbort can stop. The static format, split and length
 * methods take the layout as parameters, so they work without a builder instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using TalveRa;
using X3ActivationLibrary.KeyCode.Types;
using X3ActivationLibrary.KeyCode.Events;

namespace X3ActivationLibrary.KeyCode
{
	/// <summary>
	/// An instance holds one set of settings plus the state of at most one background generation;
	/// mIsGenerationProgress, mThread and mGenerationShouldAbort are shared between the caller's
	/// thread and the worker.
	/// </summary>
	public class KeyCodeBuilder
	{	/// <summary>
		/// <para>Begin Version Description</para>
		/// <para>
		/// --- 1 ---
		/// -FileFormat implemented
		/// -UseBinaryMD5 implemented
		/// </para>
		/// </summary>
		static private readonly int VERSION = 1;
		/// <summary>
		/// SaveProject writes this number, and LoadProject rejects any file whose stored number
		/// differs, so changing it makes existing project files unreadable by LoadProject.
		/// </summary>
		static public int Version
		{
			get { return VERSION; }
		}

		/// <summary>
		/// These are the first eight bytes of a project file; LoadProject compares them before
		/// reading anything else.
		/// </summary>
		static private readonly ulong FILESIGNATURE = TalveRa.Tools.MakeSignature("X3SKEYPR");
		static private readonly string DEFAULT_FILE_EXTENSION = "x3kp";
		static public string DefaultProjectFileExtension
		{
			get { return DEFAULT_FILE_EXTENSION; }
		}
		static public string DefaultProjectFileExtensionDotted
		{
			get { return "." + DEFAULT_FILE_EXTENSION; }
		}

		internal static readonly int DEFAULT_ELEMENTS_PER_GROUP = 4;
		/// <summary>
		/// The ElementsPerGroup and TotalGroups setters clamp an out-of-range value to the Min or
		/// Max of their range instead of rejecting it.
		/// </summary>
		public readonly Types.Range LimitElementsPerGroup = new Types.Range(3, 5);
		private int mElementsPerGroup = DEFAULT_ELEMENTS_PER_GROUP;

		internal static readonly int DEFAULT_TOTAL_GROUPS = 5;
		public readonly Types.Range LimitTotalGroups = new Types.Range(3, 6);
		private int mTotalGroups = DEFAULT_TOTAL_GROUPS;

		private string mFirstPrefix = "";
		private string mSecondPrefix = "";
		private bool mUseGroupSeperator = true;
		internal static readonly GroupSeperatorEnum DEFAULT_GROUP_SEPERATOR = GroupSeperatorEnum.Space;
		private GroupSeperatorEnum mGroupSeperator;

		internal static readonly uint DEFAULT_NUMBER_OF_KEYS_NEEDED = 2000;
		private uint mNumberOfKeysNeeded = DEFAULT_NUMBER_OF_KEYS_NEEDED;

		private string mKeyCodeFile = "";
		private bool mSecondPrefixBasedOnDate = true;
		private FileFormat mFileFormat;
		private bool mUseBinaryMD5;
		/// <summary>
		/// Set by GenerateKeyCodeFileAsync before the worker starts, and cleared either by the
		/// worker when GenerateKeyCodeFiles returns or by the abort method.
		/// </summary>
		private bool mIsGenerationProgress;
		private Thread mThread;
		/// <summary>
		/// Polled once per key by the generation loop; setting it makes the loop close its files
		/// and return without raising a cancel or error event.
		/// </summary>
		private bool mGenerationShouldAbort;
		private bool mLastGenerationSuccessful = true;

		/// <summary>
		/// Progress events are posted to this form with BeginInvoke. Without it they are raised on
		/// the generating thread, and the background generation refuses to start.
		/// </summary>
		private Form mOwner;

		/// <summary>
		/// Supplies the elements for random and date groups; field initializers run before the
		/// constructor body, so it exists when the constructor builds the first prefix.
		/// </summary>
		private KeyCodeElements KeyCodeElements = new KeyCodeElements();
		public bool LastGenerationSuccessful
		{
			get { return mLastGenerationSuccessful; }
		}

		public bool GenerationThreadInProgress
		{
			get { return mIsGenerationProgress; }
		}

		public int ElementsPerGroup
		{
			get { return mElementsPerGroup; }
			set
			{
				if (value < LimitElementsPerGroup.Min)
				{ mElementsPerGroup = LimitElementsPerGroup.Min; return; }

				if (value > LimitElementsPerGroup.Max)
				{ mElementsPerGroup = LimitElementsPerGroup.Max; return; }

				mElementsPerGroup = value;
			}
		}

		public int TotalGroups
		{
			get { return mTotalGroups; }
			set
			{
				if (value < LimitTotalGroups.Min)
				{ mTotalGroups = LimitTotalGroups.Min; return; }

				if (value > LimitTotalGroups.Max)
				{ mTotalGroups = LimitTotalGroups.Max; return; }

				mTotalGroups = value;
			}
		}

		public string FirstPrefix
		{
			get { return mFirstPrefix; }
			set { mFirstPrefix = value; }
		}

		public string SecondPrefix
		{
			get { return mSecondPrefix; }
			set { mSecondPrefix = value; }
		}

		public bool UseGroupSeperator
		{
			get { return mUseGroupSeperator; }
			set { mUseGroupSeperator = value; }
		}

		public GroupSeperatorEnum GroupSeperator
		{
			get { return mGroupSeperator; }
			set { mGroupSeperator = value; }
		}

		public uint NumberOfKeysNeeded
		{
			get { return mNumberOfKeysNeeded; }
			set { mNumberOfKeysNeeded = value; }
		}

		public string KeyCodeFile
		{
			get { return mKeyCodeFile; }
			set { mKeyCodeFile = value; }
		}

		public bool SecondPrefixBasedOnDate
		{
			get { return mSecondPrefixBasedOnDate; }
			// Turning the flag on immediately replaces SecondPrefix with the group for the current
			// date; turning it off keeps whatever prefix is there. LoadProject assigns through
			// this setter, so a loaded project with the flag on gets the current date group
			// instead of its saved second prefix.
			set 
			{
				mSecondPrefixBasedOnDate = value;
				if (mSecondPrefixBasedOnDate)
                { mSecondPrefix = BuildGroupByDate(); }
			}
		}

		/// <summary>
		/// Owner may be null; then events are raised on the calling thread and
		/// GenerateKeyCodeFileAsync refuses to start. The first prefix gets ElementsPerGroup random
		/// elements, which is still the default 4 here since no setter has run.
		/// </summary>
		public KeyCodeBuilder(Form Owner)
		{
			mOwner = Owner;
			mFirstPrefix = BuildGroupByRandom();
			SecondPrefixBasedOnDate = true;
		}


		/// <summary>
		/// Counts only key characters, without separators: both prefixes plus ElementsPerGroup for
		/// each of the TotalGroups - 2 middle groups. With prefixes of 4 and 6 characters and 5
		/// groups of 4, the length is 4 + 6 + 4 * 3 = 22.
		/// </summary>
		public static int GetKeyCodeRequiredLength(int TotalGroups, int ElementsPerGroup, int Prefix1Length, int Prefix2Length)
		{
			int length = 0;

			length = Prefix1Length; //First Prefix Length
			length += Prefix2Length; //Second Prefix Length
			length += (ElementsPerGroup * (TotalGroups - 2)); //Total Middle Group Elements (No Prefixes, Not for Date)

			return length;
		}

		public int GetKeyCodeRequiredLength()
		{
			return GetKeyCodeRequiredLength(TotalGroups, ElementsPerGroup, FirstPrefix.Length, SecondPrefix.Length);
		}

		/// <summary>
		/// A code is valid exactly when FormatKeyCode accepts it, which comes down to its length
		/// after RemoveItemsFromString matching GetKeyCodeRequiredLength.
		/// </summary>
		public static bool IsKeyCodeValid(int TotalGroups, int ElementsPerGroup, int Prefix1Length, int Prefix2Length, GroupSeperatorEnum GroupSeperator, string KeyCodeParameter)
		{
			string formatted = FormatKeyCode(TotalGroups, ElementsPerGroup, Prefix1Length, Prefix2Length, GroupSeperator, KeyCodeParameter);
			if (formatted != null && formatted.Length > 0)
            { return true; }
			return false;
		}

		/// <summary>
		/// Returns the formatted code rather than a bool, or null when the code is invalid, so
		/// callers test for null.
		/// </summary>
		public string IsKeyCodeValid(string KeyCodeParameter)
		{
			return FormatKeyCode(TotalGroups, ElementsPerGroup, FirstPrefix.Length, SecondPrefix.Length, GroupSeperator, KeyCodeParameter);
		}


		/// <summary>
		/// Takes an Unformatted KeyCode and Formats It Using Key Code Parameters.
		/// </summary>
		/// <param name="UnformattedKeyCode">Unformatted KeyCode</param>
		/// <returns>Null if Invalid Input</returns>
		public static string FormatKeyCode(int TotalGroups, int ElementsPerGroup, int Prefix1Length, int Prefix2Length, GroupSeperatorEnum GroupSeperator, string UnformattedKeyCode)
		{
			string x;

			// Uses the same character list as UnformatKeyCode, so both produce the same stripped
			// form.
			x = TalveRa.Tools.RemoveItemsFromString(UnformattedKeyCode, "`~!@#$%^&*()_+-=[]\\;',./{}:\"<>? ");

			int requiredLength = GetKeyCodeRequiredLength(TotalGroups, ElementsPerGroup, Prefix1Length, Prefix2Length);
			if (x.Length != requiredLength) //Invalid Parameter
            { return null; }


			string fPrefix, sPrefix, rest;
			// The prefix lengths come from the caller, not from the text, so the code is split
			// purely by position; the prefix contents are never compared with anything.
			fPrefix = x.Substring(0, Prefix1Length);
			sPrefix = x.Substring(Prefix1Length, Prefix2Length);
			rest = x.Substring(Prefix1Length + Prefix2Length);

			char seperator = GetGroupSeperatorCharacter(GroupSeperator);

			// Inserts a separator after each middle group except the last. Trace with 5 groups of
			// 4 and rest ABCDEFGHIJKL: inserting at 4 gives ABCD EFGHIJKL, insertAt moves to 9
			// (one for the separator, four for the next group), inserting there gives ABCD EFGH
			// IJKL, after reaches 4 and the loop ends.
			int after = 2;
			int insertAt = ElementsPerGroup;
			while (after < (TotalGroups - 1))
			{
				rest = rest.Insert(insertAt, seperator.ToString());
				++insertAt;
				++after;
				insertAt += ElementsPerGroup;
			}

			// Formatting always places the separator character; UseGroupSeperator affects only
			// GenerateKeyCode. The output is upper-cased.
			string combined = fPrefix + seperator + sPrefix + seperator + rest;
			combined = combined.ToUpper();

			return combined;
		}
		/// <summary>
		/// Takes an Unformatted KeyCode and Formats It Using Key Code Parameters.
		/// </summary>
		/// <param name="UnformattedKeyCode">Unformatted KeyCode</param>
		/// <returns>Null if Invalid Input</returns>
		public string FormatKeyCode(string UnformattedKeyCode)
		{
			return FormatKeyCode(TotalGroups, ElementsPerGroup, FirstPrefix.Length, SecondPrefix.Length, GroupSeperator, UnformattedKeyCode);
		}

		/// <summary>
		/// Takes a formatted key code and strips all non-alphanumeric characters.
		/// </summary>
		public static string UnformatKeyCode(string FormattedKeyCode)
		{
			string x;

			x = TalveRa.Tools.RemoveItemsFromString(FormattedKeyCode, "`~!@#$%^&*()_+-=[]\\;',./{}:\"<>? ");
			return x;
		}


		/// <summary>
		/// Breaks an unformatted key code apart and then seperates all the sections allowing them to be accessed.
		/// </summary>
		/// <returns>The First Element is the first prefix, the second element is the second prefix, and the rest are the normal groups.</returns>
		public string[] SeperateKeyCode(string OriginalKeyCode)
		{
			return SeperateKeyCode(TotalGroups, ElementsPerGroup, FirstPrefix.Length, SecondPrefix.Length, OriginalKeyCode);
		}

		/// <summary>
		/// Breaks an unformatted key code apart and then seperates all the sections allowing them to be accessed.
		/// </summary>
		/// <returns>The First Element is the first prefix, the second element is the second prefix, and the rest are the normal groups.</returns>
		public static string[] SeperateKeyCode(int TotalGroups, int ElementsPerGroup, int Prefix1Length, int Prefix2Length,
			string OriginalKeyCode)
		{
			// Returns TotalGroups upper-cased strings, or null when the stripped length is wrong.
			// With 5 groups, the array holds the two prefixes and three groups of ElementsPerGroup
			// characters each.
			List<string> elements = new List<string>();

			string stripped = UnformatKeyCode(OriginalKeyCode);

			int requiredLength = GetKeyCodeRequiredLength(TotalGroups, ElementsPerGroup, Prefix1Length, Prefix2Length);
			if (stripped.Length != requiredLength)
            { return null; }

			stripped = stripped.ToUpper();

			elements.Add(stripped.Substring(0, Prefix1Length));
			elements.Add(stripped.Substring(Prefix1Length, Prefix2Length));
			string rest = stripped.Substring(Prefix1Length + Prefix2Length);

			int i = 2, s = 0;
			while (i < TotalGroups)
			{
				elements.Add(rest.Substring(s, ElementsPerGroup));
				++i;
				s += ElementsPerGroup;
			}

			return elements.ToArray();
		}

		/// <summary>
		/// Builds a group based on key code requirements.
		/// </summary>
		/// <returns>Group generated</returns>
		public string BuildGroupByDate()
		{
			return BuildGroupByDate(DateTime.Now);
		}

		/// <summary>
		/// Builds a group based on key code requirements.
		/// </summary>
		/// <returns>Group generated</returns>
		public string BuildGroupByDate(DateTime Date)
		{
			// Counts whole days from the fixed start in since to Date, and for each decimal digit
			// of that count appends KeyCodeElements.GetElement(digit). For a Date ten days after
			// the start, the count is 10, giving GetElement(1) then GetElement(0). The result is
			// padded on the right with 'X' to six characters if shorter, and the same day always
			// yields the same group.
			DateTime since = new DateTime(2000, 1, 1, 0, 0, 0);

			DateTime current = Date;

			TimeSpan between = current.Subtract(since);

			string stringBetweenInDays = between.Days.ToString();
			char[] stringBetweenInDaysAsCharArray = stringBetweenInDays.ToCharArray();

			string combined = "";

			foreach (char c in stringBetweenInDaysAsCharArray)
			{
				int inChar = Convert.ToInt32(c.ToString());
				combined += KeyCodeElements.GetElement(inChar);
			}

			combined = combined.PadRight(6, 'X');

			return combined;
		}

		/// <summary>
		/// Builds a group based on key code requirements.
		/// </summary>
		/// <returns>Group generated</returns>
		public string BuildGroupByRandom()
		{
			return BuildGroupByRandom(ElementsPerGroup);
		}

		/// <summary>
		/// Builds a group based on key code requirements.
		/// </summary>
		/// <returns>Group generated</returns>
		public string BuildGroupByRandom(int TotalElements)
		{
			// Concatenates TotalElements results of GetRandomElement; a count of 0 or less yields
			// an empty string.
			string combined = "";

			for (int i = 0; i < TotalElements; ++i)
			{
				combined += KeyCodeElements.GetRandomElement();
			}
			
			return combined;
		}

		public char GetGroupSeperatorCharacter()
		{
			return GetGroupSeperatorCharacter(GroupSeperator);
		}
		/// <summary>
		/// Default falls back to a space. Any other unknown value yields '\0'.
		/// </summary>
		public static char GetGroupSeperatorCharacter(GroupSeperatorEnum GroupSeperator)
		{
			char seperator = '\0';

			GroupSeperatorEnum seperatorType = GroupSeperator;
			if (seperatorType == GroupSeperatorEnum.Default)
			{
				seperatorType = KeyCodeBuilder.DEFAULT_GROUP_SEPERATOR;
			}

			switch (seperatorType)
			{
				case GroupSeperatorEnum.Space:
					seperator = ' ';
					break;
				case GroupSeperatorEnum.Hyphen:
					seperator = '-';
					break;
				case GroupSeperatorEnum.Comma:
					seperator = ',';
					break;
				default:
					break;
			}

			return seperator;
		}

		/// <summary>
		/// Passes true, so a blank prefix is filled in and stored on the builder as a side effect.
		/// </summary>
		public string GenerateKeyCode()
		{
			return GenerateKeyCode(true);
		}

		/// <summary>
		/// Generates a key code based on input builder properties.
		/// </summary>
		public string GenerateKeyCode(bool IgnoreBlankPrefixes)
		{
			// With IgnoreBlankPrefixes true, a blank first prefix becomes a random group and a
			// blank second prefix becomes the current date group, and both are kept in the
			// properties for later calls. With false, a blank prefix gives null. The key is
			// FirstPrefix, SecondPrefix and TotalGroups - 2 fresh random groups, joined by the
			// separator only when UseGroupSeperator is set; 5 groups with a space give P1 P2 G1 G2
			// G3.
			string key = "";
			if (IgnoreBlankPrefixes)
			{
				if (FirstPrefix.Length <= 0 ||
					SecondPrefix.Length <= 0)
				{
					if (FirstPrefix.Length <= 0) { FirstPrefix = BuildGroupByRandom(); }

					if (SecondPrefix.Length <= 0) { SecondPrefix = BuildGroupByDate(); }
				}
			}
			else
			{
				if (FirstPrefix.Length <= 0 ||
					SecondPrefix.Length <= 0)
				{ return null; }
			}

			char seperator = this.GetGroupSeperatorCharacter();

			key += FirstPrefix;
			if (UseGroupSeperator) { key += seperator; }

			key += SecondPrefix;

			for (int i = 0; i < TotalGroups - 2; ++i)
			{
				if (UseGroupSeperator) { key += seperator; }
				key += BuildGroupByRandom();
			}

			return key;
		}

		/// <summary>
		/// Aborts the generation thread.
		/// </summary>
		public void GenerationKeyCodeFileAsyncAbort(bool Force)
		{
			// Without Force, the loop is signalled and given 10 seconds. If it has not stopped,
			// the recursive forced call aborts the thread and raises the cancel event itself. The
			// return stops that event from being raised twice. The worker nulls mThread when it
			// ends, so the thread is taken once.
			Thread thread = mThread;
			// Has no effect when no generation is running, so a second call, or a call after the
			// worker has ended, does nothing.
			if (mIsGenerationProgress && thread != null)
			{
				if (Force) { thread.Abort(); }
				else
				{
					this.mGenerationShouldAbort = true;

					//GenerateKeyCodeFiles Will Finish by Itself
					if (!thread.Join(10000))
					{ GenerationKeyCodeFileAsyncAbort(true); return; }
				}

				mIsGenerationProgress = false;
				mThread = null;

				// The cancel event comes only from here; the generation loop itself raises none
				// when it stops on the flag.
				RunEventKeyCodeFileBuildCancel(this.KeyCodeFile);
			}
		}

		/// <summary>
		/// Generates key code file asynchronously.
		/// </summary>
		/// <returns>Started successfully or not.</returns>
		public bool GenerateKeyCodeFileAsync()
		{
			// Returns false without starting when there is no owner form or a generation is
			// already running. The flags are set before Start, so the worker never sees an abort
			// request left over from an earlier run.
			if (mOwner == null)
			{ return false; }

			if (mIsGenerationProgress)
			{ return false; }

			mThread = new Thread(ThreadCallback);
			mIsGenerationProgress = true;
			mGenerationShouldAbort = false;

			mThread.Start();

			return true;
		}


		/// <summary>
		/// Entry point of the worker thread. The result of GenerateKeyCodeFiles is discarded, so
		/// callers rely on LastGenerationSuccessful and the events; clearing the flags afterwards
		/// lets a new generation start.
		/// </summary>
		private void ThreadCallback(Object ThreadParameter)
		{
			GenerateKeyCodeFiles(true);

			mIsGenerationProgress = false;
			mThread = null;
		}


		/// <summary>
		/// Generates a key code file on the thread currently running.
		/// </summary>
		/// <returns>True if generated without any issues, false if there was an error.</returns>
		public bool GenerateKeyCodeFiles()
		{
			// Runs on the caller's thread and blocks until every key is written.
			return GenerateKeyCodeFiles(false);
		}

		/// <summary>
		/// Generates key code files.
		/// </summary>
		private bool GenerateKeyCodeFiles(bool UsingThread)
		{
			// The steps run in this order: an Initializing event; checks of path, count, directory
			// and both prefixes, each failure recorded in LastGenerationSuccessful and reported by
			// an error event; opening the output streams and writing the binary header; and
			// finally generating the keys, with a Generating event per key and a Finished event at
			// the end.
			RunEventKeyCodeFileBuild(this.KeyCodeFile, null, "", 0, 0, EventKeyCodeFileBuildType.Initializing);
			Thread.Sleep(1);

			if (this.KeyCodeFile.Length <= 0)
			{
				mLastGenerationSuccessful = false;
				RunEventKeyCodeFileBuild(this.KeyCodeFile, "Invalid Key Code File Path.");
				return false;
			}

			// NumberOfKeysNeeded is unsigned, so this test only catches zero.
			if (this.NumberOfKeysNeeded <= 0)
            {
                mLastGenerationSuccessful = false;
                RunEventKeyCodeFileBuild(this.KeyCodeFile, "Number of Keys Needed Set to Zero.");
                return false;
            }

			// A path with no directory part names a file in the current directory.
			if (Path.GetDirectoryName(this.KeyCodeFile) != "" && !Directory.Exists(Path.GetDirectoryName(this.KeyCodeFile)))
            {
                mLastGenerationSuccessful = false;
                RunEventKeyCodeFileBuild(this.KeyCodeFile, "Key Code File Directory Path Does Not Exist.");
                return false;
            }
			
			if (this.FirstPrefix.Length <= 0)
            {
                mLastGenerationSuccessful = false;
                RunEventKeyCodeFileBuild(this.KeyCodeFile, "First Prefix is Blank and Invalid.");
                return false;
            }

			if (this.SecondPrefix.Length <= 0)
            {
                mLastGenerationSuccessful = false;
                RunEventKeyCodeFileBuild(this.KeyCodeFile, "Second Prefix is Blank and Invalid.");
                return false;
            }


			string csvFile = string.Empty;
			string binFile = string.Empty;
			string lineFile = string.Empty;

			// All writes three files beside KeyCodeFile with csv, txt and bin extensions, while
			// each single format uses the path as given; keys.x3kc with All gives keys.csv,
			// keys.txt and keys.bin.
			switch (this.FileFormat)
			{
				case FileFormat.CSV:
					csvFile = this.KeyCodeFile;
					break;
				case FileFormat.NewLineSeperated:
					lineFile = this.KeyCodeFile;
					break;
				case FileFormat.Binary:
					binFile = this.KeyCodeFile;
					break;
				case FileFormat.All:
					csvFile = Path.ChangeExtension(this.KeyCodeFile, "csv");
					lineFile = Path.ChangeExtension(this.KeyCodeFile, "txt");
					binFile = Path.ChangeExtension(this.KeyCodeFile, "bin");
					break;
				default:
					break;
			}

			StreamWriter outStm = null;
			StreamWriter outStmLine = null;
			FileStream outFStm = null;
			BinaryWriter outBinStm = null;

			// If a later stream fails to open, the writers already opened are closed before
			// returning.
			try
			{
				if (this.FileFormat == FileFormat.Binary || this.FileFormat == FileFormat.All)
				{
					outFStm = new FileStream(binFile, FileMode.Create, FileAccess.Write, FileShare.None);
					outBinStm = new BinaryWriter(outFStm);
				}

				if (this.FileFormat == FileFormat.CSV || this.FileFormat == FileFormat.All)
				{
					outStm = new StreamWriter(csvFile, false, Encoding.Default);
				}

				if (this.FileFormat == FileFormat.NewLineSeperated || this.FileFormat == FileFormat.All)
				{
					outStmLine = new StreamWriter(lineFile, false, Encoding.Default);
				}
			}
			catch
			{
				this.mLastGenerationSuccessful = false;
                RunEventKeyCodeFileBuild(this.KeyCodeFile, "Failed to Open Key Code File for Writing.");
                if (outBinStm != null)          { outBinStm.Close(); }
                if (outStm != null)             { outStm.Close(); }
                if (outStmLine != null)         { outStmLine.Close(); }
                return false;
			}

			if (this.FileFormat == FileFormat.Binary || this.FileFormat == FileFormat.All)
			{
				// The binary header holds the signature as a ulong, the MD5 flag, then the key
				// count as a uint. IsKeyCodeInFile reads these same three fields in this order
				// before any key.
				try
				{
					outBinStm.Write(TalveRa.Tools.MakeSignature("X3KYCDFL"));

					outBinStm.Write(this.UseBinaryMD5);

					outBinStm.Write(this.NumberOfKeysNeeded);
				}
				catch
				{
					this.mLastGenerationSuccessful = false;
					RunEventKeyCodeFileBuild(this.KeyCodeFile, "Failed to Write Header Information to Binary Key Code File.");
					if (outBinStm != null) { outBinStm.Close(); }
					if (outStm != null) { outStm.Close(); }
					if (outStmLine != null) { outStmLine.Close(); }
					return false;
				}
			}

			List<string> generatedKeyCodeList = new List<string>();
			for (long j = 0; j < this.NumberOfKeysNeeded; j++)
			{
				// An abort returns true but marks the run unsuccessful; the output files stay on
				// disk holding the keys written so far.
				if (mGenerationShouldAbort)
				{
					if (outBinStm != null)			{ outBinStm.Close(); }
					if (outStm != null)             { outStm.Close(); }
					if (outStmLine != null)         { outStmLine.Close(); }

					generatedKeyCodeList.Clear(); generatedKeyCodeList = null;

					mLastGenerationSuccessful = false;
					return true;
				}

				// Passing false keeps the prefixes unchanged; a blank prefix gives null, which
				// ends the run with an error.
				string key = this.GenerateKeyCode(false);
				if (key == null)
				{
					if (outBinStm != null)			{ outBinStm.Close(); }
					if (outStm != null)             { outStm.Close(); }
					if (outStmLine != null)         { outStmLine.Close(); }

					generatedKeyCodeList.Clear(); generatedKeyCodeList = null;

					mLastGenerationSuccessful = false;
					RunEventKeyCodeFileBuild(this.KeyCodeFile, "Failed to Generate Key Code.");
					return false;
				}

				// A repeated key is dropped, and j-- cancels the loop's increment, so the counter
				// advances only on a new key. The check covers every key of this run, so all
				// written keys are distinct.
				if (generatedKeyCodeList.Contains(key))
				{
					j--;
					continue;
				}
				else { generatedKeyCodeList.Add(key); }


				try
				{
					if (this.FileFormat == FileFormat.Binary || this.FileFormat == FileFormat.All)
					{
						// With MD5 on, the stored string is the hash of the stripped key; without
						// it, the stored string is the stripped key itself. Either way,
						// BinaryWriter.Write(string) adds a length prefix, which ReadString in
						// IsKeyCodeInFile expects.
						if (this.UseBinaryMD5)
						{
							outBinStm.Write(MD5KeyCode(key));
						}
						else
						{
							outBinStm.Write(UnformatKeyCode(key));
						}
					}

                    if (this.FileFormat == FileFormat.CSV || this.FileFormat == FileFormat.All)
                    {
                        outStm.Write(key);
                        // Separators go only between keys: for 3 keys, j = 0 and j = 1 get one and
                        // j = 2 none, so there is no trailing comma or newline.
                        if (j < this.NumberOfKeysNeeded - 1)
						{
							outStm.Write(",");
						}
                    }

                    if (this.FileFormat == FileFormat.NewLineSeperated || this.FileFormat == FileFormat.All)
                    {
                        outStmLine.Write(key);
                        if (j < this.NumberOfKeysNeeded - 1)
						{
							outStmLine.Write("\n");
						}
                    }

				}
				catch
				{
					if (outBinStm != null)			{ outBinStm.Close(); }
					if (outStm != null)             { outStm.Close(); }
					if (outStmLine != null)         { outStmLine.Close(); }

					generatedKeyCodeList.Clear(); generatedKeyCodeList = null;

					mLastGenerationSuccessful = false;
					RunEventKeyCodeFileBuild(this.KeyCodeFile, "Failed to Generate Key Code.");

					return false;
				}

				// Flushing after each key keeps the binary file on disk level with the progress
				// events.
				if (outBinStm != null) { outBinStm.Flush(); }

				// Each event gets a copy of the list, which this loop keeps adding to and clears at
				// the end.
				RunEventKeyCodeFileBuild(this.KeyCodeFile, new List<string>(generatedKeyCodeList), key, (uint)j + 1, this.NumberOfKeysNeeded, EventKeyCodeFileBuildType.Generating);
			}

			this.mLastGenerationSuccessful = true;


			if (outBinStm != null)			{ outBinStm.Close(); }
			if (outStm != null)             { outStm.Close(); }
			if (outStmLine != null)         { outStmLine.Close(); }
			RunEventKeyCodeFileBuild(this.KeyCodeFile, new List<string>(generatedKeyCodeList), "", this.NumberOfKeysNeeded, this.NumberOfKeysNeeded, EventKeyCodeFileBuildType.Finished);

			generatedKeyCodeList.Clear(); generatedKeyCodeList = null;
			return true;
		}

		public event EventKeyCodeFileBuildDelegate EventKeyCodeFileBuild;
		/// <summary>
		/// Args are built before the subscriber check and captured by the closure. With an owner
		/// form, the handler runs later on that form's thread through BeginInvoke, so the
		/// generating thread does not wait for it. The delegate is copied into e first, so an
		/// unsubscribe between the check and the call cannot leave a null.
		/// </summary>
		private void RunEventKeyCodeFileBuild(string pFile, List<string> pKeyCodeList, string pCurrentKeyCode,
			uint pPosition, uint pTotal, EventKeyCodeFileBuildType pEventType)
		{
			EventKeyCodeFileBuildDelegate e = EventKeyCodeFileBuild;
			EventKeyCodeFileBuildArgs Args = new EventKeyCodeFileBuildArgs(pFile, pKeyCodeList, pCurrentKeyCode, pPosition, pTotal, pEventType);

			if (e == null)
			{ return; }
			if (mOwner == null)
			{ e(Args); return; }

			// The one-millisecond sleep per progress event yields the worker's time slice and adds
			// at least that much time to each key.
			Thread.Sleep(1);
			mOwner.BeginInvoke((MethodInvoker)delegate()
				{
					e(Args);
				});
		}
		/// <summary>
		/// The error and cancel variants below dispatch the same way as the progress overload,
		/// without the sleep.
		/// </summary>
		private void RunEventKeyCodeFileBuild(string pFile, string pErrorText)
		{
			EventKeyCodeFileBuildDelegate e = EventKeyCodeFileBuild;
			EventKeyCodeFileBuildArgs Args = new EventKeyCodeFileBuildArgs(pFile, pErrorText);

			if (e == null)
			{ return; }
			if (mOwner == null)
			{ e(Args); return; }

			mOwner.BeginInvoke((MethodInvoker)delegate()
				{
					e(Args);
				});
		}
		private void RunEventKeyCodeFileBuildCancel(string pFile)
		{
			EventKeyCodeFileBuildDelegate e = EventKeyCodeFileBuild;
			EventKeyCodeFileBuildArgs Args = new EventKeyCodeFileBuildArgs(pFile);

			if (e == null)
			{ return; }
			if (mOwner == null)
			{ e(Args); return; }

			mOwner.BeginInvoke((MethodInvoker)delegate()
				{
					e(Args);
				});
		}



		/// <summary>
		/// Returns true when the binary file holds pKeyCode. Both sides are compared as hashes: the
		/// argument is hashed unless pIsKeyCodeParameterMD5 says it already is, and each stored
		/// string is hashed unless the file's header flag says it already is, so plain and hashed
		/// files both work. An open failure, an unreadable header, a wrong signature or a zero
		/// count gives false.
		/// </summary>
		public static bool IsKeyCodeInFile(string pKeyCode, bool pIsKeyCodeParameterMD5, string pGeneratedBinaryKeyCodeFile)
		{
			FileStream inFStm = null;
			BinaryReader inBinStm = null;

			try
			{
                inFStm = new FileStream(pGeneratedBinaryKeyCodeFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                inBinStm = new BinaryReader(inFStm);
			}
			catch
			{
				if (inBinStm != null) { inBinStm.Close(); }
                return false;
			}

			ulong sign = 0;
			bool binMd5 = false;
			uint keysTotal = 0;
			bool errorOccurred = false;
			try
			{
				sign = inBinStm.ReadUInt64();
				binMd5 = inBinStm.ReadBoolean();
				keysTotal = inBinStm.ReadUInt32();
			}
			catch
			{
				errorOccurred = true;
			}
			if (errorOccurred || sign != TalveRa.Tools.MakeSignature("X3KYCDFL") || keysTotal <= 0)
			{
				if (inBinStm != null) { inBinStm.Close(); }
				return false;
			}

			string keyCodeParameter = String.Empty;
			if (pIsKeyCodeParameterMD5)
			{
				keyCodeParameter = pKeyCode;
			}
			else
			{
				keyCodeParameter = MD5KeyCode(pKeyCode);
			}

			// Reads up to keysTotal length-prefixed strings in turn and stops at the first hash
			// match, so the cost grows with the key's position in the file.
			for (int i = 0; i < keysTotal; i++)
			{
				string keyCode = inBinStm.ReadString();
				string comparingWith = String.Empty;

				if (binMd5)
				{
					comparingWith = keyCode;
				}
				else
				{
					comparingWith = MD5KeyCode(keyCode);
				}

				if (comparingWith == keyCodeParameter)
				{
					inBinStm.Close();
					return true;
				}
			}
			inBinStm.Close();

			return false;
		}

		/// <summary>
		/// Strips the listed format characters first, so a key hashes the same with or without
		/// separators; Tools.md5 supplies the hash string.
		/// </summary>
		public static string MD5KeyCode(string pKeyCode)
		{
			string stripped = UnformatKeyCode(pKeyCode);

			string hash = Tools.md5(stripped);

			return hash;
		}

		public static byte[] MD5KeyCodeBytes(string pKeyCode)
		{
			string stripped = UnformatKeyCode(pKeyCode);
			byte[] strippedBytes = StringTools.GetStringBytes(stripped);

			byte[] hashBytes = Tools.md5(strippedBytes);

			return hashBytes;
		}

		/// <summary>
		/// Converts the bytes back to a string with StringTools and takes the string path, so both
		/// overloads strip before hashing.
		/// </summary>
		public static byte[] MD5KeyCodeBytes(byte[] pKeyCodeBytes)
		{
			string fromBytes = StringTools.GetBytesString(pKeyCodeBytes);
			return MD5KeyCodeBytes(fromBytes);
		}


		/// <summary>
		/// Set only by a successful SaveProject or LoadProject and empty until then, so
		/// SaveProject() fails its length check on a new builder.
		/// </summary>
		private string mProjectFile = "";
		public string ProjectFile
		{ get { return mProjectFile; } }

		public FileFormat FileFormat
		{
			get { return mFileFormat; }
			set { mFileFormat = value; }
		}

		public bool UseBinaryMD5
		{
			get { return mUseBinaryMD5; }
			set { mUseBinaryMD5 = value; }
		}

		public bool SaveProject()
		{
			return SaveProject(this.ProjectFile);
		}

		/// <summary>
		/// Writes the fields in a fixed order that LoadProject reads back one for one: signature,
		/// version, group sizes, prefixes, separator flag and kind as int, key count, output path,
		/// date flag, then file format as int and MD5 flag. A new field has to sit at the same
		/// position in both methods.
		/// </summary>
		public bool SaveProject(string File)
		{
			if (File.Length <= 0) { return false; }

			if (Path.GetDirectoryName(File) != "" &&
				!Directory.Exists(Path.GetDirectoryName(File)))
			{ return false; }

			FileStream outFStm = null;
			BinaryWriter outBinStm = null;

			try
			{
				outFStm = new FileStream(File, FileMode.Create, FileAccess.Write, FileShare.None);
				if (outFStm != null) { outBinStm = new BinaryWriter(outFStm); }
			}
			catch
			{
				return false;
			}

			try
			{
				outBinStm.Write(FILESIGNATURE);
				outBinStm.Write(Version);
				outBinStm.Write(this.mElementsPerGroup);
				outBinStm.Write(this.mTotalGroups);
				outBinStm.Write(this.mFirstPrefix);
				outBinStm.Write(this.mSecondPrefix);
				outBinStm.Write(this.mUseGroupSeperator);
				outBinStm.Write((int)this.mGroupSeperator);
				outBinStm.Write(this.mNumberOfKeysNeeded);
				outBinStm.Write(this.mKeyCodeFile);
				outBinStm.Write(this.mSecondPrefixBasedOnDate);

				outBinStm.Write((int)this.mFileFormat); //Version 1
				outBinStm.Write(this.mUseBinaryMD5);
			}
			catch
			{
				outBinStm.Close(); outBinStm = null; outFStm = null;
				return false;
			}

			outBinStm.Flush();
			outBinStm.Close(); outBinStm = null; outFStm = null;

			mProjectFile = File;
			return true;
		}

		public bool LoadProject(string File)
		{
			if (!System.IO.File.Exists(File))
			{ return false; }

			FileInfo fileInfo = new FileInfo(File);
			// Eight bytes is the size of the ulong signature alone, so a shorter file cannot hold
			// even that.
			if (fileInfo.Length < 8)
			{ return false; }

			FileStream inFStm = null;
			BinaryReader inBinStm = null;

			try
			{
				inFStm = new FileStream(File, FileMode.Open, FileAccess.Read, FileShare.Read);
				if (inFStm != null) { inBinStm = new BinaryReader(inFStm); }
			}
			catch
			{
				return false;
			}

			ulong sign;
			int version;
			try
			{
				sign = inBinStm.ReadUInt64();
				// A wrong signature or any other version returns false before any field is
				// changed.
				if (sign != FILESIGNATURE) { inBinStm.Close(); inBinStm = null; inFStm = null; return false; }

				version = inBinStm.ReadInt32();
				if (version != Version) { inBinStm.Close(); inBinStm = null; inFStm = null; return false; }

				// The group sizes go straight into the fields, so the clamping in the property
				// setters does not apply to loaded values.
				this.mElementsPerGroup = inBinStm.ReadInt32();
				this.mTotalGroups = inBinStm.ReadInt32();
				this.mFirstPrefix = inBinStm.ReadString();
				this.mSecondPrefix = inBinStm.ReadString();
				this.mUseGroupSeperator = inBinStm.ReadBoolean();
				this.mGroupSeperator = (GroupSeperatorEnum)Enum.ToObject(typeof(GroupSeperatorEnum), inBinStm.ReadInt32());
				this.mNumberOfKeysNeeded = inBinStm.ReadUInt32();
				this.mKeyCodeFile = inBinStm.ReadString();
				// Goes through the property: when true, the second prefix just read is replaced by
				// the current date group.
				this.SecondPrefixBasedOnDate = inBinStm.ReadBoolean();

				this.mFileFormat = (FileFormat)Enum.ToObject(typeof(FileFormat), inBinStm.ReadInt32()); //Added in 1
				this.mUseBinaryMD5 = inBinStm.ReadBoolean();
			}
			catch
			{
				// Any read failure, including a file cut short, returns false, and fields read
				// before the failure keep their new values.
				inBinStm.Close(); inBinStm = null; inFStm = null;
				return false;
			}

			inBinStm.Close(); inBinStm = null; inFStm = null;
			mProjectFile = File;
			return true;
		}


	}
}
