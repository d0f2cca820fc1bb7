/*
 * NUnit tests that drive the main window through formTest. Each test opens the window in a fresh
 * working folder holding two 1 MiB drive images, queues with then() the answers for the dialogs it
 * expects, changes a control and calls pump() until every answer is used. They check the device
 * list, the settings.xml and NFS files the dialogs write, and that the NFS and USB options exclude
 * each other. They also check the image and files an install writes to a drive, refused and
 * failing installs, and formatting. Outcomes are read back from disk and from seen, the titles of
 * dialogs answered by button.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using NUnit.Framework;

namespace installer.tests
{
    [TestFixture]
    public class mainTests : formTest
    {
        // settings.xml as "id=value" lines
        private static string settings()
        {
            // Reads settings.xml from the working folder in file order, so the expected strings
            // below also check the order of the settings.
            XmlDocument xDoc = new XmlDocument();
            xDoc.Load("settings.xml");
            string values = "";
            foreach (XmlNode setting in xDoc.FirstChild.ChildNodes)
            {
                // For example, <setting id="nm.dhcp" value="true" /> becomes the line
                // "nm.dhcp=true".
                values += setting.Attributes["id"].Value + "=" + setting.Attributes["value"].Value + "\n";
            }
            return values;
        }

        // Ticks the NFS box, answers Yes and saves the share nas:/export/media.
        private void tickNfs()
        {
            // Answers are queued before the tick so the timer has them ready whenever the dialogs
            // appear; they are taken in the order the dialogs show, the confirmation first and the
            // share dialog second.
            then("Yes");
            then(dialog =>
            {
                find(dialog, "serverTextBox").Text = "nas";
                find(dialog, "pathTextBox").Text = "/export/media";
                ((Button)find(dialog, "saveBtn")).PerformClick();
            });
            control<CheckBox>("nfsCheckBox").Checked = true;
            pump();
        }

        private static string[] volume(string path)
        {
            string[] names = Directory.GetFiles(path);
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = Path.GetFileName(names[i]);
            }
            // An ordinal sort makes the result independent of the order GetFiles returns; "NFS"
            // comes before "settings.xml" because 'N' sorts below 's'.
            Array.Sort(names, StringComparer.Ordinal);
            return names;
        }

        [Test]
        public void start_listsDrivesDeletesLeftoversAndTicksNetworkingFromSettings()
        {
            // Only the file's existence and nm.dhcp are given; strap.exe and setup.exe are empty
            // leftovers that opening must remove.
            File.WriteAllText("settings.xml", "<settings><setting id=\"nm.dhcp\" value=\"true\" /></settings>");
            File.WriteAllText("strap.exe", "");
            File.WriteAllText("setup.exe", "");
            open();
            ListView list = control<ListView>("DevicesListView");
            Assert.AreEqual(2, list.Items.Count);
            for (int i = 0; i < 2; i++)
            {
                string name = "sd" + (i + 1);
                Assert.AreEqual((i + 1).ToString(), list.Items[i].Text);
                // For i = 0 the row reads "1", "sd1 (<drives>/sd1/)" and "sd1.img".
                Assert.AreEqual(name + " (" + drives + "/" + name + "/)", list.Items[i].SubItems[1].Text);
                Assert.AreEqual(name + ".img", list.Items[i].SubItems[2].Text);
            }
            Assert.IsTrue(control<CheckBox>("networkingCheckBox").Checked);
            Assert.IsFalse(File.Exists("strap.exe") || File.Exists("setup.exe"));
        }

        [Test]
        public void refresh_listsDriveAddedSinceStart()
        {
            open();
            addDrive("sd3");
            // PictureBox has no PerformClick, so click() raises its OnClick through reflection.
            click(control<PictureBox>("refreshBtn"));
            Assert.AreEqual("sd3.img", control<ListView>("DevicesListView").Items[2].SubItems[2].Text);
        }

        [Test]
        public void networking_savedWiredStaticAddressIsWrittenAndKeepsBoxTicked()
        {
            open();
            then(dialog =>
            {
                ((RadioButton)find(dialog, "staticRadio")).Checked = true;
                find(dialog, "ipTextBox").Text = "10.1.2.3";
                find(dialog, "netmaskTextBox").Text = "255.255.255.0";
                find(dialog, "gatewayTextBox").Text = "10.1.2.1";
                find(dialog, "dnsTextBox").Text = "10.1.2.2";
                ((Button)find(dialog, "saveBtn")).PerformClick();
            });
            control<CheckBox>("networkingCheckBox").Checked = true;
            pump();
            // Wired with a static address: nm.dhcp is false and only the four address fields
            // follow, with no nm.wlan. ones.
            Assert.AreEqual("nm.network=wired\nnm.dhcp=false\nnm.address=10.1.2.3\nnm.netmask=255.255.255.0\nnm.gateway=10.1.2.1\nnm.dns=10.1.2.2\n", settings());
            Assert.IsTrue(control<CheckBox>("networkingCheckBox").Checked);
        }

        [Test]
        public void networking_cancelUnticksBoxAndWritesNothing()
        {
            open();
            then("Cancel");
            control<CheckBox>("networkingCheckBox").Checked = true;
            pump();
            Assert.IsFalse(control<CheckBox>("networkingCheckBox").Checked);
            // networkingForm writes only on Save, so Cancel leaves no file.
            Assert.IsFalse(File.Exists("settings.xml"));
        }

        [Test]
        public void networking_savedWirelessIsReadBackByNextStart()
        {
            open();
            then(dialog =>
            {
                ((RadioButton)find(dialog, "wirelessRadio")).Checked = true;
                find(dialog, "ssidTextBox").Text = "home";
                find(dialog, "keyTextBox").Text = "secret key";
                ((Button)find(dialog, "saveBtn")).PerformClick();
            });
            control<CheckBox>("networkingCheckBox").Checked = true;
            pump();
            Assert.AreEqual(1, form.networkForm.NetworkType);
            // Wireless with DHCP writes only the nm.wlan. fields; the security value is the form's
            // default "WPA/WPA2", since the test never changes it.
            Assert.AreEqual("nm.network=wireless\nnm.dhcp=true\nnm.wlan.ssid=home\nnm.wlan.security=WPA/WPA2\nnm.wlan.key=secret key\n", settings());

            // A second open() replaces form, so the checks below read the new window, which has to
            // load the saved file itself.
            open();
            Assert.IsTrue(control<CheckBox>("networkingCheckBox").Checked);
            Assert.AreEqual(1, form.networkForm.NetworkType);
            Assert.IsTrue(((RadioButton)find(form.networkForm, "wirelessRadio")).Checked);
            Assert.AreEqual("home", find(form.networkForm, "ssidTextBox").Text);
        }

        [Test]
        public void nfs_savedShareIsWrittenAndDisablesUsbUntilUnticked()
        {
            open();
            CheckBox nfs = control<CheckBox>("nfsCheckBox");
            tickNfs();
            Assert.IsTrue(nfs.Checked);
            Assert.IsFalse(control<CheckBox>("usbInstallBtn").Enabled);
            Assert.AreEqual("nas:/export/media\n", File.ReadAllText("NFS"));

            // Checked without pump, as unticking is not expected to show a dialog.
            nfs.Checked = false;
            Assert.IsFalse(File.Exists("NFS"));
            Assert.IsTrue(control<CheckBox>("usbInstallBtn").Enabled);
        }

        [Test]
        public void nfs_cancelUnticksBoxAndWritesNothing()
        {
            open();
            then("Yes");
            // Yes accepts the confirmation and Cancel closes the share dialog, so the box ends
            // unticked.
            then("Cancel");
            control<CheckBox>("nfsCheckBox").Checked = true;
            pump();
            Assert.IsFalse(control<CheckBox>("nfsCheckBox").Checked);
            Assert.IsFalse(File.Exists("NFS"));
        }

        [Test]
        public void usb_yesDisablesNfsAndNoUnticks()
        {
            open();
            CheckBox usb = control<CheckBox>("usbInstallBtn");
            then("Yes");
            usb.Checked = true;
            pump();
            Assert.IsFalse(control<CheckBox>("nfsCheckBox").Enabled);
            usb.Checked = false;
            Assert.IsTrue(control<CheckBox>("nfsCheckBox").Enabled);

            // Answering the confirmation with No leaves the box unticked.
            then("No");
            usb.Checked = true;
            pump();
            Assert.IsFalse(usb.Checked);
        }

        [Test]
        public void install_writesDownloadedImageAndCopiesSettingsAndOptions()
        {
            // A wireless setting is expected to give the wireless adapter hint checked below.
            File.WriteAllText("settings.xml", "<settings><setting id=\"nm.network\" value=\"wireless\" /></settings>");
            open();
            tickNfs();
            control<CheckBox>("licenseCheckBox").Checked = true;
            // Items[1] is sd2, so sd2.img must receive the image while sd1.img stays untouched.
            control<ListView>("DevicesListView").Items[1].Checked = true;
            string done = null;
            then(dialog =>
            {
                done = find(dialog, "doneLbl").Text;
                ((Button)find(dialog, "okBtn")).PerformClick();
            });
            control<Button>("InstallBtn").PerformClick();
            pump();
            StringAssert.Contains("wireless adapter", done);

            MemoryStream image = new MemoryStream();
            string served = Path.Combine(Path.GetDirectoryName(typeof(mainTests).Assembly.Location), "../../run/www/installer.img.gz");
            using (GZipStream unpacked = new GZipStream(File.OpenRead(served), CompressionMode.Decompress))
            {
                unpacked.CopyTo(image);
            }
            byte[] drive = File.ReadAllBytes(Path.Combine(drives, "sd2.img"));
            Assert.AreEqual(1 << 20, drive.Length);
            // The drive keeps its 1 MiB length and must start with the unpacked image; the image
            // must fit in 1 MiB, or GetRange throws.
            Assert.AreEqual(image.ToArray(), new List<byte>(drive).GetRange(0, (int)image.Length).ToArray());
            Assert.AreEqual(filled(1 << 20), File.ReadAllBytes(Path.Combine(drives, "sd1.img")));
            // The drive's volume folder drives/sd2 receives copies of NFS and settings.xml.
            Assert.AreEqual(new[] { "NFS", "settings.xml" }, volume(Path.Combine(drives, "sd2")));

            // again with the USB option, keeping the image already downloaded
            control<CheckBox>("nfsCheckBox").Checked = false;
            // Yes confirms the USB option, No answers the "Download Detected" question and OK
            // closes the success dialog.
            then("Yes");
            control<CheckBox>("usbInstallBtn").Checked = true;
            then("No");
            then("OK");
            control<Button>("InstallBtn").PerformClick();
            pump();
            // With NFS unticked its file is gone, so the volume now holds settings.xml and usb.
            Assert.AreEqual(new[] { "settings.xml", "usb" }, volume(Path.Combine(drives, "sd2")));
            // Only then(button) steps record titles: the NFS and USB confirmations, the download
            // question and the second success dialog; the first success dialog was handled by a
            // lambda.
            Assert.AreEqual(new[] { "Are you sure?", "Are you sure?", "Download Detected", "Installation complete" }, seen);
        }

        [Test]
        public void install_failedDownloadOrRestoreShowsErrorAndNoSuccess()
        {
            open();
            control<CheckBox>("licenseCheckBox").Checked = true;
            control<ListView>("DevicesListView").Items[0].Checked = true;
            Button install = control<Button>("InstallBtn");
            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Port 1 on the loopback address normally has no listener, so downloads through this
            // proxy fail; the old proxy is restored after pump for the next install.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            then("OK");
            install.PerformClick();
            pump();
            WebRequest.DefaultWebProxy = proxy;
            // the next dialog: the Error of the install below, unless the failed one still goes on to success
            then("OK");
            // Pumps for one more second, so a failed install that went on would show a dialog,
            // take the queued OK and add its title to seen.
            for (DateTime until = DateTime.Now.AddSeconds(1); DateTime.Now < until; Application.DoEvents())
            {
            }
            Assert.AreEqual(new[] { "Error" }, seen);
            Assert.AreEqual(filled(1 << 20), File.ReadAllBytes(Path.Combine(drives, "sd1.img")));

            // the drive is pulled out after it was listed
            File.Delete(Path.Combine(drives, "sd1.img"));
            // With the listed drive's image gone, this install must also end in Error; the OK
            // queued above answers it.
            install.PerformClick();
            pump();
            Assert.AreEqual(new[] { "Error", "Error" }, seen);
        }

        [Test]
        public void install_refusedWithoutLicenceOrWithNoneOrTwoDrivesTicked()
        {
            open();
            ListView list = control<ListView>("DevicesListView");
            Button install = control<Button>("InstallBtn");
            list.Items[0].Checked = true;
            then("OK");
            install.PerformClick();
            control<CheckBox>("licenseCheckBox").Checked = true;
            list.Items[0].Checked = false;
            then("OK");
            install.PerformClick();
            list.Items[0].Checked = list.Items[1].Checked = true;
            then("OK");
            // Three refusals in turn: no licence, then licence but no drive, then two drives. Each
            // click has its own queued OK, and a single pump waits for all of them.
            install.PerformClick();
            pump();
            Assert.AreEqual(new[] { "Error", "Error - no device selected", "Error - multiple devices selected" }, seen);
            Assert.IsTrue(install.Enabled);
            // A refused install must download nothing and leave both drives as they were.
            Assert.IsFalse(File.Exists("installer.img.gz"));
            Assert.AreEqual(filled(1 << 20), File.ReadAllBytes(Path.Combine(drives, "sd1.img")));
            Assert.AreEqual(filled(1 << 20), File.ReadAllBytes(Path.Combine(drives, "sd2.img")));
        }

        [Test]
        public void format_zeroesOnlyTheDrivesFirst512BytesAndFailsOnAPulledDrive()
        {
            open();
            control<CheckBox>("licenseCheckBox").Checked = true;
            control<ListView>("DevicesListView").Items[0].Checked = true;
            then("OK");
            control<Button>("formatDeviceBtn").PerformClick();
            pump();
            byte[] erased = filled(1 << 20);
            // Expected bytes are 0xAA everywhere except the first 512, which are zero.
            Array.Clear(erased, 0, 512);
            Assert.AreEqual(erased, File.ReadAllBytes(Path.Combine(drives, "sd1.img")));
            Assert.AreEqual(filled(1 << 20), File.ReadAllBytes(Path.Combine(drives, "sd2.img")));

            // a drive pulled out after it was listed is not reported erased
            control<ListView>("DevicesListView").Items[0].Checked = false;
            control<ListView>("DevicesListView").Items[1].Checked = true;
            File.Delete(Path.Combine(drives, "sd2.img"));
            then("OK");
            control<Button>("formatDeviceBtn").PerformClick();
            pump();
            // The pulled drive ends in Error instead of "Device erased".
            Assert.AreEqual(new[] { "Device erased", "Error" }, seen);
        }
    }
}
