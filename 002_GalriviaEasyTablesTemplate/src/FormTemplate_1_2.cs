/*
 * Record edit form: beforeRun takes Id from the parameters and calls prepareToEdit, and the Save
 * button, Delete and the closing prompt all end in save. saveIfChecked lets beforeSave veto and
 * sets IsChanged on success. On closing, pending edits are committed first and isDataChanged
 * decides whether to ask Yes/No/Cancel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Galrivia.EasyTables.Template {
	/// <summary>
	/// Edits one record: Id comes from InOutParams.Id (Common.csNewId or Common.ciNewId for a new
	/// one), prepareToEdit loads it, the Save button runs beforeSave and then save.
	/// </summary>
	public class FormTemplate_1_2 : Galrivia.EasyTables.Template.FormTemplate_0_1 {
	public System.Data.DataSet dataSetMain;
	public System.Windows.Forms.BindingSource bindingSourceMain;
	public System.Windows.Forms.Button buttonSave;
	protected System.Windows.Forms.BindingNavigator bindingNavigatorMain;
	protected System.Windows.Forms.ToolStripButton bindingNavigatorAddNewItem;
	protected System.Windows.Forms.ToolStripButton bindingNavigatorDeleteItem;
	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary>
	/// String or int key from InOutParams.Id; isNew compares it with Common.csNewId and
	/// Common.ciNewId.
	/// </summary>
	private object _Id = null;
	private bool _IsChanged = false;
	/// <summary>
	/// Changes the data set does not show (passwords, columns to be rebuilt on save).
	/// </summary>
	protected bool isNotLinkedDataChanged = false;

	public FormTemplate_1_2() {
		InitializeComponent();
	}

	public object Id {
		get { return _Id; }
		set { _Id = value; }
	}

	/// <summary>
	/// True once something was saved or deleted; Runner returns it.
	/// </summary>
	public bool IsChanged {
		get { return _IsChanged; }
		protected set { _IsChanged = value; }
	}

	public object getId() {
		return Id;
	}

	public bool isNew() {
		// Equals on the constants matches only a string "NEW_ID" or a boxed int -1; a long -1 or a
		// null Id is not new.
		return Common.csNewId.Equals(Id) || Common.ciNewId.Equals(Id);
	}

	public override bool beforeRun(Dictionary<InOutParams, object> theInOutParams) {
		if (!base.beforeRun(theInOutParams)) return false;
		// Id keeps its old value when the parameter is missing; prepareToEdit runs after this so
		// it loads that record.
		if (InOutParam.ContainsKey(InOutParams.Id)) Id = InOutParam[InOutParams.Id];
		prepareToEdit();
		return true;
	}

	/// <summary>
	/// Loads the record of Id into dataSetMain.
	/// </summary>
	protected virtual void prepareToEdit() {
	}

	/// <summary>
	/// Checks the record before save; false keeps it unsaved.
	/// </summary>
	protected virtual bool beforeSave() {
		return true;
	}

	protected virtual void save() {
		bindingSourceMain.EndEdit();
	}

	/// <summary>
	/// Binds theBindingSource (same DataMember) to the new data set, which replaces theDataSet.
	/// </summary>
	protected void replaceDataSet(BindingSource theBindingSource, ref DataSet theDataSet, DataSet theNewDataSet) {
		// DataMember is kept across the DataSource change so the binding points at the same table
		// name in the new data set.
		string aDataMember = theBindingSource.DataMember;
		theDataSet = theNewDataSet;
		theBindingSource.DataSource = theNewDataSet;
		theBindingSource.DataMember = aDataMember;
	}

	/// <summary>
	/// Asks, then deletes the current record and saves.
	/// </summary>
	public virtual void Delete() {
		if (bindingSourceMain.Current == null) {
			MessageBox.Show(ResourceLng.csMessageCanNotDeleteInfo, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		if (MessageBox.Show(string.Format(ResourceLng.csMessageDeletingInfo, Id), Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
			// Deleting skips beforeSave, so the record checks never block it.
			bindingSourceMain.RemoveCurrent();
			save();
			IsChanged = true;
		}
	}

	private bool saveIfChecked() {
		if (!beforeSave()) return false;
		save();
		IsChanged = true;
		return true;
	}

	private void buttonSave_Click(object sender, EventArgs e) {
		// Validate pushes the focused control's value into the binding first.
		Validate();
		saveIfChecked();
	}

	/// <summary>
	/// A row counts as changed only when a value differs from the saved one (a binding may write
	/// back the same value, or an empty text for a missing one).
	/// </summary>
	private bool isDataChanged() {
		// isNotLinkedDataChanged is checked first, since those changes leave no trace in the rows.
		if (isNotLinkedDataChanged) return true;
		foreach (DataTable aTable in dataSetMain.Tables)
			foreach (DataRow aRow in aTable.Rows) {
				if (aRow.RowState == DataRowState.Added || aRow.RowState == DataRowState.Deleted) return true;
				if (aRow.RowState == DataRowState.Modified)
					foreach (DataColumn aColumn in aTable.Columns) {
						object aOld = aRow[aColumn, DataRowVersion.Original], aNew = aRow[aColumn];
						// Unequal objects whose texts match count as unchanged (DBNull and "" both
						// give ""); byte arrays compare by reference, so a Modified byte[] column
						// counts as changed.
						if (!aOld.Equals(aNew) && (aNew is byte[] || aOld.ToString() != aNew.ToString())) return true;
					}
			}
		return false;
	}

	private void FormTemplate_1_2_FormClosing(object sender, FormClosingEventArgs e) {
		Validate();
		// EndEdit commits the current row so its RowState is set before isDataChanged checks it.
		bindingSourceMain.EndEdit();
		if (isDataChanged()) {
			DialogResult aResult = MessageBox.Show(ResourceLng.csMessageDataWasChangedSave, Text, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
			// No closes without saving; Yes closes only when beforeSave accepts.
			if (aResult == DialogResult.Cancel) e.Cancel = true;
			else if (aResult == DialogResult.Yes) e.Cancel = !saveIfChecked();
		}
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
			this.buttonSave = new System.Windows.Forms.Button();
			this.bindingNavigatorMain = new System.Windows.Forms.BindingNavigator(this.components);
			this.bindingNavigatorAddNewItem = new System.Windows.Forms.ToolStripButton();
			this.bindingNavigatorDeleteItem = new System.Windows.Forms.ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorMain)).BeginInit();
			this.bindingNavigatorMain.SuspendLayout();
			this.panelBottom.SuspendLayout();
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
			// panelBottom
			// 
			this.panelBottom.Controls.Add(this.buttonSave);
			this.panelBottom.Controls.Add(this.bindingNavigatorMain);
			// 
			// buttonSave
			// 
			this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonSave.Location = new System.Drawing.Point(130, 3);
			this.buttonSave.Name = "buttonSave";
			this.buttonSave.Size = new System.Drawing.Size(75, 23);
			this.buttonSave.TabIndex = 1;
			this.buttonSave.Text = "Save";
			this.buttonSave.UseVisualStyleBackColor = true;
			this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
			// 
			// bindingNavigatorMain
			// 
			this.bindingNavigatorMain.AddNewItem = this.bindingNavigatorAddNewItem;
			this.bindingNavigatorMain.BindingSource = this.bindingSourceMain;
			this.bindingNavigatorMain.CountItem = null;
			this.bindingNavigatorMain.DeleteItem = this.bindingNavigatorDeleteItem;
			this.bindingNavigatorMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.bindingNavigatorMain.Dock = System.Windows.Forms.DockStyle.None;
			this.bindingNavigatorMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.bindingNavigatorMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.bindingNavigatorAddNewItem,
			this.bindingNavigatorDeleteItem});
			this.bindingNavigatorMain.MoveFirstItem = null;
			this.bindingNavigatorMain.MoveLastItem = null;
			this.bindingNavigatorMain.MoveNextItem = null;
			this.bindingNavigatorMain.MovePreviousItem = null;
			this.bindingNavigatorMain.Location = new System.Drawing.Point(0, 2);
			this.bindingNavigatorMain.Name = "bindingNavigatorMain";
			this.bindingNavigatorMain.PositionItem = null;
			this.bindingNavigatorMain.TabIndex = 2;
			// 
			// bindingNavigatorAddNewItem
			// 
			this.bindingNavigatorAddNewItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.bindingNavigatorAddNewItem.Name = "bindingNavigatorAddNewItem";
			this.bindingNavigatorAddNewItem.Text = "+";
			this.bindingNavigatorAddNewItem.ToolTipText = "Add new";
			// 
			// bindingNavigatorDeleteItem
			// 
			this.bindingNavigatorDeleteItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.bindingNavigatorDeleteItem.Name = "bindingNavigatorDeleteItem";
			this.bindingNavigatorDeleteItem.Text = "x";
			this.bindingNavigatorDeleteItem.ToolTipText = "Delete";
			// 
			// FormTemplate_1_2
			// 
			this.Name = "FormTemplate_1_2";
			this.Text = "FormTemplate_1_2";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTemplate_1_2_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorMain)).EndInit();
			this.bindingNavigatorMain.ResumeLayout(false);
			this.bindingNavigatorMain.PerformLayout();
			this.panelBottom.ResumeLayout(false);
			this.panelBottom.PerformLayout();
			this.ResumeLayout(false);

		}
	}
}
