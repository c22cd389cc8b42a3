/*
 * Tests that define, edit, copy and delete tables through the tray menu and the table property
 * form, then check the files and config left on disk. Each test starts from Programs.reset and
 * often builds its tables with Programs.makeTable. The form's steps are queued with Ui.whenShown
 * before the menu click that opens it, because the form is modal. Inside those steps, values reach
 * the data either through bindings or through the grid's editing control, as typing would, and
 * Ui.answer is queued before each action expected to raise a message box.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;
using Galrivia.EasyTables.Util;
using Xunit;

namespace Galrivia.EasyTables.Tests
{
    public class TableDefinitionTests
    {
        public TableDefinitionTests()
        {
            Programs.reset();
        }

        /// <summary>
        /// WriteValue pushes the text into the bound row at once, instead of waiting for validation
        /// when focus leaves the box.
        /// </summary>
        private static void type(Control theControl, string theText)
        {
            theControl.Focus();
            theControl.Text = theText;
            theControl.DataBindings[0].WriteValue();
        }

        [Fact]
        public void AddNewFileWritesTheTableAndItsConfigEntryAfterTheChecks()
        {
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                Ui.whenShown<FormMainProperyEdit>(f =>
                {
                    // Saving before any name is given raises the first "Enter the name of the
                    // table." message.
                    Ui.answer("OK");
                    f.buttonSave.PerformClick();
                    TextBox aName = Programs.field<TextBox>(f, "textBoxName");
                    TextBox aFileName = Programs.field<TextBox>(f, "textBoxFileName");
                    // What the Name box writes once typed in and emptied.
                    type(aName, "");
                    // Saving with the emptied box raises that same message a second time.
                    Ui.answer("OK");
                    f.buttonSave.PerformClick();
                    aName.Focus();
                    aName.Text = "Books";
                    aName.DataBindings[0].WriteValue();
                    // Focusing the file name box fills it from the name, so it reads "Books".
                    aFileName.Focus();
                    Assert.Equal("Books", aFileName.Text);
                    // '|' isn't allowed in a file name, so the next save gives "The file name is
                    // not valid.".
                    type(aFileName, "Bo|oks");
                    Ui.answer("OK");
                    f.buttonSave.PerformClick();
                    type(aFileName, "Books");

                    DataTable aColumns = f.dataSetMain.Tables["T_COLUMN"];
                    // One click leaves two rows named "New column", so the form already held one.
                    Programs.field<ToolStripButton>(f, "toolStripButtonColumnAdd").PerformClick();
                    DataRow[] aNew = aColumns.Select("NAME = 'New column'");
                    Assert.Equal(2, aNew.Length);
                    aNew[0]["NAME"] = "Title";
                    aNew[1]["NAME"] = "Price";
                    // The second column becomes DECIMAL; the first keeps the default type, which
                    // is read back below as string.
                    aNew[1]["ID_COLUMN_TYPE"] = "DECIMAL";
                    f.buttonSave.PerformClick();
                    f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Config", "Add new file");

                // The last three messages, in order, come from the three refused saves.
                Assert.Equal(new[] { "Enter the name of the table.", "Enter the name of the table.", "The file name is not valid." }, Ui.Messages.GetRange(Ui.Messages.Count - 3, 3));
                // No file was written for the empty name.
                Assert.False(File.Exists(Path.Combine(Cv.getDataFolderName(), ".xml")));
                DataSet aTable = new DataSet();
                // ReadSchema reads the column types back from the file, so the DataType asserts
                // below are meaningful.
                aTable.ReadXml(Path.Combine(Cv.getDataFolderName(), "Books.xml"), XmlReadMode.ReadSchema);
                Assert.Equal("Books", aTable.Tables["T_DATASOURCE"].Rows[0]["NAME"]);
                Assert.Equal(typeof(decimal), aTable.Tables["T_MAIN"].Columns[Programs.columnId(aTable, "Price")].DataType);
                Assert.Equal(typeof(string), aTable.Tables["T_MAIN"].Columns[Programs.columnId(aTable, "Title")].DataType);
                Assert.Equal("Books.xml", Programs.loadConfig().Tables["T_DATASOURCE"].Rows[0]["FILENAME"]);
                Assert.Equal("Books", Programs.menu(aAgent).Items[0].Text);
            }
        }
            [Fact]
        public void EditParamsRenamesConvertsAndDeletesColumnsKeepingTheData()
        {
            DataSet aBooks = Programs.makeTable("Books", "Price:DECIMAL", "Count:STRING", "Total:DECIMAL");
            string aPrice = Programs.columnId(aBooks, "Price"), aCount = Programs.columnId(aBooks, "Count"), aTotal = Programs.columnId(aBooks, "Total");
            // Each T_MAIN row has two leading values, an id and a date, then Price, Count and
            // Total; Total is left null because it is computed.
            aBooks.Tables["T_MAIN"].Rows.Add("R1", DateTime.Now, 12.4m, "3", null);
            aBooks.Tables["T_MAIN"].Rows.Add("R2", DateTime.Now, 7m, "x", null);
            // The expression names the Price column by its ID in brackets, both in T_COLUMN and on
            // the DataColumn itself.
            aBooks.Tables["T_COLUMN"].Select("ID = '" + aTotal + "'")[0]["EXPRESSION"] = "[" + aPrice + "]*2";
            aBooks.Tables["T_MAIN"].Columns[aTotal].Expression = "[" + aPrice + "]*2";
            DataSource.saveDataSetMain(aBooks);

            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                Ui.whenShown<FormMainProperyEdit>(f =>
                {
                    DataGridView aGrid = Programs.field<DataGridView>(f, "dataGridViewColumn");
                    BindingSource aColumns = Programs.field<BindingSource>(f, "bindingSourceColumn");
                    int aTotalRow = aColumns.Find("ID", aTotal);
                    // In the grid, the IDs are shown as names: "[Price]*2".
                    Assert.Equal("[Price]*2", aGrid["EXPRESSION", aTotalRow].FormattedValue);

                    type(Programs.field<TextBox>(f, "textBoxFileName"), "Library");
                    ((DataRowView)aColumns[aColumns.Find("ID", aCount)])["ID_COLUMN_TYPE"] = "INTEGER";
                    // Making Price current lets the delete button remove it, and the queued "Yes"
                    // confirms the deletion.
                    aColumns.Position = aColumns.Find("ID", aPrice);
                    Ui.answer("Yes");
                    Programs.field<ToolStripButton>(f, "toolStripButtonColumnDelete").PerformClick();
                    // OK dismisses the message about changing Count's type that the save raises.
                    Ui.answer("OK");
                    f.buttonSave.PerformClick();
                    f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Books", "Edit params");
            }

            Assert.StartsWith("The type of the column \"Count\"", Ui.Messages[Ui.Messages.Count - 1]);
            // Because of the rename, the old Books.xml now sits in the backup folder instead of
            // the data folder.
            Assert.False(File.Exists(Path.Combine(Cv.getDataFolderName(), "Books.xml")));
            Assert.True(File.Exists(Path.Combine(Cv.getBackupDeletedFolderName(), "Books.xml")));
            DataSet aLibrary = new DataSet();
            aLibrary.ReadXml(Path.Combine(Cv.getDataFolderName(), "Library.xml"), XmlReadMode.ReadSchema);
            DataTable aMain = aLibrary.Tables["T_MAIN"];
            Assert.False(aMain.Columns.Contains(aPrice));
            Assert.Equal(typeof(int), aMain.Columns[aCount].DataType);
            // After the conversion to INTEGER, "3" became 3, and "x", which can't convert, became
            // DBNull.
            Assert.Equal(3, aMain.Rows[0][aCount]);
            Assert.Equal(DBNull.Value, aMain.Rows[1][aCount]);
            // Total referred to the deleted Price, so its expression becomes "Null*2" in both the
            // DataColumn and T_COLUMN.
            Assert.Equal("Null*2", aMain.Columns[aTotal].Expression);
            Assert.Equal("Null*2", aLibrary.Tables["T_COLUMN"].Select("ID = '" + aTotal + "'")[0]["EXPRESSION"]);
            Assert.Equal("Library.xml", Programs.loadConfig().Tables["T_DATASOURCE"].Rows[0]["FILENAME"]);
        }

        /// <summary>Types into the grid's cell as the user does: through its editing control.</summary>
        private static void typeInCell(DataGridView theGrid, string theColumnName, int theRow, string theText)
        {
            // Making the cell current and then beginning the edit creates the editing control that
            // is used below.
            theGrid.CurrentCell = theGrid[theColumnName, theRow];
            theGrid.BeginEdit(false);
            ComboBox aComboBox = theGrid.EditingControl as ComboBox;
            // A combo box cell is set by exact item text, such as "File name", and other cells get
            // the text; the edit is committed later by leaving the row or by EndEdit.
            if (aComboBox != null) aComboBox.SelectedIndex = aComboBox.FindStringExact(theText);
            else theGrid.EditingControl.Text = theText;
        }

        [Fact]
        public void AnExpressionTypedWithNamesComputesAndAPickedTypeStaysOnItsRow()
        {
            DataSet aShop = Programs.makeTable("Shop", "Price:DECIMAL", "Qty:INTEGER", "Total:DECIMAL", "Photo:STRING");
            string aPhoto = Programs.columnId(aShop, "Photo"), aTotal = Programs.columnId(aShop, "Total");
            aShop.Tables["T_MAIN"].Rows.Add("R1", DateTime.Now, 2.5m, 4, null, null);
            DataSource.saveDataSetMain(aShop);

            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                Ui.whenShown<FormMainProperyEdit>(f =>
                {
                    DataGridView aGrid = Programs.field<DataGridView>(f, "dataGridViewColumn");
                    BindingSource aColumns = Programs.field<BindingSource>(f, "bindingSourceColumn");
                    // "File name" is picked for Photo and is stored as the type id FILENAME.
                    typeInCell(aGrid, "COLUMN_TYPE", aColumns.Find("ID", aPhoto), "File name");
                    // Adding a column commits the pending edit and makes the new row current; the
                    // asserts show the pick stayed on Photo while the new row got STRING.
                    Programs.field<ToolStripButton>(f, "toolStripButtonColumnAdd").PerformClick();
                    Assert.Equal("FILENAME", ((DataRowView)aColumns[aColumns.Find("ID", aPhoto)])["ID_COLUMN_TYPE"]);
                    Assert.Equal("STRING", ((DataRowView)aColumns.Current)["ID_COLUMN_TYPE"]);

                    int aTotalRow = aColumns.Find("ID", aTotal);
                    // The expression is typed with names; after EndEdit the grid shows it with
                    // names again.
                    typeInCell(aGrid, "EXPRESSION", aTotalRow, "[Price]*[Qty]");
                    aGrid.EndEdit();
                    Assert.Equal("[Price]*[Qty]", aGrid["EXPRESSION", aTotalRow].FormattedValue);
                    f.buttonSave.PerformClick();
                    f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Shop", "Edit params");

                Ui.whenShown<FormTable>(f =>
                {
                    // In row R1, Price 2.5 and Qty 4 give Total = 2.5 * 4 = 10.
                    Assert.Equal(10m, Programs.field<DataGridView>(f, "dataGridViewMain")[aTotal, 0].Value);
                    f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Shop", "Show");
            }
        }

            [Fact]
        public void AnEncryptedTableNeedsMatchingPasswordsAndIsReadBackWithIt()
        {
            // With this option on, the password box can't be typed into, so the password has to
            // come from the mouse form.
            TuningSaver.setBool(Cv.csTuningSaverOptionsWindow, "PasswordProtectFromKeyloggers", true);
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                Ui.whenShown<FormMainProperyEdit>(f =>
                {
                    type(Programs.field<TextBox>(f, "textBoxName"), "Safe");
                    type(Programs.field<TextBox>(f, "textBoxFileName"), "Safe");
                    Programs.field<TabControl>(f, "tabControlDetail").SelectedIndex = 1;
                    CheckBox aEncrypt = Programs.field<CheckBox>(f, "checkBoxEncryping");
                    aEncrypt.Checked = true;
                    // WriteValue pushes the check to the bound row before the password button is
                    // used.
                    aEncrypt.DataBindings[0].WriteValue();
                    Assert.False(Programs.field<TextBox>(f, "textBoxPassword").Enabled);
                    Ui.whenShown<FormPasswordByMouse>(p =>
                    {
                        Button aBackspace = Ui.find<Button>(p, "buttonKey\u2190");
                        // The backspace key must lie inside its parent's client area, where it can
                        // be seen and clicked.
                        Assert.True(aBackspace.Parent.ClientRectangle.Contains(aBackspace.Bounds));
                        // Keys K, 7, X, ←, Y: the backspace removes X, which leaves "K7Y".
                        foreach (string aKey in new[] { "K", "7", "X", "\u2190", "Y" }) Ui.find<Button>(p, "buttonKey" + aKey).PerformClick();
                        p.buttonOk.PerformClick();
                    });
                    Programs.field<Button>(f, "buttonPassword").PerformClick();
                    Assert.Equal("K7Y", Programs.field<TextBox>(f, "textBoxPassword").Text);
                    // A mismatched confirmation makes this save fail with "The passwords are
                    // different.".
                    Programs.field<TextBox>(f, "textBoxPassword2").Text = "K7X";
                    Ui.answer("OK");
                    f.buttonSave.PerformClick();
                    // A matching confirmation lets the second save write the file.
                    Programs.field<TextBox>(f, "textBoxPassword2").Text = "K7Y";
                    f.buttonSave.PerformClick();
                    f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Config", "Add new file");
            }

            Assert.Equal("The passwords are different.", Ui.Messages[Ui.Messages.Count - 1]);
            string aFile = Path.Combine(Cv.getDataFolderName(), "Safe.xml");
            Assert.True(Encryptor_B64.isFileEncrypted_XML(aFile));
            DataSet aSafe = new DataSet();
            // The file is encrypted XML that decrypts with "K7Y".
            Assert.True(Encryptor_B64.DecryptDataSet_XML(aSafe, XmlReadMode.ReadSchema, aFile, "K7Y"));
            DataSet aLoaded = new DataSet();
            // The table can also be read back through its config entry.
            Assert.True(DataSource.loadDataSetMainFromConfig(Programs.loadConfig(), aLoaded, aSafe.Tables["T_DATASOURCE"].Rows[0]["ID"]));
            Assert.Equal("Safe", aLoaded.Tables["T_DATASOURCE"].Rows[0]["NAME"]);
        }

        [Fact]
        public void AddExistingFileAsksForThePasswordOfAnEncryptedOne()
        {
            DataSet aSafe = Programs.makeTable("Safe", "Title:STRING");
            DataRow aProp = aSafe.Tables["T_DATASOURCE"].Rows[0];
            aProp["IS_ENCRYPT"] = true;
            // The password is stored encrypted with the program's key, and the table is marked as
            // encrypted.
            aProp["PASSWORD"] = Encryptor.EncryptStr("PW1", Cv.ciEcryptKey);
            // A unique path in the temp folder, outside the user folder that reset deletes; the
            // file is removed at the end of the test.
            aProp["FILENAME"] = Path.Combine(Path.GetTempPath(), "Safe_" + Guid.NewGuid().ToString("N") + ".xml");
            aSafe.Tables["T_MAIN"].Rows.Add("R1", DateTime.Now, "Dune");
            DataSource.saveDataSetMain(aSafe);
            // The reset drops the config, so the file is known only by its path.
            Programs.reset();

            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                // Answers the file-open dialog ahead of time with that path.
                Ui.chooseFile(aProp["FILENAME"].ToString());
                Ui.whenShown<FormPasswordByMouse>(p =>
                {
                    Programs.field<TextBox>(p, "textBoxPassword").Text = "PW1";
                    p.buttonOk.PerformClick();
                });
                Programs.click(aAgent, "Config", "Add existing file");
                // The newly added table heads the menu.
                Assert.Equal("Safe", Programs.menu(aAgent).Items[0].Text);
            }
            DataSet aLoaded = new DataSet();
            Assert.True(DataSource.loadDataSetMainFromConfig(Programs.loadConfig(), aLoaded, aProp["ID"]));
            // Index 2 is the first defined column, after the two leading ones.
            Assert.Equal("Dune", aLoaded.Tables["T_MAIN"].Rows[0][2]);
            File.Delete(aProp["FILENAME"].ToString());
        }

        [Fact]
        public void CopyAndEmptyCopyAddNewTablesWithAndWithoutRecords()
        {
            DataSet aBooks = Programs.makeTable("Books", "Title:STRING");
            aBooks.Tables["T_MAIN"].Rows.Add("R1", DateTime.Now, "Dune");
            DataSource.saveDataSetMain(aBooks);
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                // Copy keeps the records, while Empty copy keeps only the table definition.
                Programs.click(aAgent, "Books", "Copy");
                Programs.click(aAgent, "Books", "Empty copy");
                // Newest first: the empty copy, then the copy, then the original; both copies are
                // named "Books (copy)".
                Assert.Equal(new[] { "Books (copy)", "Books (copy)", "Books" }, Programs.texts(Programs.menu(aAgent).Items).GetRange(0, 3));
            }
            DataTable aConfig = Programs.loadConfig().Tables["T_DATASOURCE"];
            // File names are made unique with the suffixes _1 and _2, in config order.
            Assert.Equal(new object[] { "Books.xml", "Books_1.xml", "Books_2.xml" }, new[] { aConfig.Rows[0]["FILENAME"], aConfig.Rows[1]["FILENAME"], aConfig.Rows[2]["FILENAME"] });
            Assert.NotEqual(aConfig.Rows[0]["ID"], aConfig.Rows[1]["ID"]);
            DataSet aCopy = new DataSet(), aEmpty = new DataSet();
            aCopy.ReadXml(Path.Combine(Cv.getDataFolderName(), "Books_1.xml"), XmlReadMode.ReadSchema);
            aEmpty.ReadXml(Path.Combine(Cv.getDataFolderName(), "Books_2.xml"), XmlReadMode.ReadSchema);
            Assert.Equal("Dune", aCopy.Tables["T_MAIN"].Rows[0][2]);
            Assert.Equal(0, aEmpty.Tables["T_MAIN"].Rows.Count);
            // The empty copy's own file carries the same ID as its new config row.
            Assert.Equal(aConfig.Rows[2]["ID"], aEmpty.Tables["T_DATASOURCE"].Rows[0]["ID"]);
        }

        [Fact]
        public void DeleteFromMenuKeepsTheFileAndDeletePermanentlyBacksItUp()
        {
            Programs.makeTable("Books", "Title:STRING");
            Programs.makeTable("Films", "Title:STRING");
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                // Removes Books from the menu only; its file stays.
                Programs.click(aAgent, "Books", "Delete from menu");
                // "No" declines the permanent delete, so Films stays at the top of the menu.
                Ui.answer("No");
                Programs.click(aAgent, "Films", "Delete permanently");
                Assert.Equal(new[] { "Films", "-" }, Programs.texts(Programs.menu(aAgent).Items).GetRange(0, 2));
                Ui.answer("Yes");
                Programs.click(aAgent, "Films", "Delete permanently");
                // Once both tables are gone, the separator before Config is the first item.
                Assert.Equal("-", Programs.texts(Programs.menu(aAgent).Items)[0]);
            }
            Assert.Equal(0, Programs.loadConfig().Tables["T_DATASOURCE"].Rows.Count);
            // Removing Books from the menu only has kept its data file.
            Assert.True(File.Exists(Path.Combine(Cv.getDataFolderName(), "Books.xml")));
            Assert.False(File.Exists(Path.Combine(Cv.getDataFolderName(), "Films.xml")));
            // The permanent delete moved Films.xml into the backup folder.
            Assert.True(File.Exists(Path.Combine(Cv.getBackupDeletedFolderName(), "Films.xml")));
        }
    }
}
