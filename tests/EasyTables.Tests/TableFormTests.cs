/*
 * Exercises the table window end to end through the tray menu. The constructor writes a fresh
 * "Library" table with two rows and an add-in setting, and saves it. Each test then opens the
 * table, drives its grid or record form, and reads the saved XML back to check what reached the
 * file. Handlers for windows and message boxes are always registered before the click that opens
 * them. That click shows the window modally and only returns once the window has closed.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;
using Xunit;

namespace Galrivia.EasyTables.Tests
{
    public class TableFormTests
    {
        /// <summary>
        /// The table definition and data built in the constructor, kept so id() can map column
        /// names to their IDs.
        /// </summary>
        private readonly DataSet _library;

        public TableFormTests()
        {
            Programs.reset();
            // Columns are given as "Name:TYPE". The first test expects the STRING+ column to be
            // shown as a combo box listing the values found in its rows.
            _library = Programs.makeTable("Library", "Title:STRING", "Price:DECIMAL", "Read:BOOLEAN", "Genre:STRING+", "File:FILENAME", "Stamp:BUTTON");
            // The first T_DATASOURCE row carries the add-in file and class that the Stamp button
            // column calls in TheButtonColumnCallsTheTablesAddIn.
            DataRow aProp = _library.Tables["T_DATASOURCE"].Rows[0];
            aProp["ADD_INS_ASSEMBLY_FILE_NAME"] = "Galrivia.EasyTables.AddInExample.dll";
            aProp["ADD_INS_CLASS_NAME"] = "Galrivia.EasyTables.AddInExample.StampAddIn";
            // The values are, in order, the row ID, a date, and then one value per column in the
            // order given to makeTable. File and Stamp start empty.
            _library.Tables["T_MAIN"].Rows.Add("R1", DateTime.Now, "Dune", 12.5m, true, "SF", null, null);
            _library.Tables["T_MAIN"].Rows.Add("R2", DateTime.Now, "Emma", 7m, false, "Novel", null, null);
            DataSource.saveDataSetMain(_library);
        }

        /// <summary>
        /// Grid columns and T_MAIN columns are named by column ID rather than display name, so
        /// every lookup goes through this.
        /// </summary>
        private string id(string theName) { return Programs.columnId(_library, theName); }

        private static DataTable records(string theFileName)
        {
            DataSet aTable = new DataSet();
            // ReadSchema keeps the column types, so decimals and booleans compare equal to 8m or
            // true rather than to strings.
            aTable.ReadXml(Cv.getDataFullFileName(theFileName), XmlReadMode.ReadSchema);
            return aTable.Tables["T_MAIN"];
        }

        /// <summary>Shows the table from the tray menu and runs theAction on its form and grid.</summary>
        private static void show(Action<FormTable, DataGridView> theAction)
        {
            // The FormAgent is disposed after the click returns, which is after the table window
            // has been closed inside theAction.
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                // The grid is reached through its private field, because the form exposes only the
                // binding source and buttons used here.
                Ui.whenShown<FormTable>(f => theAction(f, Programs.field<DataGridView>(f, "dataGridViewMain")));
                Programs.click(aAgent, "Library", "Show");
            }
        }

        private static void raise(DataGridView theGrid, string theEvent, int theColumn, int theRow)
        {
            // The overload taking DataGridViewCellEventArgs is chosen explicitly. Invoking the
            // protected On-method fires the grid's event just as a real click would, with no mouse
            // input needed.
            typeof(DataGridView).GetMethod("On" + theEvent, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(DataGridViewCellEventArgs) }, null)
                .Invoke(theGrid, new object[] { new DataGridViewCellEventArgs(theColumn, theRow) });
        }

        [Fact]
        public void ShowBuildsTheGridFromTheColumnsAndSavesItsRows()
        {
            show((f, g) =>
            {
                Assert.False(g.Columns["ID"].Visible);
                Assert.Equal("Title", g.Columns[id("Title")].HeaderText);
                Assert.Equal("N2", g.Columns[id("Price")].DefaultCellStyle.Format);
                Assert.IsType<DataGridViewCheckBoxColumn>(g.Columns[id("Read")]);
                // Items lists the distinct Genre values in row order: "SF" from Dune, then "Novel"
                // from Emma.
                Assert.Equal(new object[] { "SF", "Novel" }, ((DataGridViewComboBoxColumn)g.Columns[id("Genre")]).Items.Cast<object>());
                Assert.IsType<DataGridViewButtonColumn>(g.Columns[id("Stamp")]);
                // Each column's Tag holds its definition row, whose NAME field is the display
                // name.
                Assert.Equal("Price", ((DataRow)g.Columns[id("Price")].Tag)["NAME"]);
                Assert.Equal(12.5m, g[id("Price"), 0].Value);

                // Trace of the edits: AddNew appends Solaris, giving [Dune, Emma, Solaris]. Index
                // 1 (Emma) gets price 8. RemoveAt(0) then drops Dune, leaving [Emma, Solaris] to
                // be saved.
                DataRowView aNew = (DataRowView)f.bindingSourceMain.AddNew();
                aNew[id("Title")] = "Solaris";
                aNew.EndEdit();
                ((DataRowView)f.bindingSourceMain[1])[id("Price")] = 8m;
                f.bindingSourceMain.RemoveAt(0);
                f.buttonSave.PerformClick();
                f.buttonClose.PerformClick();
            });
            DataTable aRecords = records("Library.xml");
            Assert.Equal(new object[] { "Emma", "Solaris" }, new[] { aRecords.Rows[0][id("Title")], aRecords.Rows[1][id("Title")] });
            Assert.Equal(8m, aRecords.Rows[0][id("Price")]);
            // The new row receives a generated ID, which the test expects to start with "C",
            // unlike the "R" IDs written by the constructor.
            Assert.StartsWith("C", aRecords.Rows[1]["ID"].ToString());
        }

        [Fact]
        public void AddOpensTheRecordFormAndAppendsTheRecordItAccepts()
        {
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                Ui.whenShown<FormTableRecord>(f =>
                {
                    Ui.find<TextBox>(f, "control" + id("Title")).Text = "Solaris";
                    Ui.find<CheckBox>(f, "control" + id("Read")).Checked = true;
                    // An invalid price is entered first so that the save shows the error box. The
                    // "OK" answer is queued just before that save.
                    Ui.find<TextBox>(f, "control" + id("Price")).Text = "abc";
                    Ui.answer("OK");
                    f.buttonSave.PerformClick();
                    // The second save, with a valid price, appends the record as the third row of
                    // the file.
                    Ui.find<TextBox>(f, "control" + id("Price")).Text = "3.25";
                    f.buttonSave.PerformClick();
                    f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Library", "Add");
            }
            Assert.StartsWith("The value entered is not valid.", Ui.Messages[Ui.Messages.Count - 1]);
            DataTable aRecords = records("Library.xml");
            Assert.Equal(3, aRecords.Rows.Count);
            Assert.Equal("Solaris", aRecords.Rows[2][id("Title")]);
            Assert.Equal(3.25m, aRecords.Rows[2][id("Price")]);
            Assert.Equal(true, aRecords.Rows[2][id("Read")]);
        }

        /// <summary>A double-click of the mouse: its second click puts the cell into edit mode with its value.</summary>
        private static void doubleClick(DataGridView theGrid, string theColumnId, int theRow)
        {
            // The cell must be current and in edit mode before the double-click event, as after a
            // real first click. EndEdit then commits whatever the handler put into it.
            theGrid.CurrentCell = theGrid[theColumnId, theRow];
            theGrid.BeginEdit(false);
            raise(theGrid, "CellDoubleClick", theGrid.Columns[theColumnId].Index, theRow);
            theGrid.EndEdit();
        }

        [Fact]
        public void DoubleClickEditsTheCellOpensTheRecordOrOpensTheCell()
        {
            // The script records that it ran by writing "$1.done". When given a file argument, it
            // also overwrites that file with "from the editor", acting as an external editor.
            string aScript = Path.Combine(Path.GetTempPath(), "et_" + Guid.NewGuid().ToString("N") + ".sh");
            File.WriteAllText(aScript, "#!/bin/sh\necho opened > \"$1.done\"\n[ -n \"$1\" ] && printf 'from the editor' > \"$1\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + aScript).WaitForExit();
            // Registers the script as the external editor, used when CellDblClickAction is 2.
            TuningSaver.setString(Cv.csTuningSaverOptionsWindow, "ExternalEditor", aScript);
            show((f, g) =>
            {
                // With the default action, double-clicking opens the text editor window, and its
                // OK writes the typed text back into the cell.
                Ui.whenShown<FormDataEditorText>(d => { Ui.find<TextBox>(d, "textBoxValue").Text = "Dune Messiah"; d.buttonOk.PerformClick(); });
                doubleClick(g, id("Title"), 0);
                Assert.Equal("Dune Messiah", g[id("Title"), 0].Value);

                TuningSaver.setInt(Cv.csTuningSaverOptionsWindow, "CellDblClickAction", 1);
                bool aRecordShown = false;
                // Messages only grows when an answer() timer clicks a box. An unchanged count
                // therefore shows that aSaveAgain never met a box, so closing after the save asked
                // no question.
                int aMessages = Ui.Messages.Count;
                System.Windows.Forms.Timer aSaveAgain = null;
                Ui.whenShown<FormTableRecord>(r =>
                {
                    aRecordShown = Ui.find<TextBox>(r, "control" + id("Title")).Text == "Emma";
                    Ui.find<TextBox>(r, "control" + id("Price")).Text = "9.5";
                    r.buttonSave.PerformClick();
                    aSaveAgain = Ui.answer("No");
                    r.buttonClose.PerformClick();
                });
                doubleClick(g, id("Price"), 1);
                // Disposed so that the unused "No" answer cannot click a later message box in this
                // test.
                aSaveAgain.Dispose();
                Assert.True(aRecordShown);
                Assert.Equal(aMessages, Ui.Messages.Count);
                Assert.Equal(9.5m, g[id("Price"), 1].Value);

                TuningSaver.setInt(Cv.csTuningSaverOptionsWindow, "CellDblClickAction", 2);
                doubleClick(g, id("Title"), 1);
                Assert.Equal("from the editor", g[id("Title"), 1].Value);
                // The File cell now names the script, and double-clicking it runs the script with
                // no argument. $1 is then empty, so the script writes ".done" into the working
                // directory and skips the printf.
                g[id("File"), 0].Value = aScript;
                raise(g, "CellDoubleClick", g.Columns[id("File")].Index, 0);
                // Polls for up to 50 × 100 ms, five seconds, because the script runs in a separate
                // process.
                for (int i = 0; i < 50 && !File.Exists(".done"); i++) System.Threading.Thread.Sleep(100);
                Assert.True(File.Exists(".done"));
                File.Delete(".done");
                f.buttonSave.PerformClick();
                f.buttonClose.PerformClick();
            });
            File.Delete(aScript);
            DataTable aRecords = records("Library.xml");
            // Row 0 holds the text-editor result, and row 1 holds both the external-editor title
            // and the 9.5 saved from the record form.
            Assert.Equal(new object[] { "Dune Messiah", "from the editor", 9.5m }, new[] { aRecords.Rows[0][id("Title")], aRecords.Rows[1][id("Title")], aRecords.Rows[1][id("Price")] });
        }

        [Fact]
        public void TheButtonColumnCallsTheTablesAddIn()
        {
            show((f, g) =>
            {
                // A content click on row 1's button calls the add-in configured in the
                // constructor, which writes text starting with "Done " into that cell.
                raise(g, "CellContentClick", g.Columns[id("Stamp")].Index, 1);
                Assert.StartsWith("Done ", g[id("Stamp"), 1].Value.ToString());
                f.buttonSave.PerformClick();
                f.buttonClose.PerformClick();
            });
            Assert.StartsWith("Done ", records("Library.xml").Rows[1][id("Stamp")].ToString());
        }

        [Fact]
        public void OpenFileShowsAChosenTableFileAndSavesItThere()
        {
            string aFile = Path.Combine(Path.GetTempPath(), "Library_" + Guid.NewGuid().ToString("N") + ".xml");
            // A copy of the saved table is opened, so the test can show that saving writes to the
            // chosen file and not to the data folder's file.
            File.Copy(Cv.getDataFullFileName("Library.xml"), aFile);
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                // Queued before the menu click, because the file dialog opens first and the table
                // window only after it.
                Ui.chooseFile(aFile);
                Ui.whenShown<FormTable>(f =>
                {
                    Assert.Equal("Library", f.Text);
                    ((DataRowView)f.bindingSourceMain[0])[id("Title")] = "Dune (opened)";
                    f.buttonSave.PerformClick();
                    f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Config", "Open file");
            }
            Assert.Equal("Dune (opened)", records(aFile).Rows[0][id("Title")]);
            // The data folder's copy still holds the original title.
            Assert.Equal("Dune", records("Library.xml").Rows[0][id("Title")]);
            File.Delete(aFile);
        }

        [Fact]
        public void ALetterInANumberCellGivesTheProgramsMessage()
        {
            show((f, g) =>
            {
                g.CurrentCell = g[id("Price"), 0];
                // BeginEdit(true) selects the cell text, so setting the editing control's text
                // replaces the whole value.
                g.BeginEdit(true);
                g.EditingControl.Text = "abc";
                Ui.answer("OK");
                // Ending the edit with "abc" in a decimal column raises the program's error box,
                // answered by the queued "OK".
                g.EndEdit();
                // CancelEdit drops the failed text, so the bound value stays at 12.5.
                g.CancelEdit();
                Assert.Equal(12.5m, ((DataRowView)f.bindingSourceMain[0])[id("Price")]);
                f.buttonClose.PerformClick();
            });
            Assert.StartsWith("The value entered is not valid.", Ui.Messages[Ui.Messages.Count - 1]);
            Assert.Contains("Price", Ui.Messages[Ui.Messages.Count - 1]);
        }
    }
}
