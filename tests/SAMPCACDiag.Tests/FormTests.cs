/*
 * Drives Form1 the way a user would. PressCheck types a folder, clicks Check and lets a timer read
 * and close whatever dialog opens. The tests therefore see the whole path from the text box
 * through the settings to either the results list or the message box.
 */
using SAMPCACDiag.Includes;
using SAMPCACDiag.Properties;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SAMPCACDiag.Tests
{
    [Collection("Settings")]
    public class FormTests
    {
        // Presses Check on a Form1 showing the given folder; a timer reads and closes the dialog
        // that the click opens. Returns the results dialog's lines, none for a message box.
        static string[] PressCheck(string typed)
        {
            string[] lines = null;
            using (var form = new Form1())
            using (var timer = new Timer { Interval = 50 })
            {
                form.Show();
                form.Controls.OfType<TextBox>().Single().Text = typed;
                timer.Tick += (s, e) =>
                {
                    // Any open form other than Form1 is taken to be the dialog that the click
                    // opened.
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form);
                    if (dialog == null)
                        return;
                    timer.Stop();
                    var list = dialog.Controls.OfType<ListView>().SingleOrDefault();
                    // A message box has no ListView, so it yields an empty array rather than rows.
                    lines = list == null ? new string[0]
                        : list.Items.Cast<ListViewItem>().Select(i => i.Text + ": " + i.SubItems[1].Text).ToArray();
                    dialog.Close();
                };
                // The timer starts before the click because a modal dialog holds PerformClick
                // until it closes; the ticks run inside that dialog's message loop.
                timer.Start();
                form.Controls.OfType<Button>().Single().PerformClick();
            }
            return lines;
        }

        [Fact]
        public void CheckShowsEveryResultAndTheNextStartShowsTheFolder()
        {
            string folder = Folders.Make("gta_sa.exe", "samp.exe", "cleo.asi", "crashes.asi");
            // The trailing slash checks that Check trims it: after Reload, a new Form1 shows the
            // folder without it.
            string[] lines = PressCheck(folder + "/");

            // Each made file holds only its own name, so both executables fail their hash checks
            // and crashes.asi counts only as a similar Anticrash name. The machine rows are
            // computed live.
            Assert.Equal(new[] {
                "Valid game executable: False",
                "Game executable version: Unknown Version",
                "SA-MP version: Unknown Version",
                "SAMPCAC version: Not installed",
                "CLEO: Found",
                "ASI Loader: Not found",
                "SAMPFUNCS: Not found",
                "Anticrash: Similar found",
                "Mapmod: Not found",
                "FPMod: Not found",
                "Virtual machine: " + ApplicationManager.isVirtualMachine(),
                "Hypervisor: " + ApplicationManager.isHypervisorPresent(),
                "Windows: " + (ApplicationManager.getOS() + " " + ApplicationManager.getSP()).Trim() }, lines);

            Settings.Default.Reload();
            using (var next = new Form1())
                Assert.Equal(folder, next.Controls.OfType<TextBox>().Single().Text);
            // Checking the stored path without a slash again gives all 13 rows.
            Assert.Equal(13, PressCheck(folder).Length);
        }

        [Fact]
        public void CheckWithoutGameExecutableGivesMessageAndNoResults()
        {
            Assert.Empty(PressCheck(Folders.Make("samp.exe")));
            // An empty box still trims to empty, leaves no executable to find, and gets the
            // message.
            Assert.Empty(PressCheck(""));
        }
    }
}
