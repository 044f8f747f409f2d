/*
 * A fixed-size dialog that takes its caption and title from its owner form and shows the
 * application's product version, with a link whose text is the feedback address. The owner must be
 * set before the form loads, and it must be a Form1. Clicking the link casts the owner and asks it
 * to open the default email client with the stored address, a subject of the owner's title plus "
 * Feedback", and an empty body. OK is both the accept and the cancel button, so Enter and Escape
 * both close the dialog.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace LineScanCalculator
{
    /// <summary>
    /// Shows the program's name and version, and the address that feedback goes to.
    /// </summary>
    public class AboutBox : System.Windows.Forms.Form
    {
        #region Private Fields
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblFeedback;
        private System.Windows.Forms.LinkLabel lnkFeedback;
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The click handler reads the address from this field, not from the link's text.
        /// </summary>
        private string feedbackAddress;
        #endregion

        #region Constructors
        public AboutBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #endregion Constructors

        /// <summary>
        /// The address that feedback goes to, shown on the link.
        /// </summary>
        public string FeedbackAddress {
            get { return feedbackAddress; }
            set {
                feedbackAddress = value;
                // Needs lnkFeedback to exist, which the constructor ensures by calling
                // InitializeComponent first.
                this.lnkFeedback.Text = value;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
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
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblFeedback = new System.Windows.Forms.Label();
            this.lnkFeedback = new System.Windows.Forms.LinkLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(288, 20);
            this.lblTitle.TabIndex = 0;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(16, 40);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(288, 16);
            this.lblVersion.TabIndex = 1;
            // 
            // lblFeedback
            // 
            this.lblFeedback.Location = new System.Drawing.Point(16, 72);
            this.lblFeedback.Name = "lblFeedback";
            this.lblFeedback.Size = new System.Drawing.Size(80, 16);
            this.lblFeedback.TabIndex = 2;
            this.lblFeedback.Text = "Feedback:";
            // 
            // lnkFeedback
            // 
            this.lnkFeedback.Location = new System.Drawing.Point(96, 72);
            this.lnkFeedback.Name = "lnkFeedback";
            this.lnkFeedback.Size = new System.Drawing.Size(208, 16);
            this.lnkFeedback.TabIndex = 3;
            this.lnkFeedback.TabStop = true;
            this.lnkFeedback.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkFeedback_LinkClicked);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.Location = new System.Drawing.Point(224, 104);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            // 
            // AboutBox
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(320, 142);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            this.lblTitle,
            this.lblVersion,
            this.lblFeedback,
            this.lnkFeedback,
            this.btnOK});
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About";
            this.Load += new System.EventHandler(this.AboutBox_Load);
            this.ResumeLayout(false);
        }
        #endregion

        #region event handlers
        private void AboutBox_Load(object sender, System.EventArgs e) {
            // The owner's title is the program's name.
            this.Text = "About " + this.Owner.Text;
            this.lblTitle.Text = this.Owner.Text;
            // Application.ProductVersion comes from the assembly's version attributes, not from
            // anything on this form.
            this.lblVersion.Text = "Version " + Application.ProductVersion;
        }

        private void lnkFeedback_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            ((Form1)this.Owner).OpenDefaultEmailClient(this.feedbackAddress, this.Owner.Text + " Feedback", string.Empty);
        }
        #endregion
    }
}
