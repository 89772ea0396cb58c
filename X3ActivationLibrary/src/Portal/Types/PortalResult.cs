/*
 * Parses a colon-separated response string whose first field must read OK or FAIL, in any letter
 * case. SetResponse clears earlier state and then parses, leaving OK, ParseError and the remaining
 * fields in Results. FAIL is simply the negation of OK, so it is also true after a parse error.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace X3ActivationLibrary.Portal.Types
{
    public class PortalResult
    {
        private static readonly string OK_RESPONSE = "OK";
        private static readonly string FAIL_RESPONSE = "FAIL";


        private List<string> mResults = new List<string>();
        public ReadOnlyCollection<string> Results
        {
            get { return mResults.AsReadOnly(); }
        }


        private bool mOK = false;
        public bool OK
        {
            get { return mOK; }
        }
        public bool FAIL
        {
            get { return !mOK; }
        }


        private bool mParseError = false;
        public bool ParseError
        {
            get { return mParseError; }
        }


        /// <summary>
        /// Changing the separator affects only later calls to SetResponse; Results already parsed
        /// are not split again.
        /// </summary>
        private char mSeperator = ':';
        public char Seperator
        {
            get { return mSeperator; }
            set { mSeperator = value; }
        }

        private string mOriginalResult = "";


        public PortalResult() { }
        public PortalResult(string httpResponse)
        {
            SetResponse(httpResponse);
        }


        public void SetResponse(string httpResponse)
        {
            Clear();
            Parse(httpResponse);
        }
        public void Clear()
        {
            mResults.Clear();
            mOK = false;
            mParseError = false;
            mOriginalResult = "";
        }


        private bool Parse(string httpResponse)
        {
            mResults.Clear();


            string NextValue = "";
            // Every separator ends a field, even an empty one, but a trailing empty field is
            // dropped: "OK::a:" gives "OK", "", "a".
            foreach (char Ch in httpResponse)
            {
                if (Ch == Seperator)
                {
                    mResults.Add(NextValue);
                    NextValue = "";
                    continue;
                }

                NextValue = NextValue + Ch;
            }
            if (NextValue.Length > 0)
                mResults.Add(NextValue);


            // Parse errors
            if (mResults.Count <= 0)
            {
                // Reached only for an empty response, since any non-empty input produces at least
                // one field.
                mParseError = true;
                return false;
            }


            if (mResults[0].ToLower() != OK_RESPONSE.ToLower() &&
                mResults[0].ToLower() != FAIL_RESPONSE.ToLower())
            {
                mParseError = true;
                return false;
            }



            if (mResults[0].ToLower() == OK_RESPONSE.ToLower())
                mOK = true;
            else
                mOK = false;


            // The status word is removed so Results holds only the payload; for example "OK:42"
            // leaves Results as "42".
            mResults.RemoveAt(0);
            mParseError = false;
            mOriginalResult = httpResponse;
            return true;
        }
    }
}
