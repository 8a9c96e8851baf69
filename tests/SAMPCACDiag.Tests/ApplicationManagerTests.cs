using SAMPCACDiag.Includes;
using SAMPCACDiag.Properties;
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace SAMPCACDiag.Tests
{
    /// <summary>
    /// xUnit runs the classes in one collection one at a time; FormTests shares this collection,
    /// and both write the same Settings.Default.GamePath.
    /// </summary>
    [Collection("Settings")]
    public class ApplicationManagerTests
    {
        static string UseFolder(params string[] files)
        {
            Settings.Default.GamePath = Folders.Make(files);
            // Folders.Make returns no trailing separator, so one is added for building file paths
            // while the setting keeps the plain form Form1 stores.
            return Settings.Default.GamePath + "/";
        }

        [Fact]
        public void CalculateMD5GivesLowercaseHexDigest()
        {
            string folder = UseFolder();
            File.WriteAllText(folder + "abc", "abc");

            // This is the standard MD5 digest of the three bytes abc, expected in lowercase hex.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ApplicationManager.CalculateMD5(folder + "abc"));
        }

        [Fact]
        public void MissingFilesAreNotInstalled()
        {
            UseFolder();
            Assert.Equal("Not installed", ApplicationManager.IsAmericanExecutable());
            Assert.Equal("Not installed", ApplicationManager.IsValidSAMPExecutable());
            Assert.Equal("Not installed", ApplicationManager.IsValidSAMPCAC());
        }

        [Fact]
        public void AntiCheatClientReadsThePlainNameBeforeTheBangName()
        {
            string folder = UseFolder("!sampcac_client.asi");
            Assert.Equal("Unknown Version", ApplicationManager.IsValidSAMPCAC());

            // With both present only the plain file is read: reading the locked "!" file throws.
            File.WriteAllText(folder + "sampcac_client.asi", "plain");
            // FileShare.None makes every other open of the bang file fail until the using block
            // ends.
            using (File.Open(folder + "!sampcac_client.asi", FileMode.Open, FileAccess.Read, FileShare.None))
            {
                Assert.Equal("Unknown Version", ApplicationManager.IsValidSAMPCAC());
                File.Delete(folder + "sampcac_client.asi");
                // With the plain file gone, the check falls back to the locked bang file, and the
                // read error surfaces as an IOException.
                Assert.Throws<IOException>(() => ApplicationManager.IsValidSAMPCAC());
            }
        }

        [Fact]
        public void AddOnsAreFoundOrSimilarFound()
        {
            string folder = UseFolder("vorbisFile.dll", "sampfuncs.asi", "map.asi", "Hooks.asi");
            // vorbisFile.dll alone is not enough; once vorbishooked.dll is also present, the
            // loader counts as found.
            Assert.Equal("Not found", ApplicationManager.IsASILoaderPresent());
            File.WriteAllText(folder + "vorbishooked.dll", "");
            Assert.Equal("Found", ApplicationManager.IsASILoaderPresent());
            Assert.Equal("Found", ApplicationManager.IsSAMPFUNCSPresent());
            // Only near names are present for Mapmod and FPMod (map.asi, Hooks.asi), so both
            // report Similar found rather than Found.
            Assert.Equal("Similar found", ApplicationManager.IsMapmodPresent());
            Assert.Equal("Similar found", ApplicationManager.IsFPModPresent());
        }

        [Fact]
        public void GameExecutableLabelFollowsItsHashColumn()
        {
            string file = UseFolder("gta_sa.exe") + "gta_sa.exe";
            // Row 1 of the private gta_sa table holds hashes, and writing the test file's MD5 into
            // column 0, 10 or 12 must yield American, European or American v2.0 in turn.
            var gta_sa = (string[,])typeof(ApplicationManager).GetField("gta_sa", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            string[] labels = { "American", "European", "American v2.0" };
            int[] columns = { 0, 10, 12 };
            for (var i = 0; i < columns.Length; i++)
            {
                string stored = gta_sa[1, columns[i]];
                gta_sa[1, columns[i]] = ApplicationManager.CalculateMD5(file);
                try
                {
                    Assert.Equal(labels[i], ApplicationManager.IsAmericanExecutable());
                    Assert.True(ApplicationManager.IsValidGTAExecutable(file));
                }
                finally
                {
                    // The table is static, so the stored hash is put back even when an assertion
                    // fails, and later tests see the real values.
                    gta_sa[1, columns[i]] = stored;
                }
            }
        }

        // Points the WMI stand-in at a made machine for one check.
        static bool OnMachine(Func<bool> check, string vendor, string model, string flags)
        {
            string root = Folders.Make("sys/class/dmi/id/sys_vendor", "proc/cpuinfo") + "/";
            File.WriteAllText(root + "sys/class/dmi/id/sys_vendor", vendor + "\n");
            if (model != null)
                File.WriteAllText(root + "sys/class/dmi/id/product_name", model + "\n");
            File.WriteAllText(root + "proc/cpuinfo", "processor\t: 0\nflags\t\t: " + flags + "\n");
            Environment.SetEnvironmentVariable("WMI_STUB_ROOT", root);
            try
            {
                return check();
            }
            finally
            {
                // Cleared so that later WMI queries read the real root again.
                Environment.SetEnvironmentVariable("WMI_STUB_ROOT", null);
            }
        }

        [Fact]
        public void VirtualMachineAndHypervisorFollowTheMachine()
        {
            Assert.True(OnMachine(ApplicationManager.isVirtualMachine, "VMware, Inc.", null, "fpu"));
            Assert.True(OnMachine(ApplicationManager.isVirtualMachine, "innotek GmbH", "VirtualBox", "fpu"));
            // A hypervisor flag alone does not make a Dell machine count as virtual; the next two
            // lines show that the flag drives only isHypervisorPresent.
            Assert.False(OnMachine(ApplicationManager.isVirtualMachine, "Dell Inc.", "OptiPlex 7070", "fpu hypervisor"));
            Assert.True(OnMachine(ApplicationManager.isHypervisorPresent, "Dell Inc.", null, "fpu hypervisor sse"));
            Assert.False(OnMachine(ApplicationManager.isHypervisorPresent, "Dell Inc.", null, "fpu sse"));
        }
    }
}
