/*
 * Describes one backup source by its name, path and whether it is a folder. It raises Modified
 * whenever one of these changes through a setter or Setup. Setup derives all three from a single
 * path, then raises Modified once.
 */
using System;
using System.IO;

namespace CobaltLibrary
{
    public class Item
    {
        // private variables
        private string mName;
        private string mSource;
        private bool mIsFolder;

        // properties
        public string Name
        {
            get
            {
                return mName;
            }
            set
            {
                mName = value;
                Modify();
            }
        }

        public string Source
        {
            get
            {
                return mSource;
            }
            set
            {
                mSource = value;
                Modify();
            }
        }

        public bool IsFolder
        {
            get
            {
                return mIsFolder;
            }
            set
            {
                mIsFolder = value;
                Modify();
            }
        }

        /// <summary>
        /// Checks the disk on each read, as a folder or a file depending on IsFolder. If IsFolder
        /// does not match the path, an existing path reports false.
        /// </summary>
        public bool Exists
        {
            get
            {
                if (IsFolder)
                {
                    return Directory.Exists(mSource);
                }
                else
                {
                    return File.Exists(mSource);
                }
            }
        }

        /// <summary>
        /// Includes the dot, so "notes.txt" gives ".txt". It is empty when Source has no extension.
        /// </summary>
        public string Ext
        {
            get
            {
                return Path.GetExtension(Source);
            }
        }

        // events

        public event EventHandler Modified;

        private bool ModifyEventDisable
        {
            get
            {
                return mModifyEventDisable;
            }
            set
            {
                mModifyEventDisable = value;
            }
        }

        // event methods

        private void Modify()
        {
            // Fires only when a handler is attached and events are not suspended.
            if (Modified != null)
            {
                if (!ModifyEventDisable)
                {
                    Modified(this, EventArgs.Empty);
                }
            }
        }

        // methods

        public void Setup(string Source)
        {
            ModifyEventDisable = true;

            mName = Path.GetFileName(Source);
            mSource = Source;
            // IsFolder comes from the disk, so a path that is missing at setup is treated as a
            // file.
            mIsFolder = Directory.Exists(Source);

            // GetFileName returns an empty string for a path that ends in a separator, for example
            // "C:\", so the name falls back to the full source path.
            if (mName.Length <= 0)
            {
                mName = mSource;
            }

            ModifyEventDisable = false;
            // Raised once after all fields are set, so handlers see a complete item.
            Modify();
        }

        private bool mModifyEventDisable = false;
    }

}
