/*
 * Base dialog: OK and Cancel are also the AcceptButton and CancelButton, so a click, Enter or
 * Escape closes it with their DialogResult.
 */
using System.Windows.Forms;

namespace Galrivia.EasyTables.Template {
	/// <summary>
	/// Dialog with OK and Cancel buttons; each closes it with its DialogResult.
	/// </summary>
	public class FormTemplate_0_8 : Galrivia.EasyTables.Template.FormTemplate_0_0 {
	public System.Windows.Forms.Button buttonOk;
	public System.Windows.Forms.Button buttonCancel;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	public FormTemplate_0_8() {
		InitializeComponent();
	}

	protected override void Dispose(bool disposing ) {
		// components is never assigned here, so this test is false and only the base form is
		// disposed.
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
			this.buttonOk = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// buttonOk
			// 
			this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOk.Location = new System.Drawing.Point(130, 244);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new System.Drawing.Size(75, 23);
			this.buttonOk.TabIndex = 100;
			this.buttonOk.Text = "OK";
			this.buttonOk.UseVisualStyleBackColor = true;
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(211, 244);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 101;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// FormTemplate_0_8
			// 
			this.AcceptButton = this.buttonOk;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Controls.Add(this.buttonOk);
			this.Controls.Add(this.buttonCancel);
			this.Name = "FormTemplate_0_8";
			this.Text = "FormTemplate_0_8";
			this.ResumeLayout(false);

		}
	}
}
