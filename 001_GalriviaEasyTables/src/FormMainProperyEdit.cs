/*
 * Edits one table definition: its single T_DATASOURCE row (name, data file name, comments, icon,
 * encryption flag and password) and its T_COLUMN rows, which are listed in a grid. beforeRun loads
 * dataSetDefault and dataSetConfig, which every later step reads. prepareToEdit then loads
 * dataSetMain from the configuration by Id, or seeds it from a copy of dataSetDefault, and
 * beforeVisible builds the grid's type combo box and headers. beforeSave validates the name,
 * password and file name. save then applies the column changes to the DataColumns of T_MAIN,
 * writes the data and configuration, and removes a data file left under an old name. Column
 * expressions are stored with column ids in brackets and shown to the user with column names, and
 * the grid handlers convert between the two forms.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Drawing;

using Galrivia.EasyTables.Util;
using Galrivia.EasyTables.Template;
#endregion

namespace Galrivia.EasyTables
{
	/// <summary>
	/// Inherits dataSetMain, bindingSourceMain, the bottom panel buttons and the load, save and
	/// access hooks from FormTemplate_1_2, and overrides those hooks here.
	/// </summary>
	public class FormMainProperyEdit : FormTemplate_1_2
	{
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.TextBox textBoxFileName;
		/// <summary>
		/// Filled by beforeRun. A copy of it seeds a new definition, and a column id found in it
		/// marks a default column, which cannot be deleted and whose cells are read-only except
		/// IS_VISIBLE.
		/// </summary>
		private System.Data.DataSet dataSetDefault;
		private System.Data.DataTable dataTable1;
		private System.Data.DataColumn dataColumn1;
		private System.Data.DataColumn dataColumn2;
		private System.Data.DataColumn dataColumn3;
		private System.Data.DataColumn dataColumn5;
		private System.Data.DataColumn dataColumn6;
        private System.Windows.Forms.TabControl tabControlDetail;
		private System.Windows.Forms.TabPage tabPageColumn;
		private System.Windows.Forms.TextBox textBoxComments;
		/// <summary>
		/// Filled by beforeRun. It supplies the T_COLUMN_TYPE rows used to look up a type's
		/// DATA_TYPE and FORMAT, and it receives the saved properties through
		/// DataSource.saveDataSetMainToConfig.
		/// </summary>
		private System.Data.DataSet dataSetConfig;
		private System.Windows.Forms.DataGridView dataGridViewColumn;
		private System.Windows.Forms.BindingNavigator bindingNavigatorColumn;

		private System.Windows.Forms.ToolStripButton toolStripButtonColumnAdd;
		private System.Windows.Forms.ToolStripButton toolStripButtonColumnDelete;
		private System.Windows.Forms.BindingSource bindingSourceColumn;




		private System.Data.DataTable dataTable2;
		private System.Data.DataColumn dataColumn7;
		private System.Data.DataColumn dataColumn8;
		private System.Data.DataColumn dataColumn9;
		private System.Data.DataColumn dataColumn10;
		private System.Data.DataColumn dataColumn11;
		private System.Data.DataColumn dataColumn12;
        private System.Windows.Forms.DataGridViewTextBoxColumn iDDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn nAMEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iDCOLUMNTYPEDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iSVISIBLEDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewCheckBoxColumn iSREADONLYDataGridViewCheckBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn cOMMENTSDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;

		private System.Data.DataColumn dataColumn13;
		private System.Data.DataColumn dataColumn14;
		private System.Data.DataColumn dataColumn15;
		private System.Data.DataColumn dataColumn16;
		private System.Data.DataColumn dataColumn17;
		private System.Data.DataColumn dataColumn18;
		private System.Data.DataColumn dataColumn19;
		private System.Data.DataColumn dataColumn20;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.Label labelFileName;
        private System.Windows.Forms.Button buttonSelectFile;

		private System.Data.DataColumn dataColumn21;
        private System.Windows.Forms.Button buttonSelectIcon;
        private System.Windows.Forms.PictureBox pictureBoxIcon;

		/// <summary>
		/// FILENAME as it was when prepareToEdit loaded the row. save compares it with the current
		/// value and removes the file under the old name after a rename.
		/// </summary>
		private string _oldFileName = "";
        /// <summary>
        /// Folder last used in the icon dialog. It is kept across sessions by loadIni and saveIni
        /// under the key iconInitialDirectory.
        /// </summary>
        private string _iconInitialDirectory = "";
		private System.Data.DataColumn dataColumn4;
        private ToolTip toolTip1;
		private System.Data.DataColumn dataColumn22;
        private System.Windows.Forms.GroupBox groupBoxIcon;
        private GroupBox groupBoxEncrypting;
        private CheckBox checkBoxEncryping;
        private Label labelPassword2;
        private Label labelPassword;
        private Button buttonPassword;
        private TextBox textBoxPassword2;
        private TextBox textBoxPassword;
        private Button buttonPassword2;
		private System.Data.DataColumn dataColumn23;
        private System.Data.DataColumn dataColumn24;
        private GroupBox groupBoxCommnets;
        private TabPage tabPage1;

		/// <summary>
		/// Maps column id to column name. It is rebuilt from the grid's rows on every expression
		/// conversion, so it always matches the current column names. Ids must be distinct, because
		/// Dictionary.Add throws on a repeated key.
		/// </summary>
		private Dictionary<string, string> _dictionaryColumnsIdAndNames = new Dictionary<string, string>(); 		
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The anchors are set after InitializeComponent so the bottom panel and the Save and Close
		/// buttons keep to the right and bottom edges on resize. The grid's KeyDown handler is
		/// attached here rather than in the designer code.
		/// </summary>
		public FormMainProperyEdit()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            this.panelBottom.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.buttonSave.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			dataGridViewColumn.KeyDown += new KeyEventHandler(dataGridViewColumn_KeyDown);
            this.statusBarPanelMain2.Text = "";
            this.statusBarPanelMain3.Text = "";
		}

        /// <summary>
        /// Reads the base tuning first, then the icon folder; saveIni writes them back in the same
        /// order.
        /// </summary>
        protected override void loadIni(Dictionary<string, string> theDictionary)
        {
            base.loadIni(theDictionary);
            _iconInitialDirectory = Util.Util.getTuningFromDictionary(theDictionary, "iconInitialDirectory");
        }
        protected override void saveIni(Dictionary<string, string> theDictionary)
        {
            base.saveIni(theDictionary);
            Util.Util.setTuningToDictionary(theDictionary, "iconInitialDirectory", _iconInitialDirectory);
        }

		/// <summary>
		/// Both data sets must be loaded before base.beforeRun runs, because later steps read them.
		/// Any exception shows the message and stack trace, and the method returns false without
		/// calling the base.
		/// </summary>
		public override bool beforeRun(Dictionary<InOutParams, object> theInOutParams)
		{
			//
			// Загружаем списки //
			//
			try 
			{
				Cv.loadDefaultDataSource(dataSetDefault);
				Cv.loadConfigDataSource(dataSetConfig);
				return base.beforeRun(theInOutParams);
			} 
			catch (Exception ex) 
			{
				MessageBox.Show(Cv.lng(Cv.csErrorLoadingDefault) +"\n"+ ex.Message +"\n"+ ex.StackTrace, Cv.lng(Cv.csError), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Checks run in this order: name, then password, then file name. The first check that
		/// fails focuses its box, shows a message and returns false.
		/// </summary>
		protected override bool beforeSave()
		{
            string passwordString = "";
			// Row 0 is the edited definition; loadDataSetMain creates exactly one such row for a
			// new definition.
			DataRow rowProp = dataSetMain.Tables["T_DATASOURCE"].Rows[0];
			// The bound Name box writes an empty text rather than no value.
			if (rowProp.IsNull("NAME") || rowProp["NAME"].ToString().Length == 0) 
			{
				textBoxName.Focus();	
				MessageBox.Show(Cv.lng(Cv.csErrorNameIsAbsent));
				return false;
			}
            //
            // Пароль //
            //
            if (!rowProp.IsNull("IS_ENCRYPT") && (bool)rowProp["IS_ENCRYPT"])
            {
                // Both password boxes upper-case their input, so typing abc in one and ABC in the
                // other still matches. The value is trimmed before both the empty check and the
                // comparison.
                passwordString = textBoxPassword.Text.Trim();
                if (string.IsNullOrEmpty(passwordString))
                {
                    textBoxPassword.Focus();	
                    MessageBox.Show(Cv.lng(Cv.csErrorPasswordIsInvalid));
                    return false;
                }
                if (!passwordString.Equals(textBoxPassword2.Text.Trim())) 
                {
                    textBoxPassword2.Focus();	
                    MessageBox.Show(Cv.lng(Cv.csErrorPasswordAreDifferent));
                    return false;
                }
                
                // PASSWORD is re-encrypted only while IS_ENCRYPT is true. With encryption off, the
                // stored PASSWORD is left as it was.
                rowProp["PASSWORD"] = Encryptor.EncryptStr(passwordString, Cv.ciEcryptKey);
            }
			//
			// Проверяем корректность имени файла //
			//
			if (rowProp.IsNull("FILENAME")) rowProp["FILENAME"] = rowProp["NAME"] + ".xml";
			// An empty FILENAME was filled from NAME first, so a table named Books gets Books.xml.
			string fileName = rowProp["FILENAME"].ToString();
			// The name is checked before .xml is appended. Books passes and becomes Books.xml,
			// while a name already ending in .XML is kept as typed.
			if (!Cv.isCorrectFileName(fileName)) 
			{
				textBoxFileName.Focus();	
				MessageBox.Show(Cv.lng(Cv.csErrorFileNameIsDad));
				return false;
			}
			if (!fileName.EndsWith(".xml", StringComparison.InvariantCultureIgnoreCase)) fileName = fileName + ".xml";
			// The final name is stored in the short form Cv.getDataShortFileNameIfPossible
			// returns, and save compares that stored value with _oldFileName.
			rowProp["FILENAME"] = Cv.getDataShortFileNameIfPossible(fileName);
			return true;
		}

		/// <summary>
		/// The order matters. T_MAIN must gain or lose its DataColumns before the data set is
		/// written, and AcceptChanges must come after saveColumnsToMain, because that method
		/// decides what to do from each T_COLUMN row's RowState.
		/// </summary>
		protected override void save()
		{
			base.save();
			DataRow rowProp = dataSetMain.Tables["T_DATASOURCE"].Rows[0];
			if (isNew())
			{
				// A new definition gets a fresh id in ID_DATASOURCE_TYPE only when that field is
				// empty.
				if (rowProp.IsNull("ID_DATASOURCE_TYPE")) rowProp["ID_DATASOURCE_TYPE"] = Cv.getNewId();
			}
			//
			// Сохраняем структуру колонок //
			//
			saveColumnsToMain();
			//
			// Сохраняем основной набор данных //
			//
			DataSource.saveDataSetMain(dataSetMain);
			//
			// Сохраняем свойства основного набора данных в конфигурацию //
			//
			DataSource.saveDataSetMainToConfig(dataSetConfig, dataSetMain);
			//
			// Указываем, что изменения сохранены //
			//
			isNotLinkedDataChanged = false;
			// Clears the Added, Modified and Deleted states. A later save then does not re-apply
			// the same column changes to T_MAIN.
			dataSetMain.AcceptChanges();
			dataSetConfig.AcceptChanges();
			//
			// Удаляем прежний файл, если имя файла изменилось //
			//
			if (isNew()) 
			{
				Id = rowProp["ID"].ToString();
			}
			else
			{
				// The comparison ignores case, so changing only the case of the name deletes
				// nothing. A file under the old name is backed up through
				// FormOptions.makeBackupDeleted before it is deleted; a new definition has no old
				// file to remove.
				if (!_oldFileName.Equals(rowProp["FILENAME"].ToString(), StringComparison.InvariantCultureIgnoreCase))
				{
					if (File.Exists(Cv.getDataFullFileName(_oldFileName)))
					{
                        FormOptions.makeBackupDeleted(Cv.getDataFullFileName(_oldFileName));
						File.Delete(Cv.getDataFullFileName(_oldFileName));
					}
				}
			}
			checkAccessToControls();
		}

		/// <summary>
		/// Runs for a Modified T_COLUMN row and compares the original type id with the current one.
		/// Two type ids that share the same DATA_TYPE need no conversion. For a real change the
		/// user confirms; Cancel calls CvException.Abort. OK replaces references to the column with
		/// Null in every expression, converts the stored values through DataTransformation, and
		/// clears IS_COMBOBOX and DEFAULT_VALUE, which may not suit the new type.
		/// </summary>
		private void saveColumnsToMainWhenDataTypeChanged(DataRow theRow)
		{
			if (theRow["ID_COLUMN_TYPE", DataRowVersion.Original] != theRow["ID_COLUMN_TYPE"])
			{
				DataRow rowColumnTypeOld = Cv.getColumnTypeRowById(dataSetConfig, theRow["ID_COLUMN_TYPE", DataRowVersion.Original].ToString());
				string typeNameOld = rowColumnTypeOld["DATA_TYPE"].ToString();
				DataRow rowColumnTypeNew = Cv.getColumnTypeRowById(dataSetConfig, theRow["ID_COLUMN_TYPE"].ToString());
				string typeNameNew = rowColumnTypeNew["DATA_TYPE"].ToString();
				if (!typeNameOld.Equals(typeNameNew, StringComparison.InvariantCultureIgnoreCase))
				{
					if (MessageBox.Show(string.Format(Cv.lng(Cv.csWarningDataTypeChanged), theRow["NAME"].ToString()), Cv.lng(Cv.csWarning), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel) CvException.Abort(); 
					else 
					{
						expressionCheckBeforeDeleteColumnInGrid(theRow["ID"].ToString());
						expressionCheckBeforeDeleteColumnInTable(theRow["ID"].ToString(), dataSetMain.Tables["T_MAIN"]);
						DataTransformation.ChangeColumnTypeInTable(dataSetMain.Tables["T_MAIN"], theRow["ID"].ToString(), typeNameOld, typeNameNew);
						theRow["IS_COMBOBOX"] = false;	// после изменения типа может оказаться ненужной
						theRow["DEFAULT_VALUE"] = System.DBNull.Value;
					}
				}
			}
		}	

		/// <summary>
		/// Brings the DataColumns of T_MAIN in line with the pending T_COLUMN edits. An Added row
		/// creates a DataColumn named by the column id, unless one already exists, typed by
		/// Type.GetType of its type's DATA_TYPE. A Deleted row removes that DataColumn. A Modified
		/// row may convert the column's data.
		/// </summary>
		private void saveColumnsToMain()
		{
			DataTable dataTableMain = dataSetMain.Tables["T_MAIN"];
			DataTable dataTableColumn = dataSetMain.Tables["T_COLUMN"];
			foreach (DataRow rowColumn in dataTableColumn.Rows)
			{
				if (rowColumn.RowState == DataRowState.Added) 
				{
					if (!dataTableMain.Columns.Contains(rowColumn["ID"].ToString()))
					{
						DataColumn newDataColumn = new DataColumn(rowColumn["ID"].ToString());
						DataRow rowColumnType = Cv.getColumnTypeRowById(dataSetConfig, rowColumn["ID_COLUMN_TYPE"].ToString());
						newDataColumn.DataType = Type.GetType(rowColumnType["DATA_TYPE"].ToString());
						dataTableMain.Columns.Add(newDataColumn);
					}
				}
				else if (rowColumn.RowState == DataRowState.Deleted)
				{
					// A deleted row has no current version, so its id is read from the Original
					// version.
					string strColumnId = rowColumn["ID", DataRowVersion.Original].ToString();
					if (dataTableMain.Columns.Contains(strColumnId))
					{
						// Expressions of other columns that mention this one are turned to Null
						// first, so T_MAIN keeps no expression naming the removed column.
						expressionCheckBeforeDeleteColumnInTable(strColumnId, dataTableMain);
						dataTableMain.Columns.Remove(strColumnId);
					}
				}
				else if (rowColumn.RowState == DataRowState.Modified) 
				{
					saveColumnsToMainWhenDataTypeChanged(rowColumn);
				}
				if (rowColumn.RowState != DataRowState.Deleted)
				{
					// The id is compared case-sensitively with the upper-cased type constants. A
					// Time column keeps IS_SELECTING false, and Time, Date and DateTime columns
					// keep IS_COMBOBOX false.
					if (rowColumn["ID_COLUMN_TYPE"].ToString().Equals(Cv.csColumnTypeId_Time.ToUpper()) && !rowColumn.IsNull("IS_SELECTING"))
					{
						if ((bool)rowColumn["IS_SELECTING"]) rowColumn["IS_SELECTING"] = false;
					}
					if ((rowColumn["ID_COLUMN_TYPE"].ToString().Equals(Cv.csColumnTypeId_Time.ToUpper()) ||
						rowColumn["ID_COLUMN_TYPE"].ToString().Equals(Cv.csColumnTypeId_Date.ToUpper()) ||
						rowColumn["ID_COLUMN_TYPE"].ToString().Equals(Cv.csColumnTypeId_DateTime.ToUpper())) && 
						!rowColumn.IsNull("IS_COMBOBOX"))
					{
						if ((bool)rowColumn["IS_COMBOBOX"]) rowColumn["IS_COMBOBOX"] = false;
					}
				}
			}
		}

		/// <summary>
		/// When the definition is not new, it is loaded from the configuration by Id. When it is
		/// new, or that load returns false, the result is a copy of dataSetDefault with one
		/// T_DATASOURCE row carrying a new ID.
		/// </summary>
		private DataSet loadDataSetMain()
		{
			//
			// Загружаем основной набор данных				
			//
			DataSet dataSetResult = null;
			if (!isNew())
			{
				dataSetResult = new DataSet();
				if (!DataSource.loadDataSetMainFromConfig(dataSetConfig, dataSetResult, Id))
				{
					dataSetResult = null;
				}
			}			
			if (dataSetResult == null) 
			{
				dataSetResult = dataSetDefault.Copy();
				DataRow newRow = dataSetResult.Tables["T_DATASOURCE"].NewRow();
				newRow["ID"] = Cv.getNewId();
				dataSetResult.Tables["T_DATASOURCE"].Rows.Add(newRow);
				// The seeded row is accepted so it counts as unchanged. Only the user's later
				// edits then show as changes.
				dataSetResult.AcceptChanges();
			}
			return dataSetResult;
		}

		protected override void prepareToEdit()
		{
			base.prepareToEdit();
			// bindingSourceColumn is rebound after replaceDataSet, because the grid must show
			// T_COLUMN of the newly loaded set.
			replaceDataSet(bindingSourceMain, ref dataSetMain, loadDataSetMain());
			//
			_oldFileName = dataSetMain.Tables["T_DATASOURCE"].Rows[0]["FILENAME"].ToString();
			prepareToEditIcon();
			dataGridViewColumn.AutoGenerateColumns = true;
			bindingSourceColumn.DataSource = dataSetMain;
			bindingSourceColumn.DataMember = "T_COLUMN";
			dataGridViewColumn.DataSource = bindingSourceColumn;
			// Rows whose ID is the literal ID are hidden. The id-to-name dictionary, built from
			// this filtered list, never contains them either.
			bindingSourceColumn.Filter = "ID<>'ID'";	// отфильтровываем служебную колонку
			// A new definition starts with one default column already in the grid.
			if (isNew()) toolStripButtonColumnAdd_Click(null, null);
            //
            // Пароль
            //
            string txt = dataSetMain.Tables["T_DATASOURCE"].Rows[0]["PASSWORD"].ToString();
            if (!string.IsNullOrEmpty(txt))
            {
                txt = Encryptor.DecryptStr(txt, Cv.ciEcryptKey);
            }
            // Setting these texts fires textBoxPassword_TextChanged, which sets
            // isNotLinkedDataChanged. The flag is cleared after this, so a freshly loaded form
            // does not count as changed.
            textBoxPassword.Text = txt;
            textBoxPassword2.Text = txt;
			//
			isNotLinkedDataChanged = false;
		}

        /// <summary>
        /// Decodes the ICON bytes of the current row into both the form icon and the preview
        /// picture. When the row has no icon, both are cleared; with no current row, nothing
        /// changes.
        /// </summary>
        protected void prepareToEditIcon()
        {
			DataRowView theRow = bindingSourceMain.Current as DataRowView;
            if (theRow != null) 
            {
                Icon theIcon = Cv.getIconFromField(theRow.Row, "ICON");
                if (theIcon != null)
                {
                    this.Icon = theIcon;
                    pictureBoxIcon.Image = theIcon.ToBitmap();
                }
                else
                {
                    this.Icon = null;
                    pictureBoxIcon.Image = null;
                }
            }
        }


		/// <summary>
		/// Only one T_DATASOURCE row is ever edited here, so the main navigator's add and delete
		/// items are hidden.
		/// </summary>
		protected override void checkAccessToControls()
		{
			base.checkAccessToControls();
			bindingNavigatorAddNewItem.Visible = false;
			bindingNavigatorDeleteItem.Visible = false;
            checkAccessToPassword();
		}

        /// <summary>
        /// Follows the check box rather than the row. When keylogger protection is on in
        /// FormOptions, the password text boxes are disabled and the two buttons are enabled, so a
        /// password can then only be entered through the mouse dialog.
        /// </summary>
        private void checkAccessToPassword()
        {
            bool isEn = checkBoxEncryping.Checked;
            this.labelPassword.Enabled = isEn;
            this.labelPassword2.Enabled = isEn;
            this.buttonPassword.Enabled = false;
            this.buttonPassword2.Enabled = false;
            this.textBoxPassword.Enabled = isEn;
            this.textBoxPassword2.Enabled = isEn;
            if (isEn && FormOptions.passwordProtectFromKeyloggers())
            {
                this.buttonPassword.Enabled = true;
                this.buttonPassword2.Enabled = true;
                this.textBoxPassword.Enabled = false;
                this.textBoxPassword2.Enabled = false;
            }
        }

		/// <summary>
		/// Works on a copy of T_COLUMN_TYPE, so the added NAME_NAT column never reaches
		/// dataSetConfig. Each NAME_NAT is the localized text for the key csColumnTypeLng plus the
		/// type id. Rows whose IS_USED is false are filtered out, and the rest are sorted by the
		/// localized name.
		/// </summary>
		private BindingSource getUsedColumnTypes()
		{
			DataTable theTable = dataSetConfig.Tables["T_COLUMN_TYPE"].Copy();
			DataColumn columnNatName = new DataColumn("NAME_NAT", typeof(string));
			theTable.Columns.Add(columnNatName);
			foreach (DataRow row in theTable.Rows)
			{
				row["NAME_NAT"] = Cv.lng(Cv.csColumnTypeLng + row["ID"].ToString());
			}
			theTable.AcceptChanges();
			BindingSource theResult = new BindingSource();
			theResult.DataSource = theTable;
			theResult.Filter = "IS_USED<>false";
			theResult.Sort = "NAME_NAT";
			return theResult;
		}

		protected override void beforeVisible()
		{
			base.beforeVisible();
			DataGridViewComboBoxColumn dataGridViewComboBoxColumn;
			if (dataGridViewColumn.Columns == null) return;
            //
            // Формируем комбобокс //
            //
			if (!dataGridViewColumn.Columns.Contains("COLUMN_TYPE"))
			{
				dataGridViewComboBoxColumn = new DataGridViewComboBoxColumn();
				dataGridViewComboBoxColumn.DataSource = getUsedColumnTypes();
				// The drop-down shows at most 20 entries. For example, 7 type rows give 7 and 35
				// give 20; the count is taken from the whole copied table.
				dataGridViewComboBoxColumn.MaxDropDownItems = Math.Min(20, ((DataTable)((BindingSource)dataGridViewComboBoxColumn.DataSource).DataSource).Rows.Count);
				dataGridViewComboBoxColumn.ValueMember = "ID";
				dataGridViewComboBoxColumn.DisplayMember = "NAME_NAT";
				dataGridViewComboBoxColumn.Name = "COLUMN_TYPE";
				dataGridViewComboBoxColumn.DataPropertyName = "ID_COLUMN_TYPE";
				dataGridViewComboBoxColumn.DisplayStyleForCurrentCellOnly = true;
				// The combo column is inserted only once, at position 2. It stores the type id in
				// ID_COLUMN_TYPE and shows its NAME_NAT.
				dataGridViewColumn.Columns.Insert(2, dataGridViewComboBoxColumn);
			}
            //
            // Заголовки и видимость колонок //
            //
			foreach (DataGridViewColumn theCol in dataGridViewColumn.Columns)
			{
                if (theCol != null)
                {
                    // Programmatic sort mode stops header clicks from re-sorting the grid. The raw
                    // ID_COLUMN_TYPE column is hidden because the combo column shows it, FORMAT
                    // gets a header but stays hidden, and any column not named here is hidden.
                    theCol.SortMode = DataGridViewColumnSortMode.Programmatic;
                    if (theCol.Name == "ID") theCol.Visible = false;
                    else if (theCol.Name == "NAME") theCol.HeaderText = Cv.lng(Cv.csColumn_Name);
                    else if (theCol.Name == "ID_COLUMN_TYPE") theCol.Visible = false;
                    else if (theCol.Name == "IS_READONLY") theCol.HeaderText = Cv.lng(Cv.csColumn_IsReadonly);
                    else if (theCol.Name == "IS_VISIBLE") theCol.HeaderText = Cv.lng(Cv.csColumn_IsVisible);
                    else if (theCol.Name == "COMMENTS") theCol.HeaderText = Cv.lng(Cv.csColumn_Comments);
                    else if (theCol.Name == "COLUMN_TYPE") theCol.HeaderText = Cv.lng(Cv.csColumn_Type);
                    else if (theCol.Name == "IS_SELECTING") theCol.HeaderText = Cv.lng(Cv.csColumn_IsSelecting);
                    else if (theCol.Name == "DEFAULT_VALUE") theCol.HeaderText = Cv.lng(Cv.csColumn_DefaultValue);
                    else if (theCol.Name == "IS_COMBOBOX") theCol.HeaderText = Cv.lng(Cv.csColumn_IsComboBox);
                    else if (theCol.Name == "EXPRESSION") theCol.HeaderText = Cv.lng(Cv.csColumn_Expression);
                    else if (theCol.Name == "FORMAT") 
                    {
                        theCol.HeaderText = Cv.lng(Cv.csColumn_Format);
                        theCol.Visible = false;
                    }
                    else theCol.Visible = false;
                }
			}

			// Stored grid tuning for this form's ini name is applied after the defaults above.
			Util.Util.gridTuningFromDictionary(dataGridViewColumn, Galrivia.EasyTables.Template.TuningSaver.getDictionary(this.getLoadSaveIniName()));

			// Sorts newest first. A column just added, stamped with the current time, therefore
			// appears at the top.
			bindingSourceColumn.Sort = "CREATE_DT DESC";

			initDataGridRows();
		}

		protected void fillNewColumnRowByDefaultValues(DataRow theRow)
		{
			// Every new column starts as a visible, editable, string-typed column with the
			// localized default name and no selection or combo box.
			theRow["ID"] = Cv.getNewId();
			theRow["NAME"] = Cv.lng(Cv.csNewColumnName);
			theRow["IS_READONLY"] = false;
			theRow["IS_VISIBLE"] = true;
			theRow["IS_SELECTING"] = false;
			theRow["IS_COMBOBOX"] = false;
			theRow["ID_COLUMN_TYPE"] = Cv.csColumnTypeId_String;
			theRow["CREATE_DT"] = DateTime.Now;
		}

		private void dataGridViewColumn_KeyDown(object sender, KeyEventArgs e)
		{
			DataRowView theRow = (bindingSourceColumn.Current as DataRowView);
			// Pressing Down on the last row offers to add a column, Insert adds one without
			// asking, and Delete goes through the normal delete confirmation.
			if (e.KeyCode == Keys.Down)
			{
				if (bindingSourceColumn.IndexOf(theRow) == (bindingSourceColumn.Count - 1))
				{
					if (MessageBox.Show(Cv.lng(Cv.csAdd) +" ?", "EasyTables", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						toolStripButtonColumnAdd_Click(sender, null);
						e.Handled = true;
					}
				}
			}
			else if (e.KeyCode == Keys.Insert) 
			{
				toolStripButtonColumnAdd_Click(sender, null);
				e.Handled = true;
			} 
			else if (e.KeyCode == Keys.Delete) 
			{
				toolStripButtonColumnDelete_Click(sender, null);
				e.Handled = true;
			}
		}

		protected virtual void gotoColumnId(object theValue)
		{
			// Moves the grid's current row to the row whose ID equals the given value.
			Util.Util.gotoIdInDataGridView(dataGridViewColumn, "ID", theValue, -1);
		}

		private void toolStripButtonColumnAdd_Click(object sender, System.EventArgs e)
		{
			DataRowView theRow = (bindingSourceColumn.Current as DataRowView);
			if (theRow != null)
			{
				// A pending cell edit is committed before adding, so it is not lost when the grid
				// moves to the new row.
				// A combo box edit is not in the row yet, so the grid's edit is ended as well.
				if (theRow.IsEdit || dataGridViewColumn.IsCurrentCellInEditMode) dataGridViewColumn.EndEdit();
			}
			// The row is added straight to T_COLUMN because bindingSourceColumn has AllowNew set
			// to false. The grid then moves to it by id and restyles all rows.
			DataTable theTable = dataSetMain.Tables["T_COLUMN"];
			DataRow newRow = theTable.NewRow();
			fillNewColumnRowByDefaultValues(newRow);
			theTable.Rows.Add(newRow);
			gotoColumnId(newRow["ID"].ToString());
			isNotLinkedDataChanged = true;
			initDataGridRows();
		}

		private void toolStripButtonColumnDelete_Click(object sender, System.EventArgs e)
		{
			DataRowView theRow = (bindingSourceColumn.Current as DataRowView);
			if (theRow == null) return;
			// Default columns are refused without any message.
			if (Cv.isDefaultDataColumn(dataSetDefault, theRow["ID"].ToString())) return;
			if (MessageBox.Show(Cv.lng(Cv.csDelete) +" ?", "EasyTables", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// Before removal, every grid expression that refers to this column gets Null in
				// its place. For example, [X]*2 becomes Null*2 when the deleted column's id is X.
				expressionCheckBeforeDeleteColumnInGrid(theRow["ID"].ToString());
				// Removing the row view deletes the DataRow. A column added and deleted before
				// saving disappears entirely, so T_MAIN never gains it.
				bindingSourceColumn.List.Remove(theRow);	// В принципе этого достаточно, ибо колонки будут удалены из данных при сохранении
				isNotLinkedDataChanged = true;
				initDataGridRows();
			}
		}

		/// <summary>
		/// After a type is chosen, the row takes that type's FORMAT and an alignment. Int32,
		/// decimal and DateTime align RIGHT, bool aligns CENTER, and anything else aligns LEFT, but
		/// the button type is always CENTER. If Find returns -1, the cell already held an id and is
		/// left unchanged.
		/// </summary>
		private void dataGridViewColumn_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataGridViewColumn theColumn = dataGridViewColumn.Columns[e.ColumnIndex];
			if (theColumn.Name == "COLUMN_TYPE")
			{
				DataRowView theRow = bindingSourceColumn.List[e.RowIndex] as DataRowView;
				if (theRow != null)
				{
					// Mono's combo box cell keeps the shown name of the type: it is turned into the type id.
					BindingSource theTypes = (BindingSource)((DataGridViewComboBoxColumn)theColumn).DataSource;
					int theIndex = theTypes.Find("NAME_NAT", theRow["ID_COLUMN_TYPE"]);
					if (theIndex >= 0) theRow["ID_COLUMN_TYPE"] = ((DataRowView)theTypes[theIndex])["ID"];
					DataRow theRowType = Cv.getColumnTypeRowById(dataSetConfig, theRow["ID_COLUMN_TYPE"].ToString());
					if (theRowType != null)
					{
						theRow["FORMAT"] = theRowType["FORMAT"].ToString();
						Type theType = Type.GetType(theRowType["DATA_TYPE"].ToString());
						if ((theType == typeof(Int32)) || (theType == typeof(decimal)) || (theType == typeof(DateTime))) theRow["ALIGNMENT"] = "RIGHT";
						else if (theType == typeof(bool)) theRow["ALIGNMENT"] = "CENTER";
						else theRow["ALIGNMENT"] = "LEFT";
						if (theRowType["ID"].ToString().Equals(Cv.csColumnTypeId_Button, StringComparison.InvariantCultureIgnoreCase)) theRow["ALIGNMENT"] = "CENTER";
					}
				}
			}
			else if (theColumn.Name == "EXPRESSION")
			{
				// Mono's grid raises no CellParsing: the names typed are turned into ids here.
				DataRowView theRow = bindingSourceColumn.List[e.RowIndex] as DataRowView;
				// A null expression is left as it is.
				string theExpression = theRow == null ? null : theRow["EXPRESSION"] as string;
				if (theExpression != null) theRow["EXPRESSION"] = expressionFromNamesToIds(theExpression);
			}
		}

		/// <summary>
		/// In a default column's row, only the IS_VISIBLE cell can be edited. Every read-only cell
		/// is painted Cv.clReadOnly so the locked state can be seen.
		/// </summary>
		protected virtual void initDataGridRows()
		{
			foreach (DataGridViewRow theGridRow in dataGridViewColumn.Rows)
			{
				DataRowView theRow = theGridRow.DataBoundItem as DataRowView;
				if (theRow != null)
				{
					string strColumnId = theRow["ID"].ToString();
					bool isReadOnly = Cv.isDefaultDataColumn(dataSetDefault, strColumnId);
					foreach (DataGridViewCell theGridCell in theGridRow.Cells)
					{
						if (isReadOnly) 
							theGridCell.ReadOnly = (dataGridViewColumn.Columns[theGridCell.ColumnIndex].Name != "IS_VISIBLE");
						else
							theGridCell.ReadOnly = false;
						if (theGridCell.ReadOnly) theGridCell.Style.BackColor = Cv.clReadOnly;
					}
				}
			}
		}

		private void dataGridViewColumn_DataBindingComplete(object sender, System.Windows.Forms.DataGridViewBindingCompleteEventArgs e)
		{
			// Rebinding, filtering or sorting recreates the grid rows, so the read-only styling is
			// applied again each time.
			initDataGridRows();
		}

		/// <summary>
		/// A save dialog lets the user name a file that does not exist yet. EndEdit pushes the
		/// chosen short name into the bound row, which updates the file name box.
		/// </summary>
		private void buttonSelectFile_Click(object sender, System.EventArgs e)
		{
			using (SaveFileDialog theDialog = new SaveFileDialog())
			{
                theDialog.Filter = "Xml files (*.xml)|*.xml";
                theDialog.FileName = Cv.getDataFullFileName(textBoxFileName.Text);
				theDialog.InitialDirectory = Cv.getDataFolderName();
				if (theDialog.ShowDialog() == DialogResult.OK) 
				{
					DataRowView theRow = (DataRowView)bindingSourceMain.Current;
					theRow["FILENAME"] = Cv.getDataShortFileNameIfPossible(theDialog.FileName);
					theRow.EndEdit();
				}
			}
		}

		/// <summary>
		/// The chosen icon is re-saved into a memory stream and its bytes are stored in ICON. The
		/// stream is rewound first, so ReadBytes reads from the start. prepareToEditIcon then
		/// refreshes the preview from the stored bytes.
		/// </summary>
		private void buttonSelectIcon_Click(object sender, System.EventArgs e)
		{
			using (OpenFileDialog theDialog = new OpenFileDialog())
			{
                theDialog.Filter = "Icon files (*.ico)|*.ico";
				theDialog.InitialDirectory = _iconInitialDirectory;
				if (theDialog.ShowDialog() == DialogResult.OK) 
				{
                    _iconInitialDirectory = Path.GetDirectoryName(theDialog.FileName);
                    DataRowView theRow = (DataRowView)bindingSourceMain.Current;
                    MemoryStream iconStream = new MemoryStream();
                    Icon theIcon = new Icon(theDialog.FileName);
                    theIcon.Save(iconStream);
                    iconStream.Position = 0;
                    BinaryReader theBinaryReader = new BinaryReader(iconStream);
                    theRow["ICON"] = theBinaryReader.ReadBytes((int)iconStream.Length);
                    theBinaryReader.Close();
                    theIcon.Dispose();
					theRow.EndEdit();
                    prepareToEditIcon();
				}
			}
		}

        private void dataGridViewColumn_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

		/// <summary>
		/// Only the display changes here, never the stored value. A default column shows the
		/// localized text for csColumnNameLng plus its id instead of NAME. An expression is shown
		/// with names: a column with id X named Price turns [X]*2 into [Price]*2.
		/// </summary>
		private void dataGridViewColumn_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0))
			{
				if (dataGridViewColumn.Columns[e.ColumnIndex].Name.Equals("NAME", StringComparison.InvariantCultureIgnoreCase)) 
				{
					string idC = dataGridViewColumn["ID", e.RowIndex].Value.ToString();
					if (Cv.isDefaultDataColumn(dataSetDefault, idC)) e.Value = Cv.lng(Cv.csColumnNameLng + idC);
				}
                if (e.Value != null)
                {
                    if (dataGridViewColumn.Columns[e.ColumnIndex].Name.Equals("EXPRESSION", StringComparison.InvariantCultureIgnoreCase))
                    {
                        e.Value = expressionFromIdsToNames(e.Value.ToString());
                    }
                }
			}
		}

        /// <summary>
        /// Turns names typed in an expression back into ids, so [Price]*2 is stored as [X]*2.
        /// ParsingApplied tells the grid the value needs no further parsing.
        /// </summary>
        private void dataGridViewColumn_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if ((e.ColumnIndex >= 0) && (e.RowIndex >= 0) && (e.Value != null))
            {
				DataGridViewColumn theColumn = dataGridViewColumn.Columns[e.ColumnIndex];
                if (theColumn.Name == "EXPRESSION")
                {
                    e.Value = expressionFromNamesToIds(e.Value.ToString());
                    e.ParsingApplied = true;
                }
            }
        }

		/// <summary>
		/// Uses bindingSourceColumn.List, so rows hidden by the filter and deleted rows are left
		/// out.
		/// </summary>
		private void makeDictionaryColumnsIdAndNames()
		{
			_dictionaryColumnsIdAndNames.Clear();
            foreach (object o in bindingSourceColumn.List)
			{
				DataRowView row = o as DataRowView;
				if (row != null)
				{
                    string id = row["ID"].ToString();
                    string name = row["NAME"].ToString();
                    _dictionaryColumnsIdAndNames.Add(id, name);
				}
			}
		}
		/// <summary>
		/// Replaces only bracketed, exactly matching ids, in whatever order the dictionary
		/// enumerates them. Text outside brackets is never touched.
		/// </summary>
		private string expressionFromIdsToNames(string theExpression)
		{
			makeDictionaryColumnsIdAndNames();
			foreach (KeyValuePair<string, string> kvp in _dictionaryColumnsIdAndNames)
			{
				if (theExpression.Contains("[" + kvp.Key + "]")) theExpression = theExpression.Replace("[" + kvp.Key + "]", "[" + kvp.Value + "]");
			}
			return theExpression;
		}
		/// <summary>
		/// A bracketed name that matches no column stays as typed.
		/// </summary>
		private string expressionFromNamesToIds(string theExpression)
		{
			makeDictionaryColumnsIdAndNames();
            foreach (KeyValuePair<string, string> kvp in _dictionaryColumnsIdAndNames)
			{
                if (theExpression.Contains("[" + kvp.Value + "]")) theExpression = theExpression.Replace("[" + kvp.Value + "]", "[" + kvp.Key + "]");
			}
			return theExpression;
		}
		/// <summary>
		/// Reads and writes the grid cells, so the change goes through the same binding as a user
		/// edit.
		/// </summary>
		private void expressionCheckBeforeDeleteColumnInGrid(string theId)
		{
			for (int i = 0; i < dataGridViewColumn.RowCount; i++)
			{
				string expr = dataGridViewColumn["EXPRESSION", i].Value.ToString();
				if (!string.IsNullOrEmpty(expr)) 
				if (expr.Contains("[" + theId + "]")) 
				{
					expr = expr.Replace("[" + theId + "]", "Null");
					dataGridViewColumn["EXPRESSION", i].Value = expr;
				}
			}
		}

		/// <summary>
		/// Returns true when at least one computed column of the table had its expression changed.
		/// </summary>
		private bool expressionCheckBeforeDeleteColumnInTable(string theId, DataTable theDataTable)
		{
			bool isResult = false;
			foreach (DataColumn col in theDataTable.Columns)
			{
				string expr = col.Expression;
				if (!string.IsNullOrEmpty(expr))
				if (expr.Contains("[" + theId + "]"))
				{
					expr = expr.Replace("[" + theId + "]", "Null");
					col.Expression = expr;
					isResult = true;
				}
			}
			return isResult;
		}

        private void labelFileName_Click(object sender, EventArgs e)
        {

        }

        private void textBoxFileName_TextChanged(object sender, EventArgs e)
        {
            // The tooltip shows the full data path. An empty box keeps the previous tooltip.
            if (!string.IsNullOrEmpty(textBoxFileName.Text)) toolTip1.SetToolTip(textBoxFileName, Cv.getDataFullFileName(textBoxFileName.Text));
        }

        private void textBoxName_Leave(object sender, EventArgs e)
        {
            // Leaving the Name box with File name still empty fills File name from the trimmed
            // name, and beforeSave later appends .xml.
            if (!string.IsNullOrEmpty(textBoxName.Text) && string.IsNullOrEmpty(textBoxFileName.Text))
            {
                this.textBoxFileName.Text = Cv.getDataShortFileNameIfPossible(textBoxName.Text.Trim());
            }
        }

        private void textBoxPassword_TextChanged(object sender, EventArgs e)
        {
            // Both password boxes share this handler. The password is not bound to the row, so its
            // change has to be flagged by hand.
            isNotLinkedDataChanged = true;
        }

        private void checkBoxEncryping_CheckedChanged(object sender, EventArgs e)
        {
            checkAccessToPassword();
        }

        private void buttonPassword_Click(object sender, EventArgs e)
        {
            TextBox tb;
            string strPrompt = "";
            // Both password buttons share this handler, and the sender picks which box and prompt
            // to use.
            if (sender == this.buttonPassword) {
                tb = this.textBoxPassword;
                strPrompt = Cv.lng(Cv.csInputPasswordWithMouse);
            }
            else
            {
                tb = this.textBoxPassword2;
                strPrompt = Cv.lng(Cv.csConfirmPasswordWithMouse);
            }

            string retString = tb.Text.Trim();
            if (!string.IsNullOrEmpty(retString))
            {
                // The current text is offered to the mouse dialog as a starting value only if
                // FormPasswordByMouse.checkPassedString accepts it; otherwise the dialog starts
                // empty. The box is updated only when the dialog returns true.
                if (!FormPasswordByMouse.checkPassedString(retString)) retString = string.Empty;
            }
            if (FormPasswordByMouse.inputPassword("EasyTables", strPrompt, ref retString))
            {
                tb.Text = retString;
            }

        }

        private void statusBarMain_PanelClick(object sender, StatusBarPanelClickEventArgs e)
        {

        }

        private void dataGridViewColumn_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            DataGridView dgv = sender as DataGridView;
            if (dgv != null)
            {
                DataGridViewColumn theColumn = dgv.Columns[e.ColumnIndex];
                if (theColumn != null)
                {
                    // Tells the user which column was given bad input and what value type it
                    // needs. ThrowException is set to false so the grid does not raise its own
                    // exception.
                    CvException.showMessage(Cv.lng(Cv.csErrorGridCellInputIsInvalid) + Environment.NewLine + Environment.NewLine +
                        Cv.lng(Cv.csColumn_Name) + ": " + theColumn.HeaderText + Environment.NewLine +
                        Cv.lng(Cv.csErrorGridCellInputNeededAs) + " " + theColumn.ValueType.Name + ".");
                    e.ThrowException = false;
                }
            }
        }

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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMainProperyEdit));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.textBoxFileName = new System.Windows.Forms.TextBox();
            this.dataSetDefault = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumn1 = new System.Data.DataColumn();
            this.dataColumn2 = new System.Data.DataColumn();
            this.dataColumn3 = new System.Data.DataColumn();
            this.dataColumn5 = new System.Data.DataColumn();
            this.dataColumn6 = new System.Data.DataColumn();
            this.dataColumn21 = new System.Data.DataColumn();
            this.dataColumn23 = new System.Data.DataColumn();
            this.dataColumn24 = new System.Data.DataColumn();
            this.tabControlDetail = new System.Windows.Forms.TabControl();
            this.tabPageColumn = new System.Windows.Forms.TabPage();
            this.bindingNavigatorColumn = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingSourceColumn = new System.Windows.Forms.BindingSource(this.components);
            this.toolStripButtonColumnAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonColumnDelete = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewColumn = new System.Windows.Forms.DataGridView();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBoxCommnets = new System.Windows.Forms.GroupBox();
            this.textBoxComments = new System.Windows.Forms.TextBox();
            this.groupBoxEncrypting = new System.Windows.Forms.GroupBox();
            this.buttonPassword2 = new System.Windows.Forms.Button();
            this.buttonPassword = new System.Windows.Forms.Button();
            this.textBoxPassword2 = new System.Windows.Forms.TextBox();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.labelPassword2 = new System.Windows.Forms.Label();
            this.labelPassword = new System.Windows.Forms.Label();
            this.checkBoxEncryping = new System.Windows.Forms.CheckBox();
            this.dataSetConfig = new System.Data.DataSet();
            this.dataTable2 = new System.Data.DataTable();
            this.dataColumn7 = new System.Data.DataColumn();
            this.dataColumn8 = new System.Data.DataColumn();
            this.dataColumn9 = new System.Data.DataColumn();
            this.dataColumn10 = new System.Data.DataColumn();
            this.dataColumn11 = new System.Data.DataColumn();
            this.dataColumn12 = new System.Data.DataColumn();
            this.dataColumn13 = new System.Data.DataColumn();
            this.dataColumn14 = new System.Data.DataColumn();
            this.dataColumn15 = new System.Data.DataColumn();
            this.dataColumn16 = new System.Data.DataColumn();
            this.dataColumn17 = new System.Data.DataColumn();
            this.dataColumn18 = new System.Data.DataColumn();
            this.dataColumn19 = new System.Data.DataColumn();
            this.dataColumn20 = new System.Data.DataColumn();
            this.dataColumn4 = new System.Data.DataColumn();
            this.dataColumn22 = new System.Data.DataColumn();
            this.labelName = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.buttonSelectFile = new System.Windows.Forms.Button();
            this.buttonSelectIcon = new System.Windows.Forms.Button();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.groupBoxIcon = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).BeginInit();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetDefault)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.tabControlDetail.SuspendLayout();
            this.tabPageColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorColumn)).BeginInit();
            this.bindingNavigatorColumn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceColumn)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewColumn)).BeginInit();
            this.tabPage1.SuspendLayout();
            this.groupBoxCommnets.SuspendLayout();
            this.groupBoxEncrypting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.groupBoxIcon.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataSetMain
            // 
            this.dataSetMain.Locale = new System.Globalization.CultureInfo("");
            this.dataSetMain.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1,
            this.dataTable2});
            // 
            // bindingSourceMain
            // 
            this.bindingSourceMain.DataMember = "T_DATASOURCE";
            this.bindingSourceMain.Position = -1;
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            // 
            // statusBarMain
            // 
            resources.ApplyResources(this.statusBarMain, "statusBarMain");
            this.statusBarMain.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.statusBarMain_PanelClick);
            // 
            // statusBarPanelMainLog
            // 
            resources.ApplyResources(this.statusBarPanelMainLog, "statusBarPanelMainLog");
            // 
            // statusBarPanelMain2
            // 
            resources.ApplyResources(this.statusBarPanelMain2, "statusBarPanelMain2");
            // 
            // pictureBoxLogo
            // 
            resources.ApplyResources(this.pictureBoxLogo, "pictureBoxLogo");
            // 
            // statusBarPanelMain3
            // 
            resources.ApplyResources(this.statusBarPanelMain3, "statusBarPanelMain3");
            // 
            // panelBottom
            // 
            resources.ApplyResources(this.panelBottom, "panelBottom");
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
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
            this.imageListMain.Images.SetKeyName(6, "20.bmp");
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourceMain, "NAME", true));
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Leave += new System.EventHandler(this.textBoxName_Leave);
            // 
            // textBoxFileName
            // 
            resources.ApplyResources(this.textBoxFileName, "textBoxFileName");
            this.textBoxFileName.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourceMain, "FILENAME", true));
            this.textBoxFileName.Name = "textBoxFileName";
            this.toolTip1.SetToolTip(this.textBoxFileName, resources.GetString("textBoxFileName.ToolTip"));
            this.textBoxFileName.TextChanged += new System.EventHandler(this.textBoxFileName_TextChanged);
            // 
            // dataSetDefault
            // 
            this.dataSetDefault.DataSetName = "DataSetDefault";
            this.dataSetDefault.Locale = new System.Globalization.CultureInfo("");
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn1,
            this.dataColumn2,
            this.dataColumn3,
            this.dataColumn5,
            this.dataColumn6,
            this.dataColumn21,
            this.dataColumn23,
            this.dataColumn24});
            this.dataTable1.TableName = "T_DATASOURCE";
            // 
            // dataColumn1
            // 
            this.dataColumn1.ColumnName = "ID";
            // 
            // dataColumn2
            // 
            this.dataColumn2.ColumnName = "NAME";
            // 
            // dataColumn3
            // 
            this.dataColumn3.ColumnName = "ID_DATASOURCE_TYPE";
            // 
            // dataColumn5
            // 
            this.dataColumn5.ColumnName = "FILENAME";
            // 
            // dataColumn6
            // 
            this.dataColumn6.ColumnName = "COMMENTS";
            // 
            // dataColumn21
            // 
            this.dataColumn21.ColumnName = "ICON";
            this.dataColumn21.DataType = typeof(byte[]);
            // 
            // dataColumn23
            // 
            this.dataColumn23.ColumnName = "PASSWORD";
            // 
            // dataColumn24
            // 
            this.dataColumn24.ColumnName = "IS_ENCRYPT";
            this.dataColumn24.DataType = typeof(bool);
            // 
            // tabControlDetail
            // 
            resources.ApplyResources(this.tabControlDetail, "tabControlDetail");
            this.tabControlDetail.Controls.Add(this.tabPageColumn);
            this.tabControlDetail.Controls.Add(this.tabPage1);
            this.tabControlDetail.Name = "tabControlDetail";
            this.tabControlDetail.SelectedIndex = 0;
            // 
            // tabPageColumn
            // 
            this.tabPageColumn.Controls.Add(this.bindingNavigatorColumn);
            this.tabPageColumn.Controls.Add(this.dataGridViewColumn);
            resources.ApplyResources(this.tabPageColumn, "tabPageColumn");
            this.tabPageColumn.Name = "tabPageColumn";
            this.tabPageColumn.UseVisualStyleBackColor = true;
            // 
            // bindingNavigatorColumn
            // 
            this.bindingNavigatorColumn.AddNewItem = null;
            this.bindingNavigatorColumn.BindingSource = this.bindingSourceColumn;
            this.bindingNavigatorColumn.CountItem = null;
            this.bindingNavigatorColumn.DeleteItem = null;
            resources.ApplyResources(this.bindingNavigatorColumn, "bindingNavigatorColumn");
            this.bindingNavigatorColumn.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.bindingNavigatorColumn.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonColumnAdd,
            this.toolStripButtonColumnDelete});
            this.bindingNavigatorColumn.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.bindingNavigatorColumn.MoveFirstItem = null;
            this.bindingNavigatorColumn.MoveLastItem = null;
            this.bindingNavigatorColumn.MoveNextItem = null;
            this.bindingNavigatorColumn.MovePreviousItem = null;
            this.bindingNavigatorColumn.Name = "bindingNavigatorColumn";
            this.bindingNavigatorColumn.PositionItem = null;
            // 
            // bindingSourceColumn
            // 
            this.bindingSourceColumn.AllowNew = false;
            this.bindingSourceColumn.DataSource = this.dataSetMain;
            this.bindingSourceColumn.Position = 0;
            // 
            // toolStripButtonColumnAdd
            // 
            this.toolStripButtonColumnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonColumnAdd.Image = global::Galrivia.EasyTables.Properties.Resources.add;
            resources.ApplyResources(this.toolStripButtonColumnAdd, "toolStripButtonColumnAdd");
            this.toolStripButtonColumnAdd.Name = "toolStripButtonColumnAdd";
            this.toolStripButtonColumnAdd.Click += new System.EventHandler(this.toolStripButtonColumnAdd_Click);
            // 
            // toolStripButtonColumnDelete
            // 
            this.toolStripButtonColumnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonColumnDelete.Image = global::Galrivia.EasyTables.Properties.Resources.delete;
            resources.ApplyResources(this.toolStripButtonColumnDelete, "toolStripButtonColumnDelete");
            this.toolStripButtonColumnDelete.Name = "toolStripButtonColumnDelete";
            this.toolStripButtonColumnDelete.Click += new System.EventHandler(this.toolStripButtonColumnDelete_Click);
            // 
            // dataGridViewColumn
            // 
            this.dataGridViewColumn.AllowUserToOrderColumns = true;
            resources.ApplyResources(this.dataGridViewColumn, "dataGridViewColumn");
            this.dataGridViewColumn.AutoGenerateColumns = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewColumn.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewColumn.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewColumn.DataSource = this.bindingSourceColumn;
            this.dataGridViewColumn.Name = "dataGridViewColumn";
            this.dataGridViewColumn.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridViewColumn_CellParsing);
            this.dataGridViewColumn.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewColumn_CellFormatting);
            this.dataGridViewColumn.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewColumn_CellEndEdit);
            this.dataGridViewColumn.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewColumn_DataError);
            this.dataGridViewColumn.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dataGridViewColumn_DataBindingComplete);
            this.dataGridViewColumn.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewColumn_CellContentClick);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBoxCommnets);
            this.tabPage1.Controls.Add(this.groupBoxEncrypting);
            resources.ApplyResources(this.tabPage1, "tabPage1");
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBoxCommnets
            // 
            this.groupBoxCommnets.Controls.Add(this.textBoxComments);
            resources.ApplyResources(this.groupBoxCommnets, "groupBoxCommnets");
            this.groupBoxCommnets.Name = "groupBoxCommnets";
            this.groupBoxCommnets.TabStop = false;
            // 
            // textBoxComments
            // 
            resources.ApplyResources(this.textBoxComments, "textBoxComments");
            this.textBoxComments.DataBindings.Add(new System.Windows.Forms.Binding("Text", this.bindingSourceMain, "COMMENTS", true));
            this.textBoxComments.Name = "textBoxComments";
            // 
            // groupBoxEncrypting
            // 
            this.groupBoxEncrypting.Controls.Add(this.buttonPassword2);
            this.groupBoxEncrypting.Controls.Add(this.buttonPassword);
            this.groupBoxEncrypting.Controls.Add(this.textBoxPassword2);
            this.groupBoxEncrypting.Controls.Add(this.textBoxPassword);
            this.groupBoxEncrypting.Controls.Add(this.labelPassword2);
            this.groupBoxEncrypting.Controls.Add(this.labelPassword);
            this.groupBoxEncrypting.Controls.Add(this.checkBoxEncryping);
            resources.ApplyResources(this.groupBoxEncrypting, "groupBoxEncrypting");
            this.groupBoxEncrypting.Name = "groupBoxEncrypting";
            this.groupBoxEncrypting.TabStop = false;
            // 
            // buttonPassword2
            // 
            this.buttonPassword2.Image = global::Galrivia.EasyTables.Properties.Resources.keys2;
            resources.ApplyResources(this.buttonPassword2, "buttonPassword2");
            this.buttonPassword2.Name = "buttonPassword2";
            this.buttonPassword2.UseVisualStyleBackColor = true;
            this.buttonPassword2.Click += new System.EventHandler(this.buttonPassword_Click);
            // 
            // buttonPassword
            // 
            this.buttonPassword.Image = global::Galrivia.EasyTables.Properties.Resources.keys2;
            resources.ApplyResources(this.buttonPassword, "buttonPassword");
            this.buttonPassword.Name = "buttonPassword";
            this.buttonPassword.UseVisualStyleBackColor = true;
            this.buttonPassword.Click += new System.EventHandler(this.buttonPassword_Click);
            // 
            // textBoxPassword2
            // 
            this.textBoxPassword2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxPassword2, "textBoxPassword2");
            this.textBoxPassword2.Name = "textBoxPassword2";
            this.textBoxPassword2.UseSystemPasswordChar = true;
            this.textBoxPassword2.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            resources.ApplyResources(this.textBoxPassword, "textBoxPassword");
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.UseSystemPasswordChar = true;
            this.textBoxPassword.TextChanged += new System.EventHandler(this.textBoxPassword_TextChanged);
            // 
            // labelPassword2
            // 
            resources.ApplyResources(this.labelPassword2, "labelPassword2");
            this.labelPassword2.Name = "labelPassword2";
            // 
            // labelPassword
            // 
            resources.ApplyResources(this.labelPassword, "labelPassword");
            this.labelPassword.Name = "labelPassword";
            // 
            // checkBoxEncryping
            // 
            resources.ApplyResources(this.checkBoxEncryping, "checkBoxEncryping");
            this.checkBoxEncryping.DataBindings.Add(new System.Windows.Forms.Binding("Checked", this.bindingSourceMain, "IS_ENCRYPT", true));
            this.checkBoxEncryping.Name = "checkBoxEncryping";
            this.checkBoxEncryping.UseVisualStyleBackColor = true;
            this.checkBoxEncryping.CheckedChanged += new System.EventHandler(this.checkBoxEncryping_CheckedChanged);
            // 
            // dataSetConfig
            // 
            this.dataSetConfig.DataSetName = "NewDataSet";
            this.dataSetConfig.Locale = new System.Globalization.CultureInfo("");
            // 
            // dataTable2
            // 
            this.dataTable2.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumn7,
            this.dataColumn8,
            this.dataColumn9,
            this.dataColumn10,
            this.dataColumn11,
            this.dataColumn12,
            this.dataColumn13,
            this.dataColumn14,
            this.dataColumn15,
            this.dataColumn16,
            this.dataColumn17,
            this.dataColumn18,
            this.dataColumn19,
            this.dataColumn20,
            this.dataColumn4,
            this.dataColumn22});
            this.dataTable2.TableName = "T_COLUMN";
            // 
            // dataColumn7
            // 
            this.dataColumn7.ColumnName = "ID";
            // 
            // dataColumn8
            // 
            this.dataColumn8.ColumnName = "NAME";
            // 
            // dataColumn9
            // 
            this.dataColumn9.ColumnName = "ID_COLUMN_TYPE";
            // 
            // dataColumn10
            // 
            this.dataColumn10.ColumnName = "IS_VISIBLE";
            this.dataColumn10.DataType = typeof(bool);
            // 
            // dataColumn11
            // 
            this.dataColumn11.ColumnName = "IS_READONLY";
            this.dataColumn11.DataType = typeof(bool);
            // 
            // dataColumn12
            // 
            this.dataColumn12.ColumnName = "COMMENTS";
            // 
            // dataColumn13
            // 
            this.dataColumn13.ColumnName = "FONT_NAME";
            // 
            // dataColumn14
            // 
            this.dataColumn14.ColumnName = "FONT_SIZE";
            this.dataColumn14.DataType = typeof(decimal);
            // 
            // dataColumn15
            // 
            this.dataColumn15.ColumnName = "FONT_STYLE";
            // 
            // dataColumn16
            // 
            this.dataColumn16.ColumnName = "ALIGNMENT";
            // 
            // dataColumn17
            // 
            this.dataColumn17.ColumnName = "FORE_COLOR";
            // 
            // dataColumn18
            // 
            this.dataColumn18.ColumnName = "BACK_COLOR";
            // 
            // dataColumn19
            // 
            this.dataColumn19.ColumnName = "DEFAULT_VALUE";
            this.dataColumn19.DataType = typeof(object);
            // 
            // dataColumn20
            // 
            this.dataColumn20.ColumnName = "CREATE_DT";
            this.dataColumn20.DataType = typeof(System.DateTime);
            // 
            // dataColumn4
            // 
            this.dataColumn4.ColumnName = "IS_SELECTING";
            this.dataColumn4.DataType = typeof(bool);
            // 
            // dataColumn22
            // 
            this.dataColumn22.ColumnName = "EXPRESSION";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelFileName
            // 
            resources.ApplyResources(this.labelFileName, "labelFileName");
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Click += new System.EventHandler(this.labelFileName_Click);
            // 
            // buttonSelectFile
            // 
            resources.ApplyResources(this.buttonSelectFile, "buttonSelectFile");
            this.buttonSelectFile.Image = global::Galrivia.EasyTables.Properties.Resources.openHS;
            this.buttonSelectFile.Name = "buttonSelectFile";
            this.buttonSelectFile.UseVisualStyleBackColor = true;
            this.buttonSelectFile.Click += new System.EventHandler(this.buttonSelectFile_Click);
            // 
            // buttonSelectIcon
            // 
            this.buttonSelectIcon.Image = global::Galrivia.EasyTables.Properties.Resources.openHS;
            resources.ApplyResources(this.buttonSelectIcon, "buttonSelectIcon");
            this.buttonSelectIcon.Name = "buttonSelectIcon";
            this.buttonSelectIcon.UseVisualStyleBackColor = true;
            this.buttonSelectIcon.Click += new System.EventHandler(this.buttonSelectIcon_Click);
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBoxIcon, "pictureBoxIcon");
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.TabStop = false;
            // 
            // groupBoxIcon
            // 
            resources.ApplyResources(this.groupBoxIcon, "groupBoxIcon");
            this.groupBoxIcon.Controls.Add(this.pictureBoxIcon);
            this.groupBoxIcon.Controls.Add(this.buttonSelectIcon);
            this.groupBoxIcon.Name = "groupBoxIcon";
            this.groupBoxIcon.TabStop = false;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBoxIcon);
            this.Controls.Add(this.buttonSelectFile);
            this.Controls.Add(this.labelFileName);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.textBoxName);
            this.Controls.Add(this.textBoxFileName);
            this.Controls.Add(this.tabControlDetail);
            this.Name = "FormMainProperyEdit";
            this.Controls.SetChildIndex(this.tabControlDetail, 0);
            this.Controls.SetChildIndex(this.textBoxFileName, 0);
            this.Controls.SetChildIndex(this.textBoxName, 0);
            this.Controls.SetChildIndex(this.labelName, 0);
            this.Controls.SetChildIndex(this.statusBarMain, 0);
            this.Controls.SetChildIndex(this.pictureBoxLogo, 0);
            this.Controls.SetChildIndex(this.panelBottom, 0);
            this.Controls.SetChildIndex(this.labelFileName, 0);
            this.Controls.SetChildIndex(this.buttonSelectFile, 0);
            this.Controls.SetChildIndex(this.groupBoxIcon, 0);
            ((System.ComponentModel.ISupportInitialize)(this.dataSetMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMainLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanelMain3)).EndInit();
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSetDefault)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.tabControlDetail.ResumeLayout(false);
            this.tabPageColumn.ResumeLayout(false);
            this.tabPageColumn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorColumn)).EndInit();
            this.bindingNavigatorColumn.ResumeLayout(false);
            this.bindingNavigatorColumn.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceColumn)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewColumn)).EndInit();
            this.tabPage1.ResumeLayout(false);
            this.groupBoxCommnets.ResumeLayout(false);
            this.groupBoxCommnets.PerformLayout();
            this.groupBoxEncrypting.ResumeLayout(false);
            this.groupBoxEncrypting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.groupBoxIcon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
