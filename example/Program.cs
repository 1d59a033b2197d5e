// The library's example. It first plays the installed product's part: it writes the registry
// values the product's setup writes and deploys the two sample files, as a product build would.
// Then it reads them through the library's default paths only, as the product's programs do.
using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Assignment;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.Common;
using Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider.ViewLayout;
using Welbetor.IA.iPCS.CENTUMVP.UACS.Common;

namespace EngDataProvider.Example
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // The three arguments are the folder written as the product's Top value, the HIS
            // station name looked up in the assignment file, and the user whose layout is read;
            // exit code 2 marks a usage problem before anything is written.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: mono Example.exe <folder> <HIS station> <user>");
                return 2;
            }
            // Mono keeps its emulated registry in files under MONO_REGISTRY_PATH, so the HKLM
            // writes below land there; the check only tests that the variable is set, not where it
            // points.
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH")))
            {
                Console.Error.WriteLine("Set MONO_REGISTRY_PATH to a temporary folder: the example writes HKLM values.");
                return 2;
            }

            // The installed product's part.
            using (RegistryKey common = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WOW6432Node\WELBETOR\CS3K\Common"))
            {
                // Stored as a full path so that a relative folder argument resolves against the
                // current directory now; the deployment folder is derived from this value, as
                // Top\HIS\database\UACS\database in the default-path test.
                common.SetValue("Top", Path.GetFullPath(args[0]));
            }
            // A different key from the one holding Top; these three values are what
            // FileDescription formats into its Version string.
            using (RegistryKey version = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBETOR\CS3K\COMMON"))
            {
                version.SetValue("Version", 6);
                version.SetValue("Revision", 10);
                version.SetValue("SubRevision", 0);
            }
            // Read only after Top has been written, because the folder is built from that registry
            // value.
            string folder = new ProductInformationProviderForCENTUM().DownloadedFileDeploymentFolderForUACS;
            Directory.CreateDirectory(folder);
            foreach (string file in new[] { "UAAsgn.xml", "UAViewLyt.xml" })
            {
                // Sources come from the executable's own directory; overwrite is on so a second
                // run replaces the files from the first.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(folder, file), true);
            }
            Console.WriteLine("Deployed the sample files to " + folder);

            // The library, through its default paths.
            var assignment = new AssignmentInfoAccessor();
            // Success with a null station means the file was read but no station serves that HIS,
            // which is why the output has three cases.
            UACSBuilderRtnCode code = assignment.GetConnectionTargetUACSServer(args[1], out UACSStation station);
            Console.WriteLine("UACS station serving {0}: {1}", args[1],
                code != UACSBuilderRtnCode.Success ? code.ToString()
                : station == null ? "none"
                : string.Format("{0} ({1}), connecting clients: {2}", station.Name, station.IpAddress, station.ConnectingClientsString()));

            var layoutReader = new LayoutInfoReader();
            // For the failure codes the tests cover, layout is still filled with defaults, so the
            // lines below read it without a null check.
            code = layoutReader.GetLayoutInfo(args[2], ViewType.AlarmMessageView, out ILayoutInfo layout);
            Console.WriteLine("Alarm Message View layout of {0}: {1}", args[2], code);
            Console.WriteLine("  columns: " + string.Join(", ", layout.AlarmAttribiutes));
            Console.WriteLine("  detail attributes: " + string.Join(", ", layout.AlarmAttribiutesInDetail));
            Console.WriteLine("  print: {0}, export: {1}, milliseconds: {2}", layout.IsPrintAllowed, layout.IsExportAllowed, layout.IsMSTimeEnabled);
            Console.WriteLine("  display names: " + string.Join(", ", layout.DisplayNameMap.Select(x => x.Key + "=" + x.Value)));

            PrintGenerationTime("UAAsgn.xml", assignment);
            PrintGenerationTime("UAViewLyt.xml", layoutReader);
            return 0;
        }

        /// <summary>
        /// The accessor's file time is Unix seconds; with "u" a time of 255 prints as 1970-01-01
        /// 00:04:15Z, while a missing or unstamped file prints the code's name instead.
        /// </summary>
        private static void PrintGenerationTime(string file, IEngCommonInfoAccessor accessor)
        {
            UACSBuilderRtnCode code = accessor.GetGenerationTime(out uint time);
            Console.WriteLine("Generation time of {0}: {1}", file,
                code == UACSBuilderRtnCode.Success ? DateTimeOffset.FromUnixTimeSeconds(time).ToString("u") : code.ToString());
        }
    }
}
