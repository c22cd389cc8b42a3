/*
 * Selection dialog over the list form: subclasses put the choices on tabControlSelect pages and
 * collect ids in SelectedIds; Apply sets DialogResult to OK and closes, so a caller can tell Apply
 * from other ways of closing.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Galrivia.EasyTables.Template {
	/// <summary>
	/// Selection dialog: the pages of tabControlSelect hold the choice, Apply closes it with OK.
	/// </summary>
	public class FormTemplate_4_5 : Galrivia.EasyTables.Template.FormTemplate_1_4 {
	public System.Windows.Forms.TabControl tabControlSelect;
	public System.Windows.Forms.TabPage tabPageSelect1;
	public System.Windows.Forms.PictureBox pictureBoxMain;
	public System.Windows.Forms.Button buttonApply;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// Starts as an empty list, but the public setter accepts null.
	/// </summary>
	private ArrayList _SelectedIds = new ArrayList();

	public FormTemplate_4_5() {
		InitializeComponent();
	}

	/// <summary>
	/// Ids chosen in the dialog; may be null.
	/// </summary>
	public ArrayList SelectedIds {
		get { return _SelectedIds; }
		set { _SelectedIds = value; }
	}

	private void buttonApply_Click(object sender, EventArgs e) {
		// DialogResult is set before Close so ShowDialog returns OK.
		DialogResult = DialogResult.OK;
		Close();
	}

	protected override void Dispose(bool disposing ) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
			this.tabControlSelect = new System.Windows.Forms.TabControl();
			this.tabPageSelect1 = new System.Windows.Forms.TabPage();
			this.pictureBoxMain = new System.Windows.Forms.PictureBox();
			this.buttonApply = new System.Windows.Forms.Button();
			this.tabControlSelect.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControlSelect
			// 
			this.tabControlSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControlSelect.Controls.Add(this.tabPageSelect1);
			this.tabControlSelect.Location = new System.Drawing.Point(3, 40);
			this.tabControlSelect.Name = "tabControlSelect";
			this.tabControlSelect.SelectedIndex = 0;
			this.tabControlSelect.Size = new System.Drawing.Size(286, 178);
			this.tabControlSelect.TabIndex = 4;
			// 
			// tabPageSelect1
			// 
			this.tabPageSelect1.Location = new System.Drawing.Point(4, 22);
			this.tabPageSelect1.Name = "tabPageSelect1";
			this.tabPageSelect1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPageSelect1.Size = new System.Drawing.Size(278, 152);
			this.tabPageSelect1.TabIndex = 0;
			this.tabPageSelect1.Text = "Select";
			this.tabPageSelect1.UseVisualStyleBackColor = true;
			// 
			// pictureBoxMain
			// 
			this.pictureBoxMain.Location = new System.Drawing.Point(3, 3);
			this.pictureBoxMain.Name = "pictureBoxMain";
			this.pictureBoxMain.Size = new System.Drawing.Size(32, 32);
			this.pictureBoxMain.TabIndex = 5;
			this.pictureBoxMain.TabStop = false;
			// 
			// buttonApply
			// 
			this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonApply.Location = new System.Drawing.Point(214, 8);
			this.buttonApply.Name = "buttonApply";
			this.buttonApply.Size = new System.Drawing.Size(75, 23);
			this.buttonApply.TabIndex = 6;
			this.buttonApply.Text = "Apply";
			this.buttonApply.UseVisualStyleBackColor = true;
			this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
			// 
			// FormTemplate_4_5
			// 
			this.Controls.Add(this.tabControlSelect);
			this.Controls.Add(this.pictureBoxMain);
			this.Controls.Add(this.buttonApply);
			this.Name = "FormTemplate_4_5";
			this.Text = "FormTemplate_4_5";
			this.tabControlSelect.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
