using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MC_editor
{
    partial class frmMC_MID
    {
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls. The twenty button panels and the 64 preset-name boxes are made in
        /// loops; the name walks in the other parts find their controls by these names.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            this.tabControl1 = Maak<TabControl>(this, "tabControl1", 8, 8, 1564, "");
            this.tabControl1.Height = 670;
            TabPage tabButtons = Maak<TabPage>(tabControl1, "tabButtons", 0, 0, 0, "Buttons");
            TabPage tabGlobal = Maak<TabPage>(tabControl1, "tabGlobal", 0, 0, 0, "Global settings");
            TabPage tabPresets = Maak<TabPage>(tabControl1, "tabPresets", 0, 0, 0, "Preset names");

            // button grid: btnMC5 / btnMC10 choose the model, picMC5_* are placeholders
            this.btnMC5 = Maak<Button>(tabButtons, "btnMC5", 10, 10, 100, "MC-5jr");
            this.btnMC5.Tag = "77";
            this.btnMC5.Click += new System.EventHandler(this.btnMC5jr_MC5_MC10_Click);
            this.btnMC10 = Maak<Button>(tabButtons, "btnMC10", 10, 44, 100, "MC-10");
            this.btnMC10.Tag = "10";
            this.btnMC10.Click += new System.EventHandler(this.btnMC5jr_MC5_MC10_Click);
            this.picMC5_1 = Maak<PictureBox>(tabButtons, "picMC5_1", 130, 10, 100, "");
            this.picMC5_2 = Maak<PictureBox>(tabButtons, "picMC5_2", 240, 10, 100, "");
            this.picMC5_3 = Maak<PictureBox>(tabButtons, "picMC5_3", 350, 10, 100, "");

            // Buttons 1-10 in the left half, 11-20 in the right; 6-10 and 16-20 in the upper row.
            for (int n = 1; n <= 20; n++)
            {
                string nn = n.ToString("00");
                int x = 8 + (n > 10 ? 780 : 0) + ((n - 1) % 5) * 155;
                bool boven = ((n - 1) / 5) % 2 == 1;
                Maak<Label>(tabButtons, "lblBtn" + nn, x, boven ? 147 : 395, 150, "Button " + n);
                Panel pnl = Maak<Panel>(tabButtons, "pnl" + nn, x, boven ? 166 : 414, 150, "");
                pnl.Height = 206;
                pnl.BorderStyle = BorderStyle.FixedSingle;
                Maak<TextBox>(pnl, "txtNameBtn" + nn, 2, 2, 144, "").MaxLength = 8;
                string tag = (n > 10 ? n - 10 : n).ToString();
                for (int k = 1; k <= 4; k++)
                {
                    int y = 27 + (k - 1) * 25;
                    ComboBox cmbType = Maak<ComboBox>(pnl, "cmbType" + k + nn, 2, y, 64, "");
                    cmbType.Tag = tag;
                    cmbType.DropDownWidth = 140;
                    cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
                    Getal(Maak<NumericUpDown>(pnl, "numCC" + k + "Btn" + nn, 68, y, 42, ""), 0, 127);
                    Getal(Maak<NumericUpDown>(pnl, "numCh" + k + "Btn" + nn, 110, y, 36, ""), 1, 16);
                }
                Maak<CheckBox>(pnl, "chkGlobal" + nn, 2, 128, 70, "Global");
                Maak<CheckBox>(pnl, "chkSteps" + nn, 74, 128, 70, "Steps").CheckedChanged += new System.EventHandler(this.chk_CheckedChanged);
                Maak<Label>(pnl, "lblGroup" + nn, 2, 156, 44, "Group");
                ComboBox cmbGroup = Maak<ComboBox>(pnl, "cmbGroup" + nn, 48, 153, 98, "");
                cmbGroup.Tag = tag;
                cmbGroup.SelectedIndexChanged += new System.EventHandler(this.cmbGroup_SelectedIndexChanged);
                Maak<Label>(pnl, "lblPress" + nn, 2, 181, 44, "Press");
                Maak<ComboBox>(pnl, "cmbPress" + nn, 48, 178, 98, "").Tag = tag;
            }

            // global settings
            Maak<Label>(tabGlobal, "lblExprAsBtn", 20, 20, 200, "Expression pedal as button");
            this.cmbExprAsBtn99 = Maak<ComboBox>(tabGlobal, "cmbExprAsBtn99", 230, 17, 80, "");
            this.chkPresetOffset99 = Maak<CheckBox>(tabGlobal, "chkPresetOffset99", 20, 50, 200, "Preset offset");
            this.chkResetSteps99 = Maak<CheckBox>(tabGlobal, "chkResetSteps99", 20, 75, 200, "Reset steps");
            this.rbtnShort99 = Maak<RadioButton>(tabGlobal, "rbtnShort99", 20, 100, 200, "Short press");
            this.rbtnLong99 = Maak<RadioButton>(tabGlobal, "rbtnLong99", 20, 125, 200, "Long press");
            this.chkAutoOn99 = Maak<CheckBox>(tabGlobal, "chkAutoOn99", 20, 150, 200, "Auto On");
            this.chkAutoOn99.CheckedChanged += new System.EventHandler(this.chkAutoOn_CheckedChanged);
            Maak<Label>(tabGlobal, "lblCCCh", 230, 180, 100, "CC         Ch");
            Maak<Label>(tabGlobal, "lblExp1", 20, 202, 200, "Expression 1");
            this.numExp1CC99 = Getal(Maak<NumericUpDown>(tabGlobal, "numExp1CC99", 230, 200, 50, ""), 0, 127);
            this.numExp1Ch99 = Getal(Maak<NumericUpDown>(tabGlobal, "numExp1Ch99", 285, 200, 45, ""), 1, 16);
            Maak<Label>(tabGlobal, "lblExp1Auto", 20, 227, 200, "Expression 1 auto on");
            this.numExp1AutoCC99 = Getal(Maak<NumericUpDown>(tabGlobal, "numExp1AutoCC99", 230, 225, 50, ""), 0, 127);
            this.numExp1AutoCC99.ValueChanged += new System.EventHandler(this.numExp1AutoCC99_ValueChanged);
            this.numExp1AutoCh99 = Getal(Maak<NumericUpDown>(tabGlobal, "numExp1AutoCh99", 285, 225, 45, ""), 1, 16);
            this.lblExp2 = Maak<Label>(tabGlobal, "lblExp2", 20, 252, 200, "Expression 2");
            this.numExp2CC99 = Getal(Maak<NumericUpDown>(tabGlobal, "numExp2CC99", 230, 250, 50, ""), 0, 127);
            this.numExp2Ch99 = Getal(Maak<NumericUpDown>(tabGlobal, "numExp2Ch99", 285, 250, 45, ""), 1, 16);
            Maak<Label>(tabGlobal, "lblScenes", 20, 277, 200, "Scenes CC");
            this.numScenesCC99 = Getal(Maak<NumericUpDown>(tabGlobal, "numScenesCC99", 230, 275, 50, ""), 0, 127);
            Maak<Label>(tabGlobal, "lblBankOnly", 20, 302, 200, "Bank only CC");
            this.numBankOnly99 = Getal(Maak<NumericUpDown>(tabGlobal, "numBankOnly99", 230, 300, 50, ""), 0, 127);
            Maak<Label>(tabGlobal, "lblCustomKop", 420, 20, 200, "Custom        CC       Data");
            for (int n = 1; n <= 8; n++)
            {
                string nn = n.ToString("00");
                Maak<Label>(tabGlobal, "lblCustom" + nn, 420, 22 + n * 25, 80, "Custom " + n);
                Getal(Maak<NumericUpDown>(tabGlobal, "numCCCustom" + nn, 500, 20 + n * 25, 50, ""), 0, 127);
                Getal(Maak<NumericUpDown>(tabGlobal, "numDataCust" + nn, 560, 20 + n * 25, 50, ""), 0, 127);
            }

            // preset names: TextBox n takes line n of an imported file
            this.pnlTeksten = Maak<Panel>(tabPresets, "pnlTeksten", 10, 10, 640, "");
            this.pnlTeksten.Height = 420;
            for (int n = 1; n <= 64; n++)
            {
                Maak<TextBox>(pnlTeksten, n.ToString(), 5 + ((n - 1) / 16) * 158, 5 + ((n - 1) % 16) * 25, 150, "");
            }
            this.btnImport = Maak<Button>(tabPresets, "btnImport", 10, 440, 160, "Import names");
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);

            // outside the tabs
            this.linkLatestFirmwareVersion = Maak<LinkLabel>(this, "linkLatestFirmwareVersion", 8, 684, 500, "");
            this.linkLatestFirmwareVersion.LinkColor = colGeel;
            this.linkLatestFirmwareVersion.Visible = false;
            this.linkLatestFirmwareVersion.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLatestFirmwareVersion_LinkClicked);
            this.btnLoadFromComputer = Maak<Button>(this, "btnLoadFromComputer", 8, 712, 160, "Load from file");
            this.btnLoadFromComputer.Click += new System.EventHandler(this.btnLoadFromComputer_Click);
            this.btnSaveToComputer = Maak<Button>(this, "btnSaveToComputer", 176, 712, 160, "Save to file");
            this.btnSaveToComputer.Click += new System.EventHandler(this.btnSaveToComputer_Click);
            this.btnLoadFromHardware = Maak<Button>(this, "btnLoadFromHardware", 344, 712, 160, "Load from MC-5jr");
            this.btnLoadFromHardware.Click += new System.EventHandler(this.btnLoadFromHardware_Click);
            this.btnSaveToHardware = Maak<Button>(this, "btnSaveToHardware", 512, 712, 160, "Send to MC-5jr");
            this.btnSaveToHardware.Click += new System.EventHandler(this.btnSaveToHardware_Click);
            this.btnUpdateFirmwareVersion = Maak<Button>(this, "btnUpdateFirmwareVersion", 680, 712, 160, "Update firmware");
            this.btnUpdateFirmwareVersion.Click += new System.EventHandler(this.btnUpdateFirmwareVersion_Click);
            this.lblInfo = Maak<Label>(this, "lblInfo", 8, 748, 832, "");
            this.picLogo = Maak<PictureBox>(this, "picLogo", 1452, 690, 120, "");
            this.picLogo.Height = 76;
            this.picLogo.BackColor = colGeel;
            this.picLogo.Cursor = Cursors.Hand;
            this.picLogo.Click += new System.EventHandler(this.picLogo_Click);

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = colDonkergrijs;
            this.ClientSize = new Size(1580, 775);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmMC_MID";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Makes a control with its name, place and text, puts it in parent and, where a field of
        /// that name exists, in the field. Buttons get the hover colours, labels colGroup0.
        /// </summary>
        private T Maak<T>(Control parent, string naam, int x, int y, int breedte, string tekst) where T : Control, new()
        {
            T c = new T();
            c.Name = naam;
            FieldInfo veld = typeof(frmMC_MID).GetField(naam, BindingFlags.NonPublic | BindingFlags.Instance);
            if (veld != null) veld.SetValue(this, c);
            if (tekst != "") c.Text = tekst;
            if (breedte > 0) c.SetBounds(x, y, breedte, c is PictureBox ? 120 : c is Button ? 30 : c.Height);
            if (c is Button)
            {
                c.MouseHover += new System.EventHandler(this.btn_MouseHover);
                c.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
                btn_MouseLeave(c, EventArgs.Empty);
            }
            else if (c is Label || c is CheckBox || c is RadioButton)
            {
                c.ForeColor = colGroup0;
            }
            if (c is TabPage) c.BackColor = colDonkergrijs;
            if (c is ComboBox) (c as ComboBox).DropDownStyle = ComboBoxStyle.DropDownList;
            parent.Controls.Add(c);
            return c;
        }

        private NumericUpDown Getal(NumericUpDown num, int min, int max)
        {
            num.Minimum = min;
            num.Maximum = max;
            return num;
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblExp2;
        private System.Windows.Forms.LinkLabel linkLatestFirmwareVersion;
        private System.Windows.Forms.PictureBox picLogo, picMC5_1, picMC5_2, picMC5_3;
        private System.Windows.Forms.Button btnMC5, btnMC10, btnImport;
        private System.Windows.Forms.Button btnLoadFromComputer, btnSaveToComputer, btnLoadFromHardware, btnSaveToHardware, btnUpdateFirmwareVersion;
        // Assigned by Maak, which the loops in InitializeComponent call with these names.
#pragma warning disable 0649
        private System.Windows.Forms.Label lblBtn01, lblBtn02, lblBtn03, lblBtn04, lblBtn05, lblBtn06, lblBtn07, lblBtn08, lblBtn09, lblBtn10,
            lblBtn11, lblBtn12, lblBtn13, lblBtn14, lblBtn15, lblBtn16, lblBtn17, lblBtn18, lblBtn19, lblBtn20;
        private System.Windows.Forms.Panel pnl01, pnl02, pnl03, pnl04, pnl05, pnl06, pnl07, pnl08, pnl09, pnl10,
            pnl11, pnl12, pnl13, pnl14, pnl15, pnl16, pnl17, pnl18, pnl19, pnl20;
        private System.Windows.Forms.TextBox txtNameBtn01, txtNameBtn02, txtNameBtn03, txtNameBtn04, txtNameBtn05, txtNameBtn06, txtNameBtn07,
            txtNameBtn08, txtNameBtn09, txtNameBtn10, txtNameBtn11, txtNameBtn12, txtNameBtn13, txtNameBtn14, txtNameBtn15, txtNameBtn16,
            txtNameBtn17, txtNameBtn18, txtNameBtn19, txtNameBtn20;
#pragma warning restore 0649
        private System.Windows.Forms.ComboBox cmbExprAsBtn99;
        private System.Windows.Forms.CheckBox chkPresetOffset99, chkResetSteps99, chkAutoOn99;
        private System.Windows.Forms.RadioButton rbtnLong99, rbtnShort99;
        private System.Windows.Forms.NumericUpDown numExp1CC99, numExp1Ch99, numExp1AutoCC99, numExp1AutoCh99, numExp2CC99, numExp2Ch99,
            numScenesCC99, numBankOnly99;
        private System.Windows.Forms.Panel pnlTeksten;
    }
}
