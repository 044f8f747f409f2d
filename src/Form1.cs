/*
 * Windows Forms calculator that turns line-scan camera inputs (field of view, part speed, sensor
 * pixels, desired resolution) into camera count, line rate, exposure and image size. Control event
 * handlers keep labels, enabled states and the speed-unit list in step with the chosen modes, and
 * copy enum selections into fields. Get Results runs GetInputs, which converts every entry to
 * millimetres or millimetres per second and mirrors it into an LSCalcInputs object. It then runs
 * CalculateResults, a fixed chain of Calculate methods that pass values to each other through
 * private fields. Last, DisplayResults copies those fields into an LSCalcResult shown in a
 * PropertyGrid, which Save and Copy write out as text, HTML, XML or clipboard text.
 */
using System;
using System.Drawing;
using System.Data;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Text;
using System.Diagnostics;

namespace LineScanCalculator
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
    public class Form1 : System.Windows.Forms.Form
    {
        #region Private Fields
        /// <summary>
        /// Full sensor width in pixels. It is the value Use entire CCD writes into txtCCDPixels,
        /// the upper limit the Validating handler enforces on that box, and the base of the camera
        /// overlap formula.
        /// </summary>
        const int ccdWidth = 2048;

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbUnits;
        private System.Windows.Forms.TextBox txtSpeed;
        private System.Windows.Forms.ComboBox cmbSpeedUnits;
        private System.Windows.Forms.TextBox txtSeperation;
        /// <summary>
        /// The two radio buttons share AcquisitionTypeChanged, so switching modes raises that
        /// handler once for the button being cleared and once for the button being set.
        /// </summary>
        private System.Windows.Forms.RadioButton radFramed;
        private System.Windows.Forms.RadioButton radCont;
        private System.Windows.Forms.TextBox txtFovW;
        private System.Windows.Forms.TextBox txtResolutionX;
        private System.Windows.Forms.CheckBox chkCCD;
        private System.Windows.Forms.TextBox txtCCDPixels;
        private System.Windows.Forms.CheckBox chkLockXY;
        private System.Windows.Forms.TextBox txtResolutionY;
        private System.Windows.Forms.ComboBox cmbResolutionType;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbSubPixelLevel;
        private System.Windows.Forms.Label lblSeperation;
        private System.Windows.Forms.Label lblPixelAccuracy;
        private System.Windows.Forms.TextBox txtPixelPerFeatureX;
        private System.Windows.Forms.TextBox txtPixelPerFeatureY;
        private System.Windows.Forms.ComboBox cmbResolutionUnits;
        private System.Windows.Forms.Label lblFovL;
        private System.Windows.Forms.TextBox txtFovL;
        private System.Windows.Forms.Label lblCCDPixels;
        private System.Windows.Forms.Label lblFovWUnits;
        private System.Windows.Forms.Label lblFovLUnits;
        private System.Windows.Forms.Label lblSeperationUnits;
        private System.Windows.Forms.Label lblFeaturePixels;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblResolutionUnits;
        private System.Windows.Forms.Label lblPlusMinus;
        private System.Windows.Forms.Label lblResolutionY;
        private System.Windows.Forms.Button btnGetResults;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.ContextMenu contextMenu1;
        private System.Windows.Forms.MenuItem miClear;
        private System.Windows.Forms.MenuItem miSave;
        private System.Windows.Forms.SaveFileDialog saveResults;
        private System.Windows.Forms.PropertyGrid resultProperties;
        private System.Windows.Forms.MenuItem miCopy;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.MenuItem miResults;
        private System.Windows.Forms.MenuItem miSaveMain;
        private System.Windows.Forms.MenuItem miHelp;
        private System.Windows.Forms.MenuItem miAbout;
        private System.Windows.Forms.MenuItem miCopyMain;
        private System.Windows.Forms.MenuItem miClearMain;
        private System.Windows.Forms.MenuItem miFile;
        private System.Windows.Forms.MenuItem miExit;
        private System.Windows.Forms.MenuItem miGetResults;
        private System.Windows.Forms.MenuItem menuItem1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        #region Private Member Variables

        /// <summary>
        /// True when Continuous is selected. It decides the speed-unit index offset, whether part
        /// separation is read, and whether lines before trigger are added to the image rows.
        /// </summary>
        private bool continuous;
        private bool useFullCCD;
        private bool lockXY;
        private Units units;
        private SpeedUnits speedUnits;
        private ResolutionType resolutionType;
        private Units resolutionUnits;
        private SubPixelLevel subPixelLevel;

        /// <summary>
        /// Lengths below are stored in millimetres after ConvertToMM, whatever unit the user
        /// picked, so every Calculate method can mix them without converting again.
        /// </summary>
        private double fovW;
        private double fovL;
        /// <summary>
        /// Line speed in millimetres per second, set by CalculateSpeed. It stays 0 when the speed
        /// text cannot be parsed.
        /// </summary>
        private double speed;
        private double seperation;
        private double featureSizeX;
        private double featureSizeY;
        /// <summary>
        /// Pixels per feature as typed, with no unit. In Min tollerance mode GetInputs forces both
        /// values to 0.
        /// </summary>
        private double featurePixelsX;
        private double featurePixelsY;

        /// <summary>
        /// Pixels per millimetre in each direction, set by CalculatePixelResolution. Every later
        /// result is derived from these two values.
        /// </summary>
        private double pixelResolutionX;
        private double pixelResolutionY;
        /// <summary>
        /// Multiplier of 1, 0.5 or 0.1 taken from the sub-pixel level. It is only applied in Min
        /// tollerance mode.
        /// </summary>
        private double subPixelAccuracy;
        
        /// <summary>
        /// Line trigger period in milliseconds, with max exposure and acquisition time also in
        /// milliseconds.
        /// </summary>
        private double ltpNeeded;
        private double maxExposure;
        private double acquisitionTime;
        private int ccdPixels;
        private int pixelsNeeded;
        private int linesNeeded;
        private int camerasNeeded;
        /// <summary>
        /// Line trigger rate in lines per second, truncated to a whole number.
        /// </summary>
        private int ltrNeeded;
        private int linesBeforeTrigger;
        private int partialFrameWidth;
        private int cameraOverlap;
        /// <summary>
        /// Results persist between runs. Each calculation overwrites them, and a step whose catch
        /// swallows an exception leaves the previous run's value in place.
        /// </summary>
        private int maxImageRows;

        /// <summary>
        /// Both objects are created in Form1_Load. Clear, Copy and the save methods therefore
        /// depend on the form having loaded.
        /// </summary>
        private LSCalcResult results;
        private LSCalcInputs inputs;

        /// <summary>
        /// Fixed HTML fragments that SaveHTML writes around the generated table rows. They are
        /// filled once in Form1_Load.
        /// </summary>
        private StringCollection htmlHeader;
        private StringCollection htmlTableInputs;
        private StringCollection htmlTableOutputs;
        private StringCollection htmlFooter;

        /// <summary>
        /// Text assembled by GenerateClipBoardData, which miCopy_Click then places on the
        /// clipboard.
        /// </summary>
        private System.Text.StringBuilder clipBoardData;

        #endregion

        #region Constructors
        /// <summary>
        /// Builds the controls only. Default selections, the result objects and the HTML fragments
        /// are set up later, in Form1_Load.
        /// </summary>
        public Form1()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

        }
        #endregion Constructors

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The designer container is disposed only on an explicit Dispose, not when the call
			// comes from the finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.txtSpeed = new System.Windows.Forms.TextBox();
            this.cmbSpeedUnits = new System.Windows.Forms.ComboBox();
            this.lblSeperation = new System.Windows.Forms.Label();
            this.txtSeperation = new System.Windows.Forms.TextBox();
            this.lblSeperationUnits = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.radFramed = new System.Windows.Forms.RadioButton();
            this.radCont = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.chkCCD = new System.Windows.Forms.CheckBox();
            this.txtFovW = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblFovL = new System.Windows.Forms.Label();
            this.txtFovL = new System.Windows.Forms.TextBox();
            this.txtCCDPixels = new System.Windows.Forms.TextBox();
            this.lblCCDPixels = new System.Windows.Forms.Label();
            this.lblFovWUnits = new System.Windows.Forms.Label();
            this.lblFovLUnits = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chkLockXY = new System.Windows.Forms.CheckBox();
            this.txtResolutionX = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtResolutionY = new System.Windows.Forms.TextBox();
            this.cmbResolutionType = new System.Windows.Forms.ComboBox();
            this.txtPixelPerFeatureX = new System.Windows.Forms.TextBox();
            this.lblPixelAccuracy = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.lblResolutionY = new System.Windows.Forms.Label();
            this.txtPixelPerFeatureY = new System.Windows.Forms.TextBox();
            this.cmbSubPixelLevel = new System.Windows.Forms.ComboBox();
            this.cmbResolutionUnits = new System.Windows.Forms.ComboBox();
            this.lblFeaturePixels = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblResolutionUnits = new System.Windows.Forms.Label();
            this.lblPlusMinus = new System.Windows.Forms.Label();
            this.cmbUnits = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.resultProperties = new System.Windows.Forms.PropertyGrid();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.miSave = new System.Windows.Forms.MenuItem();
            this.miClear = new System.Windows.Forms.MenuItem();
            this.miCopy = new System.Windows.Forms.MenuItem();
            this.btnGetResults = new System.Windows.Forms.Button();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.saveResults = new System.Windows.Forms.SaveFileDialog();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.miFile = new System.Windows.Forms.MenuItem();
            this.miExit = new System.Windows.Forms.MenuItem();
            this.miResults = new System.Windows.Forms.MenuItem();
            this.miGetResults = new System.Windows.Forms.MenuItem();
            this.miSaveMain = new System.Windows.Forms.MenuItem();
            this.miCopyMain = new System.Windows.Forms.MenuItem();
            this.miClearMain = new System.Windows.Forms.MenuItem();
            this.miHelp = new System.Windows.Forms.MenuItem();
            this.miAbout = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.groupBox1.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox5,
            this.groupBox4,
            this.groupBox3,
            this.groupBox6,
            this.cmbUnits,
            this.label2});
            this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 504);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Inputs";
            // 
            // groupBox5
            // 
            this.groupBox5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox5.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.txtSpeed,
            this.cmbSpeedUnits,
            this.lblSeperation,
            this.txtSeperation,
            this.lblSeperationUnits});
            this.groupBox5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox5.Location = new System.Drawing.Point(8, 264);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(288, 72);
            this.groupBox5.TabIndex = 3;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Line/Part Speed";
            // 
            // txtSpeed
            // 
            this.txtSpeed.AutoSize = false;
            this.txtSpeed.Location = new System.Drawing.Point(8, 32);
            this.txtSpeed.MaxLength = 32;
            this.txtSpeed.Name = "txtSpeed";
            this.txtSpeed.Size = new System.Drawing.Size(72, 21);
            this.txtSpeed.TabIndex = 0;
            this.txtSpeed.Text = "";
            // 
            // cmbSpeedUnits
            // 
            this.cmbSpeedUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeedUnits.ItemHeight = 13;
            this.cmbSpeedUnits.Items.AddRange(new object[] {
            "parts/min",
            "parts/sec",
            "ft/min",
            "ft/sec",
            "in/sec",
            "mm/sec"});
            this.cmbSpeedUnits.Location = new System.Drawing.Point(82, 32);
            this.cmbSpeedUnits.Name = "cmbSpeedUnits";
            this.cmbSpeedUnits.Size = new System.Drawing.Size(72, 21);
            this.cmbSpeedUnits.TabIndex = 1;
            this.cmbSpeedUnits.SelectedIndexChanged += new System.EventHandler(this.cmbSpeedUnits_SelectedIndexChanged);
            // 
            // lblSeperation
            // 
            this.lblSeperation.Location = new System.Drawing.Point(168, 16);
            this.lblSeperation.Name = "lblSeperation";
            this.lblSeperation.Size = new System.Drawing.Size(88, 16);
            this.lblSeperation.TabIndex = 0;
            this.lblSeperation.Text = "Part Seperation";
            // 
            // txtSeperation
            // 
            this.txtSeperation.AutoSize = false;
            this.txtSeperation.Location = new System.Drawing.Point(168, 32);
            this.txtSeperation.MaxLength = 32;
            this.txtSeperation.Name = "txtSeperation";
            this.txtSeperation.Size = new System.Drawing.Size(72, 21);
            this.txtSeperation.TabIndex = 2;
            this.txtSeperation.Text = "";
            // 
            // lblSeperationUnits
            // 
            this.lblSeperationUnits.Location = new System.Drawing.Point(240, 36);
            this.lblSeperationUnits.Name = "lblSeperationUnits";
            this.lblSeperationUnits.Size = new System.Drawing.Size(40, 16);
            this.lblSeperationUnits.TabIndex = 0;
            this.lblSeperationUnits.Text = "mm";
            // 
            // groupBox4
            // 
            this.groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox4.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.radFramed,
            this.radCont});
            this.groupBox4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox4.Location = new System.Drawing.Point(8, 24);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(288, 56);
            this.groupBox4.TabIndex = 0;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Acquisition Type";
            // 
            // radFramed
            // 
            this.radFramed.Checked = true;
            this.radFramed.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radFramed.Location = new System.Drawing.Point(16, 24);
            this.radFramed.Name = "radFramed";
            this.radFramed.Size = new System.Drawing.Size(72, 16);
            this.radFramed.TabIndex = 0;
            this.radFramed.TabStop = true;
            this.radFramed.Text = "Framed";
            this.radFramed.CheckedChanged += new System.EventHandler(this.AcquisitionTypeChanged);
            // 
            // radCont
            // 
            this.radCont.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.radCont.Location = new System.Drawing.Point(112, 24);
            this.radCont.Name = "radCont";
            this.radCont.Size = new System.Drawing.Size(80, 16);
            this.radCont.TabIndex = 1;
            this.radCont.Text = "Continuous";
            this.radCont.CheckedChanged += new System.EventHandler(this.AcquisitionTypeChanged);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.chkCCD,
            this.txtFovW,
            this.label1,
            this.lblFovL,
            this.txtFovL,
            this.txtCCDPixels,
            this.lblCCDPixels,
            this.lblFovWUnits,
            this.lblFovLUnits});
            this.groupBox3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox3.Location = new System.Drawing.Point(8, 136);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(288, 112);
            this.groupBox3.TabIndex = 2;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "FOV";
            // 
            // chkCCD
            // 
            this.chkCCD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkCCD.Location = new System.Drawing.Point(8, 76);
            this.chkCCD.Name = "chkCCD";
            this.chkCCD.Size = new System.Drawing.Size(104, 16);
            this.chkCCD.TabIndex = 2;
            this.chkCCD.Text = "Use entire CCD";
            this.chkCCD.CheckedChanged += new System.EventHandler(this.chkCCD_CheckedChanged);
            // 
            // txtFovW
            // 
            this.txtFovW.Location = new System.Drawing.Point(8, 40);
            this.txtFovW.MaxLength = 32;
            this.txtFovW.Name = "txtFovW";
            this.txtFovW.Size = new System.Drawing.Size(72, 20);
            this.txtFovW.TabIndex = 0;
            this.txtFovW.Text = "";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "Width of FOV";
            // 
            // lblFovL
            // 
            this.lblFovL.Location = new System.Drawing.Point(120, 24);
            this.lblFovL.Name = "lblFovL";
            this.lblFovL.Size = new System.Drawing.Size(152, 16);
            this.lblFovL.TabIndex = 0;
            this.lblFovL.Text = "Length in Direction of Motion";
            // 
            // txtFovL
            // 
            this.txtFovL.Location = new System.Drawing.Point(120, 40);
            this.txtFovL.MaxLength = 32;
            this.txtFovL.Name = "txtFovL";
            this.txtFovL.Size = new System.Drawing.Size(72, 20);
            this.txtFovL.TabIndex = 1;
            this.txtFovL.Text = "";
            // 
            // txtCCDPixels
            // 
            this.txtCCDPixels.Location = new System.Drawing.Point(120, 72);
            this.txtCCDPixels.Name = "txtCCDPixels";
            this.txtCCDPixels.Size = new System.Drawing.Size(72, 20);
            this.txtCCDPixels.TabIndex = 3;
            this.txtCCDPixels.Text = "2000";
            this.txtCCDPixels.Validating += new System.ComponentModel.CancelEventHandler(this.txtCCDPixels_Validating);
            // 
            // lblCCDPixels
            // 
            this.lblCCDPixels.Location = new System.Drawing.Point(192, 76);
            this.lblCCDPixels.Name = "lblCCDPixels";
            this.lblCCDPixels.Size = new System.Drawing.Size(40, 16);
            this.lblCCDPixels.TabIndex = 0;
            this.lblCCDPixels.Text = "pixels";
            // 
            // lblFovWUnits
            // 
            this.lblFovWUnits.Location = new System.Drawing.Point(80, 44);
            this.lblFovWUnits.Name = "lblFovWUnits";
            this.lblFovWUnits.Size = new System.Drawing.Size(40, 16);
            this.lblFovWUnits.TabIndex = 0;
            this.lblFovWUnits.Text = "mm";
            // 
            // lblFovLUnits
            // 
            this.lblFovLUnits.Location = new System.Drawing.Point(192, 44);
            this.lblFovLUnits.Name = "lblFovLUnits";
            this.lblFovLUnits.Size = new System.Drawing.Size(48, 16);
            this.lblFovLUnits.TabIndex = 0;
            this.lblFovLUnits.Text = "mm";
            // 
            // groupBox6
            // 
            this.groupBox6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox6.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.chkLockXY,
            this.txtResolutionX,
            this.label5,
            this.txtResolutionY,
            this.cmbResolutionType,
            this.txtPixelPerFeatureX,
            this.lblPixelAccuracy,
            this.label8,
            this.lblResolutionY,
            this.txtPixelPerFeatureY,
            this.cmbSubPixelLevel,
            this.cmbResolutionUnits,
            this.lblFeaturePixels,
            this.label3,
            this.lblResolutionUnits,
            this.lblPlusMinus});
            this.groupBox6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox6.Location = new System.Drawing.Point(8, 352);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(288, 144);
            this.groupBox6.TabIndex = 4;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Desired Resolution";
            // 
            // chkLockXY
            // 
            this.chkLockXY.Checked = true;
            this.chkLockXY.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLockXY.Location = new System.Drawing.Point(8, 84);
            this.chkLockXY.Name = "chkLockXY";
            this.chkLockXY.Size = new System.Drawing.Size(72, 16);
            this.chkLockXY.TabIndex = 2;
            this.chkLockXY.Text = "Lock x, y";
            this.chkLockXY.CheckedChanged += new System.EventHandler(this.chkLockXY_CheckedChanged);
            // 
            // txtResolutionX
            // 
            this.txtResolutionX.Location = new System.Drawing.Point(120, 80);
            this.txtResolutionX.MaxLength = 32;
            this.txtResolutionX.Name = "txtResolutionX";
            this.txtResolutionX.Size = new System.Drawing.Size(56, 20);
            this.txtResolutionX.TabIndex = 3;
            this.txtResolutionX.Text = "";
            this.txtResolutionX.TextChanged += new System.EventHandler(this.txtResolutionX_TextChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 20);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 16);
            this.label5.TabIndex = 1;
            this.label5.Text = "Calculate using...";
            // 
            // txtResolutionY
            // 
            this.txtResolutionY.Enabled = false;
            this.txtResolutionY.Location = new System.Drawing.Point(184, 80);
            this.txtResolutionY.MaxLength = 32;
            this.txtResolutionY.Name = "txtResolutionY";
            this.txtResolutionY.Size = new System.Drawing.Size(56, 20);
            this.txtResolutionY.TabIndex = 4;
            this.txtResolutionY.Text = "";
            // 
            // cmbResolutionType
            // 
            this.cmbResolutionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolutionType.ItemHeight = 13;
            this.cmbResolutionType.Items.AddRange(new object[] {
            "Min feature size",
            "Min tollerance"});
            this.cmbResolutionType.Location = new System.Drawing.Point(120, 16);
            this.cmbResolutionType.Name = "cmbResolutionType";
            this.cmbResolutionType.Size = new System.Drawing.Size(120, 21);
            this.cmbResolutionType.TabIndex = 0;
            this.cmbResolutionType.SelectedIndexChanged += new System.EventHandler(this.cmbResolutionType_SelectedIndexChanged);
            // 
            // txtPixelPerFeatureX
            // 
            this.txtPixelPerFeatureX.Location = new System.Drawing.Point(120, 112);
            this.txtPixelPerFeatureX.MaxLength = 32;
            this.txtPixelPerFeatureX.Name = "txtPixelPerFeatureX";
            this.txtPixelPerFeatureX.Size = new System.Drawing.Size(56, 20);
            this.txtPixelPerFeatureX.TabIndex = 5;
            this.txtPixelPerFeatureX.Text = "";
            this.txtPixelPerFeatureX.TextChanged += new System.EventHandler(this.txtPixelPerFeatureX_TextChanged);
            // 
            // lblPixelAccuracy
            // 
            this.lblPixelAccuracy.Location = new System.Drawing.Point(8, 116);
            this.lblPixelAccuracy.Name = "lblPixelAccuracy";
            this.lblPixelAccuracy.Size = new System.Drawing.Size(104, 16);
            this.lblPixelAccuracy.TabIndex = 1;
            this.lblPixelAccuracy.Text = "Pixels per feature";
            // 
            // label8
            // 
            this.label8.Location = new System.Drawing.Point(144, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(16, 16);
            this.label8.TabIndex = 1;
            this.label8.Text = "X";
            // 
            // lblResolutionY
            // 
            this.lblResolutionY.Location = new System.Drawing.Point(200, 64);
            this.lblResolutionY.Name = "lblResolutionY";
            this.lblResolutionY.Size = new System.Drawing.Size(16, 16);
            this.lblResolutionY.TabIndex = 1;
            this.lblResolutionY.Text = "Y";
            // 
            // txtPixelPerFeatureY
            // 
            this.txtPixelPerFeatureY.Enabled = false;
            this.txtPixelPerFeatureY.Location = new System.Drawing.Point(184, 112);
            this.txtPixelPerFeatureY.MaxLength = 32;
            this.txtPixelPerFeatureY.Name = "txtPixelPerFeatureY";
            this.txtPixelPerFeatureY.Size = new System.Drawing.Size(56, 20);
            this.txtPixelPerFeatureY.TabIndex = 6;
            this.txtPixelPerFeatureY.Text = "";
            // 
            // cmbSubPixelLevel
            // 
            this.cmbSubPixelLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSubPixelLevel.ItemHeight = 13;
            this.cmbSubPixelLevel.Items.AddRange(new object[] {
            "1",
            "1/2",
            "1/10"});
            this.cmbSubPixelLevel.Location = new System.Drawing.Point(120, 112);
            this.cmbSubPixelLevel.Name = "cmbSubPixelLevel";
            this.cmbSubPixelLevel.Size = new System.Drawing.Size(56, 21);
            this.cmbSubPixelLevel.TabIndex = 7;
            this.cmbSubPixelLevel.SelectedIndexChanged += new System.EventHandler(this.cmbSubPixelLevel_SelectedIndexChanged);
            // 
            // cmbResolutionUnits
            // 
            this.cmbResolutionUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbResolutionUnits.Items.AddRange(new object[] {
            "mm",
            "cm",
            "m",
            "in",
            "ft",
            "yd"});
            this.cmbResolutionUnits.Location = new System.Drawing.Point(120, 40);
            this.cmbResolutionUnits.Name = "cmbResolutionUnits";
            this.cmbResolutionUnits.Size = new System.Drawing.Size(40, 21);
            this.cmbResolutionUnits.TabIndex = 1;
            this.cmbResolutionUnits.SelectedIndexChanged += new System.EventHandler(this.cmbResolutionUnits_SelectedIndexChanged);
            // 
            // lblFeaturePixels
            // 
            this.lblFeaturePixels.Location = new System.Drawing.Point(240, 116);
            this.lblFeaturePixels.Name = "lblFeaturePixels";
            this.lblFeaturePixels.Size = new System.Drawing.Size(40, 16);
            this.lblFeaturePixels.TabIndex = 0;
            this.lblFeaturePixels.Text = "pixels";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(72, 44);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(24, 16);
            this.label3.TabIndex = 0;
            this.label3.Text = "in...";
            // 
            // lblResolutionUnits
            // 
            this.lblResolutionUnits.Location = new System.Drawing.Point(240, 84);
            this.lblResolutionUnits.Name = "lblResolutionUnits";
            this.lblResolutionUnits.Size = new System.Drawing.Size(40, 16);
            this.lblResolutionUnits.TabIndex = 0;
            this.lblResolutionUnits.Text = "mm";
            // 
            // lblPlusMinus
            // 
            this.lblPlusMinus.Location = new System.Drawing.Point(104, 84);
            this.lblPlusMinus.Name = "lblPlusMinus";
            this.lblPlusMinus.Size = new System.Drawing.Size(24, 16);
            this.lblPlusMinus.TabIndex = 0;
            this.lblPlusMinus.Text = "+/-";
            // 
            // cmbUnits
            // 
            this.cmbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnits.Items.AddRange(new object[] {
            "mm",
            "cm",
            "m",
            "in",
            "ft",
            "yd"});
            this.cmbUnits.Location = new System.Drawing.Point(16, 104);
            this.cmbUnits.Name = "cmbUnits";
            this.cmbUnits.Size = new System.Drawing.Size(72, 21);
            this.cmbUnits.TabIndex = 1;
            this.cmbUnits.SelectedIndexChanged += new System.EventHandler(this.cmbUnits_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(16, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(72, 16);
            this.label2.TabIndex = 0;
            this.label2.Text = "Units";
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.resultProperties,
            this.treeView1,
            this.btnGetResults});
            this.groupBox2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.groupBox2.Location = new System.Drawing.Point(320, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(384, 504);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Results";
            // 
            // resultProperties
            // 
            this.resultProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.resultProperties.BackColor = System.Drawing.SystemColors.Control;
            this.resultProperties.CausesValidation = false;
            this.resultProperties.CommandsVisibleIfAvailable = true;
            this.resultProperties.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.resultProperties.HelpBackColor = System.Drawing.Color.White;
            this.resultProperties.LargeButtons = false;
            this.resultProperties.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.resultProperties.Location = new System.Drawing.Point(16, 80);
            this.resultProperties.Name = "resultProperties";
            this.resultProperties.SelectedObject = this.btnGetResults;
            this.resultProperties.Size = new System.Drawing.Size(352, 408);
            this.resultProperties.TabIndex = 1;
            this.resultProperties.Text = "ResultProperties";
            this.resultProperties.ViewBackColor = System.Drawing.SystemColors.Window;
            this.resultProperties.ViewForeColor = System.Drawing.SystemColors.WindowText;
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miSave,
            this.miClear,
            this.miCopy});
            // 
            // miSave
            // 
            this.miSave.Index = 0;
            this.miSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.miSave.Text = "&Save Results...";
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miClear
            // 
            this.miClear.Index = 1;
            this.miClear.Text = "Clear Results";
            this.miClear.Click += new System.EventHandler(this.miClear_Click);
            // 
            // miCopy
            // 
            this.miCopy.Index = 2;
            this.miCopy.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.miCopy.Text = "&Copy";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // btnGetResults
            // 
            this.btnGetResults.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnGetResults.Location = new System.Drawing.Point(16, 32);
            this.btnGetResults.Name = "btnGetResults";
            this.btnGetResults.Size = new System.Drawing.Size(144, 32);
            this.btnGetResults.TabIndex = 0;
            this.btnGetResults.Text = "Get Results";
            this.btnGetResults.Click += new System.EventHandler(this.btnGetResults_Click);
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.FullRowSelect = true;
            this.treeView1.ImageIndex = -1;
            this.treeView1.Location = new System.Drawing.Point(16, 88);
            this.treeView1.Name = "treeView1";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Results", new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Pixel resolution", new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("X"),
            new System.Windows.Forms.TreeNode("Y")}),
            new System.Windows.Forms.TreeNode("Pixels needed"),
            new System.Windows.Forms.TreeNode("Cameras needed"),
            new System.Windows.Forms.TreeNode("Lines needed"),
            new System.Windows.Forms.TreeNode("Acquisition speed", new System.Windows.Forms.TreeNode[] {
            new System.Windows.Forms.TreeNode("Line trigger frequency"),
            new System.Windows.Forms.TreeNode("Line trigger period")}),
            new System.Windows.Forms.TreeNode("Max exposure time")})});
            this.treeView1.SelectedImageIndex = -1;
            this.treeView1.Size = new System.Drawing.Size(352, 200);
            this.treeView1.TabIndex = 3;
            this.treeView1.Visible = false;
            // 
            // saveResults
            // 
            this.saveResults.DefaultExt = "txt";
            this.saveResults.FileName = "doc1";
            this.saveResults.Filter = "Text (*.txt)|*.txt|HTML (*.html)|*.html|XML (*.xml)|*.xml";
            this.saveResults.Title = "Save Results";
            this.saveResults.FileOk += new System.ComponentModel.CancelEventHandler(this.saveResults_FileOk);
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miFile,
            this.miResults,
            this.miHelp});
            // 
            // miFile
            // 
            this.miFile.Index = 0;
            this.miFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miExit});
            this.miFile.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.miFile.Text = "&File";
            // 
            // miExit
            // 
            this.miExit.Index = 0;
            this.miExit.Text = "E&xit";
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // miResults
            // 
            this.miResults.Index = 1;
            this.miResults.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miGetResults,
            this.menuItem1,
            this.miSaveMain,
            this.miCopyMain,
            this.miClearMain});
            this.miResults.Text = "&Results";
            // 
            // miGetResults
            // 
            this.miGetResults.Index = 0;
            this.miGetResults.Text = "&Get Results";
            this.miGetResults.Click += new System.EventHandler(this.btnGetResults_Click);
            // 
            // miSaveMain
            // 
            this.miSaveMain.Index = 2;
            this.miSaveMain.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.miSaveMain.Text = "&Save...";
            this.miSaveMain.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miCopyMain
            // 
            this.miCopyMain.Index = 3;
            this.miCopyMain.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.miCopyMain.Text = "&Copy";
            this.miCopyMain.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // miClearMain
            // 
            this.miClearMain.Index = 4;
            this.miClearMain.Text = "C&lear";
            this.miClearMain.Click += new System.EventHandler(this.miClear_Click);
            // 
            // miHelp
            // 
            this.miHelp.Index = 2;
            this.miHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.miAbout});
            this.miHelp.Text = "&Help";
            // 
            // miAbout
            // 
            this.miAbout.Index = 0;
            this.miAbout.Text = "&About...";
            this.miAbout.Click += new System.EventHandler(this.miAbout_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // Form1
            // 
            this.AcceptButton = this.btnGetResults;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(712, 518);
            this.ContextMenu = this.contextMenu1;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.groupBox1,
            this.groupBox2});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.Name = "Form1";
            this.Text = "OBVODEX Linescan Calculator";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Runs the message loop on this STA thread until the form closes. The clipboard and
			// common dialogs need the single-threaded apartment.
			Application.Run(new Form1());
		}

		#region window event & control event handlers
		private void Form1_Load(object sender, System.EventArgs e) {
            // Setting each SelectedIndex raises its SelectedIndexChanged handler. Those handlers
            // fill the enum fields and unit labels before the user touches anything.
            cmbUnits.SelectedIndex = 0;
            cmbResolutionUnits.SelectedIndex = 0;
            cmbSpeedUnits.SelectedIndex = 0;
            cmbResolutionType.SelectedIndex = 0;
            cmbSubPixelLevel.SelectedIndex = 0;
            // Min feature size is the default mode, so the sub-pixel list stays hidden and the
            // pixels-per-feature boxes are shown in its place.
            cmbSubPixelLevel.Visible = false;

            this.txtSeperation.Visible = true;
            this.txtSeperation.Enabled = true;
            this.lblSeperation.Visible = true;
            this.lblSeperation.Enabled = true;
            this.lblPixelAccuracy.Text = "Pixels per feature";
            this.lblPlusMinus.Visible = false;
            this.lblResolutionY.Enabled = false;
            this.txtResolutionY.Enabled = false;
            this.txtPixelPerFeatureY.Enabled = false;

            this.txtPixelPerFeatureX.Visible = true;
            this.txtPixelPerFeatureY.Visible = true;

            // The grid is bound to this instance for the life of the form. Later updates mutate it
            // and refresh the grid rather than replacing the object.
            results = new LSCalcResult();
            inputs = new LSCalcInputs();

            resultProperties.SelectedObject = results;

            resultProperties.ExpandAllGridItems();

            htmlHeader = new StringCollection();
            htmlHeader.AddRange(new string[] { "<HTML>", "<HEAD>", "<TITLE>Linescan Calculator Data</Title>", "<H1>Linescan Calculator Data</H1>", "</HEAD>", "<BODY>", "<HR WIDTH=\"100%\" COLOR=\"#6699FF\" SIZE=\"6\">" });

            htmlTableInputs = new StringCollection();
            // The inputs table header is left open, so SaveHTML appends rows and then closes the
            // table itself.
            htmlTableInputs.AddRange(new string[] { "<H3>Inputs</H3>", "<TABLE BORDER=\"1\" CELLPADDING=\"0\" CELLSPACING=\"0\" WIDTH=350>", "<TR>", "<TH WIDTH=\"50%\">Input</TH><TH>Value</TH>" });

            htmlTableOutputs = new StringCollection();
            htmlTableOutputs.AddRange(new string[] { "<H3>Outputs</H3>", "<TABLE BORDER=\"1\" CELLPADDING=\"0\" CELLSPACING=\"0\" WIDTH=350>", "<TR>", "<TH WIDTH=\"50%\">Output</TH><TH>Value</TH>" });

            htmlFooter = new StringCollection();
            // The leading </TABLE> here closes the outputs table that SaveHTML leaves open.
            htmlFooter.AddRange(new string[] { "</TABLE>", "</BODY>", "</HTML>" });
        }

        /// <summary>
        /// Framed mode offers six speed units, including parts/min and parts/sec. Continuous mode
        /// removes those two, leaving four. The Count checks make the handler do nothing on its
        /// second call for the same switch.
        /// </summary>
        private void AcquisitionTypeChanged(object sender, System.EventArgs e) {
            if (this.radFramed.Checked) {
                this.lblSeperation.Visible = true;
                this.txtSeperation.Visible = true;
                this.lblSeperationUnits.Visible = true;               
                this.lblFovL.Visible = true;
                this.txtFovL.Visible = true;
                this.lblFovLUnits.Visible = true;

                // Inserting two items at the front shifts the kept selection by 2. For example,
                // ft/sec at index 1 in continuous mode returns to index 3. Math.Min keeps the
                // index inside the list.
                int index = cmbSpeedUnits.SelectedIndex;
                if (this.cmbSpeedUnits.Items.Count == 4) { 
                    this.cmbSpeedUnits.Items.Insert(0, "parts/sec");
                    this.cmbSpeedUnits.Items.Insert(0, "parts/min");
                    this.cmbSpeedUnits.SelectedIndex = Math.Min(cmbSpeedUnits.Items.Count - 1, index + 2);
                }
            } else {
                this.lblSeperation.Visible = false;
                this.txtSeperation.Visible = false;
                this.lblSeperationUnits.Visible = false;
                // Removing the first two items shifts the selection down by 2. For example, ft/sec
                // at index 3 becomes index 1. A parts-based unit at index 0 or 1 clamps to 0,
                // which is ft/min.
                int index = cmbSpeedUnits.SelectedIndex;
                if (this.cmbSpeedUnits.Items.Count == 6) { 
                    this.cmbSpeedUnits.Items.RemoveAt(0);
                    this.cmbSpeedUnits.Items.RemoveAt(0);
                    this.cmbSpeedUnits.SelectedIndex = Math.Max(0, index - 2);
                }
            }
        }

        /// <summary>
        /// The cast relies on the Units enum following the list order mm, cm, m, in, ft, yd. The
        /// labels show the enum name, not the list text.
        /// </summary>
        private void cmbUnits_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.units = (Units)cmbUnits.SelectedIndex;
            this.lblFovWUnits.Text = this.units.ToString();
            this.lblFovLUnits.Text = this.units.ToString();
            this.lblSeperationUnits.Text = this.units.ToString();
        }

        /// <summary>
        /// Checking the box locks the pixel count at ccdWidth. Unchecking it restores the 2000
        /// default and unlocks the box.
        /// </summary>
        private void chkCCD_CheckedChanged(object sender, System.EventArgs e) {
            useFullCCD = this.chkCCD.Checked;
            this.txtCCDPixels.Enabled = !this.chkCCD.Checked;
            this.lblCCDPixels.Enabled = !this.chkCCD.Checked;
    
            if (useFullCCD) {
                this.txtCCDPixels.Text = ccdWidth.ToString();
            } else {
                this.txtCCDPixels.Text = "2000";
            }
        }
        
        /// <summary>
        /// Separation only matters for parts-based speeds, where it forms the part pitch, so it is
        /// disabled for linear units.
        /// </summary>
        private void cmbSpeedUnits_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.speedUnits = (SpeedUnits)this.cmbSpeedUnits.SelectedIndex;
            switch (speedUnits) {
                case SpeedUnits.ppm : 
                case SpeedUnits.pps :
                    this.lblSeperation.Enabled = true;
                    this.txtSeperation.Enabled = true;
                    break;
                default : 
                    this.lblSeperation.Enabled = false;
                    this.txtSeperation.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Min tollerance swaps the pixels-per-feature boxes for the sub-pixel list. It also moves
        /// the pixel label next to whichever control is visible.
        /// </summary>
        private void cmbResolutionType_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.resolutionType = (ResolutionType)this.cmbResolutionType.SelectedIndex;
            if (this.resolutionType == LineScanCalculator.ResolutionType.MinTollerance) {
                this.cmbSubPixelLevel.Visible = true;
                this.txtPixelPerFeatureX.Visible = false;
                this.txtPixelPerFeatureY.Visible = false;
                this.lblFeaturePixels.Text = "Pixel";
                this.lblFeaturePixels.Location = new Point(this.cmbSubPixelLevel.Right, this.lblFeaturePixels.Top);
                this.lblPixelAccuracy.Text = "Sub-pixel accuracy";
                this.lblPlusMinus.Visible = true;
            } else {
                this.cmbSubPixelLevel.Visible = false;
                this.txtPixelPerFeatureX.Visible = true;
                this.txtPixelPerFeatureY.Visible = true;
                this.lblFeaturePixels.Text = "Pixels";
                this.lblFeaturePixels.Location = new Point(this.txtPixelPerFeatureY.Right, this.lblFeaturePixels.Top);
                this.lblPixelAccuracy.Text = "Pixels per feature";
                this.lblPlusMinus.Visible = false;
            }

        }

        /// <summary>
        /// While locked, the Y boxes are disabled and copy X immediately. The X TextChanged
        /// handlers keep them in step afterwards.
        /// </summary>
        private void chkLockXY_CheckedChanged(object sender, System.EventArgs e) {
            this.lockXY = this.chkLockXY.Checked;
            if (this.lockXY) {
                this.txtResolutionY.Enabled = false;
                this.txtResolutionY.Text = this.txtResolutionX.Text;
                this.txtPixelPerFeatureY.Enabled = false;
                this.txtPixelPerFeatureY.Text = this.txtPixelPerFeatureX.Text;
                this.lblResolutionY.Enabled = false;
            } else {
                this.txtResolutionY.Enabled = true;
                this.txtPixelPerFeatureY.Enabled = true;
                this.lblResolutionY.Enabled = true;
            }
        }

        private void cmbResolutionUnits_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.resolutionUnits = (Units)this.cmbResolutionUnits.SelectedIndex;
            this.lblResolutionUnits.Text = this.resolutionUnits.ToString();
        }

        private void cmbSubPixelLevel_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.subPixelLevel = (SubPixelLevel)this.cmbSubPixelLevel.SelectedIndex;
        }

        /// <summary>
        /// Keeps Y equal to X while Lock x, y is checked. This happens per keystroke, so GetInputs
        /// reads matching X and Y text.
        /// </summary>
        private void txtResolutionX_TextChanged(object sender, System.EventArgs e) {
            if (chkLockXY.Checked) {
                txtResolutionY.Text = txtResolutionX.Text;
            }
        }

        private void txtPixelPerFeatureX_TextChanged(object sender, System.EventArgs e) {
            if (chkLockXY.Checked) {
                txtPixelPerFeatureY.Text = txtPixelPerFeatureX.Text;
            }
        }

        /// <summary>
        /// The order matters. GetInputs fills the fields, CalculateResults derives from them, and
        /// DisplayResults publishes them to the grid.
        /// </summary>
        private void btnGetResults_Click(object sender, System.EventArgs e) {
            GetInputs();
            CalculateResults();
            DisplayResults();
        }

        /// <summary>
        /// Reset clears the shared result object itself. Saves and copies made after Clear
        /// therefore also show the cleared values.
        /// </summary>
        private void miClear_Click(object sender, System.EventArgs e) {
            results.Reset();
            resultProperties.SelectedObject = results;
            // Mono's grid does not repaint when the same object is selected again.
            resultProperties.Refresh();
        }

        /// <summary>
        /// The file is written by saveResults_FileOk, which fires after the user confirms a name.
        /// </summary>
        private void miSave_Click(object sender, System.EventArgs e) {
            saveResults.ShowDialog();
        }

        private void miCopy_Click(object sender, System.EventArgs e) {
            try {
                GenerateClipBoardData();
                
                String clipData = clipBoardData.ToString();

                // Passing false means the text is not kept on the clipboard once the application
                // exits.
                Clipboard.SetDataObject(clipData, false);
            } catch (Exception ex) {
                MessageBox.Show("0\n\r" + ex.Message);
            }
        }

        /// <summary>
        /// FileOk runs while the dialog is still open. The lower-cased extension picks the writer,
        /// and an extension outside the cases below writes nothing. For example, Results.HTML saves
        /// as HTML, and .htm is also accepted although the filter does not offer it.
        /// </summary>
        private void saveResults_FileOk(object sender, System.ComponentModel.CancelEventArgs e) {
            #region Determine File Type and Save Data
                string path = saveResults.FileName;
                string ext = System.IO.Path.GetExtension(path).ToLower();

                switch (ext) {
                    case ".xml":
                    SaveXML(path);
                        break;
                    case ".htm":
                    case ".html":
                    SaveHTML(path);
                        break;
                    case ".txt":
                    SaveText(path);
                        break;
                }
            #endregion
        }

        /// <summary>
        /// Text that parses to more than ccdWidth is replaced by ccdWidth. Negative and smaller
        /// values are left as typed.
        /// </summary>
        private void txtCCDPixels_Validating(object sender, System.ComponentModel.CancelEventArgs e) {
            int value;
            try {
                value = Convert.ToInt32(txtCCDPixels.Text);
            } catch {
                // Text that is empty, not a whole number or too large for an int is replaced by
                // the sensor width, as values above it are.
                value = int.MaxValue;
            }
            if (value > ccdWidth) {
                txtCCDPixels.Text = ccdWidth.ToString();
            }
        }
        #endregion

        #region Input / Calculation / Output
        private void GetInputs() {
            #region get inputs from UI
            // Enum fields are re-read from the controls here rather than trusted from the change
            // handlers, so a missed event cannot leave them stale.
            this.continuous = this.radCont.Checked;
            this.units = (Units)this.cmbUnits.SelectedIndex;
            this.useFullCCD = this.chkCCD.Checked;
            this.resolutionType = (ResolutionType)this.cmbResolutionType.SelectedIndex;
            this.resolutionUnits = (Units)this.cmbResolutionUnits.SelectedIndex;
            this.lockXY = this.chkLockXY.Checked;

            inputs.AcquisitionType = (this.continuous)?"continuous":"framed";
            inputs.Units = units;
            inputs.UseFullCCD = useFullCCD;
            inputs.ResolutionType = resolutionType;
            inputs.ResolutionUnits = resolutionUnits;
            inputs.LockXY = lockXY;

            if (this.continuous) {
                // In continuous mode the list lacks the two parts-based entries, so 2 is added to
                // map the index back onto SpeedUnits. For example, index 0 (ft/min) becomes enum
                // value 2.
                this.speedUnits = (SpeedUnits)this.cmbSpeedUnits.SelectedIndex + 2;
            } else {
                this.speedUnits = (SpeedUnits)this.cmbSpeedUnits.SelectedIndex;
            }
            inputs.SpeedUnits = speedUnits;

            if (resolutionType == LineScanCalculator.ResolutionType.MinFeatureSize) {
                // Min feature size ignores the sub-pixel list, so None is forced and
                // CalculateSubPixelAccuracy yields 1.
                subPixelLevel = LineScanCalculator.SubPixelLevel.None;
            } else {
                subPixelLevel = (SubPixelLevel)this.cmbSubPixelLevel.SelectedIndex;
            }
            inputs.SubPixelLevel = subPixelLevel;

            // Each numeric box is parsed in its own try. Empty or unparsable text becomes 0
            // instead of stopping the read of the remaining inputs.
            try {
                fovW = ConvertToMM(units, Convert.ToDouble(this.txtFovW.Text));
            } catch {
                fovW = 0;
            }
            inputs.FovWidth = fovW;

            try {
                if (this.txtFovL.Text == string.Empty)
                    fovL = 0;
                else
                    fovL = ConvertToMM(units, Convert.ToDouble(this.txtFovL.Text));
            } catch {
                fovL = 0;
            }
            inputs.FovLength = fovL;

            try {
                // ToInt16 throws above 32767, and that case also falls back to 0.
                ccdPixels = Convert.ToInt16(this.txtCCDPixels.Text);
            } catch {
                ccdPixels = 0;
            }
            inputs.CcdPixels = ccdPixels;

            try {
                if (this.continuous) {
                    // Continuous acquisition has no separate parts, so separation is 0 and only
                    // matters for parts-based speed.
                    seperation = 0;
                } else {
                    seperation = ConvertToMM(units, Convert.ToDouble(this.txtSeperation.Text));
                }
            } catch {
                seperation = 0;
            }
            inputs.PartSeperation = seperation;

            try {
                featureSizeX = ConvertToMM(resolutionUnits, Convert.ToDouble(this.txtResolutionX.Text));
            } catch {
                featureSizeX = 0;
            }
            inputs.FeatureSizeX = featureSizeX;

            try {
                featureSizeY = ConvertToMM(resolutionUnits, Convert.ToDouble(this.txtResolutionY.Text));
            } catch {
                featureSizeY = 0;
            }
            inputs.FeatureSizeY = featureSizeY;

            try {
                if (resolutionType == LineScanCalculator.ResolutionType.MinTollerance) {
                    featurePixelsX = 0;
                } else {
                    featurePixelsX = Convert.ToDouble(this.txtPixelPerFeatureX.Text);
                }
            } catch {
                featurePixelsX = 0;
            }
            inputs.FeaturePixelsX = featurePixelsX;

            try {
                if (resolutionType == LineScanCalculator.ResolutionType.MinTollerance) {
                    featurePixelsY = 0;
                } else {
                    featurePixelsY = Convert.ToDouble(this.txtPixelPerFeatureY.Text);
                }
            } catch {
                featurePixelsY = 0;
            }
            inputs.FeaturePixelsY = featurePixelsY;

            // These two run last because CalculateSpeed needs fovL and seperation already
            // converted to millimetres for the parts-based units.
            CalculateSubPixelAccuracy();
            CalculateSpeed();

            try {
                // The Inputs record keeps speed as typed, in the selected speed unit, not the
                // converted mm/s value held in the speed field.
                inputs.Speed = Convert.ToDouble(this.txtSpeed.Text);
            } catch {
                inputs.Speed = 0;
            }

            #endregion
        }

        /// <summary>
        /// The sequence is a dependency chain through fields. Cameras need pixelsNeeded, overlap
        /// and frame width need camerasNeeded, and image rows need lines and lines before trigger.
        /// Max exposure and acquisition time read ltpNeeded, so LTP must come before them.
        /// </summary>
        private void CalculateResults() {
            CalculatePixelResolution();
            CalculatePixelsNeeded();
            CalculateCamerasNeeded();
            CalculateCameraOverlap();
            CalculatePartialFrameWidth();
            CalculateLinesNeeded();
            CalculateLinesBeforeTrigger();
            CalculateMaxImageRows();

            CalculateLTRNeeded();
            CalculateLTPNeeded();
            CalculateMaxExposure();
            CalculateAcquisitionTime();
        }

        private void DisplayResults() {
            // The unit label follows the resolution unit selection, matching the conversion
            // applied below.
            String resUnits = "pix/" + resolutionUnits.ToString();

            // The period is rounded to 3 decimals for display only. The fields keep full
            // precision.
            results.AcquisitionSpeed = new AcquisitionSpeed(ltrNeeded, Math.Round(ltpNeeded, 3));
            results.CamerasNeeded = camerasNeeded;
            results.CameraOverlap = cameraOverlap;
            results.PartialFrameWidth = partialFrameWidth;
            results.LinesNeeded = linesNeeded;
            results.LinesBeforeTrigger = linesBeforeTrigger;
            results.MaxImageRows = maxImageRows;
            results.MaxExposureTime = Math.Round(maxExposure, 3);
            // 1/res is mm per pixel. That is converted into the units chosen in cmbResolutionUnits,
            // the unit on the label, and inverted back to pixels per unit. For example, 6 px/mm in
            // cm becomes 1 / (0.1667 / 10), which is 60 px/cm.
            results.PixelResolution = new PixelResolution(Math.Round(1 / ConvertFromMM(resolutionUnits, (1 / pixelResolutionX)), 3), Math.Round(1 / ConvertFromMM(resolutionUnits, (1 / pixelResolutionY)), 3), resUnits);

            results.PixelsNeeded = pixelsNeeded;
            results.AcquisitionTime = Math.Round(acquisitionTime, 3);
            resultProperties.SelectedObject = results;
            resultProperties.Refresh();
        }

        /// <summary>
        /// Maps the level to a multiplier. An enum value outside the three cases keeps the previous
        /// accuracy.
        /// </summary>
        private void CalculateSubPixelAccuracy() {
            switch (this.subPixelLevel) {
                case SubPixelLevel.None:
                    subPixelAccuracy = 1;
                    break;
                case SubPixelLevel.Half:
                    subPixelAccuracy = .5;
                    break;
                case SubPixelLevel.Tenth:
                    subPixelAccuracy = .1;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Feature size mode divides pixels per feature by the feature size. For example, 3 pixels
        /// over 0.5 mm gives 6 px/mm. Tolerance mode inverts the tolerance and scales it by the
        /// sub-pixel accuracy. For example, 0.1 mm at 1/2 pixel gives 10 × 0.5 = 5 px/mm.
        /// </summary>
        private void CalculatePixelResolution() {
            try {
                if (resolutionType == ResolutionType.MinFeatureSize) {
                    this.pixelResolutionX = featurePixelsX / featureSizeX;
                    this.pixelResolutionY = featurePixelsY / featureSizeY;
                } else {
                    this.pixelResolutionX = (1 / this.featureSizeX) * this.subPixelAccuracy;
                    this.pixelResolutionY = (1 / this.featureSizeY) * this.subPixelAccuracy;
                }
            } catch {}
            Console.WriteLine("Pixel res X: " + pixelResolutionX.ToString() + " pixels/mm");
            Console.WriteLine("Pixel res Y: " + pixelResolutionY.ToString() + " pixels/mm");
        }

        private void CalculatePixelsNeeded() {
            // The width in pixels is truncated, not rounded. For example, 6 px/mm across a 500 mm
            // width gives 3000.
            pixelsNeeded = (int)(pixelResolutionX * fovW);
            Console.WriteLine("Pixels needed: " + pixelsNeeded + " pixels");
        }

        private void CalculateCamerasNeeded() {
            try {
                // The division is done in double so that Ceiling rounds up. For example, 3000 /
                // 2000 = 1.5 gives 2 cameras, whereas integer division would give 1.
                camerasNeeded = (int)Math.Ceiling((double)pixelsNeeded / ccdPixels);
            } catch {}
            Console.WriteLine("Cameras needed: " + camerasNeeded + " cameras");
        }

        private void CalculateCameraOverlap() {
            // With more than one camera, overlap is the unused sensor width plus one feature in
            // pixels. For example, 2048 − 2000 + 3 = 51 pixels. A single camera needs no overlap.
            if (camerasNeeded > 1) {
                cameraOverlap = (int)Math.Ceiling(ccdWidth - ccdPixels + featurePixelsX); 
            } else {
                cameraOverlap = 0;
            }
        }

        private void CalculatePartialFrameWidth() {
            try {
                // Integer division gives each camera's share. For example, 3000 / 2 = 1500. A zero
                // camera count throws, and the catch leaves the previous width in place.
                partialFrameWidth = pixelsNeeded / camerasNeeded;
            }  catch {}
        }

        private void CalculateLinesNeeded() {
            // Rows along the motion direction use Math.Round, which rounds halves to even. For
            // example, 6 px/mm over 250 mm gives 1500 lines.
            linesNeeded = (int)Math.Round(pixelResolutionY * fovL);
            Console.WriteLine("Lines needed: " + linesNeeded + " pixels rows");
        }

        private void CalculateLinesBeforeTrigger() {
            // In continuous mode one feature's worth of rows, truncated to whole pixels, is kept
            // ahead of the trigger. Framed mode adds none.
            if (!continuous) {
                linesBeforeTrigger = 0;
            } else {
                linesBeforeTrigger = (int)featurePixelsY;
            }
        }

        private void CalculateMaxImageRows() {
            // Total rows a frame must hold. For example, 1500 lines plus 3 lines before trigger
            // gives 1503.
            maxImageRows = linesNeeded + linesBeforeTrigger;
        }

        /// <summary>
        /// Parts-based speeds become linear speed through the part pitch, which is length plus
        /// separation. For example, 60 parts/min with 100 mm parts 50 mm apart gives 9000 mm/min,
        /// then 150 mm/s. Parts/sec needs no time conversion. Unparsable text leaves speed at 0.
        /// </summary>
        private void CalculateSpeed() {
            try {
                double spd = Convert.ToDouble(this.txtSpeed.Text);

                switch (this.speedUnits) {
                    case LineScanCalculator.SpeedUnits.ppm:
                        double mmpm = spd * (this.fovL + this.seperation);
                        speed = ConvertToMMPS(SpeedUnits.mmpm, mmpm);
                        break;
                    case LineScanCalculator.SpeedUnits.pps:
                        speed = spd * (this.fovL + this.seperation);
                        break;
                    default:
                        speed = ConvertToMMPS(speedUnits, spd);
                        break;
                }
            } catch {
                speed = 0;
            }
        }

        private void CalculateLTRNeeded() {
            // Millimetres per second times pixels per millimetre gives lines per second. For
            // example, 150 × 6 = 900 Hz, truncated.
            ltrNeeded = (int)(speed * this.pixelResolutionY);
            Console.WriteLine("LTR: " + ltrNeeded + "hZ");
        }

        private void CalculateLTPNeeded() {
            try {
                // The period in milliseconds uses the untruncated rate. For example, 1000 / 900 ≈
                // 1.111 ms.
                ltpNeeded = (1000 / (speed * this.pixelResolutionY));
            } catch {}
            Console.WriteLine("LTP: " + ltpNeeded + "ms");
        }

        private void CalculateAcquisitionTime() {
            // Time to capture all rows. For example, 1.111 ms × 1500 lines ≈ 1666.7 ms.
            this.acquisitionTime = ltpNeeded * linesNeeded;
        }

        private void CalculateMaxExposure() {
            try {
                // Exposure is first limited to the time a feature takes to pass. For example, 0.5
                // mm at 150 mm/s gives 3.333 ms. It is then capped 0.01 ms below the line period,
                // which in the same example gives 1.101 ms.
                maxExposure = (1000 * (featureSizeY / speed));
                maxExposure = Math.Min(maxExposure, ltpNeeded - 0.01);            
            } catch {}
            Console.WriteLine("Max exposure: " + maxExposure + "ms");
        }
        #endregion

        #region Unit Conversions
        /// <summary>
        /// The factors are exact inch and foot definitions. An enum value outside the switch
        /// converts to 0.
        /// </summary>
        private double ConvertToMM(Units units, double val) {
            switch (units) {
                case Units.cm:
                    return val * 10;
                case Units.feet:
                    return val * 304.8;
                case Units.inches:
                    return val * 25.4;
                case Units.meters:
                    return val * 1000;
                case Units.mm:
                    return val;
                case Units.yards:
                    return val * 914.4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Inverse of ConvertToMM. DisplayResults uses it to express millimetres per pixel in the
        /// chosen unit.
        /// </summary>
        private double ConvertFromMM(Units units, double val) {
            switch (units) {
                case Units.cm:
                    return val / 10;
                case Units.feet:
                    return val / 304.8;
                case Units.inches:
                    return val / 25.4;
                case Units.meters:
                    return val / 1000;
                case Units.mm:
                    return val;
                case Units.yards:
                    return val / 914.4;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Only linear units convert directly. Parts-based units need the part pitch and throw
        /// CannotConvertException here, so CalculateSpeed handles them before calling. Per-minute
        /// values are divided by 60.
        /// </summary>
        private double ConvertToMMPS(SpeedUnits units, double val) {
            switch (units) {
                case SpeedUnits.fpm:
                    return ConvertToMM(Units.feet, val) / 60;
                case SpeedUnits.fps:
                    return ConvertToMM(Units.feet, val);
                case SpeedUnits.ips:
                    return ConvertToMM(Units.inches, val);
                case SpeedUnits.mmps:
                    return val;
                case SpeedUnits.mmpm:
                    return val / 60;
                default:
                    throw new CannotConvertException();
            }
        }

        /// <summary>
        /// Inverse of ConvertToMMPS, multiplying per-minute units by 60 and throwing for
        /// parts-based units.
        /// </summary>
        private double ConvertFromMMPS(SpeedUnits units, double val) {
            switch (units) {
                case SpeedUnits.fpm:
                    return ConvertFromMM(Units.feet, val) * 60;
                case SpeedUnits.fps:
                    return ConvertFromMM(Units.feet, val);
                case SpeedUnits.ips:
                    return ConvertFromMM(Units.inches, val);
                case SpeedUnits.mmps:
                    return val;
                case SpeedUnits.mmpm:
                    return val * 60;
                default:
                    throw new CannotConvertException();
            }
        }
        #endregion

        #region File Save & Event Handler
        private bool SaveXML(string filePath) {
            // File.Create overwrites an existing file. A file that cannot be created, or
            // serialization that fails, shows the save error, and an open stream is closed in
            // finally.
            FileStream newStream = null;
            LSCalcInputOutput inputOutput = new LSCalcInputOutput(this.inputs, this.results);

            try {
                newStream = File.Create(filePath);
                // create the serializer making sure to ignore extender namespace attributes
                XmlAttributeOverrides xOver = new XmlAttributeOverrides();
                // These attributes are applied to the Site and Container properties of Component.
                // Any serialized type derived from Component then omits those two properties,
                // which the serializer cannot write.
                XmlAttributes xAtts        = new XmlAttributes();
                xAtts.XmlIgnore                = true;
                xOver.Add(typeof(System.ComponentModel.Component), "Site",      xAtts);
                xOver.Add(typeof(System.ComponentModel.Component), "Container", xAtts);

                XmlSerializer s = new XmlSerializer(typeof(LSCalcInputOutput), xOver);
                // The file holds the inputs and results together as one LSCalcInputOutput
                // document.
                s.Serialize(newStream, inputOutput);
            } catch (Exception e) {
                MessageBox.Show(this, e.Message);
                MessageBox.Show(this, "The file could not be saved.",
                    "File save error.", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            } finally {
                if (newStream != null)
                    newStream.Close();
            }
            return true;
        }

        /// <summary>
        /// The file is laid out like GenerateClipBoardData's text but with the writer's default
        /// line ending. Every property is listed sorted by name under the INPUTS and OUTPUTS
        /// headings.
        /// </summary>
        private bool SaveText(string filePath) {
            TextWriter outStream = null;

            try {
                outStream = new StreamWriter(File.Create(filePath));
                outStream.WriteLine("Linescan Calculator Data");
                outStream.WriteLine();

                outStream.WriteLine("INPUTS");
                foreach (System.ComponentModel.PropertyDescriptor entry in System.ComponentModel.TypeDescriptor.GetProperties(inputs).Sort()) {
                    // Pads names to a 20-character column. A property name longer than 20 makes
                    // the count negative, which throws, and the catch reports a save error after a
                    // partial write.
                    String spaces = new string(' ', 20 - entry.Name.Length);
                    outStream.WriteLine("    " + entry.Name + spaces + entry.GetValue(inputs));
                }

                outStream.WriteLine();

                outStream.WriteLine("OUTPUTS");
                foreach (System.ComponentModel.PropertyDescriptor entry in System.ComponentModel.TypeDescriptor.GetProperties(results).Sort()) {
                    String spaces = new string(' ', 20 - entry.Name.Length);
                    outStream.WriteLine("    " + entry.Name + spaces + entry.GetValue(results));
                }
            } catch (Exception e) {
                MessageBox.Show(this, e.Message);
                MessageBox.Show(this, "The file could not be saved.",
                    "File save error.", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            } finally {
                if (outStream != null)
                    outStream.Close();
            }
            return true;
        }

        private bool SaveHTML(string filePath) {
            TextWriter outStream = null;

            try {
                // The output order is header, inputs table, outputs table, then footer. Each
                // property becomes one row, with its value written through string concatenation
                // and no HTML escaping.
                outStream = new StreamWriter(File.Create(filePath));
                // write header
                foreach (Object entry in htmlHeader) {
                    outStream.WriteLine(entry);
                }
                
                // write inputs
                foreach (Object entry in htmlTableInputs) {
                    outStream.WriteLine(entry);
                }

                foreach (System.ComponentModel.PropertyDescriptor entry in System.ComponentModel.TypeDescriptor.GetProperties(inputs).Sort()) {
                    outStream.WriteLine("<TR><TD BGCOLOR=\"#CCCCCC\">" + entry.Name + "</TD><TD BGCOLOR=\"#6699FF\">" + entry.GetValue(inputs) + "</TD></TR>");
                }
                // Closes the inputs table before the outputs table is opened.
                outStream.WriteLine("</TABLE>");

                outStream.WriteLine("<BR>");
                // write outputs
                foreach (Object entry in htmlTableOutputs) {
                    outStream.WriteLine(entry);
                }

                foreach (System.ComponentModel.PropertyDescriptor entry in System.ComponentModel.TypeDescriptor.GetProperties(results).Sort()) {
                    outStream.WriteLine("<TR><TD BGCOLOR=\"#CCCCCC\">" + entry.Name + "</TD><TD BGCOLOR=\"#6699FF\">" + entry.GetValue(results) + "</TD></TR>");
                }

                // write footer
                foreach (Object entry in htmlFooter) {
                    outStream.WriteLine(entry);
                }
                
            } catch (Exception e) {
                MessageBox.Show(this, e.Message);
                MessageBox.Show(this, "The file could not be saved.",
                    "File save error.", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            } finally {
                if (outStream != null)
                    outStream.Close();
            }
            return true;
        }

        /// <summary>
        /// Builds the same layout as SaveText with explicit CRLF line endings for pasting. If
        /// enumeration throws partway, the text built so far is still stored.
        /// </summary>
        private void GenerateClipBoardData() {
            // USE SPACES TO IDENTIFY COLUMNS
            string newline = "\r\n";
            System.Text.StringBuilder data = new System.Text.StringBuilder("Linescan Calculator Data" + newline);
            try {
                
                data.Append(newline);

                data.Append("INPUTS" + newline);
                foreach (System.ComponentModel.PropertyDescriptor entry in System.ComponentModel.TypeDescriptor.GetProperties(inputs).Sort()) {
                    String spaces = new string(' ', 20 - entry.Name.Length);
                    data.Append("    " + entry.Name + spaces + entry.GetValue(inputs) + newline);
                }

                data.Append(newline);

                data.Append("OUTPUTS" + newline);
                foreach (System.ComponentModel.PropertyDescriptor entry in System.ComponentModel.TypeDescriptor.GetProperties(results).Sort()) {
                    String spaces = new string(' ', 20 - entry.Name.Length);
                    data.Append("    " + entry.Name + spaces + entry.GetValue(results) + newline);
                }


            } catch {}
            // Replaces any earlier clipboard text, so each copy reflects the current inputs and
            // results.
            clipBoardData = data;
        }
        #endregion

        #region Email Client

        /// <summary>
        /// Subject and body are percent-escaped, and a null becomes empty. The address is appended
        /// as given. Process.Start hands the mailto URI to the shell, and a failure shows the
        /// address for manual sending.
        /// </summary>
        internal void OpenDefaultEmailClient(string address, string subject, string body) {
            string urlPath = "mailto:" + address;
            urlPath = urlPath + "?subject=" + Uri.EscapeDataString(subject ?? string.Empty);
            urlPath = urlPath + "&body=" + Uri.EscapeDataString(body ?? string.Empty);

            try {
                Process.Start(urlPath);
            } catch {
                MessageBox.Show("Sorry, your default email client could not be launched.\r\nPlease send your feedback to " + address + ".", "Error Opening Email Client");
            }
        }
        #endregion

        private void miExit_Click(object sender, System.EventArgs e) {
            // Closing the main form ends Application.Run and so exits the program.
            Close();
        }

        /// <summary>
        /// The about box gets the feedback address before it is shown modally over this form.
        /// </summary>
        private void miAbout_Click(object sender, System.EventArgs e) {
            AboutBox about = new AboutBox();
            
            about.FeedbackAddress = "feedback@linescan.example";
            about.ShowDialog(this);
        }
    }
}
