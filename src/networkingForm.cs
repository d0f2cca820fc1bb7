/*
 * Edits the device's network settings and keeps them in settings.xml in the current working
 * folder. The constructor maps setting ids to their controls in fields. If the file exists, it
 * then loads the file into the radios and controls and sets NetworkType from them. saveBtn_Click
 * rebuilds the whole file from the controls, writing only the fields that the chosen connection
 * and address type need, then updates NetworkType and closes. cancelBtn_Click closes without
 * writing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace installer
{
    public class networkingForm : Form
    {
        // 0 for Wired, 1 for Wireless: the type of the settings saved last
        public int NetworkType = 0;
        // the nm. setting that each field holds; nm.wlan. ones are written for Wireless, the others for a static address
        private Dictionary<string, Control> fields;

        private System.Windows.Forms.GroupBox typeGroupBox;
        private System.Windows.Forms.RadioButton wiredRadio;
        private System.Windows.Forms.RadioButton wirelessRadio;
        private System.Windows.Forms.GroupBox addressGroupBox;
        private System.Windows.Forms.RadioButton dhcpRadio;
        private System.Windows.Forms.RadioButton staticRadio;
        private System.Windows.Forms.Label ipLbl;
        private System.Windows.Forms.TextBox ipTextBox;
        private System.Windows.Forms.Label netmaskLbl;
        private System.Windows.Forms.TextBox netmaskTextBox;
        private System.Windows.Forms.Label gatewayLbl;
        private System.Windows.Forms.TextBox gatewayTextBox;
        private System.Windows.Forms.Label dnsLbl;
        private System.Windows.Forms.TextBox dnsTextBox;
        private System.Windows.Forms.Label ssidLbl;
        private System.Windows.Forms.TextBox ssidTextBox;
        private System.Windows.Forms.Label securityLbl;
        private System.Windows.Forms.ComboBox securityComboBox;
        private System.Windows.Forms.Label keyLbl;
        private System.Windows.Forms.TextBox keyTextBox;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button cancelBtn;

        public networkingForm()
        {
            this.InitializeComponent();
            // Index 2 is "WPA/WPA2" in the list filled by InitializeComponent, so this must follow
            // that call; a loaded nm.wlan.security value replaces it.
            securityComboBox.SelectedIndex = 2;
            fields = new Dictionary<string, Control>();
            fields.Add("nm.address", ipTextBox);
            fields.Add("nm.netmask", netmaskTextBox);
            fields.Add("nm.gateway", gatewayTextBox);
            fields.Add("nm.dns", dnsTextBox);
            fields.Add("nm.wlan.ssid", ssidTextBox);
            fields.Add("nm.wlan.security", securityComboBox);
            fields.Add("nm.wlan.key", keyTextBox);
            if (File.Exists("settings.xml"))
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load("settings.xml");
                // Walks the first node's children; files written by saveBtn_Click have no XML
                // declaration, so that node is the settings element.
                foreach (XmlNode setting in xDoc.FirstChild.ChildNodes)
                {
                    // Each child needs both attributes, or reading .Value throws and the
                    // constructor fails.
                    string id = setting.Attributes["id"].Value, value = setting.Attributes["value"].Value;
                    if (id == "nm.network")
                    {
                        // Any value but "wireless" leaves wiredRadio, which the designer checks,
                        // selected; both radios sit in typeGroupBox, so checking one unchecks the
                        // other.
                        wirelessRadio.Checked = value == "wireless";
                    }
                    else if (id == "nm.dhcp")
                    {
                        // Only "false" selects a static address; any other value keeps DHCP.
                        staticRadio.Checked = value == "false";
                    }
                    else if (fields.ContainsKey(id))
                    {
                        // Ids that are neither handled above nor keys of fields are ignored.
                        fields[id].Text = value;
                    }
                }
                NetworkType = wirelessRadio.Checked ? 1 : 0;
            }
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            NetworkType = wirelessRadio.Checked ? 1 : 0;
            // A new document replaces the file entirely, so values for options that are not
            // selected are dropped.
            XmlDocument xDoc = new XmlDocument();
            XmlElement settings = xDoc.CreateElement("settings");
            xDoc.AppendChild(settings);
            addSetting(settings, "nm.network", NetworkType == 0 ? "wired" : "wireless");
            addSetting(settings, "nm.dhcp", dhcpRadio.Checked ? "true" : "false");
            foreach (KeyValuePair<string, Control> field in fields)
            {
                // Wireless with DHCP writes only the three nm.wlan. fields, Wired with static
                // writes the four address fields, Wireless with static writes all seven, and Wired
                // with DHCP writes none of them.
                if (field.Key.StartsWith("nm.wlan.") ? wirelessRadio.Checked : staticRadio.Checked)
                {
                    addSetting(settings, field.Key, field.Value.Text);
                }
            }
            xDoc.Save("settings.xml");
            this.Close();
        }

        private void addSetting(XmlElement settings, string id, string value)
        {
            XmlElement setting = settings.OwnerDocument.CreateElement("setting");
            setting.SetAttribute("id", id);
            setting.SetAttribute("value", value);
            settings.AppendChild(setting);
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
            // Closes without writing; NetworkType keeps its last value.
            this.Close();
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.typeGroupBox = new System.Windows.Forms.GroupBox();
            this.wiredRadio = new System.Windows.Forms.RadioButton();
            this.wirelessRadio = new System.Windows.Forms.RadioButton();
            this.addressGroupBox = new System.Windows.Forms.GroupBox();
            this.dhcpRadio = new System.Windows.Forms.RadioButton();
            this.staticRadio = new System.Windows.Forms.RadioButton();
            this.ipLbl = new System.Windows.Forms.Label();
            this.ipTextBox = new System.Windows.Forms.TextBox();
            this.netmaskLbl = new System.Windows.Forms.Label();
            this.netmaskTextBox = new System.Windows.Forms.TextBox();
            this.gatewayLbl = new System.Windows.Forms.Label();
            this.gatewayTextBox = new System.Windows.Forms.TextBox();
            this.dnsLbl = new System.Windows.Forms.Label();
            this.dnsTextBox = new System.Windows.Forms.TextBox();
            this.ssidLbl = new System.Windows.Forms.Label();
            this.ssidTextBox = new System.Windows.Forms.TextBox();
            this.securityLbl = new System.Windows.Forms.Label();
            this.securityComboBox = new System.Windows.Forms.ComboBox();
            this.keyLbl = new System.Windows.Forms.Label();
            this.keyTextBox = new System.Windows.Forms.TextBox();
            this.saveBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.typeGroupBox.SuspendLayout();
            this.addressGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // typeGroupBox
            // 
            this.typeGroupBox.Controls.Add(this.wiredRadio);
            this.typeGroupBox.Controls.Add(this.wirelessRadio);
            this.typeGroupBox.Location = new System.Drawing.Point(12, 6);
            this.typeGroupBox.Size = new System.Drawing.Size(300, 45);
            this.typeGroupBox.Text = "Connection";
            // 
            // wiredRadio
            // 
            this.wiredRadio.AutoSize = true;
            this.wiredRadio.Checked = true;
            this.wiredRadio.Location = new System.Drawing.Point(10, 18);
            this.wiredRadio.Name = "wiredRadio";
            this.wiredRadio.Text = "Wired";
            // 
            // wirelessRadio
            // 
            this.wirelessRadio.AutoSize = true;
            this.wirelessRadio.Location = new System.Drawing.Point(128, 18);
            this.wirelessRadio.Name = "wirelessRadio";
            this.wirelessRadio.Text = "Wireless";
            // 
            // addressGroupBox
            // 
            this.addressGroupBox.Controls.Add(this.dhcpRadio);
            this.addressGroupBox.Controls.Add(this.staticRadio);
            this.addressGroupBox.Location = new System.Drawing.Point(12, 56);
            this.addressGroupBox.Size = new System.Drawing.Size(300, 45);
            this.addressGroupBox.Text = "Address";
            // 
            // dhcpRadio
            // 
            this.dhcpRadio.AutoSize = true;
            this.dhcpRadio.Checked = true;
            this.dhcpRadio.Location = new System.Drawing.Point(10, 18);
            this.dhcpRadio.Name = "dhcpRadio";
            this.dhcpRadio.Text = "DHCP";
            // 
            // staticRadio
            // 
            this.staticRadio.AutoSize = true;
            this.staticRadio.Location = new System.Drawing.Point(128, 18);
            this.staticRadio.Name = "staticRadio";
            this.staticRadio.Text = "Static address";
            // 
            // ipLbl
            // 
            this.ipLbl.AutoSize = true;
            this.ipLbl.Location = new System.Drawing.Point(12, 115);
            this.ipLbl.Text = "IP address";
            // 
            // ipTextBox
            // 
            this.ipTextBox.Location = new System.Drawing.Point(140, 112);
            this.ipTextBox.Name = "ipTextBox";
            this.ipTextBox.Size = new System.Drawing.Size(172, 20);
            // 
            // netmaskLbl
            // 
            this.netmaskLbl.AutoSize = true;
            this.netmaskLbl.Location = new System.Drawing.Point(12, 141);
            this.netmaskLbl.Text = "Netmask";
            // 
            // netmaskTextBox
            // 
            this.netmaskTextBox.Location = new System.Drawing.Point(140, 138);
            this.netmaskTextBox.Name = "netmaskTextBox";
            this.netmaskTextBox.Size = new System.Drawing.Size(172, 20);
            // 
            // gatewayLbl
            // 
            this.gatewayLbl.AutoSize = true;
            this.gatewayLbl.Location = new System.Drawing.Point(12, 167);
            this.gatewayLbl.Text = "Gateway";
            // 
            // gatewayTextBox
            // 
            this.gatewayTextBox.Location = new System.Drawing.Point(140, 164);
            this.gatewayTextBox.Name = "gatewayTextBox";
            this.gatewayTextBox.Size = new System.Drawing.Size(172, 20);
            // 
            // dnsLbl
            // 
            this.dnsLbl.AutoSize = true;
            this.dnsLbl.Location = new System.Drawing.Point(12, 193);
            this.dnsLbl.Text = "DNS server";
            // 
            // dnsTextBox
            // 
            this.dnsTextBox.Location = new System.Drawing.Point(140, 190);
            this.dnsTextBox.Name = "dnsTextBox";
            this.dnsTextBox.Size = new System.Drawing.Size(172, 20);
            // 
            // ssidLbl
            // 
            this.ssidLbl.AutoSize = true;
            this.ssidLbl.Location = new System.Drawing.Point(12, 219);
            this.ssidLbl.Text = "Network name (SSID)";
            // 
            // ssidTextBox
            // 
            this.ssidTextBox.Location = new System.Drawing.Point(140, 216);
            this.ssidTextBox.Name = "ssidTextBox";
            this.ssidTextBox.Size = new System.Drawing.Size(172, 20);
            // 
            // securityLbl
            // 
            this.securityLbl.AutoSize = true;
            this.securityLbl.Location = new System.Drawing.Point(12, 245);
            this.securityLbl.Text = "Security";
            // 
            // securityComboBox
            // 
            this.securityComboBox.Location = new System.Drawing.Point(140, 242);
            this.securityComboBox.Name = "securityComboBox";
            this.securityComboBox.Size = new System.Drawing.Size(172, 20);
            this.securityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.securityComboBox.Items.AddRange(new object[] { "None", "WEP", "WPA/WPA2" });
            // 
            // keyLbl
            // 
            this.keyLbl.AutoSize = true;
            this.keyLbl.Location = new System.Drawing.Point(12, 271);
            this.keyLbl.Text = "Key";
            // 
            // keyTextBox
            // 
            this.keyTextBox.Location = new System.Drawing.Point(140, 268);
            this.keyTextBox.Name = "keyTextBox";
            this.keyTextBox.Size = new System.Drawing.Size(172, 20);
            // 
            // saveBtn
            // 
            this.saveBtn.Location = new System.Drawing.Point(156, 300);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(75, 23);
            this.saveBtn.Text = "Save";
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.Location = new System.Drawing.Point(237, 300);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(75, 23);
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // networkingForm
            // 
            this.AcceptButton = this.saveBtn;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(324, 335);
            this.Controls.Add(this.typeGroupBox);
            this.Controls.Add(this.addressGroupBox);
            this.Controls.Add(this.ipLbl);
            this.Controls.Add(this.ipTextBox);
            this.Controls.Add(this.netmaskLbl);
            this.Controls.Add(this.netmaskTextBox);
            this.Controls.Add(this.gatewayLbl);
            this.Controls.Add(this.gatewayTextBox);
            this.Controls.Add(this.dnsLbl);
            this.Controls.Add(this.dnsTextBox);
            this.Controls.Add(this.ssidLbl);
            this.Controls.Add(this.ssidTextBox);
            this.Controls.Add(this.securityLbl);
            this.Controls.Add(this.securityComboBox);
            this.Controls.Add(this.keyLbl);
            this.Controls.Add(this.keyTextBox);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.cancelBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Networking";
            this.typeGroupBox.ResumeLayout(false);
            this.typeGroupBox.PerformLayout();
            this.addressGroupBox.ResumeLayout(false);
            this.addressGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
