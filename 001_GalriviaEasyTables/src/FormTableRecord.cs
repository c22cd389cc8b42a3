/*
 * Edits one T_MAIN row in a form with one labelled control per visible column of the table grid.
 * prepareToEdit finds the row by Id, or makes a new detached one, and builds the controls, each
 * tagged with its grid column and the property that holds its value. beforeSave converts each
 * editable control's value to its data column's type and collects it in _values. A bad value
 * cancels the save. save writes what beforeSave collected into the row, adds a new row to the
 * table and writes the data set out.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Одна запись таблицы: по элементу на видимую колонку грида таблицы; Tag элемента - TagControlInfo
    /// (колонка и свойство элемента со значением). Сохранение записывает файл таблицы.
    /// </summary>
    public class FormTableRecord : FormTemplate_1_2
    {
        private Panel panelFields;
        private System.ComponentModel.IContainer components = null;

        private DataSet _dataSet;
        private DataGridViewColumnCollection _columns;
        /// <summary>
        /// For a new record this row stays detached until save adds it to the table.
        /// </summary>
        private DataRow _row;
        /// <summary>
        /// Converted values from the last beforeSave, keyed by data column; save applies only
        /// these.
        /// </summary>
        private Dictionary<DataColumn, object> _values = new Dictionary<DataColumn, object>();

        public FormTableRecord(DataSet theDataSet, DataGridViewColumnCollection theColumns)
        {
            InitializeComponent();
            _dataSet = theDataSet;
            statusBarPanelMain2.Text = "";
            statusBarPanelMain3.Text = "";
            _columns = theColumns;
        }

        protected override void prepareToEdit()
        {
            base.prepareToEdit();
            replaceDataSet(bindingSourceMain, ref dataSetMain, _dataSet);
            bindingSourceMain.DataMember = "T_MAIN";
            DataTable aMain = dataSetMain.Tables["T_MAIN"];
            // NewRow raises TableNewRow, so the row gets an ID and CREATE_DT when FormTable's
            // handler is attached to this table.
            if (isNew()) _row = aMain.NewRow();
            else
                foreach (DataRow aRow in aMain.Rows)
                    if (aRow.RowState != DataRowState.Deleted && aRow["ID"].ToString().Equals(Id)) _row = aRow;
            if (_row == null) CvException.Abort();
            Text = dataSetMain.Tables["T_DATASOURCE"].Rows[0]["NAME"].ToString();

            // Fields are 26 pixels apart starting at 8, and labels sit 3 pixels lower to line up
            // with the control text.
            int aTop = 8;
            foreach (DataGridViewColumn aColumn in _columns)
            {
                if (!aColumn.Visible) continue;
                Label aLabel = new Label();
                aLabel.Text = aColumn.HeaderText;
                aLabel.AutoSize = true;
                aLabel.Location = new System.Drawing.Point(8, aTop + 3);
                panelFields.Controls.Add(aLabel);

                Control aControl;
                TagControlInfo aInfo = new TagControlInfo();
                aInfo._column = aColumn;
                // beforeSave reads the value back by reflection through this property name: Text
                // by default, Checked for check boxes.
                aInfo._propertyName = "Text";
                object aValue = _row[aColumn.DataPropertyName];
                if (aColumn is DataGridViewCheckBoxColumn)
                {
                    CheckBox aCheckBox = new CheckBox();
                    // DBNull or a non-bool value shows as unchecked.
                    aCheckBox.Checked = aValue is bool && (bool)aValue;
                    aCheckBox.Enabled = !aColumn.ReadOnly;
                    aCheckBox.CheckedChanged += new EventHandler(control_Changed);
                    aInfo._propertyName = "Checked";
                    aControl = aCheckBox;
                }
                else if (aColumn is DataGridViewComboBoxColumn)
                {
                    ComboBox aComboBox = new ComboBox();
                    // The combo box offers the column's known values, but it keeps the default
                    // editable style, so any text can be typed.
                    foreach (object aItem in ((DataGridViewComboBoxColumn)aColumn).Items) aComboBox.Items.Add(aItem);
                    aComboBox.Enabled = !aColumn.ReadOnly;
                    aControl = aComboBox;
                }
                else
                {
                    TextBox aTextBox = new TextBox();
                    // Button columns are shown read-only, and beforeSave skips them too.
                    aTextBox.ReadOnly = aColumn.ReadOnly || aColumn is DataGridViewButtonColumn;
                    aControl = aTextBox;
                }
                // The change handler is attached after the text is set, so filling the control
                // does not flag a change.
                if (aInfo._propertyName == "Text")
                {
                    aControl.Text = Convert.ToString(aValue);
                    aControl.TextChanged += new EventHandler(control_Changed);
                }
                aControl.Name = "control" + aColumn.Name;
                aControl.Tag = aInfo;
                aControl.Location = new System.Drawing.Point(140, aTop);
                aControl.Size = new System.Drawing.Size(290, 20);
                aControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                panelFields.Controls.Add(aControl);
                aTop += 26;
            }
            isNotLinkedDataChanged = false;
        }

        private void control_Changed(object sender, EventArgs e)
        {
            isNotLinkedDataChanged = true;
        }

        /// <summary>
        /// Every value must fit the type of its column (an empty text is no value).
        /// </summary>
        protected override bool beforeSave()
        {
            // The dictionary is cleared first, so values from an earlier failed attempt are not
            // kept.
            _values.Clear();
            foreach (Control aControl in panelFields.Controls)
            {
                TagControlInfo aInfo = aControl.Tag as TagControlInfo;
                // Labels carry no TagControlInfo; read-only and button columns are never written.
                if (aInfo == null || aInfo._column.ReadOnly || aInfo._column is DataGridViewButtonColumn) continue;
                DataColumn aDataColumn = _row.Table.Columns[aInfo._column.DataPropertyName];
                object aValue = aControl.GetType().GetProperty(aInfo._propertyName).GetValue(aControl, null);
                try
                {
                    // An empty string stores DBNull. For example, "12" for an Int32 column becomes
                    // 12, while "12a" throws a FormatException, which focuses the control, shows
                    // the error and cancels the save.
                    if ("".Equals(aValue)) _values[aDataColumn] = DBNull.Value;
                    else _values[aDataColumn] = Convert.ChangeType(aValue, aDataColumn.DataType);
                }
                catch (Exception e)
                {
                    // Only conversion failures are handled here; any other exception is rethrown.
                    if (!(e is FormatException || e is InvalidCastException || e is OverflowException)) throw;
                    aControl.Focus();
                    FormTable.showInputError(aInfo._column);
                    return false;
                }
            }
            return true;
        }

        protected override void save()
        {
            // Values are written before a detached new row is added, so the row enters the table
            // complete.
            foreach (KeyValuePair<DataColumn, object> aValue in _values) _row[aValue.Key] = aValue.Value;
            if (_row.RowState == DataRowState.Detached) _row.Table.Rows.Add(_row);
            base.save();
            DataSource.saveDataSetMain(dataSetMain);
            dataSetMain.AcceptChanges();
            isNotLinkedDataChanged = false;
            // Id takes the saved row's ID, which replaces csNewId after a new record is saved.
            Id = _row["ID"].ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fields panel takes the area above the bottom panel, and AutoScroll lets many fields
        /// run past its height.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelFields = new System.Windows.Forms.Panel();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelFields
            // 
            this.panelFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFields.AutoScroll = true;
            this.panelFields.Location = new System.Drawing.Point(3, 3);
            this.panelFields.Name = "panelFields";
            this.panelFields.Size = new System.Drawing.Size(454, 329);
            this.panelFields.TabIndex = 0;
            // 
            // panelBottom, buttonSave, buttonClose, pictureBoxLogo, bindingNavigatorMain
            // 
            this.panelBottom.Location = new System.Drawing.Point(3, 336);
            this.panelBottom.Size = new System.Drawing.Size(454, 28);
            this.buttonSave.Location = new System.Drawing.Point(296, 3);
            this.buttonClose.Location = new System.Drawing.Point(377, 3);
            this.pictureBoxLogo.Location = new System.Drawing.Point(3, 374);
            this.bindingNavigatorMain.Visible = false;
            // 
            // FormTableRecord
            // 
            this.ClientSize = new System.Drawing.Size(460, 394);
            this.Controls.Add(this.panelFields);
            this.Name = "FormTableRecord";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
