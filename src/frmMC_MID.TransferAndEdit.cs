using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

namespace MC_editor
    {
    public partial class frmMC_MID : Form
        {
        /// <summary>
        /// updating hexstring for all settings
        /// </summary>
        private void updateData()
            {
            // The image is edited in a copy and assigned back to data only by the last statement,
            // so an exception at any step leaves data as it was and only shows the message.
            try
                {
                StringBuilder dataKopie;
                // Every edit below is a Remove followed by an Insert of the same length at the
                // same offset, so no later offset moves; a value of another width would shift
                // every field and row checksum after it. Rows are 77 characters apart: one leading
                // character, 8 header characters, 64 data characters (32 bytes) from offset 9, 2
                // checksum characters at offset 73, and 2 more characters to the next row.
                dataKopie = new StringBuilder(data);

                // de datastraks in één String nieuw aanmaken
                dataKopie.Remove(841, 2);
                // GlobalClass.Checksum goes in as its decimal text, the same two characters the
                // load handlers parse back and require to equal 77, so it must be a two-digit
                // number.
                dataKopie.Insert(841, GlobalClass.Checksum);

                dataKopie.Remove(839, 2);   // globale opties aanpassen
                // The globals byte is built from single bits: bit 0 hardware (held at 0), bit 1
                // expression A, bit 2 expression B, bit 3 rbtnLong99, bit 4 reset steps, bit 5 a
                // preset length of 10, bit 6 a preset length of 16, bit 7 preset offset.
                int chkOffset99 = Convert.ToInt16(chkPresetOffset99.Checked);
                int chk161 = 0;
                int chk102 = 0;
                // Only a preset length of exactly 10 or 16 sets a bit; any other length leaves
                // both at 0.
                if (GlobalClass.LengtePresets == 10) chk102 = 1;
                if (GlobalClass.LengtePresets == 16) chk161 = 1;
                int chkSteps99 = Convert.ToInt16(chkResetSteps99.Checked);
                int chkLaatste = 0;
                if (rbtnLong99.Checked) chkLaatste = 1;

                int chkExprb99 = 0;
                int chkExpra99 = 0;
                // Index 1 sets only the A bit, 2 only the B bit, 3 both, and 0 neither.
                if ((cmbExprAsBtn99.SelectedIndex == 2) || (cmbExprAsBtn99.SelectedIndex == 3)) chkExprb99 = 1;
                if ((cmbExprAsBtn99.SelectedIndex == 1) || (cmbExprAsBtn99.SelectedIndex == 3)) chkExpra99 = 1;

                int chkHardware = 0; // hardware keuze !!!! 0 = MC-5jr,  2 = MC-5,  4 = MC-10
                   
                int chkGlobals = chkHardware + chkExpra99 * 2 + chkExprb99 * 4 + chkLaatste * 8 + chkSteps99 * 16 + chk102 * 32 + chk161 * 64 + chkOffset99 * 128;
                // The leading 0 and the cut to the last two characters give a fixed two-digit
                // field: 8 gives "08", and 2 + 4 + 8 + 64 = 78 gives "04E", cut to "4E". The
                // highest sum, 255, gives "FF".
                string globalsHex = "0" + String.Format("{0:X}", chkGlobals);
                globalsHex = globalsHex.Substring(globalsHex.Length - 2, 2);
                dataKopie.Insert(839, globalsHex);

                //namen 16 tekens
                dataKopie.Remove(856, 16);
                // Each name is padded or cut to 8 characters and written as 16 hex digits. Rows 11
                // to 15 hold four names each, at offsets 9, 25, 41 and 57 of the row: 856 is 11 *
                // 77 + 9 and 933 is 12 * 77 + 9, which is why the step after every fourth name is
                // 29 rather than 16.
                dataKopie.Insert(856, stringNaarHex(txtNameBtn01.Text, 8));
                dataKopie.Remove(872, 16);
                dataKopie.Insert(872, stringNaarHex(txtNameBtn02.Text, 8));

                dataKopie.Remove(888, 16);
                dataKopie.Insert(888, stringNaarHex(txtNameBtn03.Text, 8));

                dataKopie.Remove(904, 16);
                dataKopie.Insert(904, stringNaarHex(txtNameBtn04.Text, 8));

                dataKopie.Remove(933, 16);
                dataKopie.Insert(933, stringNaarHex(txtNameBtn05.Text, 8));

                dataKopie.Remove(949, 16);
                dataKopie.Insert(949, stringNaarHex(txtNameBtn06.Text, 8));

                dataKopie.Remove(965, 16);
                dataKopie.Insert(965, stringNaarHex(txtNameBtn07.Text, 8));

                dataKopie.Remove(981, 16);
                dataKopie.Insert(981, stringNaarHex(txtNameBtn08.Text, 8));

                dataKopie.Remove(1010, 16);
                dataKopie.Insert(1010, stringNaarHex(txtNameBtn09.Text, 8));

                dataKopie.Remove(1026, 16);
                dataKopie.Insert(1026, stringNaarHex(txtNameBtn10.Text, 8));

                dataKopie.Remove(1042, 16);
                dataKopie.Insert(1042, stringNaarHex(txtNameBtn11.Text, 8));

                dataKopie.Remove(1058, 16);
                dataKopie.Insert(1058, stringNaarHex(txtNameBtn12.Text, 8));

                dataKopie.Remove(1087, 16);
                dataKopie.Insert(1087, stringNaarHex(txtNameBtn13.Text, 8));

                dataKopie.Remove(1103, 16);
                dataKopie.Insert(1103, stringNaarHex(txtNameBtn14.Text, 8));

                dataKopie.Remove(1119, 16);
                dataKopie.Insert(1119, stringNaarHex(txtNameBtn15.Text, 8));

                dataKopie.Remove(1135, 16);
                dataKopie.Insert(1135, stringNaarHex(txtNameBtn16.Text, 8));

                dataKopie.Remove(1164, 16);
                dataKopie.Insert(1164, stringNaarHex(txtNameBtn17.Text, 8));

                dataKopie.Remove(1180, 16);
                dataKopie.Insert(1180, stringNaarHex(txtNameBtn18.Text, 8));

                dataKopie.Remove(1196, 16);
                dataKopie.Insert(1196, stringNaarHex(txtNameBtn19.Text, 8));

                dataKopie.Remove(1212, 16);
                dataKopie.Insert(1212, stringNaarHex(txtNameBtn20.Text, 8));

                // data per knop aanpassen
                for (int knop = 1; knop < 21; knop++)
                    {
                    // hexWaarde and its wrappers only append, so the five strings of each button
                    // are emptied first; without this a second save would add to the digits of the
                    // first. Index 0 is not used, so the arrays need at least 21 entries.
                    hexKnop[knop] = "";
                    hex1Knop[knop] = "";
                    hex2Knop[knop] = "";
                    hex3Knop[knop] = "";
                    hex4Knop[knop] = "";

                    // The call order fixes the byte order in each part: all slot types first, then
                    // CCs, then channels, then global, steps, group and press in part 4. With one
                    // control of each kind, parts 1 to 3 get three bytes each and part 4 gets
                    // seven. That makes 16 bytes, the 32 hex digits a half row takes.
                    hexType(this, knop);
                    hexCC(this, knop);
                    hexCh(this, knop);
                    hexGlobal(this, knop);
                    hexSteps(this, knop);
                    hexGroup(this, knop);
                    hexPressHold(this, knop);

                    hexKnop[knop] = hex1Knop[knop] + hex2Knop[knop] + hex3Knop[knop] + hex4Knop[knop];
                    }

                // eerste 32 bytes
                for (int knop = 0; knop < 10; knop++)
                    {
                    // Row knop holds two buttons: the odd one in its first 32 data digits and the
                    // even one in the next 32. Row 3 therefore carries buttons 7 and 8 at offsets
                    // 240 and 272, and rows 0 to 9 cover buttons 1 to 20.
                    dataKopie.Remove(knop * 77 + 9, 32);
                    dataKopie.Insert(knop * 77 + 9, hexKnop[knop * 2 + 1]);  // eerste 16 bytes

                    dataKopie.Remove(knop * 77 + 9 + 32, 32);   // tweede 16 bytes
                    dataKopie.Insert(knop * 77 + 9 + 32, hexKnop[knop * 2 + 2]);
                    }

                // custommode 32 bytes
                hexCustom = "";
                // For each index 1 to 8 the CC value and then the data value are appended (CC1,
                // data1, CC2 and so on). The resulting 16 bytes fill the first half of row 10's
                // data at 779 (10 * 77 + 9), so there must be exactly one numCCCustom and one
                // numDataCust control per index.
                for (int x = 1; x < 9; x++)
                    {
                    hexCCCustom(this, x);
                    hexDataCustom(this, x);
                    }
                dataKopie.Remove(779, 32);
                dataKopie.Insert(779, hexCustom);

                // extra opties
               dataKopie.Remove(811, 16);

                // After the 16-digit removal the eight two-digit inserts rebuild the field left to
                // right, each landing right after the previous one, so the order of these lines is
                // the order of the bytes from offset 811.
                dataKopie.Insert(811, Convert.ToInt16(numExp1CC99.Value).ToString("X2"));  // Exp1 CC
                dataKopie.Insert(813, Convert.ToInt16(numExp1Ch99.Value).ToString("X2"));     // Exp1 Ch
                dataKopie.Insert(815, Convert.ToInt16(numExp1AutoCC99.Value).ToString("X2"));  // Exp1 Auto CC
                dataKopie.Insert(817, Convert.ToInt16(numExp1AutoCh99.Value).ToString("X2"));  // Exp1 Auto Ch

                dataKopie.Insert(819, Convert.ToInt16(numExp2CC99.Value).ToString("X2"));  // Exp2 CC
                dataKopie.Insert(821, Convert.ToInt16(numExp2Ch99.Value).ToString("X2"));  // Exp2 Ch

                dataKopie.Insert(823, Convert.ToInt16(numScenesCC99.Value).ToString("X2"));  // Scene Ctrl CC
                dataKopie.Insert(825, Convert.ToInt16(numBankOnly99.Value).ToString("X2"));  // Bank W Ctrl CC

                //nieuwe checksum
                dataKopie.Remove(2396, 2);
                // The first data byte of the last row (31 * 77 + 9 = 2396) is set to 01 before the
                // row checksums, so that row 31's checksum covers it.
                dataKopie.Insert(2396, "01");

                // There is one checksum per row for all 32 rows. It is computed over the 36 bytes
                // at characters 1 to 72 of the edited row: everything between the leading
                // character and the checksum itself.
                for (int knop = 0; knop < 32; knop++)
                    {
                    // The checksum loop runs after all other edits because it reads the edited
                    // copy; a field changed after this loop would not be covered by its row's
                    // checksum.
                    string transmitstring = dataKopie.ToString(knop * 77, 75);
                    int regelChecksum = 0;
                    for (int x = 1; x < 73; x = x + 2)
                        {         // 9+32*2=73   en 73+2= 75
                        regelChecksum = regelChecksum + Convert.ToInt16(transmitstring.Substring(x, 2), 16);
                        }
                    // The result is the two's complement of the byte sum, so the 36 bytes plus the
                    // checksum add up to 0 modulo 256. For a sum of 933: 933 % 256 = 165, and 256
                    // - 165 = 91, written as 5B. A sum that is already 0 modulo 256 stays 0, which
                    // also keeps 256 out of the two-digit field.
                    regelChecksum = (regelChecksum % 256);
                    if (regelChecksum > 0)  // 256 - checksum = de som van alle bytes moet 00h zijn.MEM&LED is ff, voor transformeren naar 00 doen we 256-ff = 01
                        {
                        regelChecksum = (256 - regelChecksum);
                        }
                    dataKopie.Remove(knop * 77 + 73, 2);
                    dataKopie.Insert(knop * 77 + 73, regelChecksum.ToString("X2"));
                    }

                data = dataKopie.ToString();
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// Reads a whole file into data only after two checks pass: a length of at least 2460
        /// characters and the decimal number 77 at offset 841, the marker updateData writes there.
        /// A rejected file leaves the current settings in place. Non-digit characters at 841 make
        /// Convert throw, and the catch then shows that exception's message instead of the checksum
        /// one.
        /// </summary>
        private void btnLoadFromComputer_Click(object sender, EventArgs e)
            {
            try
                {
                OpenFileDialog OpenFileDialog1 = new OpenFileDialog();

                OpenFileDialog1.Filter = "hex files (*.hex)|*.hex";
                OpenFileDialog1.Title = "Select file";
                // The dialog starts at the last used name, which both loading and saving update.
                OpenFileDialog1.FileName = fileName;

                if (OpenFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                    fileName = OpenFileDialog1.FileName;
                    }
                else
                    {
                    // A cancelled dialog loads nothing, so the settings on screen stay as they are.
                    return;
                    }

                if (fileName == string.Empty)
                    {
                    return;
                    }

                // Create an instance of StreamReader to read from a file.
                StreamReader sr = new StreamReader(File.OpenRead(fileName), Encoding.Default, true);
                // The reader may switch from Encoding.Default to the encoding named by a byte
                // order mark at the start of the file.
                string line = sr.ReadToEnd(); // gelezen string

                sr.Close();

                // Shorter input is rejected before any Substring, so every offset read below
                // exists.
                if (line.Length < 2460)
                    {                 // 32 * 75 + regel voor globals van 36 = 2460
                    MessageBox.Show("Sorry, this is not a valid MC-5jr Midi file. Wrong length!", GlobalClass.Titel + GlobalClass.AFX2EditorVersion,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }
                int MCchecksum = Convert.ToInt16(line.Substring(841, 2));

                if (MCchecksum == 77)
                    {
                    // GlobalClass.Checksum is not changed here; on the next save updateData writes
                    // the marker from that field, not from the file.
                    GlobalClass.Hardware = "MC-5jr";
                    }
                else
                    {
                    MessageBox.Show("Sorry, this is not a valid MC-5jr file. Checksum is wrong!", GlobalClass.Titel + GlobalClass.MIDIEditorVersion,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }

                data = line;
                loadData();
                ActiveControl = tabControl1;
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// updateData runs before the dialog so the saved image reflects the controls as they are
        /// now. WriteLine adds a line break after the image, which the load length check accepts.
        /// hardware.bin is written with GlobalClass.Checksum even when the dialog is cancelled, at
        /// a path relative to the working directory.
        /// </summary>
        private void btnSaveToComputer_Click(object sender, EventArgs e)
            {
            try
                {
                updateData();

                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.FileName = fileName;
                saveFileDialog1.Filter = "hex files (*.hex)|*.hex";
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                    using (StreamWriter outfile = new StreamWriter(saveFileDialog1.FileName))
                        {
                        outfile.WriteLine(data);
                        }
                    fileName = saveFileDialog1.FileName;
                    }

                File.WriteAllText("bin//hardware.bin", GlobalClass.Checksum.ToString());
                ActiveControl = tabControl1;
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// ExecuteCommand waits for read_settings.bat to finish before temp.hex is read from the
        /// working directory. Any exception on this path, a missing temp.hex included, is reported
        /// as no connected hardware, whatever its cause. The finally block clears the status label
        /// on every way out, the early returns included.
        /// </summary>
        private void btnLoadFromHardware_Click(object sender, EventArgs e)
            {
            try
                {
                string tempstring;
                lblInfo.Text = "loading settings...";

                ExecuteCommand(Path.Combine("bin", "read_settings.bat"), "");

                StreamReader sr = new StreamReader("temp.hex", Encoding.Default, true);
                tempstring = sr.ReadToEnd();
                sr.Close();

                if (tempstring.Length < 2460)
                    {                 // 32 * 75 + regel voor globals van 36 = 2460
                    MessageBox.Show("Sorry, this is not a valid MC-5jr Midi file. Wrong length!", GlobalClass.Titel + GlobalClass.MIDIEditorVersion,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }

                int MCchecksum = Convert.ToInt16(tempstring.Substring(841, 2));
                if (MCchecksum == 77)
                    {
                    GlobalClass.Hardware = "MC-5jr";
                    }
                else
                    {
                    MessageBox.Show("Sorry, this is not a valid MC-jr Midi file. Checksum is wrong!", GlobalClass.Titel + GlobalClass.MIDIEditorVersion,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }

                // firmware en editor versie herkenning
                string FirmwareVersionMajor = tempstring.Substring(837, 2);
                // Only a leading zero of the major part is dropped: "05" becomes "5" while "12"
                // stays, so a minor part of "03" gives "v 5.03".
                if (FirmwareVersionMajor.Substring(0, 1) == "0") FirmwareVersionMajor = FirmwareVersionMajor.Substring(1, 1);
                // The minor part sits at 827, ten characters before the major part, and both lie
                // in row 10's data.
                string FirmwareVersionMinor = tempstring.Substring(827, 2);

                // FF in the major position counts as no version, and the window title is then left
                // as it was.
                if (FirmwareVersionMajor == "FF")
                    {
                    GlobalClass.FirmwareVersion = " unknown";
                    }
                else
                    {
                    GlobalClass.FirmwareVersion = "v " + FirmwareVersionMajor + "." + FirmwareVersionMinor;
                    this.Text = GlobalClass.Titel + GlobalClass.MIDIEditorVersion + "  (installed firmware " + GlobalClass.FirmwareVersion + ")";
                    }
                data = tempstring;
                loadData();

                // The comparison runs after loadData, so the settings are loaded even when the
                // versions differ.
                if (GlobalClass.MIDIEditorVersion.Trim() != GlobalClass.FirmwareVersion.Trim())
                    {
                    MessageBox.Show("Editor (" + GlobalClass.MIDIEditorVersion + ") and Firmware (" + GlobalClass.FirmwareVersion.Trim() + ") versions are not identical.\n\nPlease update!",
                                    "Caution!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                // Reached only when both checks above passed.
                File.Delete("temp.hex");
                File.WriteAllText("bin//hardware.bin", GlobalClass.Checksum.ToString());
                ActiveControl = tabControl1;
                }
            catch (Exception)
                {
                MessageBox.Show("Sorry, no MC-5jr hardware connected. Please try again.", GlobalClass.Titel + GlobalClass.MIDIEditorVersion,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            finally
                {
                lblInfo.Text = "";
                }
            }

        /// <summary>
        /// The image is rebuilt by updateData, written to temp.hex in the working directory without
        /// a trailing line break, and sent by write_settings.bat. ExecuteCommand blocks until the
        /// script exits.
        /// </summary>
        private void btnSaveToHardware_Click(object sender, EventArgs e)
            {
            try
                {
                lblInfo.Text = "sending settings... (wait until the MC-5jr reboots!)";

                updateData();
                File.WriteAllText("temp.hex", data);
                ExecuteCommand(Path.Combine("bin", "write_settings.bat"), "");

                File.WriteAllText("bin//hardware.bin", GlobalClass.Checksum.ToString());
                ActiveControl = tabControl1;
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            finally
                {
                lblInfo.Text = "";
                }
            }

        /// <summary>
        /// Starts the firmware update only for a .hex file picked from the program folder whose
        /// name begins with firmware_mc-5jr, matched case-sensitively. The batch file gets that
        /// name in quotes, without folder or extension, so it must locate the file itself. The
        /// process is started and not waited for, so the status label is cleared at once.
        /// </summary>
        private void btnUpdateFirmwareVersion_Click(object sender, EventArgs e)
            {
            try
                {
                string fileNameFirmware = "";
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.InitialDirectory = Application.StartupPath;
                dialog.Filter = "hex files (*.hex)|*.hex";
                dialog.Title = "Select file";
                if (dialog.ShowDialog() == DialogResult.OK)
                    {
                    fileNameFirmware = Path.GetFileNameWithoutExtension(dialog.FileName);
                    }
                else
                    {
                    return;
                    }

                // The folder check compares path strings exactly, so a file in the same folder
                // reached through a differently written path is refused.
                if (Path.GetDirectoryName(dialog.FileName) != Application.StartupPath)
                    {
                    MessageBox.Show("Firmware must be placed in the program directory! Try again.", GlobalClass.Titel + GlobalClass.MIDIEditorVersion,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }

                if (fileNameFirmware == string.Empty)
                    {
                    return;
                    }

                if (!fileNameFirmware.StartsWith("firmware_mc-5jr", StringComparison.Ordinal))
                    {
                    MessageBox.Show("This firmware is not suited for this editor! Try again.", GlobalClass.Titel + GlobalClass.MIDIEditorVersion,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                    }

                lblInfo.Text = "sending Firmware to hardware...";

                System.Diagnostics.Process p = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo();

                startInfo.CreateNoWindow = false;
                // bin is resolved against the working directory, while the folder check above uses
                // the program folder.
                startInfo.FileName = Path.Combine("bin", "update_Firmware.bat");
                startInfo.Arguments = "\"" + fileNameFirmware + "\"";
                p.StartInfo = startInfo;
                p.Start();

                lblInfo.Text = "";
                }
            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            finally
                {
                lblInfo.Text = "";
                }
            }

        /// <summary>
        /// Runs a program with no window, echoes its output and error lines to the console with
        /// output&gt;&gt; and error&gt;&gt; prefixes, and blocks until it exits. The exit code is
        /// only logged, so callers learn of a failure only through later steps such as reading
        /// temp.hex. Errors are shown in a message box and not passed on, so the caller carries on
        /// afterwards.
        /// </summary>
        private static void ExecuteCommand(string command, string arguments)
            {
            try
                {
                ProcessStartInfo ProcessInfo = new ProcessStartInfo();

                ProcessInfo.CreateNoWindow = true;
                ProcessInfo.UseShellExecute = false;
                ProcessInfo.RedirectStandardError = true;
                ProcessInfo.RedirectStandardOutput = true;

                // Arguments get a /c prefix only when present; both callers here pass an empty
                // string, so the batch file runs with none.
                ProcessInfo.FileName = command;
                //Check for arguments
                if (!string.IsNullOrEmpty(arguments)) ProcessInfo.Arguments = "/c " + arguments;

                Process Process = Process.Start(ProcessInfo);

                // The handlers are attached before the Begin calls, which is when line events
                // start. Reading both streams asynchronously keeps the child from stalling on a
                // full pipe while WaitForExit blocks.
                Process.OutputDataReceived += (object sender, DataReceivedEventArgs e) =>
                    Console.WriteLine("output>>" + e.Data);
                Process.BeginOutputReadLine();

                Process.ErrorDataReceived += (object sender, DataReceivedEventArgs e) =>
                    Console.WriteLine("error>>" + e.Data);
                Process.BeginErrorReadLine();

                Process.WaitForExit();

                Console.WriteLine("ExitCode: {0}", Process.ExitCode);
                Process.Close();
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        // ////////////////   STRINGS *********
        public static string hexNaarString(string strhexwaarde, int lengte)
            {
            // Reads the first lengte bytes of strhexwaarde, two hex digits each, and turns each
            // into one character. strhexwaarde needs at least 2 * lengte characters, or Substring
            // throws, which is not caught here.
            string tempstring = "";
            for (int x = 0; x < lengte; x++)
                {
                tempstring = tempstring + ConvertHex(strhexwaarde.Substring(x * 2, 2));
                }

            return tempstring;
            }

        public static string stringNaarHex(string strWaarde, int lengte)
            {
            // Appending 16 spaces before the cut pads short text: an empty name becomes 8 spaces,
            // and anything past lengte characters is dropped. lengte can be at most 16 more than
            // the text length.
            strWaarde = strWaarde + "                ";
            strWaarde = strWaarde.Substring(0, lengte);

            // The hex text is 2 * lengte long only while each character encodes to a single byte
            // in Encoding.Default, and the fixed offsets in updateData rely on that width.
            byte[] array = System.Text.Encoding.Default.GetBytes(strWaarde);
            string hexwaarde = BitConverter.ToString(array);
            // BitConverter gives upper-case pairs joined by dashes, such as 41-42; removing the
            // dashes leaves 4142.
            hexwaarde = hexwaarde.Replace("-", "");

            return hexwaarde;
            }

        /// <summary>
        /// Each pair of hex digits becomes the character with that code. An odd-length string or a
        /// non-hex pair throws inside the loop, and the catch then shows the message and returns an
        /// empty string, not the part converted so far.
        /// </summary>
        public static string ConvertHex(String hexString)
            {
            try
                {
                string ascii = string.Empty;

                for (int i = 0; i < hexString.Length; i += 2)
                    {
                    String hs = hexString.Substring(i, 2);
                    uint decval = System.Convert.ToUInt32(hs, 16);
                    char character = System.Convert.ToChar(decval);
                    ascii += character;
                    }

                return ascii;
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return string.Empty;
                }
            }

        /// <summary>
        /// Appends the value of each NumericUpDown whose name starts with numCCCustom and whose
        /// last two characters give the number knop, searching every nested container below con.
        /// Every NumericUpDown on the form must end in two digits, or Convert throws and the catch
        /// ends the walk of that container. Names ending in 99 never match, since updateData asks
        /// only for 1 to 8.
        /// </summary>
        private void hexCCCustom(Control con, int knop)
            {
            //recursively iterate over controls in the given container
            try
                {
                foreach (Control c in con.Controls)
                    {
                    if (c is NumericUpDown)
                        {
                        NumericUpDown nudTemp = c as NumericUpDown;
                        string tempString = nudTemp.Name.Substring(nudTemp.Name.Length - 2, 2);
                        if (Convert.ToInt16(tempString) == knop)
                            {
                            if (nudTemp.Name.Substring(0, 11) == "numCCCustom")
                                {
                                hexCustom = hexCustom + Convert.ToInt16(nudTemp.Value).ToString("X2");
                                }
                            }
                        }
                    else
                        {
                        hexCCCustom(c, knop);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// Works like hexCCCustom but matches the numDataCust prefix. updateData calls it right
        /// after hexCCCustom for each index, so CC and data bytes alternate in hexCustom.
        /// </summary>
        private void hexDataCustom(Control con, int knop)
            {
            //recursively iterate over controls in the given container
            try
                {
                foreach (Control c in con.Controls)
                    {
                    if (c is NumericUpDown)
                        {
                        NumericUpDown nudTemp = c as NumericUpDown;
                        string tempString = nudTemp.Name.Substring(nudTemp.Name.Length - 2, 2);
                        if (Convert.ToInt16(tempString) == knop)
                            {
                            if (nudTemp.Name.Substring(0, 11) == "numDataCust")
                                {
                                hexCustom = hexCustom + Convert.ToInt16(nudTemp.Value).ToString("X2");
                                }
                            }
                        }
                    else
                        {
                        hexDataCustom(c, knop);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// The type, CC and channel of each slot of button knop go to that slot's part.
        /// </summary>
        private void hexType(Control con, int knop)
            {
            hexWaarde(con, knop, "cmbType", true);
            }

        private void hexCC(Control con, int knop)
            {
            hexWaarde(con, knop, "numCC", true);
            }

        private void hexCh(Control con, int knop)
            {
            hexWaarde(con, knop, "numCh", true);
            }

        /// <summary>
        /// Global, steps, group and press go to part 4, in that order.
        /// </summary>
        private void hexGlobal(Control con, int knop)
            {
            hexWaarde(con, knop, "chkGlobal", false);
            }

        private void hexSteps(Control con, int knop)
            {
            hexWaarde(con, knop, "chkSteps", false);
            }

        private void hexGroup(Control con, int knop)
            {
            hexWaarde(con, knop, "cmbGroup", false);
            }

        private void hexPressHold(Control con, int knop)
            {
            hexWaarde(con, knop, "cmbPress", false);
            }

        /// <summary>
        /// Appends two hex digits for each control of button knop whose name starts with soort:
        /// a combo box's SelectedIndex (as loadData reads it back), a NumericUpDown's Value, a
        /// CheckBox's 01 or 00. With slot, the digit after soort names the part (1 to 4) and a name
        /// without one (numCCCustom) is passed over; without, the value goes to part 4.
        /// </summary>
        private void hexWaarde(Control con, int knop, string soort, bool slot)
            {
            //recursively iterate over controls in the given container
            try
                {
                // Recursion goes only into controls of other kinds, so a matched control's own
                // children are not searched.
                foreach (Control c in con.Controls)
                    {
                    if (c is ComboBox || c is NumericUpDown || c is CheckBox)
                        {
                        // Every ComboBox, NumericUpDown and CheckBox on the form, matched or not,
                        // must end in two digits. Otherwise Convert throws, the catch shows the
                        // message and the rest of that container is skipped, while the levels
                        // above keep walking.
                        string tempString = c.Name.Substring(c.Name.Length - 2, 2);
                        if (Convert.ToInt16(tempString) == knop && c.Name.StartsWith(soort))
                            {
                            // The character right after soort picks the part. For soort numCC and
                            // a '3' there, IndexOf gives 2 and deel becomes 3, so the value goes
                            // to hex3Knop. A character outside 1 to 4 gives -1 + 1 = 0, and
                            // nothing is written.
                            int deel = slot ? "1234".IndexOf(c.Name.Substring(soort.Length, 1)) + 1 : 4;
                            int waarde;
                            if (c is ComboBox) waarde = (c as ComboBox).SelectedIndex;
                            else if (c is NumericUpDown) waarde = Convert.ToInt16((c as NumericUpDown).Value);
                            else waarde = Convert.ToInt16((c as CheckBox).Checked);

                            // The array holds the four field arrays themselves, so writing through
                            // delen updates hex1Knop to hex4Knop directly.
                            String[][] delen = { hex1Knop, hex2Knop, hex3Knop, hex4Knop };
                            if (deel > 0) delen[deel - 1][knop] = delen[deel - 1][knop] + waarde.ToString("X2");
                            }
                        }
                    else
                        {
                        hexWaarde(c, knop, soort, slot);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// Works with the next handler to keep chkAutoOn99 and numExp1AutoCC99 in step. Clearing
        /// the box sets the value to 0, which raises ValueChanged when the value was above 0, and
        /// that handler leaves both cleared and disabled. Checking the box only enables the field,
        /// and its value stays 0 until edited.
        /// </summary>
        private void chkAutoOn_CheckedChanged(object sender, EventArgs e)
            {
            if (chkAutoOn99.Checked)
                {
                numExp1AutoCC99.Enabled = true;
                }
            else
                {
                numExp1AutoCC99.Value = 0;
                numExp1AutoCC99.Enabled = false;
                }
            }

        private void numExp1AutoCC99_ValueChanged(object sender, EventArgs e)
            {
            // Any value above 0 checks the box and keeps the field enabled. 0 clears the box and
            // disables the field, so the field can then be re-enabled only through the box.
            if (numExp1AutoCC99.Value > 0)
                {
                chkAutoOn99.Checked = true;
                numExp1AutoCC99.Enabled = true;
                }
            else
                {
                chkAutoOn99.Checked = false;
                numExp1AutoCC99.Enabled = false;
                }
            }

        /// <summary>
        /// The last two characters of the combo's name give the button, and the character at index
        /// 7, right after cmbType, gives the slot. The type is the Value of the selected
        /// ComboboxItem, not the SelectedIndex that hexWaarde saves.
        /// </summary>
        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
            {
            ComboBox temp = sender as ComboBox;
            string knop = temp.Name.Substring(temp.Name.Length - 2, 2);
            string command = temp.Name.Substring(7, 1);
            string selection = (temp.SelectedItem as ComboboxItem).Value.ToString();
            int type = Convert.ToInt16(selection);

            // A stepper type is checked against the button's steps box before the number fields
            // are adjusted.
            if (type == 9) // Stepper
                {
                checkSteps(this, knop, temp, type);
                }
            wijzigNumVisible(this, knop, command, type);
            }

        /// <summary>
        /// Returns the combo to index 0 when a CheckBox named chkSteps with the same button number
        /// is checked, so a button cannot hold a stepper type and steps at once. Setting
        /// SelectedIndex raises cmbType_SelectedIndexChanged again for the new item before this
        /// walk continues.
        /// </summary>
        private void checkSteps(Control con, string knop, ComboBox cmbo, int type)
            {
            //recursively iterate over controls in the given container
            try
                {
                foreach (Control c in con.Controls)
                    {
                    if (c is CheckBox)
                        {
                        CheckBox chkTemp = c as CheckBox;
                        string tempString = chkTemp.Name.Substring(chkTemp.Name.Length - 2, 2);
                        if (tempString == knop && chkTemp.Name.Substring(0, 8) == "chkSteps" && chkTemp.Checked)
                            {
                            cmbo.SelectedIndex = 0;   // type = MC
                            }

                        if ((tempString == knop) && (type == 7) && (GlobalClass.Checksum == 77))
                            {
                            cmbo.SelectedIndex = 0;   // type = MC
                            }
                        if ((tempString == knop) && (type == 8) && (GlobalClass.Checksum == 77))
                            {
                            cmbo.SelectedIndex = 0;   // type = MC
                            }
                        }
                    else
                        {
                        checkSteps(c, knop, cmbo, type);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// Adjusts the NumericUpDowns of one button and slot, picked by the last two characters of
        /// the name and the character at index 5, the slot digit after numCC or numCh. Each match
        /// is shown first and then hidden for the types tested below. Names such as numCCCustom
        /// have a letter at index 5 and never match a slot digit.
        /// </summary>
        private void wijzigNumVisible(Control con, string knop, string command, int type)
            {
            //recursively iterate over controls in the given container
            try
                {
                foreach (Control c in con.Controls)
                    {
                    if (c is NumericUpDown)
                        {
                        NumericUpDown nudTemp = c as NumericUpDown;
                        string tempString = nudTemp.Name.Substring(nudTemp.Name.Length - 2, 2);
                        string tempString2 = nudTemp.Name.Substring(5, 1);
                        if (tempString == knop && tempString2 == command)
                            {
                            nudTemp.Visible = true;
                            if (nudTemp.Name.Substring(0, 5) == "numCC")
                                {
                                // Maximum is reset to 127 before the type-specific limits, so
                                // switching away from type 6 or 9 restores the full range.
                                // Lowering Maximum also clamps Value: a CC of 100 becomes 8 for
                                // type 6 and 20 for type 9.
                                nudTemp.Maximum = 127;
                                if (type == 0x00 || type == 10)   // MC en PC
                                    {
                                    nudTemp.Visible = false;
                                    }
                                else if (type > 11 && type < 19) //alle globale knoppen
                                    {
                                    nudTemp.Visible = false;
                                    }
                                if (type == 6)   //knop up/down
                                    {
                                    nudTemp.Maximum = 8;
                                    }
                                if (type == 9)   //knop Stepper
                                    {
                                    nudTemp.Maximum = 20;
                                    }

                                if (type == 19)
                                    {
                                    nudTemp.Value = 15;
                                    }
                                }
                            else if (nudTemp.Name.Substring(0, 5) == "numCh")
                                {
                                // Types 0, 8, 9, 10 and 12 to 18 hide the channel, while 11 and 19
                                // keep it; type 11 also keeps its CC field.
                                if (type == 0x00 || type == 8 || type == 9 || type == 10 || (type > 11 && type < 19)) //alle globale knoppen
                                    {
                                    nudTemp.Visible = false;
                                    }
                                }
                            }
                        }
                    else
                        {
                        wijzigNumVisible(c, knop, command, type);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// The group is the combo's SelectedIndex as text, so an empty selection passes -1.
        /// </summary>
        private void cmbGroup_SelectedIndexChanged(object sender, EventArgs e)
            {
            ComboBox temp = sender as ComboBox;
            string knop = temp.Name.Substring(temp.Name.Length - 2, 2);
            string nummer = temp.SelectedIndex.ToString();
            wijzigKleurGroep(this, knop, nummer);
            }

        /// <summary>
        /// Finds the label starting with lblBtn that ends in the button number. It updates that
        /// button's check boxes through wijzigGlobalStepsEnable, stores the group in Tag and
        /// colours the label for groups 0 to 4. Each return leaves only the current level of the
        /// recursion, and the containers above keep searching. A group outside 0 to 4 still sets
        /// Tag and the check boxes but leaves the colour unchanged. Every Label name needs at least
        /// six characters, or Substring throws and the catch ends that container's walk.
        /// </summary>
        private void wijzigKleurGroep(Control con, string knop, string nummer)
            {
            //recursively iterate over controls in the given container
            try
                {
                foreach (Control c in con.Controls)
                    {
                    if (c is Label)
                        {
                        Label lblTemp = c as Label;
                        string tempString = lblTemp.Name.Substring(lblTemp.Name.Length - 2, 2);
                        if (lblTemp.Name.Substring(0, 6) == "lblBtn")
                            {
                            if (tempString == knop)
                                {
                                wijzigGlobalStepsEnable(this, tempString, Convert.ToInt16(nummer));
                                lblTemp.Tag = nummer;
                                switch (nummer)
                                    {
                                    case "0":
                                        lblTemp.ForeColor = colGroup0;
                                        return;
                                    case "1":
                                        lblTemp.ForeColor = colGroup1;
                                        return;
                                    case "2":
                                        lblTemp.ForeColor = colGroup2;
                                        return;
                                    case "3":
                                        lblTemp.ForeColor = colGroup3;
                                        return;
                                    case "4":
                                        lblTemp.ForeColor = colGroup4;
                                        return;
                                    }
                                }
                            }
                        }
                    else
                        {
                        wijzigKleurGroep(c, knop, nummer);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// Acts on every CheckBox whose name ends in the button number, not only the global and
        /// steps boxes. Group 0 shows them, while any higher group hides and clears them, so
        /// hexWaarde then writes 00 for them. A group of -1 changes nothing.
        /// </summary>
        private void wijzigGlobalStepsEnable(Control con, string knop, int groep)
            {
            //recursively iterate over controls in the given container
            try
                {
                foreach (Control c in con.Controls)
                    {
                    if (c is CheckBox)
                        {
                        CheckBox chkTemp = c as CheckBox;

                        string tempString = chkTemp.Name.Substring(chkTemp.Name.Length - 2, 2);
                        if (tempString == knop && groep == 0)
                            {
                            chkTemp.Visible = true;
                            }
                        else if (tempString == knop && groep > 0)
                            {
                            // Clearing a steps box raises chk_CheckedChanged, which ignores boxes
                            // that are not checked.
                            chkTemp.Visible = false;
                            chkTemp.Checked = false;
                            }
                        }
                    else
                        {
                        wijzigGlobalStepsEnable(c, knop, groep);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// When a button's steps box becomes checked, wijzigCmdType moves an index-9 selection on
        /// that button back to index 0; checkSteps makes the reverse check when the type changes.
        /// </summary>
        private void chk_CheckedChanged(object sender, EventArgs e)
            {
            CheckBox temp = sender as CheckBox;
            if (temp.Checked && (temp.Name.Substring(0, 8) == "chkSteps"))
                {
                string knop = temp.Name.Substring(temp.Name.Length - 2, 2);
                wijzigCmdType(this, knop);
                }
            }

        /// <summary>
        /// Resets to index 0 every ComboBox with the button's number whose SelectedIndex is 9, the
        /// group combo included. This tests the index, while cmbType_SelectedIndexChanged tests the
        /// item Value.
        /// </summary>
        private void wijzigCmdType(Control con, string knop)
            {
            //recursively iterate over controls in the given container
            try
                {
                foreach (Control c in con.Controls)
                    {
                    if (c is ComboBox)
                        {
                        ComboBox cmbTemp = c as ComboBox;
                        string tempString = cmbTemp.Name.Substring(cmbTemp.Name.Length - 2, 2);
                        if (tempString == knop && cmbTemp.SelectedIndex == 9)
                            {
                            cmbTemp.SelectedIndex = 0;
                            }
                        }
                    else
                        {
                        wijzigCmdType(c, knop);  //HIER RECURSIVE CALLING
                        }
                    }
                }

            catch (Exception ex)
                {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

        /// <summary>
        /// The button's Tag is read as a number into GlobalClass.Checksum, which updateData writes
        /// at offset 841 and the load handlers expect to be 77.
        /// </summary>
        private void btnMC5jr_MC5_MC10_Click(object sender, EventArgs e)
            {
            Button temp = sender as Button;
            GlobalClass.Checksum = Convert.ToInt16(temp.Tag);
            changeMC();
            }

        /// <summary>
        /// Only the value 77 changes the layout: buttons 6 to 10 and 16 to 20 are hidden, buttons 1
        /// to 5 and 11 to 15 are moved, 11 to 15 are relabelled Button 6 to Button 10, and the Exp2
        /// fields are hidden. Any other value only centres the form. updateData still writes the
        /// hidden buttons from their controls.
        /// </summary>
        private void changeMC()
            {
            if (GlobalClass.Checksum == 77)  // MC-5jr
                {
                btnMC5.BackColor = colGeel;
                btnMC10.BackColor = colZwart;
                btnMC5.ForeColor = colZwart;
                btnMC10.ForeColor = colWit;

                picMC5_1.Visible = true;
                picMC5_2.Visible = true;
                picMC5_3.Visible = true;

                lblBtn06.Visible = false;
                lblBtn07.Visible = false;
                lblBtn08.Visible = false;
                lblBtn09.Visible = false;
                lblBtn10.Visible = false;

                lblBtn16.Visible = false;
                lblBtn17.Visible = false;
                lblBtn18.Visible = false;
                lblBtn19.Visible = false;
                lblBtn20.Visible = false;

                pnl06.Visible = false;
                pnl07.Visible = false;
                pnl08.Visible = false;
                pnl09.Visible = false;
                pnl10.Visible = false;

                pnl16.Visible = false;
                pnl17.Visible = false;
                pnl18.Visible = false;
                pnl19.Visible = false;
                pnl20.Visible = false;
                // movePnl reads these two fields, so they are set before the call.
                topLbl = 147;
                topPnl = 166;
                movePnl();

                lblBtn11.Text = "Button 6";
                lblBtn12.Text = "Button 7";
                lblBtn13.Text = "Button 8";
                lblBtn14.Text = "Button 9";
                lblBtn15.Text = "Button 10";

                lblExp2.Enabled = false;
                numExp2CC99.Visible = false;
                numExp2Ch99.Visible = false;
                }

            this.CenterToScreen();
            }

        /// <summary>
        /// Gives labels 1 to 5 and 11 to 15 the Top in topLbl and their panels the Top in topPnl;
        /// left positions are not changed.
        /// </summary>
        private void movePnl()
            {
            lblBtn01.Top = topLbl;
            lblBtn02.Top = topLbl;
            lblBtn03.Top = topLbl;
            lblBtn04.Top = topLbl;
            lblBtn05.Top = topLbl;

            lblBtn11.Top = topLbl;
            lblBtn12.Top = topLbl;
            lblBtn13.Top = topLbl;
            lblBtn14.Top = topLbl;
            lblBtn15.Top = topLbl;

            pnl01.Top = topPnl;
            pnl02.Top = topPnl;
            pnl03.Top = topPnl;
            pnl04.Top = topPnl;
            pnl05.Top = topPnl;

            pnl11.Top = topPnl;
            pnl12.Top = topPnl;
            pnl13.Top = topPnl;
            pnl14.Top = topPnl;
            pnl15.Top = topPnl;
            }
        }
    }
