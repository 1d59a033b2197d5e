using System;
using System.IO;
using Microsoft.Win32;
using Xunit;

// The registry and the current culture are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EngDataProvider.Tests
{
    /// <summary>
    /// Temporary folders, definition files and registry values for the tests.
    /// </summary>
    internal static class TestFiles
    {
        public const string Stamp = "<FileDescription version=\"6.10.00\" ModifyTime=\"0x5f5e100\" />";
        public const uint StampTime = 100000000;

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "EngDataProviderTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static string Write(string folder, string fileName, string text)
        {
            string path = Path.Combine(folder, fileName);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Mono keeps HKLM in the folder MONO_REGISTRY_PATH names; without it the writes would go
        /// to /etc, so the tests refuse.
        /// </summary>
        public static void SetMachineValue(string keyPath, string name, object value)
        {
            Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH")),
                "Set MONO_REGISTRY_PATH to a temporary folder (see README.md).");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyPath))
            {
                key.SetValue(name, value);
            }
        }

        public const string Assignment =
            "<Stations>" + Stamp +
            "<UACSStation name=\"UACS01\" ipAddress=\"10.0.0.1\"><ConnectingClients>" +
            "<ConnectingClient name=\"HIS0164\" aliasName=\"Console1\" /><ConnectingClient name=\"HIS0165\" />" +
            "</ConnectingClients></UACSStation>" +
            "<UACSStation name=\"UACS02\"><ConnectingClients><ConnectingClient name=\"HIS0166\" /></ConnectingClients></UACSStation>" +
            "</Stations>";

        /// <summary>
        /// Group OPS allows print and export with second time stamps; user alice denies print,
        /// shows milliseconds and her own alarm view columns, adds a shelving view that the group
        /// lacks, and inherits the rest.
        /// </summary>
        public const string Layout =
            "<ViewSettings>" + Stamp +
            "<ViewSetting User=\"\" Group=\"OPS\"><ViewCommon>" +
            "<Print Enable=\"Allow\" /><ExportToCSV Enable=\"Allow\" /><TimestampDescription MinimumUnit=\"Second\" />" +
            "<AttributesInDetailPane><DetailAttribute name=\"Station\" description_en=\"Station Name\" /><DetailAttribute name=\"(NONE)\" /></AttributesInDetailPane>" +
            "</ViewCommon>" +
            "<View type=\"Alarm View\"><ColumnAttributes><ColumnAttribute name=\"Timestamp\" description_en=\"Time\" /><ColumnAttribute name=\"Message\" /></ColumnAttributes></View>" +
            "</ViewSetting>" +
            "<ViewSetting User=\"alice\" Group=\"OPS\"><ViewCommon>" +
            "<Print Enable=\"Deny\" /><TimestampDescription MinimumUnit=\"Millisecond\" /><AttributesInDetailPane />" +
            "</ViewCommon>" +
            "<View type=\"Alarm View\"><ColumnAttributes><ColumnAttribute name=\"Tag\" description_en=\"Tag Name\" /></ColumnAttributes></View>" +
            "<View type=\"Shelving View\"><ColumnAttributes><ColumnAttribute name=\"ShelfName\" /></ColumnAttributes></View>" +
            "</ViewSetting>" +
            "<ViewSetting User=\"bob\" Group=\"MAINT\"><ViewCommon /></ViewSetting>" +
            "</ViewSettings>";
    }
}
