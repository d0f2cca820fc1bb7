/*
 * Final dialog that tells the user the card is ready and how to finish on the device; OK closes
 * it.
 */
using System;
using System.Windows.Forms;

namespace installer
{
    public class successForm : Form
    {
        private System.Windows.Forms.Label doneLbl;
        private System.Windows.Forms.Button okBtn;

        public successForm(string networkType)
        {
            this.InitializeComponent();
            // Only the exact string "Wired" picks the cable hint; any other value, null included,
            // picks the wireless one.
            doneLbl.Text = "Your SD card is ready." + Environment.NewLine + Environment.NewLine + "Put it into your device, "
                + (networkType == "Wired" ? "plug in the network cable" : "make sure the wireless adapter is plugged in")
                + " and power the device on. The installation will finish there.";
        }

        private void okBtn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.doneLbl = new System.Windows.Forms.Label();
            this.okBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // doneLbl
            // 
            this.doneLbl.Location = new System.Drawing.Point(12, 12);
            this.doneLbl.Name = "doneLbl";
            this.doneLbl.Size = new System.Drawing.Size(300, 80);
            // 
            // okBtn
            // 
            this.okBtn.Location = new System.Drawing.Point(237, 100);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(75, 23);
            this.okBtn.Text = "OK";
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // successForm
            // 
            this.AcceptButton = this.okBtn;
            this.ClientSize = new System.Drawing.Size(324, 135);
            this.Controls.Add(this.doneLbl);
            this.Controls.Add(this.okBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Installation complete";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
