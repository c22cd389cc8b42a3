/*
 * Opens the editor that matches a grid cell's column type and writes the chosen value back into
 * the row behind the cell. Edit reads the column's type from the descriptor row stored in the
 * column's Tag. Text, date and time values go to their editor forms, file and folder names go to
 * dialogs, and button columns call an add-in loaded by reflection. The cell helpers clear, negate
 * or set one bound value after checking that the cell is editable. The file and folder dialogs
 * store the last folder through TuningSaver, so a later empty value starts there.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace Galrivia.EasyTables
{
    public class DataEditor
    {
        /// <summary>
        /// Lets the caller veto a value chosen in Edit; a false return stops the value from being
        /// written to the row.
        /// </summary>
        public delegate bool BeforeInsertValueEventHandler(System.Windows.Forms.DataGridViewColumn theColumn, object theValue);

        /// <summary>
        /// Shows an open-file dialog and returns true only on OK, when theFileName holds the chosen
        /// path.
        /// </summary>
        private static bool EditFileName(string theCaption, ref string theFileName)
        {
            using (System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Title = theCaption;
                // A current value seeds the dialog; if it is not a valid file name the exception
                // is swallowed and the dialog opens with no selection.
                if (!string.IsNullOrEmpty(theFileName))
                {
                    try { dialog.FileName = theFileName; }
                    catch { }
                }
                else
                {
                    // An empty value (a DBNull cell also reads as "") falls back to the folder of
                    // the last file picked here.
                    string lastFolderName = Galrivia.EasyTables.Template.TuningSaver.getString(Cv.csTuningSaverFileDialogSection, "DataEditor_EditFileName");
                    if (!string.IsNullOrEmpty(lastFolderName)) dialog.InitialDirectory = lastFolderName;
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    theFileName = dialog.FileName;
                    // Only the folder is saved, so the next empty cell starts browsing in the same
                    // directory.
                    Galrivia.EasyTables.Template.TuningSaver.setString(Cv.csTuningSaverFileDialogSection, "DataEditor_EditFileName", Path.GetDirectoryName(theFileName));
                    return true;
                }

                return false;
            }
        }
        //----------------------------------------------------------------------------

        private static bool EditFolderName(string theCaption, ref string theFolderName)
        {
            // Mirrors EditFileName for folders, but it saves the full chosen path, since that is
            // already the folder.
            using (System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                if (!string.IsNullOrEmpty(theFolderName))
                {
                    try { dialog.SelectedPath = theFolderName; }
                    catch { }
                }
                else
                {
                    string lastFolderName = Galrivia.EasyTables.Template.TuningSaver.getString(Cv.csTuningSaverFileDialogSection, "DataEditor_EditFolderName");
                    if (!string.IsNullOrEmpty(lastFolderName)) dialog.SelectedPath = lastFolderName;
                }
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    theFolderName = dialog.SelectedPath;
                    Galrivia.EasyTables.Template.TuningSaver.setString(Cv.csTuningSaverFileDialogSection, "DataEditor_EditFolderName", theFolderName);
                    return true;
                }

                return false;
            }
        }
        //----------------------------------------------------------------------------

        public static void Edit(System.Windows.Forms.Form theForm, System.Windows.Forms.DataGridViewColumn theColumn, System.Data.DataRowView theRow, BeforeInsertValueEventHandler theBeforeInsertValueEventHandler)
        {
            // The column's Tag must hold the descriptor row; a column without one is not edited
            // and the call returns at once.
            System.Data.DataRow columnRow = theColumn.Tag as System.Data.DataRow;
            if (columnRow == null) return;

            // The descriptor's ID names the data column in theRow, and ID_COLUMN_TYPE chooses the
            // editor below; a type that matches no branch leaves needToPut false, so nothing
            // changes.
            string dbColumnName = columnRow["ID"].ToString();
            string columnTypeId = columnRow["ID_COLUMN_TYPE"].ToString();
            bool needToPut = false;
            object value = null;
            // For example, form "Orders" and header "Due" give the caption "Orders. Due".
            string dialogCaption = theForm.Text + ". " + theColumn.HeaderText;
            if (columnTypeId.Equals(Cv.csColumnTypeId_String, StringComparison.InvariantCultureIgnoreCase))
            {
                string currValue = theRow[dbColumnName].ToString();
                needToPut = Galrivia.EasyTables.FormDataEditorText.Edit(theForm, dialogCaption, ref currValue);
                if (needToPut) value = currValue;
            }
            else if (columnTypeId.Equals(Cv.csColumnTypeId_FileName, StringComparison.InvariantCultureIgnoreCase))
            {
                string currValue = theRow[dbColumnName].ToString();
                needToPut = EditFileName(dialogCaption, ref currValue);
                if (needToPut) value = currValue;
            }
            else if (columnTypeId.Equals(Cv.csColumnTypeId_FolderName, StringComparison.InvariantCultureIgnoreCase))
            {
                string currValue = theRow[dbColumnName].ToString();
                needToPut = EditFolderName(dialogCaption, ref currValue);
                if (needToPut) value = currValue;
            }
            else if (columnTypeId.Equals(Cv.csColumnTypeId_Date, StringComparison.InvariantCultureIgnoreCase))
            {
                // Date, DateTime and Time pass the raw cell value by ref, so a DBNull reaches the
                // editor unconverted and the editor may replace it.
                value = theRow[dbColumnName];
                needToPut = FormDataEditorDateTime.Edit(theForm, dialogCaption, ref value, Galrivia.EasyTables.FormDataEditorDateTime.ceType.Date);
            }
            else if (columnTypeId.Equals(Cv.csColumnTypeId_DateTime, StringComparison.InvariantCultureIgnoreCase))
            {
                value = theRow[dbColumnName];
                needToPut = Galrivia.EasyTables.FormDataEditorDateTime.Edit(theForm, dialogCaption, ref value, Galrivia.EasyTables.FormDataEditorDateTime.ceType.DateTime);
            }
            else if (columnTypeId.Equals(Cv.csColumnTypeId_Button, StringComparison.InvariantCultureIgnoreCase))
            {
                // The add-in may change the row itself; its return value decides whether to write,
                // and the value is read after the call so it holds any such change.
                needToPut = buttonCellPressed(theColumn, theRow);
                value = theRow[dbColumnName];
            }
            else if (columnTypeId.Equals(Cv.csColumnTypeId_Time, StringComparison.InvariantCultureIgnoreCase))
            {
                value = theRow[dbColumnName];
                needToPut = Galrivia.EasyTables.FormDataEditorDateTime.Edit(theForm, dialogCaption, ref value, Galrivia.EasyTables.FormDataEditorDateTime.ceType.Time);
            }

            if (needToPut)
            {
                // The handler runs only after the user confirmed, and sees the final value before
                // it is stored.
                if (theBeforeInsertValueEventHandler != null) needToPut = theBeforeInsertValueEventHandler(theColumn, value);
                if (needToPut)
                {
                    theRow[dbColumnName] = value;
                    // EndEdit commits the pending change to the DataRow so bound controls and the
                    // table see it.
                    theRow.EndEdit();
                }
            }
        }
        //---------------------------------------------------------[ by cells ]---

        private static System.Data.DataRowView getDataRowViewForCellForEdit(DataGridViewCell theCell)
        {
            // Returns the bound DataRowView only for a real, writable data cell; header cells
            // (index -1), read-only cells and unbound rows give null.
            if (theCell == null) return null;
            if (theCell.ColumnIndex < 0 || theCell.RowIndex < 0) return null;
            if (theCell.ReadOnly) return null;
            return theCell.OwningRow.DataBoundItem as System.Data.DataRowView;
        }
        //----------------------------------------------------------------------------

        public static void clearValueInCell(DataGridViewCell theCell)
        {
            System.Data.DataRowView row = getDataRowViewForCellForEdit(theCell);
            if (row == null) return;

            // Uses DataPropertyName because the grid column binds by that name, not by its index.
            row[theCell.OwningColumn.DataPropertyName] = System.DBNull.Value;
        }
        //----------------------------------------------------------------------------

        public static void invertValueInCell(DataGridViewCell theCell)
        {
            if (theCell == null) return;
            // Only decimal cells holding a value are negated, e.g. 12.5 becomes -12.5; theCell is
            // checked for null first because ValueType is read before the shared helper runs.
            if (theCell.ValueType != typeof(decimal)) return;
            if (theCell.Value == System.DBNull.Value) return;

            System.Data.DataRowView row = getDataRowViewForCellForEdit(theCell);
            if (row == null) return;

            row[theCell.OwningColumn.DataPropertyName] = -1 * ((decimal)row[theCell.OwningColumn.DataPropertyName]);
        }
        //----------------------------------------------------------------------------

        public static void setValueInCell(DataGridViewCell theCell, object theValue)
        {
            System.Data.DataRowView row = getDataRowViewForCellForEdit(theCell);
            if (row == null) return;

            try
            {
                // A value the column cannot take throws here; the catch reports it for that column
                // instead of letting it escape.
                row[theCell.OwningColumn.DataPropertyName] = theValue;
                row.EndEdit();
            }
            catch { FormTable.showInputError(theCell.OwningColumn); }
        }
        //-------------------------------------------------------[ button ext ]---

        private static System.Reflection.Assembly getOrLoadAssemblyForFileName(string theFileName)
        {
            // Sets the domain's principal policy to WindowsPrincipal before any add-in is loaded.
            System.AppDomain.CurrentDomain.SetPrincipalPolicy(System.Security.Principal.PrincipalPolicy.WindowsPrincipal);

            string pathToAssembly = theFileName;
            // A bare name with no backslash is resolved against the application folder, e.g.
            // "AddIns.dll" becomes BaseDirectory + "\AddIns.dll".
            if (!pathToAssembly.Contains("\\"))
            {
                pathToAssembly = System.AppDomain.CurrentDomain.BaseDirectory;
                if (!pathToAssembly.EndsWith("\\")) pathToAssembly += "\\";
                pathToAssembly += theFileName;
            }

            // Reuses an assembly already loaded from the same path, compared case-insensitively,
            // instead of loading the file again.
            System.Reflection.Assembly[] loadedAssemblies = System.AppDomain.CurrentDomain.GetAssemblies();
            for (int cnt = 0; cnt < loadedAssemblies.Length; cnt++)
            {
                System.Reflection.Assembly asm = loadedAssemblies[cnt];
                // Dynamic assemblies are skipped because they have no file Location to compare.
                if (!asm.IsDynamic && asm.Location.Equals(pathToAssembly, System.StringComparison.InvariantCultureIgnoreCase)) return asm;
            }

            // A load failure is rethrown as CvException with the localized message and the path
            // that failed.
            try { return System.Reflection.Assembly.LoadFile(pathToAssembly); }
            catch { throw new CvException(Cv.lng(Cv.csErrorLoadingAssembly) + Environment.NewLine + pathToAssembly); }

        }
        //----------------------------------------------------------------------------

        public static bool buttonCellPressed(System.Windows.Forms.DataGridViewColumn theColumn, System.Data.DataRowView theRow)
        {
            // The add-in's file and class names come from the first row of the T_DATASOURCE table
            // in the row's own DataSet.
            System.Data.DataSet ds = theRow.Row.Table.DataSet;
            string addInsAssemblyFileName = ds.Tables["T_DATASOURCE"].Rows[0]["ADD_INS_ASSEMBLY_FILE_NAME"].ToString();
            string addInsClassName = ds.Tables["T_DATASOURCE"].Rows[0]["ADD_INS_CLASS_NAME"].ToString();

            System.Reflection.Assembly assembly = getOrLoadAssemblyForFileName(addInsAssemblyFileName);
            if (assembly != null)
            {
                // The class name is matched ignoring case; a class that is not found gives null,
                // handled next, and one that does not implement IExternalAddIns fails the cast.
                Galrivia.EasyTables.External.IExternalAddIns addIns = (Galrivia.EasyTables.External.IExternalAddIns)assembly.CreateInstance(addInsClassName, true);
                if (addIns == null) throw new CvException(Cv.lng(Cv.csErrorLoadingAssembly) + Environment.NewLine + addInsClassName);
                // The add-in gets the whole DataSet, the row and the column's data name, and its
                // result becomes Edit's decision to write.
                return addIns.columnButton_OnClick(ds, theRow.Row, theColumn.DataPropertyName);
            }
            return false;
        }
        //----------------------------------------------------------------------------
    }
}
