/*
 * Finds the product install folder in the registry and derives the folder where downloaded UACS
 * database files are deployed. Both properties are computed on every access: the value Top is read
 * from the Common subkey under HKLM, and the deployment folder appends HIS\database\UACS\database
 * to it.
 */
using Microsoft.Win32;

namespace Welbetor.IA.iPCS.CENTUMVP.UACS.Common
{
    public class ProductInformationProviderForCENTUM : IProductInformationProvider
    {
        private readonly string REGISTRY_PATH_FOR_TOP = @"SOFTWARE\WOW6432Node\WELBETOR\CS3K";
        private readonly string REGISTRY_PATH_FOR_INSTALL_INF = @"\Common";
        private readonly string REGISTRY_SUBKEY_FOR_INSTALL_TOP = @"Top";
        private readonly string DOWNLOADED_FILE_RELATIVE_PATH_FOR_UACS_DATABASE = @"HIS\database\UACS\database";
        public string ProductInstallTopFolder { get { return GetInstallTopFolderForCENTUM(); } }
        public string DownloadedFileDeploymentFolderForUACS { get { return System.IO.Path.Combine(ProductInstallTopFolder, DOWNLOADED_FILE_RELATIVE_PATH_FOR_UACS_DATABASE); } }
        private string GetInstallTopFolderForCENTUM()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(REGISTRY_PATH_FOR_TOP + REGISTRY_PATH_FOR_INSTALL_INF, false))
            {
                // A missing key gives null through ?., and Path.Combine then throws
                // ArgumentNullException when the deployment folder is built.
                return (string)key?.GetValue(REGISTRY_SUBKEY_FOR_INSTALL_TOP);
            }
        }
    }
}
