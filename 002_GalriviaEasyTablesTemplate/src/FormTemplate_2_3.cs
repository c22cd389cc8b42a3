/*
 * Record edit form inheriting the loading, saving and close prompt of FormTemplate_1_2, plus
 * panelRight anchored top, bottom and right, so it stretches with the height and keeps to the
 * right edge.
 */
using System.Windows.Forms;

namespace Galrivia.EasyTables.Template {
	/// <summary>
	/// Record edit form with a panel for commands on its right side.
	/// </summary>
	public class FormTemplate_2_3 : Galrivia.EasyTables.Template.FormTemplate_1_2 {
	public System.Windows.Forms.Panel panelRight;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	public FormTemplate_2_3() {
		InitializeComponent();
	}

	protected override void Dispose(bool disposing ) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
			this.panelRight = new System.Windows.Forms.Panel();
			this.SuspendLayout();
			// 
			// panelRight
			// 
			this.panelRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Right)));
			this.panelRight.Location = new System.Drawing.Point(212, 2);
			this.panelRight.Name = "panelRight";
			this.panelRight.Size = new System.Drawing.Size(78, 218);
			this.panelRight.TabIndex = 4;
			// 
			// FormTemplate_2_3
			// 
			this.Controls.Add(this.panelRight);
			this.Name = "FormTemplate_2_3";
			this.Text = "FormTemplate_2_3";
			this.ResumeLayout(false);

		}
	}
}
