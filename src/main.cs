/*
 * A Windows Forms installer that lists attached storage devices through usbit32, downloads a
 * compressed disk image and writes it to the one device the user checks. Install runs in two
 * stages. A first BackgroundWorker downloads the image, and when it finishes a second worker
 * erases the device's start and restores the image, while a one-second timer polls progress. After
 * a successful restore it copies the optional USB marker, settings.xml and NFS files onto the
 * device's volume. The networking and NFS checkboxes open modal forms, and those forms leave
 * settings.xml or NFS in the working directory. deviceID links all of this: verifySelection sets
 * it, and every device operation reads it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Threading;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Xml;

namespace installer
{
	public class main : Form
	{
	  
		/// <summary>
		/// The usbit32 device number of the checked list row. It is only valid after
		/// verifySelection returns true, and restore, erase and the progress timer all read it.
		/// </summary>
		private int deviceID = 0;
		public bool allowCheck = false;
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox RbmcLogoPB;
		private System.Windows.Forms.ListView DevicesListView;
		private System.Windows.Forms.ColumnHeader DevID;
		private System.Windows.Forms.ColumnHeader DevNM;
		private System.Windows.Forms.Button InstallBtn;
		private System.Windows.Forms.Label SamPrinobexLbl;
		private System.Windows.Forms.LinkLabel WebsiteLink;
		private System.Windows.Forms.Timer restoreTimer;
		private System.Windows.Forms.Button formatDeviceBtn;
		private System.Windows.Forms.PictureBox refreshBtn;
        private System.Windows.Forms.StatusStrip StatusStrip;
        private System.Windows.Forms.ToolStripStatusLabel StatusLbl;
        private System.Windows.Forms.ToolStripProgressBar StatusProgressBar;
		/// <summary>
		/// Downloads the image off the UI thread. Its handlers are attached in
		/// InitializeEventHandlers, not in the designer code.
		/// </summary>
		private System.ComponentModel.BackgroundWorker imageDownloaderBgWorker = new System.ComponentModel.BackgroundWorker();
        private System.Windows.Forms.CheckBox usbInstallBtn;
        private System.Windows.Forms.CheckBox licenseCheckBox;
        private System.Windows.Forms.LinkLabel licenseLinkLabel;
        private System.Windows.Forms.LinkLabel questionUSBLbl;
        private System.Windows.Forms.CheckBox networkingCheckBox;
        /// <summary>
        /// Kept as a field and reused for each ShowDialog. It is replaced only when showing it
        /// throws.
        /// </summary>
        public networkingForm networkForm = new networkingForm();
        private System.Windows.Forms.ColumnHeader DevVol;
        private System.Windows.Forms.CheckBox nfsCheckBox;
        public nfsForm _nfsform = new nfsForm();

        public main()
		{
            // Must run first, because DeviceMgmt fills DevicesListView and the settings check
            // below touches networkingCheckBox.
            this.InitializeComponent();
			DeviceMgmt();
			InitializeEventHandlers();
            // Leftover executables in the working directory are removed at every start.
            if (File.Exists("strap.exe"))
            {
                File.Delete("strap.exe");
            }
            if (File.Exists("setup.exe"))
            {
                File.Delete("setup.exe");
            }
            if (File.Exists("settings.xml"))
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.Load("settings.xml");
                XmlNode currNode = xDoc.FirstChild;
                // Only the first node's children are scanned. A child counts as networking
                // configuration when its first attribute's value contains "nm.".
                for (int i = 0; i < currNode.ChildNodes.Count; i++)
                {
                    if (currNode.ChildNodes[i].Attributes[0].Value.Contains("nm."))
                    {
                        // The handler is detached while the box is ticked so that startup does not
                        // open the networking dialog. It is reattached straight afterwards.
                        networkingCheckBox.CheckedChanged -= new EventHandler(this.networkingCheckBox_CheckedChanged);
                        networkingCheckBox.Checked = true;
                        networkingCheckBox.CheckedChanged += new EventHandler(this.networkingCheckBox_CheckedChanged);
                        break;
                    }
                }
            }
		}
		
		private void InitializeEventHandlers()
		{
			this.imageDownloaderBgWorker.DoWork += new DoWorkEventHandler(imageDownloaderBgWorker_DoWork);
			this.imageDownloaderBgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(imageDownloaderBgWorker_RunWorkerCompleted);
		}

		private void WebsiteLink_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			Process site = new Process();
			site.StartInfo.FileName = "http://mediacenter.example";
			site.Start();
		}

		private void InstallBtn_Click(System.Object sender, System.EventArgs e)
		{
			// Buttons are disabled only after validation passes. restoreui re-enables them on
			// every exit path.
			if (verifySelection()) 
			{
				InstallBtn.Enabled = false;
                formatDeviceBtn.Enabled = false;
				StatusProgressBar.Visible = true;
				StatusProgressBar.Style = ProgressBarStyle.Marquee;
				StatusLbl.Text = "Downloading...";
				this.imageDownloaderBgWorker.RunWorkerAsync();
            }
		}
		/// <summary>
		/// Accepts only when the license box is ticked and exactly one row is checked. It then
		/// copies that row's ID text into deviceID, so the loop below always finds exactly one
		/// match.
		/// </summary>
		private bool verifySelection()
		{
            if (!licenseCheckBox.Checked)
            {
                MessageBox.Show("You need to accept the Raspbmc license agreement before installing", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
			if (DevicesListView.CheckedItems.Count == 0) {
				MessageBox.Show("Please select a device to image!", "Error - no device selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			if (DevicesListView.CheckedItems.Count > 1) {
			  MessageBox.Show("Please ensure you select one device only!", "Error - multiple devices selected", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			
			for (int l = 0; l<DevicesListView.Items.Count; l++)
			{
			    if (DevicesListView.Items[l].Checked == true)
			    {
			      deviceID = Convert.ToInt16(DevicesListView.Items[l].Text);
			      break;
			    }
			}
			
			return true;
		}
		
		/// <summary>
		/// Rebuilds the list from scratch: it clears both the view and usbit32's device cache
		/// before enumerating again.
		/// </summary>
		private void DeviceMgmt()
		{
			DevicesListView.Items.Clear();
			usbit32.ClearDevices();
			usbit32.FindDevices();
			usbit32.FindVolumes();

			UInt32 dev = usbit32.GetFirstDevice(true);
			
			// The buffers are allocated once, sized 100 to match the length passed to each call,
			// and refilled on every pass through the loop.
			StringBuilder vendor = new StringBuilder(100);
			StringBuilder vfs = new StringBuilder(100);		
			StringBuilder vpath = new StringBuilder(100);
			StringBuilder vName = new StringBuilder(100);
			UInt64 devSize = 0;
			StringBuilder serial = new StringBuilder(100);
		
			while (dev != 0) 
			{
				usbit32.GetFriendlyName(dev, vendor, 100);
				usbit32.GetVolumeFS(dev, vfs, 100);
				usbit32.GetVolumePath(dev, vpath, 100);
				usbit32.GetVolumeName(dev, vName, 100);
				devSize = usbit32.GetDeviceSize(dev) / 1024 / 1024;
				usbit32.GetSerialNumber(dev, serial, 100);

				
				ListViewItem deviceItem = new ListViewItem();
				deviceItem.Text = dev.ToString();
				// The Volume column joins name and path with the trailing backslash removed, so
				// the name BOOT and the path E:\ give "BOOT (E:)".
				deviceItem.SubItems.Add(vName.ToString() + " (" + vpath.ToString().TrimEnd('\\') + ")");
				deviceItem.SubItems.Add(vendor.ToString());
				DevicesListView.Items.Add(deviceItem);
				// Enumeration ends when usbit32 returns 0, so an empty device set leaves the list
				// empty.
				dev = usbit32.GetNextDevice(true);
			}
		}
        private void imageDownloaderBgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool redownload = true;
            // An existing image in the working directory is reused unless the user asks to
            // download it again.
            if (File.Exists("installer.img.gz"))
            {
                DialogResult result = MessageBox.Show("It appears that the Raspbmc installation image has already been downloaded." + Environment.NewLine + Environment.NewLine + "Would you like to redownload the image (not recommended)?", "Download Detected", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    redownload = false;
                }
            }
            if (redownload)
            {
                WebClient imageDL = new WebClient();
                try
                {
                    imageDL.DownloadFile(new Uri("http://download.mediacenter.example/downloads/bin/ramdistribution/installer.img.gz"), "installer.img.gz");
                }
                catch
                {
                    error();
                    // Cancel makes RunWorkerCompleted return early. error() has already restored
                    // the UI, so nothing else resets it.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. It switches the bar to a determinate 0–100 style, starts progress
        /// polling and launches the restore on a new worker.
        /// </summary>
        private void imageDownloaderBgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Cancelled)
            {
                return;
            }
            StatusProgressBar.Style = ProgressBarStyle.Continuous;
            StatusProgressBar.Value = 0;
            restoreTimer.Interval = 1000;
            restoreTimer.Enabled = true;
            System.ComponentModel.BackgroundWorker _bg = new System.ComponentModel.BackgroundWorker();
            _bg.DoWork += new DoWorkEventHandler(_bg_DoWork);
            _bg.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_bg_RunWorkerCompleted);
            _bg.RunWorkerAsync();
        }

        /// <summary>
        /// Any exception thrown by restoreImage arrives here as e.Error. The success text is
        /// "Wireless" only when networking is ticked and the networking form's NetworkType is not
        /// 0; otherwise it is "Wired".
        /// </summary>
        void _bg_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            successForm successform;
            if (e.Error != null)
            {
                error();
            }
            else if (networkingCheckBox.Checked)
            {
                if (networkForm.NetworkType == 0)
                {
                    successform = new successForm("Wired");
                    successform.ShowDialog();
                }
                else
                {
                    successform = new successForm("Wireless");
                    successform.ShowDialog();
                }
            }
            else
            {
                successform = new successForm("Wired");
                successform.ShowDialog();
            }
        }

        void _bg_DoWork(object sender, DoWorkEventArgs e)
        {
            restoreImage();
        }
		/// <summary>
		/// Runs on a worker thread, so control updates go through Invoke.
		/// </summary>
		private void restoreImage()
		{
            this.Invoke(new MethodInvoker(delegate 
				{
					StatusLbl.Text = "Restoring image...";
					restoreTimer.Enabled = true;
                }));
            uint r = 0;
            // The device's start is erased before the image is written. The erase result is not
            // checked here, and only the restore result decides failure.
            eraseMBR();
            if (!usbit32.RestoreVolume(Convert.ToUInt16(deviceID), "installer.img.gz", 1, true, true, true, ref r))
            {
                // Throwing here, rather than calling error(), sends the usbit32 error code to
                // _bg_RunWorkerCompleted through e.Error.
                throw new IOException("The image could not be restored (error " + r + ")");
            }

			restoreui();

            // The volume path is joined to file names by plain concatenation, so it must end in a
            // separator for files to land at the volume root.
            StringBuilder vpath = new StringBuilder(100);
            usbit32.GetVolumePath(Convert.ToUInt16(deviceID), vpath, 100);
            if (usbInstallBtn.Checked)
            {
                // An empty file named usb is the only trace of the USB option on the device.
                File.Create(vpath.ToString() + "usb").Close();
            }
            if (File.Exists("settings.xml"))
            {
                File.Copy("settings.xml", vpath.ToString() + "settings.xml");
            }
            // NFS is copied only while the box is still ticked. Unticking the box also deletes the
            // file.
            if (File.Exists("NFS") && nfsCheckBox.Checked)
            {
                File.Copy("NFS", vpath.ToString() + "NFS");
            }
        }

        private void restoreTimer_Tick(object sender, EventArgs e)
        {
            // Fires every 1000 ms while enabled and shows usbit32's progress for the selected
            // device directly as the bar value.
            StatusProgressBar.Value = Convert.ToInt16(usbit32.GetProgress(Convert.ToUInt16(deviceID)));
        }

        private void error()
        {
            MessageBox.Show("An error occurred. Please try again!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            restoreui();
        }

        /// <summary>
        /// Marshals to the UI thread, so both worker code and UI handlers may call it.
        /// </summary>
        private void restoreui()
        {
            this.Invoke(new MethodInvoker(delegate
            {
                InstallBtn.Enabled = true;
                formatDeviceBtn.Enabled = true;
                StatusProgressBar.Visible = false;
                StatusLbl.Text = "Ready";
                restoreTimer.Enabled = false;
            }));
        }
		private void formatDeviceBtn_Click(object sender, EventArgs e)
		{  
			// Unlike Install, erasing runs synchronously on the UI thread, so the window is
			// blocked until RestoreVolume returns.
			if (verifySelection()) 
            {
                if (!eraseMBR())
                {
                    error();
                    return;
                }
				restoreui();
                MessageBox.Show("Your device was erased successfully" + Environment.NewLine + Environment.NewLine + "This means the full space of the device will show up in Windows, and you can format it through My Computer or Disk Management", "Device erased", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
		}
		/// <summary>
		/// Builds a temporary mbr.img from 512 writes and restores it onto the selected device
		/// through usbit32. It deletes the file afterwards and returns whether the restore
		/// succeeded.
		/// </summary>
		private bool eraseMBR()
		{
            BinaryWriter bw;
            bw = new BinaryWriter(File.Open("mbr.img", FileMode.Create));
            for (int i = 0; i < 512; i++)
            {
                bw.Write("");
            }
            bw.Close();
            uint r = 0;
            bool erased = usbit32.RestoreVolume(Convert.ToUInt16(deviceID), "mbr.img", 0, true, true, true, ref r);
            File.Delete("mbr.img");
            return erased;
        }
		private void main_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any close that did not come from Application.Exit triggers it, so the whole
			// application stops with the main window.
			if (e.CloseReason != CloseReason.ApplicationExitCall)
			{
				Application.Exit();
			}
		}

        private void refreshBtn_Click(object sender, EventArgs e)
        {
            DeviceMgmt();
        }

        private void questionUSBLbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MessageBox.Show("This will install Raspbmc onto a USB drive if is connected during installation" + Environment.NewLine + Environment.NewLine + "This still requires an SD card to boot" + Environment.NewLine + Environment.NewLine + "Proceed at your own risk", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void licenseLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process site = new Process();
            site.StartInfo.FileName = "http://svn.licensing.example/svn/mediacenter/LICENSE";
            site.Start();
        }

        private void usbInstallBtn_CheckedChanged(object sender, EventArgs e)
        {
            // Answering No unticks the box. That re-enters this handler through the else branch,
            // which re-enables the NFS box.
            if (usbInstallBtn.Checked)
            {
                DialogResult result = MessageBox.Show("Do you really want to do this? This is for advanced users only.", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                {
                    usbInstallBtn.Checked = false;
                }
                else
                {
                    // USB install and NFS exclude each other: checking one disables the other.
                    nfsCheckBox.Enabled = false;
                }
            }
            else
            {
                nfsCheckBox.Enabled = true;
            }
        }

        private void networkingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (networkingCheckBox.Checked)
            {
                try
                {
                    networkForm.ShowDialog();
                }
                catch
                {
                    networkForm = new networkingForm();
                    networkForm.ShowDialog();
                }
                // Spins the message loop until the form is hidden.
                while (networkForm.Visible == true)
                {
                    Application.DoEvents();
                }
                if (!File.Exists("settings.xml"))
                {
                    networkingCheckBox.Checked = false;
                }
                else
                {
                    // The box is first unticked; that re-entry does nothing, because only the
                    // ticked branch acts. It is then silently re-ticked only if settings.xml now
                    // holds an "nm." entry, so it ends ticked only when the dialog saved
                    // networking settings.
                    networkingCheckBox.Checked = false;
                    XmlDocument xDoc = new XmlDocument();
                    xDoc.Load("settings.xml");
                    XmlNode currNode = xDoc.FirstChild;
                    for (int i = 0; i < currNode.ChildNodes.Count; i++)
                    {
                        if (currNode.ChildNodes[i].Attributes[0].Value.Contains("nm."))
                        {
                            networkingCheckBox.CheckedChanged -= new EventHandler(this.networkingCheckBox_CheckedChanged);
                            networkingCheckBox.Checked = true;
                            networkingCheckBox.CheckedChanged += new EventHandler(this.networkingCheckBox_CheckedChanged);
                            break;
                        }
                    }
                }
            }
        }

        private void nfsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (nfsCheckBox.Checked)
            {
                try
                {


                    DialogResult result = MessageBox.Show("Do you really want to do this? This is for advanced users only." + Environment.NewLine + Environment.NewLine + "This allows you to install Raspbmc to an NFS share. The card is still needed for booting, but provides improved performance." + Environment.NewLine + Environment.NewLine + "The following options on your exports are recommended: rw,async,no_root_squash,no_all_squash,no_subtree_check", "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.No)
                    {
                        // Unticking re-enters this handler's else branch, which re-enables USB
                        // install and deletes NFS. The existence check below then leaves the box
                        // unticked.
                        nfsCheckBox.Checked = false;
                    }
                    else
                    {
                        usbInstallBtn.Enabled = false;
                        _nfsform.ShowDialog();
                    }
                }



                catch
                {
                    _nfsform = new nfsForm();
                    _nfsform.ShowDialog();
                }
                while (_nfsform.Visible == true)
                {
                    Application.DoEvents();
                }
                // The box stays ticked only if the NFS form left an NFS file in the working
                // directory.
                if (!File.Exists("NFS"))
                {
                    nfsCheckBox.Checked = false;
                }
                else
                {
                    nfsCheckBox.Checked = true;
                    usbInstallBtn.Enabled = false;
                }
            }
            else
            {
                usbInstallBtn.Enabled = true;
                // Removing the file here keeps restoreImage from copying stale NFS settings onto
                // the device.
                if (File.Exists("NFS"))
                {
                    File.Delete("NFS");
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
 			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(main));
            this.DevicesListView = new System.Windows.Forms.ListView();
            this.DevID = new System.Windows.Forms.ColumnHeader();
            this.DevVol = new System.Windows.Forms.ColumnHeader();
            this.DevNM = new System.Windows.Forms.ColumnHeader();
            this.InstallBtn = new System.Windows.Forms.Button();
            this.SamPrinobexLbl = new System.Windows.Forms.Label();
            this.WebsiteLink = new System.Windows.Forms.LinkLabel();
            this.restoreTimer = new System.Windows.Forms.Timer(this.components);
            this.formatDeviceBtn = new System.Windows.Forms.Button();
            this.refreshBtn = new System.Windows.Forms.PictureBox();
            this.RbmcLogoPB = new System.Windows.Forms.PictureBox();
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusLbl = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.usbInstallBtn = new System.Windows.Forms.CheckBox();
            this.licenseCheckBox = new System.Windows.Forms.CheckBox();
            this.licenseLinkLabel = new System.Windows.Forms.LinkLabel();
            this.questionUSBLbl = new System.Windows.Forms.LinkLabel();
            this.networkingCheckBox = new System.Windows.Forms.CheckBox();
            this.nfsCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.refreshBtn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.RbmcLogoPB)).BeginInit();
            this.StatusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // DevicesListView
            // 
            this.DevicesListView.CheckBoxes = true;
            this.DevicesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.DevID,
            this.DevVol,
            this.DevNM});
            this.DevicesListView.GridLines = true;
            this.DevicesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.DevicesListView.Location = new System.Drawing.Point(150, 12);
            this.DevicesListView.MultiSelect = false;
            this.DevicesListView.Name = "DevicesListView";
            this.DevicesListView.Size = new System.Drawing.Size(383, 88);
            this.DevicesListView.TabIndex = 1;
            this.DevicesListView.UseCompatibleStateImageBehavior = false;
            this.DevicesListView.View = System.Windows.Forms.View.Details;
            // 
            // DevID
            // 
            this.DevID.Text = "ID";
            this.DevID.Width = 75;
            // 
            // DevVol
            // 
            this.DevVol.Text = "Volume";
            this.DevVol.Width = 125;
            // 
            // DevNM
            // 
            this.DevNM.Text = "Device Name";
            this.DevNM.Width = 179;
            // 
            // InstallBtn
            // 
            this.InstallBtn.Location = new System.Drawing.Point(193, 210);
            this.InstallBtn.Name = "InstallBtn";
            this.InstallBtn.Size = new System.Drawing.Size(118, 38);
            this.InstallBtn.TabIndex = 2;
            this.InstallBtn.Text = "Install";
            this.InstallBtn.UseVisualStyleBackColor = true;
            this.InstallBtn.Click += new System.EventHandler(this.InstallBtn_Click);
            // 
            // SamPrinobexLbl
            // 
            this.SamPrinobexLbl.AutoSize = true;
            this.SamPrinobexLbl.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SamPrinobexLbl.Location = new System.Drawing.Point(9, 210);
            this.SamPrinobexLbl.Name = "SamPrinobexLbl";
            this.SamPrinobexLbl.Size = new System.Drawing.Size(141, 18);
            this.SamPrinobexLbl.TabIndex = 4;
            this.SamPrinobexLbl.Text = "By Sam Prinobex";
            // 
            // WebsiteLink
            // 
            this.WebsiteLink.AutoSize = true;
            this.WebsiteLink.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.WebsiteLink.Location = new System.Drawing.Point(9, 230);
            this.WebsiteLink.Name = "WebsiteLink";
            this.WebsiteLink.Size = new System.Drawing.Size(170, 18);
            this.WebsiteLink.TabIndex = 5;
            this.WebsiteLink.TabStop = true;
            this.WebsiteLink.Text = "http://mediacenter.example";
            this.WebsiteLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.WebsiteLink_LinkClicked);
            // 
            // restoreTimer
            // 
            this.restoreTimer.Tick += new System.EventHandler(this.restoreTimer_Tick);
            // 
            // formatDeviceBtn
            // 
            this.formatDeviceBtn.Location = new System.Drawing.Point(349, 210);
            this.formatDeviceBtn.Name = "formatDeviceBtn";
            this.formatDeviceBtn.Size = new System.Drawing.Size(152, 38);
            this.formatDeviceBtn.TabIndex = 8;
            this.formatDeviceBtn.Text = "Restore device for formatting\r\n";
            this.formatDeviceBtn.UseVisualStyleBackColor = true;
            this.formatDeviceBtn.Click += new System.EventHandler(this.formatDeviceBtn_Click);
            // 
            // refreshBtn
            // 
            this.refreshBtn.Cursor = System.Windows.Forms.Cursors.Hand;
            this.refreshBtn.Image = global::installer.Properties.Resources.action_refresh;
            this.refreshBtn.Location = new System.Drawing.Point(539, 83);
            this.refreshBtn.Name = "refreshBtn";
            this.refreshBtn.Size = new System.Drawing.Size(18, 17);
            this.refreshBtn.TabIndex = 9;
            this.refreshBtn.TabStop = false;
            this.refreshBtn.Click += new System.EventHandler(this.refreshBtn_Click);
            // 
            // RbmcLogoPB
            // 
            this.RbmcLogoPB.Image = ((System.Drawing.Image)(resources.GetObject("RbmcLogoPB.Image")));
            this.RbmcLogoPB.Location = new System.Drawing.Point(12, 12);
            this.RbmcLogoPB.Name = "RbmcLogoPB";
            this.RbmcLogoPB.Size = new System.Drawing.Size(117, 137);
            this.RbmcLogoPB.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.RbmcLogoPB.TabIndex = 0;
            this.RbmcLogoPB.TabStop = false;
            // 
            // StatusStrip
            // 
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLbl,
            this.StatusProgressBar});
            this.StatusStrip.Location = new System.Drawing.Point(0, 263);
            this.StatusStrip.Name = "StatusStrip";
            this.StatusStrip.Size = new System.Drawing.Size(569, 22);
            this.StatusStrip.SizingGrip = false;
            this.StatusStrip.TabIndex = 7;
            // 
            // StatusLbl
            // 
            this.StatusLbl.Name = "StatusLbl";
            this.StatusLbl.Size = new System.Drawing.Size(39, 17);
            this.StatusLbl.Text = "Ready";
            // 
            // StatusProgressBar
            // 
            this.StatusProgressBar.Enabled = false;
            this.StatusProgressBar.Name = "StatusProgressBar";
            this.StatusProgressBar.Size = new System.Drawing.Size(100, 16);
            // 
            // usbInstallBtn
            // 
            this.usbInstallBtn.AutoSize = true;
            this.usbInstallBtn.Location = new System.Drawing.Point(257, 115);
            this.usbInstallBtn.Name = "usbInstallBtn";
            this.usbInstallBtn.Size = new System.Drawing.Size(173, 17);
            this.usbInstallBtn.TabIndex = 10;
            this.usbInstallBtn.Text = "Install Raspbmc to a USB drive";
            this.usbInstallBtn.UseVisualStyleBackColor = true;
            this.usbInstallBtn.CheckedChanged += new System.EventHandler(this.usbInstallBtn_CheckedChanged);
            // 
            // licenseCheckBox
            // 
            this.licenseCheckBox.AutoSize = true;
            this.licenseCheckBox.Location = new System.Drawing.Point(257, 138);
            this.licenseCheckBox.Name = "licenseCheckBox";
            this.licenseCheckBox.Size = new System.Drawing.Size(83, 17);
            this.licenseCheckBox.TabIndex = 11;
            this.licenseCheckBox.Text = "I accept the";
            this.licenseCheckBox.UseVisualStyleBackColor = true;
            // 
            // licenseLinkLabel
            // 
            this.licenseLinkLabel.AutoSize = true;
            this.licenseLinkLabel.Location = new System.Drawing.Point(334, 139);
            this.licenseLinkLabel.Name = "licenseLinkLabel";
            this.licenseLinkLabel.Size = new System.Drawing.Size(93, 13);
            this.licenseLinkLabel.TabIndex = 12;
            this.licenseLinkLabel.TabStop = true;
            this.licenseLinkLabel.Text = "license agreement";
            this.licenseLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.licenseLinkLabel_LinkClicked);
            // 
            // questionUSBLbl
            // 
            this.questionUSBLbl.AutoSize = true;
            this.questionUSBLbl.Location = new System.Drawing.Point(426, 116);
            this.questionUSBLbl.Name = "questionUSBLbl";
            this.questionUSBLbl.Size = new System.Drawing.Size(13, 13);
            this.questionUSBLbl.TabIndex = 13;
            this.questionUSBLbl.TabStop = true;
            this.questionUSBLbl.Text = "?";
            this.questionUSBLbl.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.questionUSBLbl_LinkClicked);
            // 
            // networkingCheckBox
            // 
            this.networkingCheckBox.AutoSize = true;
            this.networkingCheckBox.Location = new System.Drawing.Point(257, 161);
            this.networkingCheckBox.Name = "networkingCheckBox";
            this.networkingCheckBox.Size = new System.Drawing.Size(170, 17);
            this.networkingCheckBox.TabIndex = 14;
            this.networkingCheckBox.Text = "Manually configure networking";
            this.networkingCheckBox.UseVisualStyleBackColor = true;
            this.networkingCheckBox.CheckedChanged += new System.EventHandler(this.networkingCheckBox_CheckedChanged);
            // 
            // nfsCheckBox
            // 
            this.nfsCheckBox.AutoSize = true;
            this.nfsCheckBox.Location = new System.Drawing.Point(257, 185);
            this.nfsCheckBox.Name = "nfsCheckBox";
            this.nfsCheckBox.Size = new System.Drawing.Size(142, 17);
            this.nfsCheckBox.TabIndex = 15;
            this.nfsCheckBox.Text = "Run Raspbmc over NFS";
            this.nfsCheckBox.UseVisualStyleBackColor = true;
            this.nfsCheckBox.CheckedChanged += new System.EventHandler(this.nfsCheckBox_CheckedChanged);
            // 
            // main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(569, 285);
            this.Controls.Add(this.nfsCheckBox);
            this.Controls.Add(this.networkingCheckBox);
            this.Controls.Add(this.questionUSBLbl);
            this.Controls.Add(this.licenseLinkLabel);
            this.Controls.Add(this.licenseCheckBox);
            this.Controls.Add(this.usbInstallBtn);
            this.Controls.Add(this.refreshBtn);
            this.Controls.Add(this.formatDeviceBtn);
            this.Controls.Add(this.StatusStrip);
            this.Controls.Add(this.WebsiteLink);
            this.Controls.Add(this.SamPrinobexLbl);
            this.Controls.Add(this.DevicesListView);
            this.Controls.Add(this.RbmcLogoPB);
            this.Controls.Add(this.InstallBtn);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "main";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Raspbmc Installer";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.main_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.refreshBtn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.RbmcLogoPB)).EndInit();
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
