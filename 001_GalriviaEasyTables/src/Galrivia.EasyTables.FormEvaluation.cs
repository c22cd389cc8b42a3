/*
 * A fixed dialog that FormAgent.checkProtection shows when the protection check fails. Its
 * DialogResult decides whether the application starts. It becomes OK only after
 * FormRegistration.show returns true, and the close button sets Cancel. The buy link decrypts
 * FormAgent.csOrderPage and opens the result through Process.Start.
 */
namespace Galrivia.EasyTables
{
    using Galrivia.EasyTables.Util;
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;

    public class FormEvaluation : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button buttonRegistration;
        private System.Windows.Forms.Label labelEvaluation;
        private System.Windows.Forms.Button buttonRun;
        private System.Windows.Forms.Label label2;
        private LinkLabel linkLabelBuy;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        this.buttonRegistration = new System.Windows.Forms.Button();
        this.labelEvaluation = new System.Windows.Forms.Label();
        this.buttonRun = new System.Windows.Forms.Button();
        this.label2 = new System.Windows.Forms.Label();
        this.linkLabelBuy = new System.Windows.Forms.LinkLabel();
        this.SuspendLayout();
        // 
        // buttonRegistration
        // 
        this.buttonRegistration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonRegistration.Location = new System.Drawing.Point(285, 47);
        this.buttonRegistration.Name = "buttonRegistration";
        this.buttonRegistration.Size = new System.Drawing.Size(150, 23);
        this.buttonRegistration.TabIndex = 4;
        this.buttonRegistration.Text = "Input registration info";
        this.buttonRegistration.UseVisualStyleBackColor = true;
        this.buttonRegistration.Click += new System.EventHandler(this.buttonRegistration_Click);
        // 
        // labelEvaluation
        // 
        this.labelEvaluation.Dock = System.Windows.Forms.DockStyle.Top;
        this.labelEvaluation.Location = new System.Drawing.Point(0, 0);
        this.labelEvaluation.Name = "labelEvaluation";
        this.labelEvaluation.Size = new System.Drawing.Size(440, 44);
        this.labelEvaluation.TabIndex = 6;
        this.labelEvaluation.Text = "label1";
        this.labelEvaluation.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // buttonRun
        // 
        this.buttonRun.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.buttonRun.Location = new System.Drawing.Point(285, 74);
        this.buttonRun.Name = "buttonRun";
        this.buttonRun.Size = new System.Drawing.Size(150, 23);
        this.buttonRun.TabIndex = 8;
        this.buttonRun.Text = "Close EasyTables";
        this.buttonRun.UseVisualStyleBackColor = true;
        this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
        // 
        // label2
        // 
        this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.label2.AutoSize = true;
        this.label2.Location = new System.Drawing.Point(2, 79);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(240, 13);
        this.label2.TabIndex = 9;
        this.label2.Text = "You can legly evaluate this program only 15 days:";
        // 
        // linkLabelBuy
        // 
        this.linkLabelBuy.AutoSize = true;
        this.linkLabelBuy.Location = new System.Drawing.Point(2, 52);
        this.linkLabelBuy.Name = "linkLabelBuy";
        this.linkLabelBuy.Size = new System.Drawing.Size(53, 13);
        this.linkLabelBuy.TabIndex = 10;
        this.linkLabelBuy.TabStop = true;
        this.linkLabelBuy.Text = "Buy Now!";
        this.linkLabelBuy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelBuy_LinkClicked);
        // 
        // FormEvaluation
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(440, 102);
        this.Controls.Add(this.linkLabelBuy);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.buttonRun);
        this.Controls.Add(this.labelEvaluation);
        this.Controls.Add(this.buttonRegistration);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "FormEvaluation";
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Unregistered version";
        this.Load += new System.EventHandler(this.FormEvaluation_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

        }

        private System.ComponentModel.IContainer components = null;

        public FormEvaluation()
        {
            InitializeComponent();
            // Set after InitializeComponent so it replaces the designer placeholder text.
            labelEvaluation.Text = @"You are using unregistered version of " + Application.ProductName + ". If you find this software useful we would appreciate your registration."
                + "Thanks!";
        }

        private void FormEvaluation_Load(object sender, EventArgs e)
        {
            init();
        }

        private void init()
        {
            // Runs on Load, so the product name is prefixed to the designer title.
            Text = Application.ProductName + " - " + Text;
        }

        private void buttonRegistration_Click(System.Object sender, System.EventArgs e)
        {
            // A failed or cancelled registration leaves the dialog open, so the user can try again
            // or close.
            if (FormRegistration.show())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void buttonRun_Click(System.Object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void linkLabelBuy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                String controlCenter = FormAgent.csOrderPage;
                linkLabelBuy.LinkVisited = true;
                // Any failure, in decrypting or in starting the process, falls to the generic
                // message below.
                Process.Start(Encryptor.DecryptStr(controlCenter, 17));
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to open link that was clicked.");
            }
        }
    }
}
