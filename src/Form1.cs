/*
 * Form1 takes a game folder, saves it to the application settings and, once the game executable is
 * found there, runs every ApplicationManager check and hands the names and results to
 * ApplicationManager.ShowResults. The click handler must save GamePath before the checks run,
 * because the parameterless checks take their folder from Settings.Default.GamePath. The
 * constructor loads that saved folder back, so the last checked path reappears at the next start.
 */
using SAMPCACDiag.Includes;
using SAMPCACDiag.Properties;
using System;
using System.Windows.Forms;

namespace SAMPCACDiag
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
            // Restores the folder stored by the last Check, with its trailing separator already
            // removed.
            textBox1.Text = Settings.Default.GamePath;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Every check appends its own separator, so the folder is kept without one.
            Settings.Default.GamePath = textBox1.Text.TrimEnd('\\', '/');
            // Mono saves a setting still at its default as empty, so GameFile is set explicitly.
            Settings.Default.GameFile = Settings.Default.GameFile;
            Settings.Default.Save();

            // GamePath never ends in a separator, so GameFile must begin with one for the join to
            // form a path.
            string gameFile = Settings.Default.GamePath + Settings.Default.GameFile;
            if (!ApplicationManager.IsSAMPExecutableAvailable(gameFile))
            {
                // Settings are already saved at this point, so a wrong folder is still kept and
                // shown at the next start.
                MessageBox.Show("The game executable was not found in this folder.", "Check");
                return;
            }

            // Same layout as gta_sa: row 0 a check's name, row 1 its result.
            string[,] results = {
                { "Valid game executable", "Game executable version", "SA-MP version", "SAMPCAC version",
                  "CLEO", "ASI Loader", "SAMPFUNCS", "Anticrash", "Mapmod", "FPMod",
                  "Virtual machine", "Hypervisor", "Windows" },
                { ApplicationManager.IsValidGTAExecutable(gameFile).ToString(),
                  ApplicationManager.IsAmericanExecutable(),
                  ApplicationManager.IsValidSAMPExecutable(),
                  ApplicationManager.IsValidSAMPCAC(),
                  ApplicationManager.IsCLEOPresent(),
                  ApplicationManager.IsASILoaderPresent(),
                  ApplicationManager.IsSAMPFUNCSPresent(),
                  ApplicationManager.IsAnticrashPresent(),
                  ApplicationManager.IsMapmodPresent(),
                  ApplicationManager.IsFPModPresent(),
                  ApplicationManager.isVirtualMachine().ToString(),
                  ApplicationManager.isHypervisorPresent().ToString(),
                  (ApplicationManager.getOS() + " " + ApplicationManager.getSP()).Trim() }
            };
            ApplicationManager.ShowResults(results);
        }
    }
}
