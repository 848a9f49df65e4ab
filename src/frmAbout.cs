/*
 * Shows the title and editor version from GlobalClass in a fixed dialog whose OK button, also its
 * accept button, closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MC_editor
{
    /// <summary>
    /// The about box: the editor's title and version.
    /// </summary>
    public partial class frmAbout : Form
    {
        public frmAbout()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// The label texts are copied from GlobalClass when the form is built.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitel = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // lblTitel
            //
            this.lblTitel.Location = new System.Drawing.Point(12, 15);
            this.lblTitel.Name = "lblTitel";
            this.lblTitel.Size = new System.Drawing.Size(296, 23);
            this.lblTitel.Text = GlobalClass.Titel;
            //
            // lblVersion
            //
            this.lblVersion.Location = new System.Drawing.Point(12, 45);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(296, 23);
            this.lblVersion.Text = GlobalClass.MIDIEditorVersion;
            //
            // btnOK
            //
            this.btnOK.Location = new System.Drawing.Point(233, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 27);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // frmAbout
            //
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(320, 120);
            this.Controls.Add(this.lblTitel);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblTitel;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Button btnOK;
    }
}
