/*
 * xUnit tests that drive a real, shown Form1 the way a user would: they fill text boxes found by
 * control name, click the Get Results button, and read the LSCalcResult back from the results
 * PropertyGrid. Saving skips the file dialog by reaching its private SaveFileDialog field and
 * FileOk handler through reflection, so the output format follows the file extension. Dialogs that
 * the form opens are closed by a Windows Forms Timer, whose Tick runs on the UI thread while the
 * dialog pumps messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

// Windows Forms wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LineScanCalculator.Tests
{
    /// <summary>
    /// Drives a shown Form1 through its named controls and menus, as a user does.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        private readonly Form1 form = new Form1();

        public Form1Tests() {
            form.Show();
            // Pumps pending messages so that Load has run before a test reads the default inputs.
            Application.DoEvents();
        }

        public void Dispose() {
            form.Close();
            form.Dispose();
        }

        /// <summary>
        /// Searches nested containers too and takes the first match; an unknown name gives an empty
        /// array, and indexing it throws.
        /// </summary>
        private T Find<T>(string name) where T : Control {
            return (T)form.Controls.Find(name, true)[0];
        }

        private void Type(string name, string text) {
            Find<TextBox>(name).Text = text;
        }

        /// <summary>
        /// Menus by position: 0 is File, 1 is Results and 2 is Help, as the first test checks;
        /// Menu(1, 3) is used as Copy, Menu(1, 4) as Clear and Menu(2, 0) as About.
        /// </summary>
        private MenuItem Menu(int menu, int item) {
            return form.Menu.MenuItems[menu].MenuItems[item];
        }

        /// <summary>
        /// A worked example: framed, mm, FOV 500 x 100, 30 parts/min, 20 apart, a 0.5 mm
        /// feature over 3 pixels.
        /// </summary>
        private void FillExample() {
            // Every other input keeps its default, including 2000 pixels per camera, framed mode,
            // mm and parts/min.
            Type("txtFovW", "500");
            Type("txtFovL", "100");
            Type("txtSpeed", "30");
            Type("txtSeperation", "20");
            Type("txtResolutionX", "0.5");
            Type("txtPixelPerFeatureX", "3");
        }

        private LSCalcResult GetResults() {
            Find<Button>("btnGetResults").PerformClick();
            return (LSCalcResult)Find<PropertyGrid>("resultProperties").SelectedObject;
        }

        private void Save(string path) {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            ((SaveFileDialog)typeof(Form1).GetField("saveResults", flags).GetValue(form)).FileName = path;
            // Calls the FileOk handler directly with a null sender, so no dialog opens; renaming
            // the private field or the handler makes GetField or GetMethod return null, and the
            // call then throws.
            typeof(Form1).GetMethod("saveResults_FileOk", flags).Invoke(form, new object[] { null, new CancelEventArgs() });
        }

        [Fact]
        public void StartsWithDefaultInputsAndEmptyResults() {
            Assert.True(form.Visible);
            Assert.Equal("&File", form.Menu.MenuItems[0].Text);
            Assert.Equal("&Results", form.Menu.MenuItems[1].Text);
            Assert.Equal("&Help", form.Menu.MenuItems[2].Text);
            Assert.True(Find<RadioButton>("radFramed").Checked);
            Assert.Equal("mm", Find<ComboBox>("cmbUnits").Text);
            Assert.Equal("parts/min", Find<ComboBox>("cmbSpeedUnits").Text);
            Assert.Equal("Min feature size", Find<ComboBox>("cmbResolutionType").Text);
            Assert.Equal("2000", Find<TextBox>("txtCCDPixels").Text);
            Assert.True(Find<CheckBox>("chkLockXY").Checked);
            LSCalcResult results = (LSCalcResult)Find<PropertyGrid>("resultProperties").SelectedObject;
            Assert.Equal(0, results.PixelsNeeded);
        }

        [Fact]
        public void GetResultsComputesTheExample() {
            FillExample();
            LSCalcResult r = GetResults();

            // The expected values follow from the example: 3 pixels over 0.5 mm is 6 pix/mm, 500
            // mm times 6 is 3000 pixels, two 2000-pixel cameras each cover 1500, and 100 mm times
            // 6 is 600 lines.
            Assert.Equal("X 6, Y 6 pix/mm", r.PixelResolution.ToString());
            Assert.Equal(3000, r.PixelsNeeded);
            Assert.Equal(2, r.CamerasNeeded);
            Assert.Equal(51, r.CameraOverlap);
            Assert.Equal(1500, r.PartialFrameWidth);
            Assert.Equal(600, r.LinesNeeded);
            Assert.Equal(0, r.LinesBeforeTrigger);
            Assert.Equal(600, r.MaxImageRows);
            // 30 parts/min over a pitch of 100 + 20 mm is 3600 mm/min, or 60 mm/s, which at 6
            // lines per mm is 360 Hz; 1000 / 360 rounds to 2.778 ms.
            Assert.Equal("360 Hz, 2.778 ms", r.AcquisitionSpeed.ToString());
            Assert.Equal(2.768, r.MaxExposureTime);
            // 600 lines at 360 Hz take 600 / 360 s, which rounds to 1666.667 ms.
            Assert.Equal(1666.667, r.AcquisitionTime);
        }

        [Fact]
        public void SaveWritesTextHtmlAndXml() {
            FillExample();
            GetResults();
            // A new folder for each run keeps the three files apart from other runs, and the
            // folder is removed with its contents in finally.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            try {
                Save(Path.Combine(dir, "r.txt"));
                Save(Path.Combine(dir, "r.html"));
                Save(Path.Combine(dir, "r.xml"));

                string text = File.ReadAllText(Path.Combine(dir, "r.txt"));
                // Text output indents each line by four spaces and pads each name to 20
                // characters, so FovWidth (8 characters) is followed by 12 spaces before its
                // value.
                Assert.Contains("    FovWidth            500", text);
                Assert.Contains("    PixelResolution     X 6, Y 6 pix/mm", text);
                Assert.Contains("    AcquisitionSpeed    360 Hz, 2.778 ms", text);
                Assert.Contains("    AcquisitionTime     1666.667", text);

                string html = File.ReadAllText(Path.Combine(dir, "r.html"));
                Assert.Contains("<TD BGCOLOR=\"#CCCCCC\">PixelsNeeded</TD><TD BGCOLOR=\"#6699FF\">3000</TD>", html);
                Assert.EndsWith("</HTML>", html.TrimEnd());

                // LSCalcResult derives from Component, so the reader tells the serializer to skip
                // the Site and Container properties it inherits.
                XmlAttributeOverrides xOver = new XmlAttributeOverrides();
                XmlAttributes xAtts = new XmlAttributes();
                xAtts.XmlIgnore = true;
                xOver.Add(typeof(Component), "Site", xAtts);
                xOver.Add(typeof(Component), "Container", xAtts);
                LSCalcInputOutput read;
                using (FileStream stream = File.OpenRead(Path.Combine(dir, "r.xml"))) {
                    read = (LSCalcInputOutput)new XmlSerializer(typeof(LSCalcInputOutput), xOver).Deserialize(stream);
                }
                Assert.Equal(500, read.Inputs.FovWidth);
                Assert.Equal(SpeedUnits.ppm, read.Inputs.SpeedUnits);
                Assert.Equal(3000, read.Results.PixelsNeeded);
                Assert.Equal(2.778, read.Results.AcquisitionSpeed.LineTriggerPeriod);
                Assert.Equal("pix/mm", read.Results.PixelResolution.Units);
            } finally {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void SaveToAFileHeldOpenShowsTheSaveError() {
            FillExample();
            GetResults();
            List<string> captions = new List<string>();
            // This is the Windows Forms Timer, so its Tick runs on the UI thread while each save's
            // error dialog is open.
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate {
                foreach (Form open in Application.OpenForms) {
                    // Closes one form other than the main form per tick and records its caption;
                    // the timer keeps running through all three saves.
                    if (open != form) {
                        captions.Add(open.Text);
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            try {
                foreach (string ext in new string[] { ".txt", ".html", ".xml" }) {
                    string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ext);
                    // FileShare.None keeps the file locked for the whole save, so the write fails
                    // for each of the three formats.
                    using (new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None)) {
                        Save(path);
                    }
                    File.Delete(path);
                }
            } finally {
                timer.Dispose();
            }

            Assert.Equal(3, captions.FindAll(delegate(string caption) { return caption == "File save error."; }).Count);
        }

        [Fact]
        public void PixelsPerCameraAboveTheSensorOrNotANumberBecomeTheSensorWidth() {
            TextBox pixels = Find<TextBox>("txtCCDPixels");
            // A count above the sensor width, text that is not a number, and an empty box are each
            // replaced by 2048 on validation, while 1500 is kept.
            foreach (string typed in new string[] { "40000", "abc", "" }) {
                pixels.Text = typed;
                form.ValidateChildren();
                Assert.Equal("2048", pixels.Text);
            }
            pixels.Text = "1500";
            form.ValidateChildren();
            Assert.Equal("1500", pixels.Text);
        }

        [Fact]
        public void CopyPutsTheSavedTextOnTheClipboard() {
            FillExample();
            GetResults();
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
            try {
                Save(path);
                Menu(1, 3).PerformClick();
                // Line endings are normalised because the clipboard text and the file may differ
                // in them.
                Assert.Equal(File.ReadAllText(path).Replace("\r\n", "\n"), Clipboard.GetText().Replace("\r\n", "\n"));
            } finally {
                File.Delete(path);
            }
        }

        [Fact]
        public void ClearPutsEveryResultBackToZero() {
            FillExample();
            GetResults();
            // Menu(1, 4) is the Clear item; afterwards the grid must show results with every value
            // back at zero.
            Menu(1, 4).PerformClick();
            LSCalcResult r = (LSCalcResult)Find<PropertyGrid>("resultProperties").SelectedObject;

            Assert.Equal(0, r.PixelsNeeded + r.CamerasNeeded + r.CameraOverlap + r.PartialFrameWidth + r.LinesNeeded + r.MaxImageRows);
            Assert.Equal(0, r.AcquisitionSpeed.LineTriggerFrequency);
            Assert.Equal(0, r.PixelResolution.X);
            Assert.Equal(0, r.AcquisitionTime);
        }

        [Fact]
        public void AboutOpensOverTheFormWithTheFeedbackAddress() {
            Form owner = null;
            string address = null;
            Timer timer = new Timer();
            timer.Interval = 200;
            // Polls for the AboutBox and stops itself on the first find, so it reads the owner and
            // the link text once before closing the dialog.
            timer.Tick += delegate {
                foreach (Form open in Application.OpenForms) {
                    if (open is AboutBox) {
                        timer.Stop();
                        owner = open.Owner;
                        address = open.Controls.Find("lnkFeedback", true)[0].Text;
                        open.Close();
                        return;
                    }
                }
            };
            timer.Start();
            Menu(2, 0).PerformClick();
            timer.Dispose();

            Assert.Same(form, owner);
            Assert.Equal("feedback@linescan.example", address);
        }

        [Fact]
        public void ContinuousShiftsTheSpeedUnitsAndAddsLinesBeforeTrigger() {
            FillExample();
            Find<RadioButton>("radCont").Checked = true;
            ComboBox speedUnits = Find<ComboBox>("cmbSpeedUnits");
            // In continuous mode the speed combo holds four units, and index 0 is ft/min, as the
            // last assertion shows.
            Assert.Equal(4, speedUnits.Items.Count);
            speedUnits.SelectedIndex = 0;
            Type("txtSpeed", "10");
            LSCalcResult r = GetResults();

            // 10 ft/min is 50.8 mm/s, whatever the part seperation.
            Assert.Equal("304 Hz, 3.281 ms", r.AcquisitionSpeed.ToString());
            // The 304 Hz above is 304.8 (50.8 mm/s at 6 lines per mm) stored as an integer, and
            // the 3.281 ms period is 1000 / 304.8; three lines before the trigger make 600 + 3 =
            // 603 image rows.
            Assert.Equal(3, r.LinesBeforeTrigger);
            Assert.Equal(603, r.MaxImageRows);

            Find<RadioButton>("radFramed").Checked = true;
            // Switching back to framed keeps ft/min as the selected unit.
            Assert.Equal("ft/min", speedUnits.Text);
        }

        [Fact]
        public void ToleranceUsesTheSubPixelLevelAndNoFeaturePixels() {
            FillExample();
            // Index 1 of the resolution type is MinTollerance, and index 1 of the sub-pixel level
            // is 1/2 pixel, in enum order.
            Find<ComboBox>("cmbResolutionType").SelectedIndex = 1;
            Find<ComboBox>("cmbSubPixelLevel").SelectedIndex = 1;
            Type("txtResolutionX", "0.1");
            LSCalcResult r = GetResults();

            // +/- 0.1 mm at 1/2 pixel gives 5 px/mm; the overlap has no feature term.
            Assert.Equal("X 5, Y 5 pix/mm", r.PixelResolution.ToString());
            // 500 mm at 5 pix/mm is 2500 pixels, and 60 mm/s at 5 lines per mm is 300 Hz.
            Assert.Equal(2500, r.PixelsNeeded);
            Assert.Equal(48, r.CameraOverlap);
            Assert.Equal(300, r.AcquisitionSpeed.LineTriggerFrequency);
        }

        [Fact]
        public void FovInCentimetresIsConvertedToMillimetres() {
            FillExample();
            // Index 1 is cm; a 50 x 10 cm field with parts 2 cm apart is the example in mm, so the
            // results match it.
            Find<ComboBox>("cmbUnits").SelectedIndex = 1;
            Type("txtFovW", "50");
            Type("txtFovL", "10");
            Type("txtSeperation", "2");
            LSCalcResult r = GetResults();

            Assert.Equal("cm", Find<Label>("lblFovWUnits").Text);
            Assert.Equal("X 6, Y 6 pix/mm", r.PixelResolution.ToString());
            Assert.Equal(3000, r.PixelsNeeded);
            Assert.Equal(600, r.LinesNeeded);
            Assert.Equal(360, r.AcquisitionSpeed.LineTriggerFrequency);
        }

        [Fact]
        public void ResolutionIsPerTheUnitOnItsLabel() {
            FillExample();
            Type("txtFovW", "100");
            // Index 3 is inches, so 0.02 over 3 pixels is 150 pix/inch; 100 mm is about 3.937
            // inches, and 3.937 x 150 = 590.55 is stored as 590.
            Find<ComboBox>("cmbResolutionUnits").SelectedIndex = 3;
            Type("txtResolutionX", "0.02");
            LSCalcResult r = GetResults();

            Assert.Equal("X 150, Y 150 pix/inches", r.PixelResolution.ToString());
            Assert.Equal(590, r.PixelsNeeded);
        }

        [Fact]
        public void PartsPerSecondUseThePartPitch() {
            FillExample();
            // Index 1 is parts/second.
            Find<ComboBox>("cmbSpeedUnits").SelectedIndex = 1;
            Type("txtSpeed", "1");
            LSCalcResult r = GetResults();

            // 1 part/s over 100 + 20 mm is 120 mm/s.
            Assert.Equal("720 Hz, 1.389 ms", r.AcquisitionSpeed.ToString());
        }

        [Fact]
        public void EmptyFovLengthGivesNoLines() {
            FillExample();
            Type("txtFovL", "");
            LSCalcResult r = GetResults();

            // With no length there are no lines to acquire, but the width still gives 3000 pixels.
            Assert.Equal(0, r.LinesNeeded);
            Assert.Equal(0, r.AcquisitionTime);
            Assert.Equal(3000, r.PixelsNeeded);
        }
    }
}
