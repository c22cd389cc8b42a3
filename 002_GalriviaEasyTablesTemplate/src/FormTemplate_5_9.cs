/*
 * Derives from FormTemplate_4_5 without adding controls. It resizes the window, reloads the
 * inherited image list and SelectedIds from its own resources, and resets the z-order of the
 * inherited controls.
 */
using System.Resources;
using System.Windows.Forms;

namespace Galrivia.EasyTables.Template {
	public class FormTemplate_5_9 : Galrivia.EasyTables.Template.FormTemplate_4_5 {
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	public FormTemplate_5_9() {
		InitializeComponent();
	}

	protected override void Dispose(bool disposing ) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate_5_9));
			this.tabControlSelect.SuspendLayout();
			this.tabPageSelect1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).BeginInit();
			this.panelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// imageListMain
			// 
			this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
			this.imageListMain.Images.SetKeyName(0, "");
			this.imageListMain.Images.SetKeyName(1, "");
			this.imageListMain.Images.SetKeyName(2, "");
			this.imageListMain.Images.SetKeyName(3, "");
			this.imageListMain.Images.SetKeyName(4, "");
			this.imageListMain.Images.SetKeyName(5, "");
			// 
			// FormTemplate_5_9
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.ClientSize = new System.Drawing.Size(503, 273);
			this.Name = "FormTemplate_5_9";
			this.SelectedIds = ((System.Collections.ArrayList)(resources.GetObject("$this.SelectedIds")));
			this.Text = "FormTemplate_5_9";
			this.Controls.SetChildIndex(this.pictureBoxMain, 0);
			this.Controls.SetChildIndex(this.tabControlSelect, 0);
			this.Controls.SetChildIndex(this.buttonApply, 0);
			this.Controls.SetChildIndex(this.statusBarMain, 0);
			this.Controls.SetChildIndex(this.pictureBoxLogo, 0);
			this.Controls.SetChildIndex(this.panelBottom, 0);
			this.tabControlSelect.ResumeLayout(false);
			this.tabPageSelect1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).EndInit();
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
