/*
 * Extends FormTemplate_2_3 with a tab control that holds one page and is anchored on all four
 * sides, so it stretches with the window. It also moves the inherited panels, buttons and status
 * bar to fit the larger client area.
 */
using System.Resources;
using System.Windows.Forms;
using System.Drawing;
using Galrivia.EasyTables.Template.Properties;

namespace Galrivia.EasyTables.Template {
	public class FormTemplate_3_6 : Galrivia.EasyTables.Template.FormTemplate_2_3 {
	public System.Windows.Forms.TabControl tabControl1;
		public System.Windows.Forms.TabPage tabPage1;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	public FormTemplate_3_6() {
		InitializeComponent();
	}

	protected override void Dispose(bool disposing ) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate_3_6));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelRight
			// 
			this.panelRight.Location = new System.Drawing.Point(452, 2);
			this.panelRight.Size = new System.Drawing.Size(78, 275);
			// 
			// buttonSave
			// 
			this.buttonSave.Location = new System.Drawing.Point(372, 0);
			// 
			// statusBarMain
			// 
			this.statusBarMain.Location = new System.Drawing.Point(0, 310);
			this.statusBarMain.Size = new System.Drawing.Size(532, 22);
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.Location = new System.Drawing.Point(3, 314);
			// 
			// panelBottom
			// 
			this.panelBottom.Location = new System.Drawing.Point(0, 280);
			this.panelBottom.Size = new System.Drawing.Size(530, 28);
			// 
			// buttonClose
			// 
			this.buttonClose.Location = new System.Drawing.Point(452, 0);
			// 
			// imageListMain
			// 
			this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
			this.imageListMain.Images.SetKeyName(0, "DataContainer_NewRecordHS.png");
			this.imageListMain.Images.SetKeyName(1, "DataContainer_MoveFirstHS.png");
			this.imageListMain.Images.SetKeyName(2, "DataContainer_MoveLastHS.png");
			this.imageListMain.Images.SetKeyName(3, "DataContainer_MoveNextHS.png");
			this.imageListMain.Images.SetKeyName(4, "DataContainer_MovePreviousHS.png");
			this.imageListMain.Images.SetKeyName(5, "DataContainer_MoveFirsHS.png");
			// 
			// tabControl1
			// 
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Location = new System.Drawing.Point(3, 106);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(449, 174);
			this.tabControl1.TabIndex = 10;
			// 
			// tabPage1
			// 
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(441, 148);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "tabPage1";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// FormTemplate_3_6
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(532, 332);
			this.Controls.Add(this.tabControl1);
			this.Name = "FormTemplate_3_6";
			this.Text = "FormTemplate_3_6";
			this.Controls.SetChildIndex(this.tabControl1, 0);
			this.Controls.SetChildIndex(this.panelRight, 0);
			this.Controls.SetChildIndex(this.panelBottom, 0);
			this.Controls.SetChildIndex(this.statusBarMain, 0);
			this.Controls.SetChildIndex(this.pictureBoxLogo, 0);
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	}
}
