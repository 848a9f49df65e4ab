/*
 * Loads a configuration stored as hex text into a Windows Forms editor. The constructor binds
 * every combo box to its fixed choices and reads bin/default.hex into data. loadData then slices
 * that text at fixed offsets and pushes each value into the matching control. The text is read as
 * 77-character records whose payload starts 9 characters in: records 0–9 hold two 32-character
 * button blocks each, record 10 holds custom CC pairs, expression values, an options byte and a
 * two-digit value, and records 11–15 hold four button names each. The vul* helpers walk the
 * control tree recursively, matching controls by name prefix and two-digit suffix.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace MC_editor
{
    public partial class frmMC_MID : Form
    {
        private System.ComponentModel.IContainer components = null;

        String fileName = "";
        /// <summary>
        /// Whole text of the loaded hex file; every offset in loadData indexes this string, so it
        /// must hold at least 1228 characters (the last name field ends at 1212 + 16).
        /// </summary>
        String data = "";
        /// <summary>
        /// The 32-character custom CC block copied from data by loadData and read by vulCCCustom.
        /// </summary>
        String dataCCCustom = "";
        Int32 topLbl = 395;
        Int32 topPnl = 414;

        Color colDonkergrijs = System.Drawing.ColorTranslator.FromHtml("#333");
        Color colZwart = System.Drawing.ColorTranslator.FromHtml("#000");
        Color colWit = System.Drawing.ColorTranslator.FromHtml("#fff");
        Color colGeel = System.Drawing.ColorTranslator.FromHtml("#fc0");
        Color colBlauw = System.Drawing.ColorTranslator.FromHtml("#036");
        Color colGroup0 = Color.White;
        Color colGroup1 = System.Drawing.ColorTranslator.FromHtml("#fc0");
        Color colGroup2 = Color.DarkOrange;
        Color colGroup3 = Color.YellowGreen;
        Color colGroup4 = Color.Orchid;

        /// <summary>
        /// One 32-character block per button, indexed 1 to 20 by button number; index 0 is never
        /// filled.
        /// </summary>
        String[] dataKnop = new String[21];
        String[] hexKnop = new String[21];
        String[] hex1Knop = new String[21];
        String[] hex2Knop = new String[21];
        String[] hex3Knop = new String[21];
        String[] hex4Knop = new String[21];
        String hexCustom = "";

        /// <summary>
        /// Runs in a fixed order: designer setup, default value, title, combo lists, then the file
        /// read and load. An exception from reading the file, from changeMC or from
        /// checkLatestFirmwareVersionOnWebsite reaches the catch below and closes the application;
        /// exceptions inside loadData and the vul* helpers are caught there and only shown, so a
        /// malformed file still opens a partly filled form.
        /// </summary>
        public frmMC_MID()
        {
            InitializeComponent();
            // Default kept until loadData reads the stored value; loadData also maps a stored 88
            // back to this 77.
            GlobalClass.Checksum = 77;
            this.Text = GlobalClass.Titel + GlobalClass.MIDIEditorVersion;

            this.ActiveControl = tabControl1;
            // Must precede loadData: setting SelectedIndex on a combo box with no bound items
            // throws, and the helper's catch would report it and skip the remaining controls in
            // that container.
            vulListBoxen();
            try
            {
                // The path is relative to the process's current directory, not the executable's
                // folder; the reader uses the system default code page unless a byte order mark
                // says otherwise, and a missing file throws into the catch below.
                StreamReader sr = new StreamReader(Path.Combine("bin", "default.hex"), System.Text.Encoding.Default, true);
                data = sr.ReadToEnd();
                sr.Close();

                // loadData catches its own exceptions, so a malformed file still goes on to
                // changeMC and the website check instead of landing in this catch.
                loadData();
                changeMC();
                checkLatestFirmwareVersionOnWebsite();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Exit code 1 ends the process at once, so the form is never shown after a failure
                // caught here.
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Binds the choice lists for controls whose Tag is 1 to 10; the loop bound 11 is
        /// exclusive. Combo boxes are matched by Tag here but by their two-digit name suffix in
        /// vulType and the other fill helpers.
        /// </summary>
        private void vulListBoxen()
        {
            for (Int32 i = 1; i < 11; i++)
            {
                vulCmb(this, i);
            }

        }

        /// <summary>
        /// Binds fixed item lists to every combo box under con whose Tag equals knop, choosing the
        /// list by the first eight characters of the control's name. Every call, recursive ones
        /// included, builds fresh lists, so two boxes share one list instance only when they sit
        /// directly in the same container with the same tag and prefix.
        /// </summary>
        private void vulCmb(Control con, Int32 knop)
        {
            try
            {
                // Only the first type slot gets 21 choices (values 0–20); the slot 2 to 4 lists
                // stop at value 10, so a stored type above 10 can only be selected in a cmbType1
                // box.
                List<ComboboxItem> item1 = new List<ComboboxItem>();
                item1.Add(new ComboboxItem() { Value = 0, Text = "none" });
                item1.Add(new ComboboxItem() { Value = 1, Text = "Preset (PC)" });
                item1.Add(new ComboboxItem() { Value = 2, Text = "CC on/off" });
                item1.Add(new ComboboxItem() { Value = 3, Text = "CC off/on" });
                item1.Add(new ComboboxItem() { Value = 4, Text = "CC on only" });
                item1.Add(new ComboboxItem() { Value = 5, Text = "CC off only" });
                item1.Add(new ComboboxItem() { Value = 6, Text = "CC custom" });
                item1.Add(new ComboboxItem() { Value = 7, Text = "Expr 1 CC swap" });
                item1.Add(new ComboboxItem() { Value = 8, Text = "Auto On CC swap" });
                item1.Add(new ComboboxItem() { Value = 9, Text = "Button on/off" });
                item1.Add(new ComboboxItem() { Value = 10, Text = "All Other Leds Off" });
                item1.Add(new ComboboxItem() { Value = 11, Text = "Scenes" });
                item1.Add(new ComboboxItem() { Value = 12, Text = "Bank Down" });
                item1.Add(new ComboboxItem() { Value = 13, Text = "Bank Up" });
                item1.Add(new ComboboxItem() { Value = 14, Text = "Preset Down" });
                item1.Add(new ComboboxItem() { Value = 15, Text = "Preset Up" });
                item1.Add(new ComboboxItem() { Value = 16, Text = "Preset Select" });
                item1.Add(new ComboboxItem() { Value = 17, Text = "Bank Select" });
                item1.Add(new ComboboxItem() { Value = 18, Text = "Page" });
                item1.Add(new ComboboxItem() { Value = 19, Text = "Note On/Off" });
                item1.Add(new ComboboxItem() { Value = 20, Text = "Note Trigger" });

                List<ComboboxItem> item2 = new List<ComboboxItem>();
                item2.Add(new ComboboxItem() { Value = 0, Text = "none" });
                item2.Add(new ComboboxItem() { Value = 1, Text = "Preset (PC)" });
                item2.Add(new ComboboxItem() { Value = 2, Text = "CC on/off" });
                item2.Add(new ComboboxItem() { Value = 3, Text = "CC off/on" });
                item2.Add(new ComboboxItem() { Value = 4, Text = "CC on only" });
                item2.Add(new ComboboxItem() { Value = 5, Text = "CC off only" });
                item2.Add(new ComboboxItem() { Value = 6, Text = "CC custom" });
                item2.Add(new ComboboxItem() { Value = 7, Text = "Expr 1 CC swap" });
                item2.Add(new ComboboxItem() { Value = 8, Text = "Auto On CC swap" });
                item2.Add(new ComboboxItem() { Value = 9, Text = "Button on/off" });
                item2.Add(new ComboboxItem() { Value = 10, Text = "All Other Leds Off" });

                List<ComboboxItem> item3 = new List<ComboboxItem>();
                item3.Add(new ComboboxItem() { Value = 0, Text = "none" });
                item3.Add(new ComboboxItem() { Value = 1, Text = "Preset (PC)" });
                item3.Add(new ComboboxItem() { Value = 2, Text = "CC on/off" });
                item3.Add(new ComboboxItem() { Value = 3, Text = "CC off/on" });
                item3.Add(new ComboboxItem() { Value = 4, Text = "CC on only" });
                item3.Add(new ComboboxItem() { Value = 5, Text = "CC off only" });
                item3.Add(new ComboboxItem() { Value = 6, Text = "CC custom" });
                item3.Add(new ComboboxItem() { Value = 7, Text = "Expr 1 CC swap" });
                item3.Add(new ComboboxItem() { Value = 8, Text = "Auto On CC swap" });
                item3.Add(new ComboboxItem() { Value = 9, Text = "Button on/off" });
                item3.Add(new ComboboxItem() { Value = 10, Text = "All Other Leds Off" });

                List<ComboboxItem> item4 = new List<ComboboxItem>();
                item4.Add(new ComboboxItem() { Value = 0, Text = "none" });
                item4.Add(new ComboboxItem() { Value = 1, Text = "Preset (PC)" });
                item4.Add(new ComboboxItem() { Value = 2, Text = "CC on/off" });
                item4.Add(new ComboboxItem() { Value = 3, Text = "CC off/on" });
                item4.Add(new ComboboxItem() { Value = 4, Text = "CC on only" });
                item4.Add(new ComboboxItem() { Value = 5, Text = "CC off only" });
                item4.Add(new ComboboxItem() { Value = 6, Text = "CC custom" });
                item4.Add(new ComboboxItem() { Value = 7, Text = "Expr 1 CC swap" });
                item4.Add(new ComboboxItem() { Value = 8, Text = "Auto On CC swap" });
                item4.Add(new ComboboxItem() { Value = 9, Text = "Button on/off" });
                item4.Add(new ComboboxItem() { Value = 10, Text = "All Other Leds Off" });

                // Group choices: none plus groups 1 to 4, position equal to value, selected by
                // vulGroup from offset 28 of a button block.
                List<ComboboxItem> item5 = new List<ComboboxItem>();
                item5.Add(new ComboboxItem() { Value = 0, Text = "none" });
                item5.Add(new ComboboxItem() { Value = 1, Text = "1" });
                item5.Add(new ComboboxItem() { Value = 2, Text = "2" });
                item5.Add(new ComboboxItem() { Value = 3, Text = "3" });
                item5.Add(new ComboboxItem() { Value = 4, Text = "4" });

                // As in item5, the item index equals its Value: loadData and the save select and
                // store by position.
                List<ComboboxItem> item6 = new List<ComboboxItem>();
                item6.Add(new ComboboxItem() { Value = 0, Text = "block" });
                item6.Add(new ComboboxItem() { Value = 1, Text = "once" });
                item6.Add(new ComboboxItem() { Value = 2, Text = "hold" });
                item6.Add(new ComboboxItem() { Value = 3, Text = "trigger-only" });
                item6.Add(new ComboboxItem() { Value = 4, Text = "block page" });

                // The four states of cmbExprAsBtn99, chosen in loadData from bits 1 and 2 of the
                // options byte.
                List<ComboboxItem> item7 = new List<ComboboxItem>();
                item7.Add(new ComboboxItem() { Value = 0, Text = "No" });
                item7.Add(new ComboboxItem() { Value = 1, Text = "Yes" });
                item7.Add(new ComboboxItem() { Value = 2, Text = "Exp 2" });
                item7.Add(new ComboboxItem() { Value = 3, Text = "Both" });

                // This box is rebound on each of the ten calls from vulListBoxen and on every
                // recursive call; only the last binding remains.
                cmbExprAsBtn99.DataSource = item7;
                cmbExprAsBtn99.DisplayMember = "Text";
                cmbExprAsBtn99.ValueMember = "Value";
                cmbExprAsBtn99.DropDownStyle = ComboBoxStyle.DropDownList;
                // Anything that is not a combo box is searched recursively, leaf controls with an
                // empty Controls collection included, so boxes nested in panels and tab pages are
                // reached.
                foreach (Control c in con.Controls)
                {
                    if (c is ComboBox)
                    {
                        ComboBox cmb = c as ComboBox;
                        // Convert.ToInt16 returns 0 for a null Tag, so untagged boxes never match;
                        // a Tag that is not numeric text throws, and the catch below skips the
                        // rest of this container.
                        if (Convert.ToInt16(c.Tag) == knop)
                        {
                            // Substring(0, 8) throws for a tagged combo box whose name is shorter
                            // than eight characters, so matching names must keep these
                            // eight-character prefixes.
                            if (cmb.Name.Substring(0, 8) == "cmbType1")
                            {
                                cmb.DataSource = item1;
                                cmb.DisplayMember = "Text";
                                cmb.ValueMember = "Value";
                                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbType2")
                            {
                                cmb.DataSource = item2;
                                cmb.DisplayMember = "Text";
                                cmb.ValueMember = "Value";
                                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbType3")
                            {
                                cmb.DataSource = item3;
                                cmb.DisplayMember = "Text";
                                cmb.ValueMember = "Value";
                                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbType4")
                            {
                                cmb.DataSource = item4;
                                cmb.DisplayMember = "Text";
                                cmb.ValueMember = "Value";
                                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbGroup")
                            {
                                cmb.DataSource = item5;
                                cmb.DisplayMember = "Text";
                                cmb.ValueMember = "Value";
                                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbPress")
                            {
                                cmb.DataSource = item6;
                                cmb.DisplayMember = "Text";
                                cmb.ValueMember = "Value";
                                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                            }

                        }
                    }
                    else
                    {
                        vulCmb(c, knop);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Decodes data into the form: first the tail of record 10 (two-digit value and options
        /// byte), then the names from records 11 to 15, then the button blocks of records 0 to 9,
        /// then the custom CC pairs and expression values of record 10. Any exception stops the
        /// rest of the load after a message box; controls filled before it keep their new values.
        /// </summary>
        private void loadData()
        {
            try
            {
                // Offset 841 = 779 + 62, the last two payload characters of record 10; they are
                // parsed as decimal, not hex, so "77" gives 77 and text such as "4D" throws.
                // changeMC runs only after this value is set.
                GlobalClass.Checksum = Convert.ToInt16(data.Substring(841, 2));
                if (GlobalClass.Checksum == 88) GlobalClass.Checksum = 77;
                changeMC();
                // Options byte at 839, directly before the value above, parsed as hex into 0–255.
                Int32 i = int.Parse(data.Substring(839, 2), System.Globalization.NumberStyles.HexNumber);
                Int32 n = 0;
                Int32 r;
                Int32[] B = new Int32[8];
                // Splits i into bits, least significant first, so B[k] is bit k; B[0] is never
                // read. Example: 0xA6 = 166 sets B[1], B[2], B[5] and B[7], so the preset offset
                // box is checked, LengtePresets becomes 10, cmbExprAsBtn99 gets index 3, reset
                // steps is unchecked and rbtnShort99 is chosen. A zero byte leaves B all zero, and
                // a byte never exceeds eight bits, so n stays inside the array.
                while (i != 0)
                {
                    r = i % 2;
                    B[n++] = r;
                    i /= 2;
                }
                chkPresetOffset99.Checked = Convert.ToBoolean(B[7]);

                // Bits 6 and 5 choose the preset length: bit 6 set gives 16 whatever bit 5 is,
                // neither set gives 8, and bit 5 alone gives 10.
                GlobalClass.LengtePresets = 16;
                if (!Convert.ToBoolean(B[6]) && !Convert.ToBoolean(B[5])) GlobalClass.LengtePresets = 8;
                if (!Convert.ToBoolean(B[6]) && Convert.ToBoolean(B[5])) GlobalClass.LengtePresets = 10;

                // Bits 2 and 1 form a two-bit index: neither set gives 0, bit 1 alone 1, bit 2
                // alone 2, both 3, matching the position order of the item7 list.
                cmbExprAsBtn99.SelectedIndex = 0;
                if (!Convert.ToBoolean(B[2]) && Convert.ToBoolean(B[1])) cmbExprAsBtn99.SelectedIndex = 1;
                if (Convert.ToBoolean(B[2]) && !Convert.ToBoolean(B[1])) cmbExprAsBtn99.SelectedIndex = 2;
                if (Convert.ToBoolean(B[2]) && Convert.ToBoolean(B[1])) cmbExprAsBtn99.SelectedIndex = 3;

                chkResetSteps99.Checked = Convert.ToBoolean(B[4]);
                // Bit 3 set selects rbtnLong99 and clear selects rbtnShort99; only the chosen
                // radio button is assigned here.
                if (Convert.ToBoolean(B[3]))
                {
                    rbtnLong99.Checked = true;
                }
                else
                {
                    rbtnShort99.Checked = true;
                }

                // Names come from records 11 to 15. Each payload starts at 77 × r + 9 (for example
                // 77 × 11 + 9 = 856) and holds four 16-character fields, one per button. That is
                // why offsets step by 16 within a record and jump by 29 (16 plus the 13 characters
                // outside each 64-character payload) between records. Trailing whitespace is
                // trimmed from the decoded text.
                txtNameBtn01.Text = hexNaarString(data.Substring(856, 16), 8).TrimEnd();
                txtNameBtn02.Text = hexNaarString(data.Substring(872, 16), 8).TrimEnd();
                txtNameBtn03.Text = hexNaarString(data.Substring(888, 16), 8).TrimEnd();
                txtNameBtn04.Text = hexNaarString(data.Substring(904, 16), 8).TrimEnd();
                txtNameBtn05.Text = hexNaarString(data.Substring(933, 16), 8).TrimEnd();
                txtNameBtn06.Text = hexNaarString(data.Substring(949, 16), 8).TrimEnd();
                txtNameBtn07.Text = hexNaarString(data.Substring(965, 16), 8).TrimEnd();
                txtNameBtn08.Text = hexNaarString(data.Substring(981, 16), 8).TrimEnd();
                txtNameBtn09.Text = hexNaarString(data.Substring(1010, 16), 8).TrimEnd();
                txtNameBtn10.Text = hexNaarString(data.Substring(1026, 16), 8).TrimEnd();
                txtNameBtn11.Text = hexNaarString(data.Substring(1042, 16), 8).TrimEnd();
                txtNameBtn12.Text = hexNaarString(data.Substring(1058, 16), 8).TrimEnd();
                txtNameBtn13.Text = hexNaarString(data.Substring(1087, 16), 8).TrimEnd();
                txtNameBtn14.Text = hexNaarString(data.Substring(1103, 16), 8).TrimEnd();
                txtNameBtn15.Text = hexNaarString(data.Substring(1119, 16), 8).TrimEnd();
                txtNameBtn16.Text = hexNaarString(data.Substring(1135, 16), 8).TrimEnd();
                txtNameBtn17.Text = hexNaarString(data.Substring(1164, 16), 8).TrimEnd();
                txtNameBtn18.Text = hexNaarString(data.Substring(1180, 16), 8).TrimEnd();
                txtNameBtn19.Text = hexNaarString(data.Substring(1196, 16), 8).TrimEnd();
                txtNameBtn20.Text = hexNaarString(data.Substring(1212, 16), 8).TrimEnd();


                // Records 0 to 9 each carry two button blocks: record j gives button 2j + 1 its
                // first 32 payload characters and button 2j + 2 the next 32. For j = 3 that is
                // characters 240–271 for button 7 and 272–303 for button 8.
                for (Int32 j = 0; j < 10; j++)
                {
                    dataKnop[(j * 2 + 1)] = data.Substring((77 * j) + 9, 32);
                    dataKnop[(j * 2 + 2)] = data.Substring((77 * j) + 9 + 32, 32);
                }
                // Each button block is 16 hex bytes: type, CC and channel triples for slots 1–4 at
                // offsets 0–22, then global at 24, steps at 26, group at 28 and press mode at 30.
                // Each helper walks the whole form for every button, so one load makes 100 full
                // tree walks.
                for (Int32 j = 1; j < 21; j++)
                {
                    vulType(this, j);
                    vulCCCh(this, j);
                    vulGlobalSteps(this, j);
                    vulGroup(this, j);
                    vulPress(this, j);
                }

                // The first 32 payload characters of record 10 (779 = 77 × 10 + 9): eight
                // 4-character CC/data pairs, read by index 0 to 7.
                dataCCCustom = data.Substring(779, 32);
                for (Int32 j = 0; j < 8; j++)
                {
                    vulCCCustom(this, j);
                }
                // The 18 characters after the custom block; the eight values read use the first
                // 16, one hex byte each. Assigning a NumericUpDown a value outside its
                // Minimum–Maximum range throws and ends the load here.
                String dataEx = data.Substring(811, 18);
                numExp1CC99.Value = Convert.ToInt32(dataEx.Substring(0, 2), 16);
                numExp1Ch99.Value = Convert.ToInt32(dataEx.Substring(2, 2), 16);
                numExp1AutoCC99.Value = Convert.ToInt32(dataEx.Substring(4, 2), 16);
                numExp1AutoCh99.Value = Convert.ToInt32(dataEx.Substring(6, 2), 16);
                numExp2CC99.Value = Convert.ToInt32(dataEx.Substring(8, 2), 16);
                numExp2Ch99.Value = Convert.ToInt32(dataEx.Substring(10, 2), 16);
                numScenesCC99.Value = Convert.ToInt32(dataEx.Substring(12, 2), 16);
                numBankOnly99.Value = Convert.ToInt32(dataEx.Substring(14, 2), 16);
                // A zero auto-on CC means off: the checkbox follows the value, and the CC field
                // stays disabled while it is 0.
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
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Sets the four type combo boxes of button knop. Each stored type byte is used directly as
        /// SelectedIndex, so it must be a valid position in that box's list (0–20 for slot 1, 0–10
        /// for slots 2–4); otherwise it throws and the rest of this container is skipped.
        /// </summary>
        private void vulType(Control con, Int32 knop)
        {
            try
            {
                foreach (Control c in con.Controls)
                {
                    if (c is ComboBox)
                    {
                        ComboBox cmb = c as ComboBox;
                        // A name ending "07" matches button 7; a name ending in non-digits throws
                        // at the conversion, and one ending "99" never matches 1 to 20.
                        String test = cmb.Name.Substring((cmb.Name.Length - 2), 2);
                        if (Convert.ToInt16(test) == knop)
                        {
                            if (cmb.Name.Substring(0, 8) == "cmbType1")
                            {
                                // Type bytes sit every 6 characters (0, 6, 12, 18) because each
                                // slot stores type, CC and channel bytes in sequence.
                                cmb.SelectedIndex = Convert.ToInt32(dataKnop[knop].Substring(0, 2), 16);
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbType2")
                            {
                                cmb.SelectedIndex = Convert.ToInt32(dataKnop[knop].Substring(6, 2), 16);
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbType3")
                            {
                                cmb.SelectedIndex = Convert.ToInt32(dataKnop[knop].Substring(12, 2), 16);
                            }
                            else if (cmb.Name.Substring(0, 8) == "cmbType4")
                            {
                                cmb.SelectedIndex = Convert.ToInt32(dataKnop[knop].Substring(18, 2), 16);
                            }
                        }
                    }
                    else
                    {
                        vulType(c, knop);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Fills the CC and channel boxes of the four slots for button knop: slot s has its CC at
        /// 6(s − 1) + 2 and its channel at 6(s − 1) + 4, so slot 3 reads offsets 14 and 16. Every
        /// NumericUpDown reached needs a name ending in two digits, and matching ones need at least
        /// six characters, or the call throws and the rest of the container is skipped.
        /// </summary>
        private void vulCCCh(Control con, Int32 knop)
        {
            try
            {
                foreach (Control c in con.Controls)
                {
                    if (c is NumericUpDown)
                    {
                        NumericUpDown num = c as NumericUpDown;
                        String test = num.Name.Substring((num.Name.Length - 2), 2);
                        if (Convert.ToInt16(test) == knop)
                        {
                            if (num.Name.Substring(0, 6) == "numCC1")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(2, 2), 16);
                            }
                            else if (num.Name.Substring(0, 6) == "numCh1")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(4, 2), 16);
                            }
                            else if (num.Name.Substring(0, 6) == "numCC2")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(8, 2), 16);
                            }
                            else if (num.Name.Substring(0, 6) == "numCh2")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(10, 2), 16);
                            }
                            else if (num.Name.Substring(0, 6) == "numCC3")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(14, 2), 16);
                            }
                            else if (num.Name.Substring(0, 6) == "numCh3")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(16, 2), 16);
                            }
                            else if (num.Name.Substring(0, 6) == "numCC4")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(20, 2), 16);
                            }
                            else if (num.Name.Substring(0, 6) == "numCh4")
                            {
                                num.Value = Convert.ToInt32(dataKnop[knop].Substring(22, 2), 16);
                            }
                        }
                    }
                    else
                    {
                        vulCCCh(c, knop);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Fills custom pair knop (0–7) into the boxes whose names end in knop + 1, so pair 0 goes
        /// to boxes ending "01". Each pair is 4 characters: the CC at 4 × knop and the data value
        /// two characters after it.
        /// </summary>
        private void vulCCCustom(Control con, Int32 knop)
        {
            try
            {
                foreach (Control c in con.Controls)
                {
                    if (c is NumericUpDown)
                    {
                        NumericUpDown num = c as NumericUpDown;
                        String test = num.Name.Substring((num.Name.Length - 2), 2);
                        if (Convert.ToInt16(test) == knop + 1)
                        {
                            // Boxes whose suffix matches must have names of at least 11 characters
                            // for this prefix test.
                            if (num.Name.Substring(0, 11) == "numCCCustom")
                            {
                                // Example: knop 2 reads characters 8–9 as the CC and 10–11 as the
                                // data for the boxes ending "03".
                                num.Value = Convert.ToInt32(dataCCCustom.Substring((4 * (knop)) + 0, 2), 16);
                            }
                            else if (num.Name.Substring(0, 11) == "numDataCust")
                            {
                                num.Value = Convert.ToInt32(dataCCCustom.Substring((4 * (knop)) + 2, 2), 16);
                            }
                        }
                    }
                    else
                    {
                        vulCCCustom(c, knop);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Sets the global and steps check boxes of button knop from bytes 24 and 26 of its block;
        /// any non-zero byte checks the box, so 0x01 and 0xFF load alike.
        /// </summary>
        private void vulGlobalSteps(Control con, Int32 knop)
        {
            try
            {
                foreach (Control c in con.Controls)
                {
                    if (c is CheckBox)
                    {
                        CheckBox chk = c as CheckBox;
                        String test = chk.Name.Substring((chk.Name.Length - 2), 2);
                        if (Convert.ToInt16(test) == knop)
                        {
                            // The two prefix tests compare different lengths, 9 characters for
                            // chkGlobal and 8 for chkSteps, so each matches only its own prefix.
                            if (chk.Name.Substring(0, 9) == "chkGlobal")
                            {
                                Int32 test1 = Convert.ToInt32(dataKnop[knop].Substring(24, 2), 16);
                                if (test1 > 0)
                                {
                                    chk.Checked = true;
                                }
                                else
                                {
                                    chk.Checked = false;
                                }
                            }
                            else if (chk.Name.Substring(0, 8) == "chkSteps")
                            {
                                Int32 test1 = Convert.ToInt32(dataKnop[knop].Substring(26, 2), 16);
                                if (test1 > 0)
                                {
                                    chk.Checked = true;
                                }
                                else
                                {
                                    chk.Checked = false;
                                }
                            }
                        }
                    }
                    else
                    {
                        vulGlobalSteps(c, knop);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Selects the group of button knop from byte 28 of its block; positions equal values 0–4,
        /// so a stored byte above 4 throws and the error is shown.
        /// </summary>
        private void vulGroup(Control con, Int32 knop)
        {
            try
            {
                foreach (Control c in con.Controls)
                {
                    if (c is ComboBox)
                    {
                        ComboBox cmb = c as ComboBox;
                        String test = cmb.Name.Substring((cmb.Name.Length - 2), 2);
                        if (Convert.ToInt16(test) == knop)
                        {
                            if (cmb.Name.Substring(0, 8) == "cmbGroup")
                            {
                                cmb.SelectedIndex = Convert.ToInt32(dataKnop[knop].Substring(28, 2), 16);
                            }
                        }
                    }
                    else
                    {
                        vulGroup(c, knop);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Selects the press mode of button knop from the last byte of its block (offset 30), using
        /// the stored value as the position in item6; the same suffix and prefix rules as in
        /// vulGroup apply.
        /// </summary>
        private void vulPress(Control con, Int32 knop)
        {
            try
            {
                foreach (Control c in con.Controls)
                {
                    if (c is ComboBox)
                    {
                        ComboBox cmb = c as ComboBox;
                        String test = cmb.Name.Substring((cmb.Name.Length - 2), 2);
                        if (Convert.ToInt16(test) == knop)
                        {
                            if (cmb.Name.Substring(0, 8) == "cmbPress")
                            {
                                cmb.SelectedIndex = Convert.ToInt32(dataKnop[knop].Substring(30, 2), 16);
                            }
                        }
                    }
                    else
                    {
                        vulPress(c, knop);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, GlobalClass.Titel + GlobalClass.MIDIEditorVersion, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
    }
}
