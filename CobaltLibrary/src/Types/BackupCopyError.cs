namespace CobaltLibrary.Types
{
    /// <summary>Error code return types...</summary>
    enum BackupCopyError
    {

        /// <summary>Unknown Failure...</summary>
        Unknown = 0,
        
        /// <summary>Dest file does not have enough space </summary>
        NoFreeSpace = -1,
        
        /// <summary>Unable to get source file info...</summary>
        UnableToGetSourceInfo = -2,
        
        /// <summary>Unable to open the Source file...</summary>
        UnableToOpenSourceFile = -3,
        
        /// <summary>Unable to open the Destinatioon file...</summary>
        UnableToOpenDestinationFile = -4,
        
        /// <summary>Unable to read the Source file ...</summary>
        UnableToReadSourceFile = -5,
        
        /// <summary>Unable to write to the Destination file...</summary>
        UnableToWriteDestinationFile = -6,
        
        /// <summary>Copy worked as expected </summary>
        Success = 1
    }

}
