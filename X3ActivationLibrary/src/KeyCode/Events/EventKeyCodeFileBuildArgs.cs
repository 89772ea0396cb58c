/*
 * Packages progress and outcome reports for building a key-code file. Each constructor fixes one
 * kind of report. The file-only constructor marks a cancel, the error-text constructor marks
 * FinishedWithError, and the full constructor lets the caller supply the list, current code,
 * position, total and any EventKeyCodeFileBuildType. Every value is exposed read-only, and fields
 * a constructor does not set keep empty strings, zeros or a null list.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;


using X3ActivationLibrary.KeyCode.Events;


namespace X3ActivationLibrary.KeyCode.Events
{
    public class EventKeyCodeFileBuildArgs : EventArgs
    {
        private string mFile = "";
        public string File
        {
            get { return mFile; }
        }
        
        private List<string> mKeyCodeList = null;
        public List<string> KeyCodeList
        {
            get { return mKeyCodeList; }
        }
        
        private string mCurrentKeyCode = "";
        public string CurrentKeyCode
        {
            get { return mCurrentKeyCode; }
        }

        private uint mPosition = 0;
        public uint Position
        {
            get { return mPosition; }
        }

        private uint mTotal = 0;
        public uint Total
        {
            get { return mTotal; }
        }

        private string mErrorText = "";
        public string ErrorText
        {
            get { return mErrorText; }
        }

        /// <summary>
        /// Canceled is the field default, so the file-only constructor's explicit assignment agrees
        /// with this initializer.
        /// </summary>
        private EventKeyCodeFileBuildType mEventType = EventKeyCodeFileBuildType.Canceled;
        public EventKeyCodeFileBuildType EventType
        {
            get { return mEventType; }
        }


        public EventKeyCodeFileBuildArgs(string pFile)
        {
            mFile = pFile;
            mKeyCodeList = null;
            mCurrentKeyCode = "";
            mPosition = 0;
            mTotal = 0;
            mEventType = EventKeyCodeFileBuildType.Canceled;
        }
        /// <summary>
        /// ErrorText can only be non-empty through this constructor; the other two leave it as the
        /// empty string.
        /// </summary>
        public EventKeyCodeFileBuildArgs(string pFile, string pErrorText)
        {
            mFile = pFile;
            mKeyCodeList = null;
            mCurrentKeyCode = "";
            mPosition = 0;
            mTotal = 0;
            mErrorText = pErrorText;
            mEventType = EventKeyCodeFileBuildType.FinishedWithError;
        }
        public EventKeyCodeFileBuildArgs(string pFile, List<string> pKeyCodeList, string pCurrentKeyCode, uint pPosition, uint pTotal, EventKeyCodeFileBuildType pEventType)
        {
            mFile = pFile;
            mKeyCodeList = pKeyCodeList;
            mCurrentKeyCode = pCurrentKeyCode;
            mPosition = pPosition;
            mTotal = pTotal;
            mEventType = pEventType;
        }
    }

    /// <summary>
    /// Explicit values keep the numbers stable if members are reordered; Unknown is zero, so a
    /// default value of this enum reads as Unknown.
    /// </summary>
    public enum EventKeyCodeFileBuildType
    {
        Unknown = 0,
        Initializing = 1,
        Generating = 2,
        Finished = 3,
        FinishedWithError = 4,
        Canceled = 5,
    }

    public delegate void EventKeyCodeFileBuildDelegate(EventKeyCodeFileBuildArgs Args);
}
