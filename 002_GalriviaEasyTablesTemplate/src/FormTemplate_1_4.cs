/*
 * Base list form: InitializeComponent creates dataSetMain and binds it through bindingSourceMain;
 * subclasses fill the data set and bind their controls to the binding source.
 */
using System.Windows.Forms;

namespace Galrivia.EasyTables.Template {
	/// <summary>
	/// Form over a list of records (dataSetMain through bindingSourceMain).
	/// </summary>
	public class FormTemplate_1_4 : Galrivia.EasyTables.Template.FormTemplate_0_1 {
	public System.Data.DataSet dataSetMain;
	public System.Windows.Forms.BindingSource bindingSourceMain;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	public FormTemplate_1_4() {
		InitializeComponent();
	}

	protected override void Dispose(bool disposing ) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.dataSetMain = new System.Data.DataSet();
			this.bindingSourceMain = new System.Windows.Forms.BindingSource(this.components);
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).BeginInit();
			this.SuspendLayout();
			// 
			// dataSetMain
			// 
			this.dataSetMain.DataSetName = "DataSetMain";
			// 
			// bindingSourceMain
			// 
			this.bindingSourceMain.DataSource = this.dataSetMain;
			// 
			// FormTemplate_1_4
			// 
			this.Name = "FormTemplate_1_4";
			this.Text = "FormTemplate_1_4";
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
