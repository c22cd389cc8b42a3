/*
 * Saves and restores a form's layout between runs. On Load, outside the designer, afterLoad reads
 * the stored settings under the getLoadSaveIniName key and applies the form size and each nested
 * DataGridView's tuning. On FormClosed, the same walk writes these back into that dictionary
 * before TuningSaver persists it. Derived forms hook in through the virtual afterLoad,
 * beforeVisible, loadIni/saveIni and lng methods. Errors while loading or saving are shown in a
 * message box rather than thrown.
 */
#region Using directives

using System;

using System.Windows.Forms;
using System.Drawing;
using System.Data.OleDb;
using System.ComponentModel;
using System.Collections.Generic;

using Galrivia.EasyTables.Util;

#endregion

namespace Galrivia.EasyTables.Template
{
	public class FormTemplate_0_0 : Form
	{
		#region before Gui
	public System.Windows.Forms.ImageList imageListMain;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTemplate_0_0));
			this.imageListMain = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// imageListMain
			// 
			this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
			this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListMain.Images.SetKeyName(0, "DataContainer_NewRecordHS.png");
			this.imageListMain.Images.SetKeyName(1, "DataContainer_MoveFirstHS.png");
			this.imageListMain.Images.SetKeyName(2, "DataContainer_MoveLastHS.png");
			this.imageListMain.Images.SetKeyName(3, "DataContainer_MoveNextHS.png");
			this.imageListMain.Images.SetKeyName(4, "DataContainer_MovePreviousHS.png");
			this.imageListMain.Images.SetKeyName(5, "DataContainer_MoveFirsHS.png");
			// 
			// FormTemplate_0_0
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Name = "FormTemplate_0_0";
			this.Text = "FormTemplate_0_0";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTemplate00_FormClosed);
			this.Shown += new System.EventHandler(this.FormTemplate_0_0_Shown);
			this.Load += new System.EventHandler(this.FormTemplate00_Load);
			this.ResumeLayout(false);
		}
		#endregion

		#endregion
	
		#region before Gui
		// required designer variable
		private System.ComponentModel.IContainer components = null;

		public FormTemplate_0_0()
		{
			InitializeComponent();
		}
		
		private void FormTemplate00_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			saveIni();
		}

		/// <summary>
		/// Returns true when the form has no site, as at normal runtime, and otherwise the inverse
		/// of the site's DesignMode, so designer previews skip settings loading on Load.
		/// </summary>
		public bool isRuntimeMode()
		{
			if (this.Site != null) return ! this.Site.DesignMode; else return true;
		}

		protected virtual string getLoadSaveIniName()
		{
			// Uses the runtime type name, so a subclass such as FormTemplate_0_1 gets its own
			// settings key without overriding this.
			return GetType().Name;
		}
		
		public void loadIni()
		{
			try
			{
				// The stored settings must be loaded before the dictionary is fetched and applied
				// on the next line.
				TuningSaver.Load(getLoadSaveIniName());
				loadIni(TuningSaver.getDictionary(getLoadSaveIniName()));
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace + "\n\n" +  e.Message);
			}
		}

		protected virtual void loadIniForGrid(object theGrid)
		{
			DataGridView theDataGrid = theGrid as DataGridView;
			if (theDataGrid != null) Galrivia.EasyTables.Util.Util.gridTuningFromDictionary(theDataGrid, TuningSaver.getDictionary(getLoadSaveIniName()));
		}

		public void saveIni()
		{
			try
			{
				// The dictionary is filled first so that Save persists the current form size and
				// grid tuning.
				saveIni(TuningSaver.getDictionary(getLoadSaveIniName()));
				TuningSaver.Save(getLoadSaveIniName());
			}
			catch (Exception e)
			{
				MessageBox.Show(e.StackTrace + "\n\n" +  e.Message);
			}
		}

		protected virtual void loadIniForControl(Dictionary<string, string> theDictionary, Control theControl)
		{
			// Depth-first walk: each child's own children are visited before that child is checked
			// for being a DataGridView, so grids at any nesting depth are found, while the root
			// control passed in is never checked itself.
			foreach (Control control in theControl.Controls)
			{
				loadIniForControl(theDictionary, control);
				DataGridView theDataGrid = control as DataGridView;
				if (theDataGrid != null) Galrivia.EasyTables.Util.Util.gridTuningFromDictionary(theDataGrid, theDictionary);
			}
		}

		protected virtual void saveIniForControl(Dictionary<string, string> theDictionary, Control theControl)
		{
			foreach (Control control in theControl.Controls)
			{
				saveIniForControl(theDictionary, control);
				DataGridView theDataGrid = control as DataGridView;
				if (theDataGrid != null) Galrivia.EasyTables.Util.Util.gridTuningToDictionary(theDataGrid, theDictionary);
			}
		}

		protected virtual void saveIniForGrid(object theGrid)
		{
			DataGridView theDataGrid = theGrid as DataGridView;
			if (theDataGrid != null) Galrivia.EasyTables.Util.Util.gridTuningToDictionary(theDataGrid, TuningSaver.getDictionary(getLoadSaveIniName()));
		}

		protected virtual void loadIni(Dictionary<string, string> theDictionary)
		{
			Galrivia.EasyTables.Util.Util.formSizeFromDictionary(this, theDictionary);
			loadIniForControl(theDictionary, this);
		}
		
		protected virtual void saveIni(Dictionary<string, string> theDictionary)
		{
			Galrivia.EasyTables.Util.Util.formSizeToDictionary(this, theDictionary);
			saveIniForControl(theDictionary, this);
		}

		protected virtual void afterLoad()
		{
			loadIni();
		}
		
		private void FormTemplate00_Load(object sender, System.EventArgs e)
		{
			if (isRuntimeMode()) afterLoad();
		}
		
		protected virtual void beforeVisible()
		{
		}

		private void FormTemplate_0_0_Shown(object sender, System.EventArgs e)
		{
			if (isRuntimeMode())
			{
				beforeVisible();
			}
		}

		protected virtual string lng(string theValue)
		{
			return Common.lng(theValue);
		}
		
		#endregion
	}
}
