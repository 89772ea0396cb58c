/*
 * Builds a hardware fingerprint string from WMI properties of the processor, BIOS, baseboard and
 * video controller, and can write it to a file. Each property getter queries one WMI class and
 * reads the named property from the first instance only. It returns null when that property is
 * missing or null. GetHardwareString hashes each non-empty value with Tools.md5 and joins the
 * results in a fixed order, so a skipped value shifts the later parts. Save writes that string as
 * ASCII, replacing any existing file.
 */
using System.Management;
using System.Text;


namespace X3ActivationLibrary
{
    public class UniqueHardwareFile
    {
        /// <summary>
        /// The private constructor prevents instances; every member is static.
        /// </summary>
        private UniqueHardwareFile()
        {
        }

        public static string CPUID
        {
            get
            {
                string cpuInfo = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();

                // The loop breaks after the first instance, so with several processors only the
                // first one's ID is used; with no instances the empty string is returned.
                foreach (ManagementObject mo in moc)
                {
                    if (mo.Properties["processorID"] == null || mo.Properties["processorID"].Value == null)
                        return null;
                    cpuInfo = mo.Properties["processorID"].Value.ToString();
                    break;
                }
                if (cpuInfo == null) return null;
                return cpuInfo;
            }
        }
        /// <summary>
        /// Same first-instance pattern as CPUID, reading the name property instead.
        /// </summary>
        public static string ProcessorName
        {
            get
            {
                string processorName = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_Processor");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    if (mo.Properties["name"] == null || mo.Properties["name"].Value == null)
                        return null;
                    processorName = mo.Properties["name"].Value.ToString();
                    break;
                }
                if (processorName == null) return null;
                return processorName;
            }
        }
        /// <summary>
        /// Reads Win32_BIOS; returns null if the first instance has no name, and the empty string
        /// when there are no instances.
        /// </summary>
        public static string BIOSName
        {
            get
            {
                string biosName = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_BIOS");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    if (mo.Properties["name"] == null || mo.Properties["name"].Value == null)
                        return null;
                    biosName = mo.Properties["name"].Value.ToString();
                    break;
                }
                if (biosName == null) return null;
                return biosName;
            }
        }
        /// <summary>
        /// Unlike the other getters, an empty serial from the first baseboard also yields null, so
        /// GetHardwareString skips it either way.
        /// </summary>
        public static string MotherboardSerial
        {
            get
            {
                string motherboardSerial = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    if (mo.Properties["SerialNumber"] == null || mo.Properties["SerialNumber"].Value == null)
                        return null;
                    motherboardSerial = mo.Properties["SerialNumber"].Value.ToString();
                    if (motherboardSerial.Length <= 0)
                        return null;
                    break;
                }
                if (motherboardSerial == null) return null;
                return motherboardSerial;
            }
        }
        /// <summary>
        /// Reads Product from the same Win32_BaseBoard class as MotherboardSerial, with a query of
        /// its own.
        /// </summary>
        public static string MotherboardModel
        {
            get
            {
                string motherboardModel = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_BaseBoard");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    if (mo.Properties["Product"] == null || mo.Properties["Product"].Value == null)
                        return null;
                    motherboardModel = mo.Properties["Product"].Value.ToString();
                    break;
                }
                if (motherboardModel == null) return null;
                return motherboardModel;
            }
        }
        /// <summary>
        /// With several adapters, only the first instance WMI returns contributes.
        /// </summary>
        public static string VideoControllerName
        {
            get
            {
                string videoControllerName = string.Empty;
                ManagementClass mc = new ManagementClass("Win32_VideoController");
                ManagementObjectCollection moc = mc.GetInstances();

                foreach (ManagementObject mo in moc)
                {
                    if (mo.Properties["name"] == null || mo.Properties["name"].Value == null)
                        return null;
                    videoControllerName = mo.Properties["name"].Value.ToString();
                    break;
                }
                if (videoControllerName == null) return null;
                return videoControllerName;
            }
        }


        /// <summary>
        /// Each getter runs its own WMI query, so one call makes six queries. The order is CPU ID,
        /// baseboard serial, processor name, baseboard model, BIOS name, then video controller
        /// name. A null or empty value adds nothing, so if every value is missing the result is the
        /// empty string.
        /// </summary>
        public static string GetHardwareString()
        {
            string cpuID = UniqueHardwareFile.CPUID;
            string motherboardSerial = UniqueHardwareFile.MotherboardSerial;
            string processorName = UniqueHardwareFile.ProcessorName;
            string motherboardModel = UniqueHardwareFile.MotherboardModel;
            string biosName = UniqueHardwareFile.BIOSName;
            string videoControllerName = UniqueHardwareFile.VideoControllerName;

            string UHF = "";
            // Example: with only the CPU ID and BIOS name available, the result is md5 of the CPU
            // ID directly followed by md5 of the BIOS name, with no separator.
            if (cpuID != null && cpuID.Length > 0)
                UHF += Tools.md5(cpuID);
            if (motherboardSerial != null && motherboardSerial.Length > 0)
                UHF += Tools.md5(motherboardSerial);
            if (processorName != null && processorName.Length > 0)
                UHF += Tools.md5(processorName);
            if (motherboardModel != null && motherboardModel.Length > 0)
                UHF += Tools.md5(motherboardModel);
            if (biosName != null && biosName.Length > 0)
                UHF += Tools.md5(biosName);
            if (videoControllerName != null && videoControllerName.Length > 0)
                UHF += Tools.md5(videoControllerName);


            return UHF;
        }
        /// <summary>
        /// Returns false if the file cannot be created or written, and true after the bytes are
        /// written and the stream is closed.
        /// </summary>
        public static bool Save(string File)
        {
            string buffer = GetHardwareString();


            System.IO.FileStream fsFileStream = null;
            try
            {
                // FileMode.Create truncates an existing file, and FileShare.None keeps other
                // openers out until the stream is closed.
                fsFileStream = new System.IO.FileStream(File, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
            }
            catch { return false; }


            System.Text.ASCIIEncoding ascii;
            try
            {
                ascii = new System.Text.ASCIIEncoding();
                // ASCIIEncoding turns any non-ASCII characters in the string into question marks.
                fsFileStream.Write(ascii.GetBytes(buffer), 0, ascii.GetByteCount(buffer));
            }
            catch { return false; }


            fsFileStream.Close();
            fsFileStream.Dispose();
            fsFileStream = null;


            return true;
        }
    }
}
