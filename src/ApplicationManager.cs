/*
 * Identifies the game install and its add-on files by looking for files in the configured game
 * folder and comparing their MD5 digests with fixed values, then turns each result into a short
 * label string. It also reports virtualization and the Windows version. Most checks build paths
 * from Settings.Default.GamePath, so that setting must be set before they run. The hashing checks
 * all go through CalculateMD5, and the two executable checks share the gta_sa table. ShowResults
 * only displays a string grid it is given, so the labels are gathered before it is called.
 */
using SAMPCACDiag.Properties;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Management;

namespace SAMPCACDiag.Includes
{
    /// <summary>
    /// Holds only static helpers with no instance state; the only shared data is the read-only use
    /// of the gta_sa table.
    /// </summary>
    class ApplicationManager
    {
        // An array will contents on MD5 Hashes 
        static string[,] gta_sa = {{
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",
            "gta_sa.exe",},

           {"e7697a085336f974a4a6102a51223960",
            "170b3a9108687b26da2d8901c6948a18",
            "6c6160da9b175b66cf9127c86be57bf7",
            "68ba9ec43813ad58e39d64f88ebdc6a6",
            "c8a31567f7279889cff09e49f3b8ce7a",
            "842c61a45ace7638ff1e85d1f7a38545",
            "8a3ff2c40e64ecb8ebe9a51d36b18b21",
            "12cc5f78cf7db2d635c13abd9b2799f6",
            "327db7c14c9e9c9f693480fed6e407e8",
            "9369501599574d19ac93de41547c4ec1",
            "e67fdf207125345e6b40e35099d6bd02",
            "25405921d1c47747fd01fd0bfe0a05ae",
            "bf25c28e9f6c13bd2d9e28f151899373"}
        };
        
        // Reads a file bytes to calculate a md5 hash.
        public static string CalculateMD5(string pathToFile)
        {
            // The 16-byte digest comes from BitConverter as dash-separated upper-case pairs such
            // as "AB-CD-…". Removing the dashes and lowering the case gives a 32-character
            // lowercase hex string, the same form as every hash literal this class compares
            // against.
            using (MD5 md5 = MD5.Create())
            {
                // File.OpenRead throws if the file cannot be opened. Most callers test File.Exists
                // first, but IsValidGTAExecutable does not, so there a missing file raises an
                // exception instead of returning false.
                using (FileStream stream = File.OpenRead(pathToFile))
                {
                    return BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", String.Empty).ToLower().Trim();
                }
            }
        }

        // Check if executable is a valid one
        public static bool IsValidGTAExecutable(string pathToFile)
        {
            // The digest is compared only with row 1 of gta_sa; row 0 holds just the file name for
            // each column.
            string hash = CalculateMD5(pathToFile);
            // The bound of 13 equals the column count of gta_sa, so adding a hash column also
            // means raising this bound here and in IsAmericanExecutable.
            for (var i = 0; i < 13; i++)
                if (gta_sa[1, i] == hash)
                    return true;
            return false;
        }

        /// <summary>
        /// Only tests that the file exists at the given path; no hash is taken.
        /// </summary>
        public static bool IsSAMPExecutableAvailable(string pathToFile)
        {
            if (File.Exists(pathToFile))
            {
                return true;
            }
            return false;
        }

        public static string IsValidSAMPExecutable()
        {
            // The folder from settings and a fixed file name are joined by plain string
            // concatenation.
            if (File.Exists(Settings.Default.GamePath + "/samp.exe"))
            {
                string hash = CalculateMD5(Settings.Default.GamePath + "/samp.exe");
                // Two different digests give the same first label; any other digest of an existing
                // file gives "Unknown Version".
                if (hash.Equals("c1aedd9f2dac8a7f79ed40d264b4df6d") || hash.Equals("71c78d009e80c98c74fd0c03ebf6474c"))
                {
                    return "0.3.7 R1";
                }
                else if (hash.Equals("c316560c5b925874ff30d49dcae42478"))
                {
                    return "0.3.7 R2";
                }
                return "Unknown Version";
            }
            else
            {
                return "Not installed";
            }
        }

        /// <summary>
        /// Returns one of five labels, chosen by whether the file exists and which gta_sa column
        /// its digest matches.
        /// </summary>
        public static string IsAmericanExecutable()
        {
            // GamePath and GameFile are concatenated with no separator added, so GameFile must
            // carry its own leading separator.
            if (File.Exists(Settings.Default.GamePath + Settings.Default.GameFile))
            {
                string hash = CalculateMD5(Settings.Default.GamePath + Settings.Default.GameFile);
                // The matched column index picks the label: 0 to 9 give "American", 10 gives
                // "European", and 11 and 12 give "American v2.0". For example, a match in column
                // 11 returns "American v2.0". The else branches bind to the inner ifs, so they run
                // only after a hash match.
                for (var i = 0; i < 13; i++)
                    if (gta_sa[1, i] == hash)
                        if (i < 10)
                            return "American";
                        else if (i == 10)
                            return "European";
                        else
                            return "American v2.0";
                return "Unknown Version";
            }
            else
            {
                return "Not installed";
            }
        }

        public static string IsValidSAMPCAC()
        {
            // The plain file name is tested first. If both it and the "!"-prefixed file exist,
            // only the plain one is reported.
            if (File.Exists(Settings.Default.GamePath + "/sampcac_client.asi"))
            {
                string hash = CalculateMD5(Settings.Default.GamePath + "/sampcac_client.asi");
                if (hash.Equals("4cdf164410ee4cc3dc86ebc23089f0aa"))
                {
                    return "0.6.2";
                }
                else if (hash.Equals("ac38408deb1aeddb4ed2ffb51004038c"))
                {
                    return "0.7.3";
                }
                else if (hash.Equals("25048f518639af12070b066f10f15c27"))
                {
                    return "0.9.0";
                }
                else if (hash.Equals("dec000a53c0f37068a4456c9e2421574"))
                {
                    return "0.10.0 (EMM)";
                }
                return "Unknown Version";
            }
            // The same digest that yields "0.10.0 (EMM)" under the plain name is labelled "0.10.0"
            // when found under this name.
            if (File.Exists(Settings.Default.GamePath + "/!sampcac_client.asi"))
            {
                string hash = CalculateMD5(Settings.Default.GamePath + "/!sampcac_client.asi");
                if (hash.Equals("dec000a53c0f37068a4456c9e2421574"))
                {
                    return "0.10.0";
                }
                return "Unknown Version";
            }
            return "Not installed";
        }


        public static string IsCLEOPresent()
        {
            if (File.Exists(Settings.Default.GamePath + "/cleo.asi"))
            {
                return "Found";
            }
            return "Not found";
        }

        /// <summary>
        /// A "Found" result needs both library files; either one alone gives "Not found".
        /// </summary>
        public static string IsASILoaderPresent()
        {
            if (File.Exists(Settings.Default.GamePath + "/vorbisFile.dll") && File.Exists(Settings.Default.GamePath + "/vorbishooked.dll"))
            {
                return "Found";
            }
            return "Not found";
        }

        public static string IsSAMPFUNCSPresent()
        {
            if (File.Exists(Settings.Default.GamePath + "/sampfuncs.asi"))
            {
                return "Found";
            }
            return "Not found";
        }

        public static string IsAnticrashPresent()
        {
            // There are three outcomes: the file is absent, it is present with the one known
            // digest, or it is present with any other contents.
            if (File.Exists(Settings.Default.GamePath + "/crashes.asi"))
            {
                string hash = CalculateMD5(Settings.Default.GamePath + "/crashes.asi");
                if (hash == "47fc1f23d62be8573986ab200c178e3c")
                {
                    return "Found";
                }
                return "Similar found";
            }
            return "Not found";
        }

        public static string IsMapmodPresent()
        {
            if (File.Exists(Settings.Default.GamePath + "/map.asi"))
            {
                string hash = CalculateMD5(Settings.Default.GamePath + "/map.asi");
                if (hash == "692e719216685611a206a8750209dcfa")
                {
                    return "Found";
                }
                return "Similar found";
            }
            return "Not found";
        }

        public static string IsFPModPresent()
        {
            if (File.Exists(Settings.Default.GamePath + "/Hooks.asi"))
            {
                string hash = CalculateMD5(Settings.Default.GamePath + "/Hooks.asi");
                if (hash == "b1b774416b9d5d02d0d7f2b4d96a3686")
                {
                    return "Found";
                }
                return "Similar found";
            }
            return "Not found";
        }


        /// <summary>
        /// ShowDialog blocks until the form closes, so this call returns only after the results
        /// window is dismissed.
        /// </summary>
        public static void ShowResults(string[,] results)
        {
            Form2 resultsForm = new Form2(results);
            resultsForm.ShowDialog();
        }

        public static bool isVirtualMachine()
        {
            // Queries WMI for Win32_ComputerSystem and checks each returned instance in turn.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
            using (ManagementObjectCollection computerSystems = searcher.Get())
            {
                foreach (ManagementObject computerSystem in computerSystems)
                {
                    // Lowercasing makes the substring tests case-insensitive. The first instance
                    // whose manufacturer or model contains a listed word returns true.
                    var manufacturer = computerSystem["Manufacturer"].ToString().ToLower();
                    if ((manufacturer.Contains("microsoft corporation")) || (manufacturer.Contains("vmware")))
                    {
                        return true;
                    }
                    // Model is tested for null before it is used; a null model moves on to the
                    // next instance.
                    if (computerSystem["Model"] != null)
                    {
                        var model = computerSystem["Model"].ToString().ToLower();

                        if (model.Contains("microsoft corporation") || model.Contains("vmware") || model.Contains("virtualbox"))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool isHypervisorPresent()
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
            using (ManagementObjectCollection computerSystems = searcher.Get())
            {
                foreach (ManagementObject computerSystem in computerSystems)
                {
                    // The first instance that has this property decides the result either way.
                    // Instances without it are skipped, and if none has it the method returns
                    // false.
                    if (computerSystem["HypervisorPresent"] != null)
                    {
                        // The boolean property's text is "True" or "False", so lowering it lets a
                        // plain string compare work.
                        if (computerSystem["HypervisorPresent"].ToString().ToLower() == "true")
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        public static string getOS()
        {
            // The checks run in order and the first match wins. For example, 6.1 returns "Windows
            // 7", 6.3 passes the 6.2 test and reaches "Windows 8.1 Update 1", and 5.2 matches
            // nothing and falls to the final text.
            int majorVer = Environment.OSVersion.Version.Major;
            int minorVer = Environment.OSVersion.Version.Minor;
            int build = Environment.OSVersion.Version.Build;

            if (majorVer == 4 && minorVer == 0 && build == 950)
            {
                return "Windows 95 Release 1";
            }
            else if (majorVer == 4 && minorVer == 0 && build == 1111)
            {
                return "Windows 95 Release 2";
            }
            else if (majorVer == 4 && minorVer == 3 && (build == 1212 || build == 1213 || build == 1214))
            {
                return "Windows 95 Release 2.1";
            }
            else if (majorVer == 4 && minorVer == 10 && build == 1998)
            {
                return "Windows 98";
            }
            else if (majorVer == 4 && minorVer == 10 && build == 2222)
            {
                return "Windows 98 Second Edition";
            }
            else if (majorVer == 4 && minorVer == 90)
            {
                return "Windows Me";
            }
            else if (majorVer == 5 && minorVer == 0)
            {
                return "Windows 2000";
            }
            else if (majorVer == 5 && minorVer == 1 && build == 2600)
            {
                // Version 5.1 is named only for build 2600; other 5.1 builds fall through to the
                // final text.
                return "Windows XP";
            }
            else if (majorVer == 6 && minorVer == 0)
            {
                return "Windows Vista";
            }
            else if (majorVer == 6 && minorVer == 1)
            {
                return "Windows 7";
            }
            else if (majorVer == 6 && minorVer == 2)
            {
                return "Windows 8 | Windows 8.1";
            }
            else if (majorVer == 6 && minorVer != 0 && minorVer != 1 && minorVer != 2)
            {
                return "Windows 8.1 Update 1";
            }
            else if (majorVer == 10)
            {
                return "Windows 10";
            }
            return "Can not find os version.";
        }

        public static string getSP()
        {
            // Returns the service pack text from the runtime's OS version information unchanged.
            return Environment.OSVersion.ServicePack;
        }
    }
}
