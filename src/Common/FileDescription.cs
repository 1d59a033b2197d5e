/*
 * Maps the FileDescription XML element with its version and ModifyTime attributes. The
 * constructor, which XmlSerializer runs before applying attributes, stamps the current UTC time
 * and reads the version from the 32-bit registry view. Values read from XML then overwrite these
 * defaults. ModifyTimeToInt turns the hexadecimal time string back into a number.
 */
using System;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common
{
    [XmlRoot(ElementName = "FileDescription")]
    public class FileDescription
    {
        /// <summary>
        /// Version Number of CENTUM VP
        /// </summary>
        [XmlAttribute(AttributeName = "version")]
        public string Version { get; set; }

        /// <summary>
        /// File ModifyTime
        /// Time stamp of CENTUM VP
        /// </summary>
        private string modifyTime;
        [XmlAttribute(AttributeName = "ModifyTime")]
        public string ModifyTime
        {
            get
            {
                if (modifyTime == null)
                {
                    // A null time, for example one set explicitly, is replaced with the current
                    // time on the next read.
                    this.Update();
                }
                return modifyTime;
            }
            set { modifyTime = value; }
        }

        public FileDescription()
        {
            Update();
        }

        /// <summary>
        /// Update itself using CENTUM VP Common Registry
        /// </summary>
        public void Update()
        {
            // Stores Unix seconds as lowercase hex with a "0x" prefix: 1700000000 becomes
            // "0x6553f100".
            modifyTime = "0x" + DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString("x");

            using (RegistryKey hklm32 = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
            using (RegistryKey rg32 = hklm32.OpenSubKey("SOFTWARE\\WELBETOR\\CS3K\\COMMON"))
            {
                if (rg32 == null)
                {
                    // A missing registry subkey leaves Version empty instead of failing.
                    Version = string.Empty;
                }
                else
                {
                    // When the three values are integers 6, 3 and 1, the result is "6.03.01".
                    this.Version = string.Format("{0}.{1:D2}.{2:D2}", rg32.GetValue("Version"), rg32.GetValue("Revision"), rg32.GetValue("SubRevision"));
                }
            }
        }

        public uint ModifyTimeToInt()
        {
            // Base-16 conversion accepts the "0x" prefix written by Update.
            return Convert.ToUInt32(this.ModifyTime, 16);
        }
    }
}
