/*
 * Imports preset names from a text or CSV file into the numbered text boxes of the presets panel,
 * handles button hover colours and the logo click, and checks a web text file for a newer firmware
 * version. The version check fills GlobalClass.LatestMIDIEditorVersion and, when it differs from
 * the running version, shows a link label whose click opens the download page and closes the form.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace MC_editor
{
    public partial class frmMC_MID : Form
    {

        private void btnImport_Click(System.Object sender, System.EventArgs e)
        {
            try {
                string FileName = "";

                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "txt files (*.txt, *.csv)| *.txt; *.csv";
                openFileDialog.Title = "selecteer een bestand";
                if ((openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
                {
                    FileName = openFileDialog.FileName;
                }
                // FileName stays empty when the dialog is cancelled, so nothing is read.
                if (string.Compare(FileName, string.Empty) == 0) return;

                FileStream fs = System.IO.File.OpenRead(FileName); 
                StreamReader reader = new StreamReader(fs, Encoding.Default, true); 

            string line = null;
                int i = 1;

                // Line n goes into the text box named "n", so at most 64 lines are used and later
                // lines are ignored.
                while (((line = reader.ReadLine()) != null) && (i < 65))
                {
                    Panel objPanel = this.Controls.Find("pnlTeksten", true).FirstOrDefault() as Panel;

                    foreach (TextBox txt in objPanel.Controls.OfType<TextBox>())
                    {
                        if (txt.Name == i.ToString())
                        {
                            // The padding keeps Substring from running past the end of a short
                            // line, and Trim removes it again, so "Clean" becomes "Clean".
                            string line2 = line + "                  ";
                            txt.Text = line2.Substring(0, GlobalClass.LengtePresets).Trim();
                        }
                    }
                    i += 1;
                }
                reader.Close();
            }
            catch (Exception ex)
            {

                // Any failure while opening or reading the file is shown in a message box instead
                // of stopping the form.
                System.Windows.Forms.MessageBox.Show(ex.Message, GlobalClass.Titel+GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btn_MouseHover(System.Object sender, System.EventArgs e)
        {
            var theButton = sender as Button;
            // The hover and leave handlers swap colours, so each button shown should use both.
            theButton.ForeColor = colZwart;
            theButton.BackColor = colGeel;

        }

        private void btn_MouseLeave(System.Object sender, System.EventArgs e)
        {
            var theButton = sender as Button;
            theButton.ForeColor = colWit;
            theButton.BackColor = colZwart;

        }

        private void picLogo_Click(object sender, EventArgs e)
        {
            new frmAbout().Show();
        }

        private void checkLatestFirmwareVersionOnWebsite()
        {   try{

            System.Net.WebClient client = new System.Net.WebClient();
            Stream stream = client.OpenRead("http://www.firmware-vendor.example/downloads/latest_firmware.txt");

            using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Only lines starting with "MC-5jr " count; when several match, the last one
                    // sets the version.
                    if (line.Length > 7 && line.Substring(0, 7) == "MC-5jr ")
                    {
                        // Text starts at index 8, one past the 7-character prefix, so "MC-5jr
                        // v2.1" yields "2.1".
                        GlobalClass.LatestMIDIEditorVersion = line.Substring(8, line.Length - 8);
                    }
                }
            }

            // Any difference, not only a newer value, shows the link.
            if (GlobalClass.MIDIEditorVersion != GlobalClass.LatestMIDIEditorVersion)
            {

                // Centres the label horizontally within the tab control's client area.
                linkLatestFirmwareVersion.Left = (tabControl1.ClientSize.Width - linkLatestFirmwareVersion.Width) / 2;
             
                linkLatestFirmwareVersion.Visible = true;
                linkLatestFirmwareVersion.Text = "Firmware " + GlobalClass.LatestMIDIEditorVersion + " is available. click here to download";
                // The link covers the whole label text, so any click on it opens the download
                // page.
                LinkLabel.Link link = new LinkLabel.Link(0, linkLatestFirmwareVersion.Text.Length);
                link.LinkData =  "http://www.firmware-vendor.example/downloads";
                linkLatestFirmwareVersion.Links.Add(link);
            }

            }
            catch(Exception){}
        }

        private void linkLatestFirmwareVersion_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the stored LinkData address, then closes this form.
            System.Diagnostics.Process.Start(e.Link.LinkData as string);
            this.Close();
        }
    }
}
