/*
 * Shows the records of one table in an editable grid whose columns are built from the table's
 * column definitions, and writes them back through DataSource.saveDataSetMain. The form either
 * loads the table from the configuration by Id or, through openFile, is handed a data set already
 * read from a file. prepareToEdit binds T_MAIN, sets the title and icon from T_DATASOURCE and
 * calls makeColumns. makeColumns puts each column's definition row in its Tag for openCell to
 * read. Context-menu commands and double-clicks lead to search, summaries, Excel export, cell
 * edits or the record form.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;
using Galrivia.EasyTables.Util;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Записи таблицы (T_MAIN) в гриде; колонки грида по T_COLUMN, Tag колонки - её строка T_COLUMN.
    /// Id - ID таблицы в конфигурации, либо таблица задана файлом (openFile).
    /// </summary>
    public class FormTable : FormTemplate_1_2
    {
        private DataGridView dataGridViewMain;
        private ContextMenuStrip contextMenuStripGrid;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only openFile sets this field. When it is null, prepareToEdit loads the table from the
        /// configuration by Id instead.
        /// </summary>
        private DataSet _dataSetFromFile = null;

        public FormTable()
        {
            InitializeComponent();
            statusBarPanelMain2.Text = "";
            statusBarPanelMain3.Text = "";
            // Each addCommand call appends a menu item, so the order of these calls is the order
            // of the context menu; the separators split search, summaries and export, and cell
            // edits.
            addCommand(Cv.csFind, Keys.Control | Keys.F, delegate { find(); });
            contextMenuStripGrid.Items.Add(new ToolStripSeparator());
            // The second argument chooses rich text with report links (true) or plain text; the
            // current column index is passed for every type.
            addCommand(Cv.csSummaryInfo, Keys.None, delegate { summary(SummaryInfo.SummatyInfoType.All, true); });
            addCommand(Cv.csSummaryInfoSelected, Keys.None, delegate { summary(SummaryInfo.SummatyInfoType.Selected, true); });
            addCommand(Cv.csSummaryInfoColumn, Keys.None, delegate { summary(SummaryInfo.SummatyInfoType.Column, true); });
            addCommand(Cv.csSummaryInfoAsText, Keys.None, delegate { summary(SummaryInfo.SummatyInfoType.All, false); });
            addCommand(Cv.csExportToExcel, Keys.None, delegate { Galrivia.EasyTables.Util.Excel.Excel.dataGridViewToExcel(dataGridViewMain, 1, 1, null, null); });
            contextMenuStripGrid.Items.Add(new ToolStripSeparator());
            addCommand(Cv.csClearCell, Keys.None, delegate { DataEditor.clearValueInCell(dataGridViewMain.CurrentCell); });
            addCommand(Cv.csInvertSign, Keys.None, delegate { DataEditor.invertValueInCell(dataGridViewMain.CurrentCell); });
            addCommand(Cv.csPasteValue, Keys.None, delegate { DataEditor.setValueInCell(dataGridViewMain.CurrentCell, Clipboard.GetText()); });
        }

        /// <summary>
        /// The caption is the localized text for the key, and the raw key becomes the item's Name;
        /// Keys.None gives no shortcut.
        /// </summary>
        private void addCommand(string theKey, Keys theShortcutKeys, EventHandler theHandler)
        {
            ToolStripMenuItem aItem = new ToolStripMenuItem(Cv.lng(theKey), null, theHandler);
            aItem.Name = theKey;
            aItem.ShortcutKeys = theShortcutKeys;
            contextMenuStripGrid.Items.Add(aItem);
        }

        private int currentColumnIndex()
        {
            // With no current cell, column 0 is used, so find and the summaries fall back to the
            // first column.
            return dataGridViewMain.CurrentCell == null ? 0 : dataGridViewMain.CurrentCell.ColumnIndex;
        }

        private void summary(SummaryInfo.SummatyInfoType theType, bool theRichText)
        {
            if (theRichText) SummaryInfo.showSummaryInfoForGridAsRichText(Text, dataGridViewMain, theType, currentColumnIndex());
            else SummaryInfo.showSummaryInfoForGridAsPlainText(Text, dataGridViewMain, theType, currentColumnIndex());
        }

        private void find()
        {
            int aRow = dataGridViewMain.CurrentCell == null ? 0 : dataGridViewMain.CurrentCell.RowIndex;
            // The position is the current row index plus one, because find_Start reads 0 as "start
            // over". For example, current row 4 gives position 5, and the search begins at row 4
            // itself.
            FormFind.startFind(Cv.lng(Cv.csFind) + " " + dataGridViewMain.Columns[currentColumnIndex()].HeaderText, currentColumnIndex(), aRow + 1,
                new FormFind.StartFindEventHandler(find_Start), null);
        }

        /// <summary>
        /// Searches the column from the position (row index + 1; 0 starts again at the first or, up, the
        /// last row), moves to the cell found and gives FormFind the next position, or 0 at the end.
        /// </summary>
        private void find_Start(object sender, string theTextToFind, int theColumnIndex, int thePosition, bool theMatchCase, bool theMatchWholeWord, bool theSearchUp)
        {
            // The search text is escaped, so regex characters in it match literally; whole-word
            // mode adds \b on both sides.
            Regex aRegex = new Regex(theMatchWholeWord ? @"\b" + Regex.Escape(theTextToFind) + @"\b" : Regex.Escape(theTextToFind), theMatchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            int aStep = theSearchUp ? -1 : 1;
            // Position p means row p - 1; for example, position 5 starts at row 4.
            int aRow = thePosition > 0 ? thePosition - 1 : (theSearchUp ? dataGridViewMain.RowCount - 1 : 0);
            for (; aRow >= 0 && aRow < dataGridViewMain.RowCount; aRow += aStep)
            {
                // FormattedValue is searched, so the match runs on the text the cell shows after
                // its Format, not on the raw value.
                object aValue = dataGridViewMain[theColumnIndex, aRow].FormattedValue;
                if (aValue != null && aRegex.IsMatch(aValue.ToString()))
                {
                    dataGridViewMain.CurrentCell = dataGridViewMain[theColumnIndex, aRow];
                    // The next position skips past the found row. Searching down, found row 4
                    // gives 6, so row 5 is next; searching up it gives 4, so row 3 is next.
                    FormFind.nextFind(aRow + 1 + aStep);
                    return;
                }
            }
            // No match through the end gives 0, so the next search starts over from the first or
            // last row.
            FormFind.nextFind(0);
        }

        private void dataGridViewMain_DragOver(object sender, DragEventArgs e)
        {
            dragDrop.dragOverDataGridView(dataGridViewMain, e);
        }

        private void dataGridViewMain_DragDrop(object sender, DragEventArgs e)
        {
            // The delegate answers true only for cells that are not read-only; columns with an
            // EXPRESSION are made read-only in makeColumns, so they answer false.
            dragDrop.dragDropDataGridView(dataGridViewMain, e, delegate(object theValue, DataGridViewCell theCell) { return !theCell.ReadOnly; });
        }

        private void dataGridViewMain_MouseDown(object sender, MouseEventArgs e)
        {
            dragDrop.doDragDropGridView(dataGridViewMain, e);
        }

        private void FormTable_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Ends the search that find started, whose callback works on this form's grid.
            FormFind.stopFind();
        }

        /// <summary>
        /// A table file chosen in a dialog is shown; it is saved back to that file.
        /// </summary>
        public static void openFile()
        {
            DataSet aDataSet = new DataSet();
            string aPassword = null;
            // A null file name returns here without showing any form.
            string aFileName = DataSource.selectAndReadDataSetMain(aDataSet, ref aPassword);
            if (aFileName == null) return;
            // The file name, and the password encrypted with Cv.ciEcryptKey if one was given, go
            // into the T_DATASOURCE row. AcceptChanges follows, so the data set starts with no
            // pending row changes.
            DataRow aProp = aDataSet.Tables["T_DATASOURCE"].Rows[0];
            aProp["FILENAME"] = aFileName;
            if (!string.IsNullOrEmpty(aPassword)) aProp["PASSWORD"] = Encryptor.EncryptStr(aPassword, Cv.ciEcryptKey);
            aDataSet.AcceptChanges();
            using (FormTable aForm = new FormTable())
            {
                // prepareToEdit uses _dataSetFromFile whenever it is not null, so the field is set
                // before the form is run.
                aForm._dataSetFromFile = aDataSet;
                Dictionary<InOutParams, object> aParams = new Dictionary<InOutParams, object>();
                aParams.Add(InOutParams.runAction, RunActions.Edit);
                // The Id is the data source's own ID, which also goes into the settings name built
                // by getLoadSaveIniName.
                aParams.Add(InOutParams.Id, aProp["ID"].ToString());
                aParams.Add(InOutParams.allowDrop, true);
                Runner.useForm_1_2(aForm, aParams);
            }
        }

        protected override string getLoadSaveIniName()
        {
            // Gives each table Id its own name: the base name, then "_", then the Id.
            return base.getLoadSaveIniName() + "_" + Id;
        }

        protected override void prepareToEdit()
        {
            base.prepareToEdit();
            DataSet aDataSet = _dataSetFromFile;
            if (aDataSet == null)
            {
                DataSet aConfig = new DataSet();
                Cv.loadConfigDataSource(aConfig);
                aDataSet = new DataSet();
                // If the table cannot be loaded from the configuration, the edit is aborted
                // through CvException.Abort.
                if (!DataSource.loadDataSetMainFromConfig(aConfig, aDataSet, Id)) CvException.Abort();
            }
            // The DataMember and the TableNewRow handler are set after replaceDataSet, so they
            // apply to the T_MAIN of the data set now bound.
            replaceDataSet(bindingSourceMain, ref dataSetMain, aDataSet);
            bindingSourceMain.DataMember = "T_MAIN";
            dataSetMain.Tables["T_MAIN"].TableNewRow += new DataTableNewRowEventHandler(tableMain_TableNewRow);
            Text = dataSetMain.Tables["T_DATASOURCE"].Rows[0]["NAME"].ToString();
            Icon aIcon = Cv.getIconFromField(dataSetMain.Tables["T_DATASOURCE"].Rows[0], "ICON");
            if (aIcon != null) Icon = aIcon;
            makeColumns();
            // _allowDrop comes from the base form; openFile passes allowDrop as true.
            dataGridViewMain.AllowDrop = _allowDrop;
            // Loading, default values and column setup must not count as user edits, so the
            // changed flag is cleared last.
            isNotLinkedDataChanged = false;
        }

        private void tableMain_TableNewRow(object sender, DataTableNewRowEventArgs e)
        {
            // Every new T_MAIN row, whether from the grid or from NewRow in the record form, gets
            // a fresh ID and the current local time.
            e.Row["ID"] = Cv.getNewId();
            e.Row["CREATE_DT"] = DateTime.Now;
        }

        /// <summary>
        /// One grid column per row of T_COLUMN (in the order of creation); its settings go to the
        /// grid column, DEFAULT_VALUE and EXPRESSION to the data column.
        /// </summary>
        private void makeColumns()
        {
            DataTable aMain = dataSetMain.Tables["T_MAIN"];
            DataSet aDefault = new DataSet();
            Cv.loadDefaultDataSource(aDefault);
            // Auto-generation is off, so only defined columns appear; Clear comes first, so a
            // repeated call does not duplicate columns.
            dataGridViewMain.AutoGenerateColumns = false;
            dataGridViewMain.Columns.Clear();
            // An empty filter selects all definition rows, sorted by CREATE_DT.
            foreach (DataRow aRow in dataSetMain.Tables["T_COLUMN"].Select("", "CREATE_DT"))
            {
                string aId = aRow["ID"].ToString();
                DataColumn aDataColumn = aMain.Columns[aId];
                // A definition with no data column of the same ID in T_MAIN gets no grid column.
                if (aDataColumn == null) continue;
                // An expression makes the data column computed, and such a column is made
                // read-only further down.
                if (!aRow.IsNull("EXPRESSION") && aRow["EXPRESSION"].ToString().Length > 0) aDataColumn.Expression = aRow["EXPRESSION"].ToString();
                // The stored default is converted to the data column's type; a value that does not
                // convert throws here.
                if (!aRow.IsNull("DEFAULT_VALUE") && aRow["DEFAULT_VALUE"].ToString().Length > 0)
                    aDataColumn.DefaultValue = Convert.ChangeType(aRow["DEFAULT_VALUE"], aDataColumn.DataType);

                DataGridViewColumn aColumn;
                string aType = aRow["ID_COLUMN_TYPE"].ToString();
                // The column kind is chosen in order. A bool data column is always a check box,
                // whatever its type id. Otherwise a Button type id gives a button, IS_COMBOBOX
                // gives a combo box, and anything else gives a text box.
                if (aDataColumn.DataType == typeof(bool)) aColumn = new DataGridViewCheckBoxColumn();
                else if (aType.Equals(Cv.csColumnTypeId_Button, StringComparison.InvariantCultureIgnoreCase)) aColumn = new DataGridViewButtonColumn();
                else if (!aRow.IsNull("IS_COMBOBOX") && (bool)aRow["IS_COMBOBOX"])
                {
                    DataGridViewComboBoxColumn aComboBox = new DataGridViewComboBoxColumn();
                    aComboBox.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    // The combo box lists, as strings, the distinct non-null values already in
                    // that column, taken from DefaultView.ToTable with distinct set to true.
                    foreach (DataRow aValue in aMain.DefaultView.ToTable(true, aId).Rows)
                        if (!aValue.IsNull(0)) aComboBox.Items.Add(aValue[0].ToString());
                    aColumn = aComboBox;
                }
                else aColumn = new DataGridViewTextBoxColumn();

                aColumn.Name = aId;
                aColumn.DataPropertyName = aId;
                aColumn.ValueType = aDataColumn.DataType;
                // Mono takes a cell's value type from the cell template only.
                aColumn.CellTemplate.ValueType = aDataColumn.DataType;
                // openCell reads ID_COLUMN_TYPE from this definition row through Tag.
                aColumn.Tag = aRow;
                // Built-in default columns take a localized caption keyed by csColumnNameLng plus
                // the ID; other columns use their NAME.
                aColumn.HeaderText = Cv.isDefaultDataColumn(aDefault, aId) ? Cv.lng(Cv.csColumnNameLng + aId) : aRow["NAME"].ToString();
                // A null IS_VISIBLE means visible. A null IS_READONLY means editable, but a
                // computed column is read-only either way.
                aColumn.Visible = aRow.IsNull("IS_VISIBLE") || (bool)aRow["IS_VISIBLE"];
                aColumn.ReadOnly = (!aRow.IsNull("IS_READONLY") && (bool)aRow["IS_READONLY"]) || aDataColumn.Expression.Length > 0;
                DataGridViewCellStyle aStyle = aColumn.DefaultCellStyle;
                aStyle.Format = aRow["FORMAT"].ToString();
                // Any ALIGNMENT other than RIGHT, CENTER or LEFT, empty included, keeps the
                // default alignment.
                string aAlignment = aRow["ALIGNMENT"].ToString();
                if (aAlignment == "RIGHT") aStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                else if (aAlignment == "CENTER") aStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                else if (aAlignment == "LEFT") aStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                // A font is set only when FONT_NAME is given. FONT_STYLE must be a FontStyle name
                // such as "Bold" for Enum.Parse, and a null FONT_SIZE takes the grid's font size.
                if (aRow["FONT_NAME"].ToString().Length > 0)
                {
                    FontStyle aFontStyle = FontStyle.Regular;
                    if (aRow["FONT_STYLE"].ToString().Length > 0) aFontStyle = (FontStyle)Enum.Parse(typeof(FontStyle), aRow["FONT_STYLE"].ToString());
                    float aSize = aRow.IsNull("FONT_SIZE") ? dataGridViewMain.Font.Size : Convert.ToSingle(aRow["FONT_SIZE"]);
                    aStyle.Font = new Font(aRow["FONT_NAME"].ToString(), aSize, aFontStyle);
                }
                // Colors come from ARGB text; empty text keeps the default color.
                if (aRow["FORE_COLOR"].ToString().Length > 0) aStyle.ForeColor = Galrivia.EasyTables.Util.Util.getColorFromArgb(aRow["FORE_COLOR"].ToString());
                if (aRow["BACK_COLOR"].ToString().Length > 0) aStyle.BackColor = Galrivia.EasyTables.Util.Util.getColorFromArgb(aRow["BACK_COLOR"].ToString());
                dataGridViewMain.Columns.Add(aColumn);
            }
            // The grid is bound only after every column exists, so each column binds by its
            // DataPropertyName.
            dataGridViewMain.DataSource = bindingSourceMain;
        }

        protected override void save()
        {
            // EndEdit moves a cell still being edited into its row before the data set is written.
            dataGridViewMain.EndEdit();
            base.save();
            DataSource.saveDataSetMain(dataSetMain);
            // AcceptChanges after the write marks every row unchanged, so later edits count from
            // the saved state.
            dataSetMain.AcceptChanges();
            isNotLinkedDataChanged = false;
        }

        /// <summary>
        /// The record form for the row (null: a new record); it saves the table when its record is saved.
        /// </summary>
        public bool editRecord(DataRowView theRow)
        {
            // The record form gets this form's data set and grid columns, so its fields follow the
            // grid's visible columns. The result is whatever Runner.useForm_1_2 returns.
            using (FormTableRecord aForm = new FormTableRecord(dataSetMain, dataGridViewMain.Columns))
            {
                Dictionary<InOutParams, object> aParams = new Dictionary<InOutParams, object>();
                aParams.Add(InOutParams.runAction, RunActions.Edit);
                // A null row sends Common.csNewId as the Id, which asks for a new record.
                aParams.Add(InOutParams.Id, theRow == null ? Common.csNewId : theRow["ID"].ToString());
                return Runner.useForm_1_2(aForm, aParams);
            }
        }

        private void dataGridViewMain_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells have index -1 and are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            // The second click put the cell into edit mode with its old value: that edit ends first,
            // or it would write the old value back over the one the action gives.
            dataGridViewMain.EndEdit();
            DataGridViewColumn aColumn = dataGridViewMain.Columns[e.ColumnIndex];
            // Rows that are not bound to a DataRowView are ignored.
            DataRowView aRow = dataGridViewMain.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (aRow == null) return;
            // The option picks the action. 1 opens the record form and 2 calls openCell. Any other
            // value edits the cell through DataEditor, unless the column is read-only.
            int aAction = FormOptions.optionCellDblClickAction();
            if (aAction == 1) editRecord(aRow);
            else if (aAction == 2) openCell(aColumn, aRow);
            else if (!aColumn.ReadOnly) DataEditor.Edit(this, aColumn, aRow, null);
        }

        /// <summary>
        /// A file or folder is opened by its program; a text is edited in the external editor.
        /// </summary>
        private void openCell(DataGridViewColumn theColumn, DataRowView theRow)
        {
            // Tag must hold the definition row that makeColumns stored.
            string aType = ((DataRow)theColumn.Tag)["ID_COLUMN_TYPE"].ToString();
            string aValue = theRow[theColumn.DataPropertyName].ToString();
            if (aType == Cv.csColumnTypeId_FileName || aType == Cv.csColumnTypeId_FolderName)
            {
                // An empty value does nothing; otherwise the cell text goes to Util.runProcess as
                // it is.
                if (aValue.Length > 0) Galrivia.EasyTables.Util.Util.runProcess(aValue);
            }
            else if (aType == Cv.csColumnTypeId_String && !theColumn.ReadOnly)
            {
                // Only editable string columns go to the external editor. Its result replaces the
                // value, and EndEdit commits the row. Other column types do nothing here.
                theRow[theColumn.DataPropertyName] = Galrivia.EasyTables.Util.Util.editInExternalEditor(FormOptions.externalEditor(), aValue, true);
                theRow.EndEdit();
            }
        }

        private void dataGridViewMain_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on cells of a button column go on to DataEditor.Edit; the column's
            // ReadOnly is not checked here.
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(dataGridViewMain.Columns[e.ColumnIndex] is DataGridViewButtonColumn)) return;
            DataRowView aRow = dataGridViewMain.Rows[e.RowIndex].DataBoundItem as DataRowView;
            if (aRow != null) DataEditor.Edit(this, dataGridViewMain.Columns[e.ColumnIndex], aRow, null);
        }

        /// <summary>
        /// The value entered for the column does not fit its type.
        /// </summary>
        public static void showInputError(DataGridViewColumn theColumn)
        {
            // The message names the column by its header text and the expected type by its .NET
            // name, such as Int32 for an int column.
            CvException.showMessage(Cv.lng(Cv.csErrorGridCellInputIsInvalid) + Environment.NewLine + Environment.NewLine +
                Cv.lng(Cv.csColumn_Name) + ": " + theColumn.HeaderText + Environment.NewLine +
                Cv.lng(Cv.csErrorGridCellInputNeededAs) + " " + theColumn.ValueType.Name + ".");
        }

        private void dataGridViewMain_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            showInputError(dataGridViewMain.Columns[e.ColumnIndex]);
            // With ThrowException false, the grid raises no exception once the message has been
            // shown.
            e.ThrowException = false;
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
        /// The grid is anchored on all sides above the bottom panel and uses the context menu that
        /// the constructor fills; all grid and form events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.dataGridViewMain = new System.Windows.Forms.DataGridView();
            this.contextMenuStripGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMain)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridViewMain
            // 
            this.dataGridViewMain.AllowUserToOrderColumns = true;
            this.dataGridViewMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewMain.ContextMenuStrip = this.contextMenuStripGrid;
            this.dataGridViewMain.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewMain.Name = "dataGridViewMain";
            this.dataGridViewMain.Size = new System.Drawing.Size(634, 355);
            this.dataGridViewMain.TabIndex = 0;
            this.dataGridViewMain.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMain_CellDoubleClick);
            this.dataGridViewMain.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMain_CellContentClick);
            this.dataGridViewMain.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewMain_DataError);
            this.dataGridViewMain.DragOver += new System.Windows.Forms.DragEventHandler(this.dataGridViewMain_DragOver);
            this.dataGridViewMain.DragDrop += new System.Windows.Forms.DragEventHandler(this.dataGridViewMain_DragDrop);
            this.dataGridViewMain.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridViewMain_MouseDown);
            // 
            // contextMenuStripGrid
            // 
            this.contextMenuStripGrid.Name = "contextMenuStripGrid";
            // 
            // panelBottom, buttonSave, buttonClose, pictureBoxLogo
            // 
            this.panelBottom.Location = new System.Drawing.Point(3, 362);
            this.panelBottom.Size = new System.Drawing.Size(634, 28);
            this.buttonSave.Location = new System.Drawing.Point(476, 3);
            this.buttonClose.Location = new System.Drawing.Point(557, 3);
            this.pictureBoxLogo.Location = new System.Drawing.Point(3, 400);
            // 
            // FormTable
            // 
            this.ClientSize = new System.Drawing.Size(640, 420);
            this.Controls.Add(this.dataGridViewMain);
            this.Name = "FormTable";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormTable_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMain)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
