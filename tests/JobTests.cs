/*
 * Drives the main form end to end through FormTest. Each test finds controls by name, edits them
 * and presses buttons, while the Answerer closes message boxes and fills file dialogs; the test
 * then checks the form, GlobalClass and the files written. Offsets into a saved or dumped file
 * count characters in rows of 77, with a row's data starting 9 characters in, so 841 is row 10's
 * last data byte. Device loads and sends run the scripts ConnectDevice copies into bin. The
 * website test and the firmware tests undo their changes to static state or the program folder in
 * finally blocks.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;

namespace MC_editor.Tests
{
    [TestFixture]
    public class StartTests : FormTest
    {
        [Test]
        public void StartShowsTheFactoryDumpInTheMc5jrLayout()
        {
            // Values from bin/default.hex are on screen with no click, so the form reads that dump
            // while it opens.
            Assert.AreEqual("Btn 1", Find<TextBox>("txtNameBtn01").Text);
            Assert.AreEqual("Btn 20", Find<TextBox>("txtNameBtn20").Text);
            Assert.AreEqual(1, Find<ComboBox>("cmbType101").SelectedIndex);
            Assert.AreEqual(2, Find<ComboBox>("cmbType111").SelectedIndex);
            Assert.AreEqual(10, Find<NumericUpDown>("numCC1Btn11").Value);
            Assert.AreEqual(7, Find<NumericUpDown>("numExp1CC99").Value);
            Assert.AreEqual(16, GlobalClass.LengtePresets);
            // In the MC-5jr layout buttons 6-10 are hidden, and the right half's first label reads
            // Button 6 where the designer wrote Button 11.
            Assert.IsFalse(Find<Label>("lblBtn06").Visible);
            Assert.IsTrue(Find<Label>("lblBtn11").Visible);
            Assert.AreEqual("Button 6", Find<Label>("lblBtn11").Text);
            // The designer put pnl01 in the lower row at 414 (n = 1 gives boven false); the start
            // layout moves it up to 166.
            Assert.AreEqual(166, Find<Panel>("pnl01").Top);
            // no website answers here: the program starts without the link
            Assert.IsFalse(Find<LinkLabel>("linkLatestFirmwareVersion").Visible);
            CollectionAssert.IsEmpty(answer.Messages);
        }

        [Test]
        public void ClickingTheLogoOpensTheAboutBoxWithTheVersion()
        {
            // PictureBox has no PerformClick, so the protected OnClick is called through
            // reflection to raise Click.
            typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Find<PictureBox>("picLogo"), new object[] { EventArgs.Empty });
            // Single fails unless exactly one about box is open.
            frmAbout about = Application.OpenForms.OfType<frmAbout>().Single();
            // The texts of all the box's controls are joined, so the version may sit in any of
            // them.
            StringAssert.Contains(GlobalClass.MIDIEditorVersion, string.Join("|", about.Controls.Cast<Control>().Select(c => c.Text)));
            about.Close();
        }

        [Test]
        public void TheWebsiteLinkShowsOnlyAnotherVersion()
        {
            Directory.CreateDirectory(Path.Combine(scratch, "downloads"));
            string list = Path.Combine(scratch, "downloads", "latest_firmware.txt");
            Process site = StartWebsite(scratch);
            try
            {
                // The MC-5 line comes first, yet the link must name the MC-5jr entry's v 9.99.
                File.WriteAllText(list, "MC-5 v 3.00\nMC-5jr  v 9.99\n");
                // The list is written before each NewForm and checked right after it, so the form
                // reads it while opening.
                frmMC_MID newer = NewForm();
                LinkLabel link = (LinkLabel)newer.Controls.Find("linkLatestFirmwareVersion", true)[0];
                Assert.IsTrue(link.Visible);
                StringAssert.Contains("Firmware v 9.99 is available", link.Text);
                // the one link covers the whole text and carries the URL the click hands on
                Assert.AreEqual(1, link.Links.Count);
                Assert.AreEqual(0, link.Links[0].Start);
                Assert.AreEqual(link.Text.Length, link.Links[0].Length);
                Assert.AreEqual("http://www.firmware-vendor.example/downloads", link.Links[0].LinkData);
                newer.Dispose();

                // A list naming the editor's own version must leave the link hidden.
                File.WriteAllText(list, "MC-5jr  " + GlobalClass.MIDIEditorVersion + "\n");
                frmMC_MID same = NewForm();
                Assert.IsFalse(same.Controls.Find("linkLatestFirmwareVersion", true)[0].Visible);
                same.Dispose();
            }
            finally
            {
                site.Kill();
                // LatestMIDIEditorVersion is static and the check may change it, so it is put back
                // for the tests that follow.
                GlobalClass.LatestMIDIEditorVersion = GlobalClass.MIDIEditorVersion;
            }
        }
    }

    [TestFixture]
    public class EditTests : FormTest
    {
        [Test]
        public void ChoosingATypeShowsOrHidesItsCcAndChannel()
        {
            NumericUpDown cc = Find<NumericUpDown>("numCC2Btn01"), ch = Find<NumericUpDown>("numCh2Btn01");
            Find<ComboBox>("cmbType201").SelectedIndex = 2;
            Assert.IsTrue(cc.Visible && ch.Visible);
            Find<ComboBox>("cmbType201").SelectedIndex = 8;
            Assert.IsTrue(cc.Visible);
            Assert.IsFalse(ch.Visible);
            Find<ComboBox>("cmbType201").SelectedIndex = 0;
            Assert.IsFalse(cc.Visible || ch.Visible);
            // Type 6 narrows the CC box to a maximum of 8, down from the designer's 127.
            Find<ComboBox>("cmbType101").SelectedIndex = 6;
            Assert.AreEqual(8, Find<NumericUpDown>("numCC1Btn01").Maximum);
        }

        [Test]
        public void StepsTurnsAStepperBackToNone()
        {
            ComboBox type = Find<ComboBox>("cmbType102");
            // Index 9 is the Stepper; ticking Steps both clears it to None and refuses it
            // afterwards.
            type.SelectedIndex = 9;
            Find<CheckBox>("chkSteps02").Checked = true;
            Assert.AreEqual(0, type.SelectedIndex);
            type.SelectedIndex = 9;
            Assert.AreEqual(0, type.SelectedIndex, "a Stepper can't be chosen while Steps is ticked");
        }

        [Test]
        public void AGroupColoursTheLabelAndHidesGlobalAndSteps()
        {
            // Global is ticked first so the test can see that choosing a group also unticks it,
            // not only hides it.
            Find<CheckBox>("chkGlobal03").Checked = true;
            Find<ComboBox>("cmbGroup03").SelectedIndex = 2;
            Assert.AreEqual(Color.DarkOrange, Find<Label>("lblBtn03").ForeColor);
            Assert.IsFalse(Find<CheckBox>("chkGlobal03").Visible || Find<CheckBox>("chkSteps03").Visible);
            Assert.IsFalse(Find<CheckBox>("chkGlobal03").Checked);
            Find<ComboBox>("cmbGroup03").SelectedIndex = 0;
            Assert.AreEqual(Color.White, Find<Label>("lblBtn03").ForeColor);
            Assert.IsTrue(Find<CheckBox>("chkGlobal03").Visible && Find<CheckBox>("chkSteps03").Visible);
        }

        [Test]
        public void AutoOnAndTheExp1AutoCcFollowEachOther()
        {
            CheckBox auto = Find<CheckBox>("chkAutoOn99");
            NumericUpDown cc = Find<NumericUpDown>("numExp1AutoCC99");
            // At start Auto On is off and the auto CC box disabled; setting its Value from code
            // still raises ValueChanged, which ticks Auto On.
            Assert.IsFalse(auto.Checked || cc.Enabled);
            cc.Value = 5;
            Assert.IsTrue(auto.Checked && cc.Enabled);
            // Unticking resets the CC to 0 and disables the box again.
            auto.Checked = false;
            Assert.AreEqual(0, cc.Value);
            Assert.IsFalse(cc.Enabled);
        }

        [Test]
        public void TheModelButtonsSetTheMarkerThatIsSaved()
        {
            // The buttons' Tags, 10 and 77, become GlobalClass.Checksum; a save writes it at 841,
            // row 10's last data byte, and bin/hardware.bin holds it afterwards.
            Click("btnMC10");
            Assert.AreEqual(10, GlobalClass.Checksum);
            Assert.AreEqual("10", SaveToFile().Substring(841, 2));
            Assert.AreEqual("10", File.ReadAllText("bin/hardware.bin"));
            Click("btnMC5");
            Assert.AreEqual(77, GlobalClass.Checksum);
            // The chosen model button is shown in #fc0.
            Assert.AreEqual(ColorTranslator.FromHtml("#fc0"), Find<Button>("btnMC5").BackColor);
        }

        [Test]
        public void ImportFillsThePresetNamesLineByLine()
        {
            answer.File = Path.Combine(scratch, "names.txt");
            // 70 lines for 64 boxes: the last six have no box and must raise no message.
            File.WriteAllLines(answer.File, Enumerable.Range(1, 70).Select(n => "Preset " + n + " with a long name"));
            Find<TabControl>("tabControl1").SelectedIndex = 2;
            Click("btnImport");
            Assert.AreEqual("Preset 1 with a", Find<TextBox>("1").Text);
            Assert.AreEqual("Preset 64 with a", Find<TextBox>("64").Text);
            CollectionAssert.IsEmpty(answer.Messages);
        }
    }

    [TestFixture]
    public class FileTests : FormTest
    {
        [Test]
        public void WhatIsSavedLoadsBackWithEveryRowChecksum()
        {
            // Each edit sits in its own button or setting, so the reload can show that each value
            // lands back in its own place.
            Find<TextBox>("txtNameBtn03").Text = "Lead";
            Find<ComboBox>("cmbType203").SelectedIndex = 3;
            Find<NumericUpDown>("numCC2Btn03").Value = 99;
            Find<NumericUpDown>("numCh2Btn03").Value = 5;
            Find<ComboBox>("cmbGroup04").SelectedIndex = 3;
            ComboBox press = Find<ComboBox>("cmbPress05");
            press.SelectedItem = press.Items.Cast<ComboboxItem>().Single(i => i.Text == "hold");
            Find<CheckBox>("chkGlobal12").Checked = true;
            Find<CheckBox>("chkSteps13").Checked = true;
            Find<CheckBox>("chkPresetOffset99").Checked = true;
            Find<NumericUpDown>("numExp2CC99").Value = 42;
            Find<NumericUpDown>("numDataCust03").Value = 66;
            string saved = SaveToFile();

            // A save adds one line break beyond the factory text's length.
            Assert.AreEqual(factory.Length + Environment.NewLine.Length, saved.Length);
            // the press mode is stored as its value: button 5's record is at 2 * 77 + 9
            Assert.AreEqual("02", saved.Substring(2 * 77 + 9 + 30, 2));
            // Each of the 32 rows must sum to 0 mod 256 over its 37 byte pairs, characters 1 to
            // 74: count, address, type, 32 data bytes and the closing byte, so every edited row
            // got a new closing byte.
            for (int row = 0; row < 32; row++)
            {
                int sum = 0;
                for (int x = 1; x < 75; x += 2) sum += Convert.ToInt32(saved.Substring(row * 77 + x, 2), 16);
                Assert.AreEqual(0, sum % 256, "checksum of row " + row);
            }
            Assert.AreEqual("77", File.ReadAllText("bin/hardware.bin"));
            CollectionAssert.IsEmpty(answer.Messages);

            // The form is rebuilt so nothing left on screen can pass the checks; answer.File still
            // names the saved file, so the Open dialog loads it back.
            form.Dispose();
            form = NewForm();
            Click("btnLoadFromComputer");
            Assert.AreEqual("Lead", Find<TextBox>("txtNameBtn03").Text);
            Assert.AreEqual(3, Find<ComboBox>("cmbType203").SelectedIndex);
            Assert.AreEqual(99, Find<NumericUpDown>("numCC2Btn03").Value);
            Assert.AreEqual(5, Find<NumericUpDown>("numCh2Btn03").Value);
            Assert.AreEqual(3, Find<ComboBox>("cmbGroup04").SelectedIndex);
            Assert.AreEqual("hold", Find<ComboBox>("cmbPress05").Text);
            Assert.IsTrue(Find<CheckBox>("chkGlobal12").Checked && Find<CheckBox>("chkSteps13").Checked);
            Assert.IsTrue(Find<CheckBox>("chkPresetOffset99").Checked);
            Assert.AreEqual(42, Find<NumericUpDown>("numExp2CC99").Value);
            Assert.AreEqual(66, Find<NumericUpDown>("numDataCust03").Value);
            // numCCCustom03 stays 0: the 66 went to Data only.
            Assert.AreEqual(0, Find<NumericUpDown>("numCCCustom03").Value);
            CollectionAssert.IsEmpty(answer.Messages);

            // cancelling the next open keeps what is on screen
            Find<TextBox>("txtNameBtn03").Text = "Other";
            // A null File makes the Answerer close the dialog, as Cancel would.
            answer.File = null;
            Click("btnLoadFromComputer");
            Assert.AreEqual("Other", Find<TextBox>("txtNameBtn03").Text);
        }

        [Test]
        public void BothPedalsAsButtonsLoadAndSaveBack()
        {
            answer.File = Path.Combine(scratch, "pedals.hex");
            // Dump leaves row 10's closing byte as it was, and the load still raises no message;
            // 46 at 839, just before the marker, selects the fourth entry and is written back
            // unchanged.
            File.WriteAllText(answer.File, Dump(839, "46"));
            Click("btnLoadFromComputer");
            Assert.AreEqual(3, Find<ComboBox>("cmbExprAsBtn99").SelectedIndex);
            Assert.AreEqual("46", SaveToFile().Substring(839, 2));
            CollectionAssert.IsEmpty(answer.Messages);
        }

        [Test]
        public void AShortFileOrAnotherMarkerIsRefusedAndTheFormKept()
        {
            Find<TextBox>("txtNameBtn01").Text = "Edited";
            string file = Path.Combine(scratch, "bad.hex");
            answer.File = file;

            // 2459 characters, fewer than the factory dump, are refused first; then a full file
            // whose marker at 841 is 78, neither 77 nor 10.
            File.WriteAllText(file, factory.Substring(0, 2459));
            Click("btnLoadFromComputer");
            File.WriteAllText(file, Dump(841, "78"));
            Click("btnLoadFromComputer");

            Assert.AreEqual(2, answer.Messages.Count);
            StringAssert.Contains("Wrong length!", answer.Messages[0]);
            StringAssert.Contains("Checksum is wrong!", answer.Messages[1]);
            // Both refusals keep the edited name on screen.
            Assert.AreEqual("Edited", Find<TextBox>("txtNameBtn01").Text);
        }
    }

    [TestFixture]
    public class HardwareTests : FormTest
    {
        [Test]
        public void LoadFromHardwareFillsTheFormAndNamesTheFirmware()
        {
            ConnectDevice();
            // Writes at 856, the first data byte of row 11 (11 * 77 + 9), over the start of button
            // 1's name; the assert expects Lead1.
            File.WriteAllText("bin/device_memory.hex", Dump(856, "4C656164"));
            Click("btnLoadFromHardware");
            Assert.AreEqual("Lead1", Find<TextBox>("txtNameBtn01").Text);
            // v 1.12 equals MIDIEditorVersion, and this load raises no message.
            StringAssert.EndsWith("(installed firmware v 1.12)", form.Text);
            CollectionAssert.IsEmpty(answer.Messages);
            // The load leaves no temp.hex behind and records the marker 77 in bin/hardware.bin.
            Assert.IsFalse(File.Exists("temp.hex"));
            Assert.AreEqual("77", File.ReadAllText("bin/hardware.bin"));

            // The byte at 837, row 10's data byte 29, turns the installed firmware into v 2.12; a
            // version other than the editor's gives one message starting Caution!
            File.WriteAllText("bin/device_memory.hex", Dump(837, "02"));
            Click("btnLoadFromHardware");
            StringAssert.EndsWith("(installed firmware v 2.12)", form.Text);
            Assert.AreEqual(1, answer.Messages.Count);
            StringAssert.StartsWith("Caution!", answer.Messages[0]);
        }

        [Test]
        public void LoadFromHardwareRefusesABadDumpOrNoDevice()
        {
            ConnectDevice();
            Find<TextBox>("txtNameBtn01").Text = "Edited";
            // 2400 characters are too short; then a marker of 12 at 841 is refused; the edited
            // name stays through both.
            File.WriteAllText("bin/device_memory.hex", factory.Substring(0, 2400));
            Click("btnLoadFromHardware");
            File.WriteAllText("bin/device_memory.hex", Dump(841, "12"));
            Click("btnLoadFromHardware");
            Assert.AreEqual("Edited", Find<TextBox>("txtNameBtn01").Text);
            StringAssert.Contains("Wrong length!", answer.Messages[0]);
            StringAssert.Contains("Checksum is wrong!", answer.Messages[1]);

            // With the read script and any temp.hex gone, no dump is left for the load, which must
            // report that no device is connected.
            File.Delete("temp.hex");
            File.Delete("bin/read_settings.bat");
            Click("btnLoadFromHardware");
            StringAssert.Contains("Sorry, no MC-5jr hardware connected", answer.Messages.Last());
        }

        [Test]
        public void SendToHardwareStoresWhatASaveWrites()
        {
            // Sends first, then saves through the dialog: the device copy matches the saved file
            // but for the saved file's closing line break.
            ConnectDevice();
            Find<TextBox>("txtNameBtn02").Text = "Solo";
            Find<NumericUpDown>("numCC1Btn02").Value = 12;
            Click("btnSaveToHardware");
            Assert.AreEqual(SaveToFile(), File.ReadAllText("bin/device_memory.hex") + Environment.NewLine);
            CollectionAssert.IsEmpty(answer.Messages);
        }

        [Test]
        public void FirmwareFromTheProgramFolderReachesTheDevice()
        {
            ConnectDevice();
            // The firmware must sit in the program folder, so the file goes there, not to scratch;
            // finally removes it because TearDown only clears scratch and a fixed list.
            answer.File = Path.Combine(Application.StartupPath, "firmware_mc-5jr_v1.23.hex");
            File.WriteAllText(answer.File, ":00000001FF\r\n");
            try
            {
                Click("btnUpdateFirmwareVersion");
                // the script runs on its own: wait until its copy is written in full
                WaitFor(() => File.Exists("bin/device_firmware.hex") && File.ReadAllText("bin/device_firmware.hex") == ":00000001FF\r\n");
                // WaitFor returns quietly after five seconds, so this assert is what fails when
                // the copy never arrives.
                Assert.AreEqual(":00000001FF\r\n", File.ReadAllText("bin/device_firmware.hex"));
                CollectionAssert.IsEmpty(answer.Messages);
            }
            finally
            {
                File.Delete(answer.File);
            }
        }

        [Test]
        public void FirmwareElsewhereOrOfAnotherNameIsRefused()
        {
            ConnectDevice();
            // The right name in scratch, then another model's name in the program folder: the
            // first is refused for its place, the second for its name.
            answer.File = Path.Combine(scratch, "firmware_mc-5jr_v1.23.hex");
            File.WriteAllText(answer.File, ":00000001FF\r\n");
            Click("btnUpdateFirmwareVersion");
            answer.File = Path.Combine(Application.StartupPath, "firmware_mc-10_v1.23.hex");
            File.WriteAllText(answer.File, ":00000001FF\r\n");
            try
            {
                Click("btnUpdateFirmwareVersion");
            }
            finally
            {
                File.Delete(answer.File);
            }
            Assert.AreEqual(2, answer.Messages.Count);
            StringAssert.Contains("Firmware must be placed in the program directory!", answer.Messages[0]);
            StringAssert.Contains("This firmware is not suited for this editor!", answer.Messages[1]);
            Assert.IsFalse(File.Exists("bin/device_firmware.hex"));
        }
    }
}
