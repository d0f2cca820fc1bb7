/*
 * Asks for an NFS server and an exported folder. Save overwrites the file NFS in the working
 * folder with one line and closes: for example, "nas" and "/export/media" give "nas:/export/media"
 * plus a newline. Cancel closes without writing.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace installer
{
    public class nfsForm : Form
    {
        private System.Windows.Forms.Label serverLbl;
        private System.Windows.Forms.TextBox serverTextBox;
        private System.Windows.Forms.Label pathLbl;
        private System.Windows.Forms.TextBox pathTextBox;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button cancelBtn;

        public nfsForm()
        {
            this.InitializeComponent();
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // Neither box is checked, so two empty boxes write ":" alone.
            File.WriteAllText("NFS", serverTextBox.Text + ":" + pathTextBox.Text + "\n");
            this.Close();
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.serverLbl = new System.Windows.Forms.Label();
            this.serverTextBox = new System.Windows.Forms.TextBox();
            this.pathLbl = new System.Windows.Forms.Label();
            this.pathTextBox = new System.Windows.Forms.TextBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // serverLbl
            // 
            this.serverLbl.AutoSize = true;
            this.serverLbl.Location = new System.Drawing.Point(12, 15);
            this.serverLbl.Text = "NFS server address";
            // 
            // serverTextBox
            // 
            this.serverTextBox.Location = new System.Drawing.Point(130, 12);
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Size = new System.Drawing.Size(180, 20);
            // 
            // pathLbl
            // 
            this.pathLbl.AutoSize = true;
            this.pathLbl.Location = new System.Drawing.Point(12, 41);
            this.pathLbl.Text = "Exported folder path";
            // 
            // pathTextBox
            // 
            this.pathTextBox.Location = new System.Drawing.Point(130, 38);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.Size = new System.Drawing.Size(180, 20);
            // 
            // saveBtn
            // 
            this.saveBtn.Location = new System.Drawing.Point(154, 70);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.Text = "Save";
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(235, 70);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // nfsForm
            // 
            this.AcceptButton = this.saveBtn;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(322, 105);
            this.Controls.Add(this.serverLbl);
            this.Controls.Add(this.serverTextBox);
            this.Controls.Add(this.pathLbl);
            this.Controls.Add(this.pathTextBox);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.cancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NFS share";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
