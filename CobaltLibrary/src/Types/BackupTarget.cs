using System;
using System.Collections.Generic;
using System.IO;

using TalveRa;

namespace CobaltLibrary.Types
{
    /// <summary>
    /// Describes where a backup is written as a drive root plus a path below it, with the volume
    /// serial used to find the same drive again under a different letter.
    /// </summary>
    public class BackupTarget
    {
        private string mRoot = "";
        private string mPathWithoutRoot = "";
        /// <summary>
        /// True by default, so reading Path looks the drive up again by serial before building the
        /// full path.
        /// </summary>
        private bool mUseVolumeSerial = true;
        /// <summary>
        /// Zero means no serial is known; UpdateRoot and FindDrive never match on zero.
        /// </summary>
        private uint mVolumeSerialNumber = 0;

        public bool UseVolumeSerial
        {
            get
            {
                return mUseVolumeSerial;
            }
            set
            {
                mUseVolumeSerial = value;
            }
        }

        private string DirectorySeperator
        {
            get
            {
                return System.IO.Path.DirectorySeparatorChar.ToString();
            }
        }

        /// <summary>
        /// The root of the path (ex: "D:\")
        /// </summary>
        public string Root
        {
            get
            {
                return mRoot;
            }
            set
            {
                mRoot = value;

                // if the set value is longer than 1 character then use .NET's
                // path functions to get the path root
                if (mRoot.Length > 1)
                {
                    mRoot = System.IO.Path.GetPathRoot(mRoot);
                }

                // if we still do not have a valid root ("D:\" or "/") then add the missing bits
                if (mRoot.Length < 2 && mRoot != DirectorySeperator)
                {
                    mRoot += ":\\";
                }

                // Makes sure the root always ends in a separator so Combine puts one between the
                // root and the path below it.
                if (!mRoot.EndsWith(DirectorySeperator))
                {
                    mRoot += DirectorySeperator;
                }
            }
        }

        public uint VolumeSerialNumber
        {
            get
            {
                return mVolumeSerialNumber;
            }
            set
            {
                mVolumeSerialNumber = value;
            }
        }

        public string PathWithoutRoot
        {
            get
            {
                return mPathWithoutRoot;
            }
        }

        public long FreeSpace
        {
            get
            {
                // Returns 0 when the drive is missing, not ready or the root is invalid, so
                // callers cannot tell an empty drive from an absent one.
                try
                {
                    DriveInfo i = new DriveInfo(Root);
                    return i.AvailableFreeSpace;
                }
                catch
                {
                    return 0;
                }
            }
        }

        public long TotalSpace
        {
            get
            {
                try
                {
                    DriveInfo i = new DriveInfo(Root);
                    return i.TotalSize;
                }
                catch
                {
                    return 0;
                }
            }
        }

        public bool IsDriveReady
        {
            get
            {
                try
                {
                    DriveInfo i = new DriveInfo(Root);
                    return i.IsReady;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Full path to location of backup (ex: "D:\*everything goes here*")
        /// </summary>
        public string Path
        {
            get
            {
                // May rewrite Root to the drive letter where the serial is currently mounted, e.g.
                // "E:\" after the drive was last seen as "D:\".
                if (mUseVolumeSerial)
                {
                    UpdateRoot();
                }

                return System.IO.Path.Combine(mRoot, mPathWithoutRoot);
            }
            set
            {
                // Order matters: Root is taken from the full path before the root prefix is cut
                // off, e.g. "D:\Backups\Work" gives Root "D:\" and "Backups\Work".
                mPathWithoutRoot = value;
                // Where the separator is '/', "C:\Backups" is read as "/Backups", as MONO_IOMAP
                // reads it for file calls, and a bare "C:" as the root "/".
                if (DirectorySeperator == "/" && mPathWithoutRoot.Length > 1 && mPathWithoutRoot[1] == ':' && Char.IsLetter(mPathWithoutRoot[0]))
                    mPathWithoutRoot = mPathWithoutRoot.Length > 2 ? mPathWithoutRoot.Substring(2).Replace('\\', '/') : "/";
                Root = System.IO.Path.GetPathRoot(mPathWithoutRoot);
                // Only the root as written is cut off, as Root may have gained a separator ("D:"
                // gives "D:\").
                mPathWithoutRoot = mPathWithoutRoot.Remove(0, System.IO.Path.GetPathRoot(mPathWithoutRoot).Length);
                // Records the serial of the drive at the time the path is set so later lookups can
                // follow the drive to a new letter.
                mVolumeSerialNumber = FileSystem.GetVolumeSerialNumber(Root);
            }
        }

        public bool DoesPathExist
        {
            get
            {
                // With the serial lookup on, only the drive's presence is checked, not the folder
                // below the root.
                if (mUseVolumeSerial)
                {
                    string drive = FindDrive(mVolumeSerialNumber);

                    if (drive == null)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    if (Directory.Exists(Root))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool IsOpticalDrive
        {
            get
            {
                try
                {
                    DriveInfo i = new DriveInfo(Root);

                    if (i.DriveType == DriveType.CDRom)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch
                {
                }

                return false;
            }
        }

        public void UpdateRoot()
        {
            // Without a known serial the current Root is left as it is.
            if (VolumeSerialNumber != 0)
            {
                string drive = FindDrive(VolumeSerialNumber);

                // If the drive is not plugged in, the last known root is kept.
                if (drive != null)
                {
                    Root = drive;
                }
            }
        }

        public void Clear()
        {
            mPathWithoutRoot = "";
            mVolumeSerialNumber = 0;
            mRoot = "";
        }

        /// <summary>
        /// Returns the root of the first drive whose serial matches, or null when none match or the
        /// serial is zero.
        /// </summary>
        private static string FindDrive(uint VolumeSerialNumber)
        {
            // get available drives
            DriveInfo[] drives = DriveInfo.GetDrives();

            // for each drive check the volume serial number
            foreach (DriveInfo di in drives)
            {
                string workingroot = di.RootDirectory.FullName;
                uint workingvolserialnumber = FileSystem.GetVolumeSerialNumber(workingroot);

                if (workingvolserialnumber == VolumeSerialNumber)
                {
                    // Drives that report a zero serial, such as an empty optical drive, must not
                    // match a target with no serial.
                    if (workingvolserialnumber != 0)
                    {
                        return workingroot;
                    }
                }
            }

            return null;
        }
    }
}
