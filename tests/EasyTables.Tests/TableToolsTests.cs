/*
 * Checks the grid's context-menu tools on a four-row Library table: find, summaries and reports,
 * drag and drop, Excel export and cell commands. The constructor saves the table with prices 12.5,
 * 7, 4 and -3.25 and genres SF, Novel, SF and Poem. show() opens it from the tray menu and runs
 * one test body on its grid. It then closes the table and answers "No" if asked, so no test writes
 * its edits back. Every command is fired through the grid's context menu items.
 */
using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;
using Xunit;

namespace Galrivia.EasyTables.Tests
{
    public class TableToolsTests
    {
        private readonly DataSet _library;

        public TableToolsTests()
        {
            Programs.reset();
            _library = Programs.makeTable("Library", "Title:STRING", "Price:DECIMAL", "Genre:STRING+");
            _library.Tables["T_MAIN"].Rows.Add("R1", DateTime.Now, "Dune", 12.5m, "SF");
            _library.Tables["T_MAIN"].Rows.Add("R2", DateTime.Now, "Emma", 7m, "Novel");
            _library.Tables["T_MAIN"].Rows.Add("R3", DateTime.Now, "Solaris", 4m, "SF");
            _library.Tables["T_MAIN"].Rows.Add("R4", DateTime.Now, "Odes", -3.25m, "Poem");
            DataSource.saveDataSetMain(_library);
        }

        private string id(string theName) { return Programs.columnId(_library, theName); }

        /// <summary>Shows the table from the tray menu, runs theAction on its grid, then closes it unsaved.</summary>
        private static void show(Action<FormTable, DataGridView> theAction)
        {
            using (FormAgent aAgent = new FormAgent())
            {
                aAgent.init();
                Ui.whenShown<FormTable>(f =>
                {
                    theAction(f, Programs.field<DataGridView>(f, "dataGridViewMain"));
                    // The "No" answer is only live while closing, and disposing it afterwards
                    // stops it from answering a later box.
                    using (Ui.answer("No")) f.buttonClose.PerformClick();
                });
                Programs.click(aAgent, "Library", "Show");
            }
        }

        private static void command(DataGridView theGrid, string theKey)
        {
            // Menu items are keyed by Cv constants, so each test reaches a command exactly as the
            // right-click menu does.
            theGrid.ContextMenuStrip.Items[theKey].PerformClick();
        }

        [Fact]
        public void FindMovesToTheMatchingCellsOfTheColumnAndEndsTheSearch()
        {
            Form aFind = null;
            show((f, g) =>
            {
                g.CurrentCell = g[id("Title"), 0];
                command(g, Cv.csFind);
                aFind = Application.OpenForms["FormFind"];
                Ui.find<ComboBox>(aFind, "comboBoxFind").Text = "emma";
                Button aButtonFind = Ui.find<Button>(aFind, "buttonFind");
                // Searching from Title in row 0, case-insensitive "emma" matches "Emma" in row 1.
                aButtonFind.PerformClick();
                Assert.Equal(1, g.CurrentCell.RowIndex);
                Ui.answer("OK");
                // No other Title contains "emma", so the next search reports the end of the
                // search, answered by the queued "OK".
                aButtonFind.PerformClick();
                Assert.Equal("Find reached the ending point of the search.", Ui.Messages[Ui.Messages.Count - 1]);

                Ui.find<CheckBox>(aFind, "checkBoxMatchCase").Checked = true;
                Ui.answer("OK");
                // With match case on, "emma" no longer matches "Emma", so the cursor stays on row
                // 1.
                aButtonFind.PerformClick();
                Assert.Equal(1, g.CurrentCell.RowIndex);

                Ui.find<CheckBox>(aFind, "checkBoxMatchCase").Checked = false;
                Ui.find<CheckBox>(aFind, "checkBoxSearchUp").Checked = true;
                Ui.find<ComboBox>(aFind, "comboBoxFind").Text = "dune";
                Ui.answer("OK");
                // Searching upward from row 1 finds "Dune" in row 0.
                aButtonFind.PerformClick();
                Assert.Equal(0, g.CurrentCell.RowIndex);
            });
            // Closing the table window also closed and disposed the find window.
            Assert.True(aFind.IsDisposed);
            Assert.Null(Application.OpenForms["FormFind"]);
        }

        [Fact]
        public void SummaryInfoGivesTotalsAndBreakdownsWithReports()
        {
            show((f, g) =>
            {
                string aText = null;
                Ui.whenShown<FormSummaryInfo>(s =>
                {
                    RichTextBox aRich = s.getRichTextBox();
                    aText = aRich.Text;
                    // The @ string searches for two backslashes before report1. The caret is
                    // placed three characters in, inside that link text, so the simulated mouse-up
                    // opens its report.
                    aRich.Select(aText.IndexOf(@"\\report1") + 3, 0);
                    Ui.whenShown<FormReport>(r =>
                    {
                        Microsoft.Reporting.WinForms.ReportViewer aViewer = Programs.field<Microsoft.Reporting.WinForms.ReportViewer>(r, "reportViewer1");
                        Assert.Equal("for column Genre", aViewer.LocalReport.Parameters["Parameter_1"]);
                        // The Genre breakdown has three rows: SF, Novel and Poem.
                        Assert.Equal(3, aViewer.LocalReport.DataSources[0].Value.Rows.Count);
                        r.Close();
                    });
                    // OnMouseUp is invoked through reflection to act as a left click at the caret
                    // position.
                    typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aRich, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                    s.Close();
                });
                command(g, Cv.csSummaryInfo);
                // Price total: 12.5 + 7 + 4 - 3.25 = 20.25. The SF subtotal is 12.5 + 4 = 16.5.
                Assert.Contains("Price:    20.25", aText);
                Assert.Contains("SF:    16.5", aText);
                Assert.Contains("Poem:    -3.25", aText);

                Ui.whenShown<FormSummaryInfo>(s => { aText = s.getRichTextBox().Text; s.Close(); });
                command(g, Cv.csSummaryInfoAsText);
                Assert.Contains("Price:    20.25", aText);

                g.ClearSelection();
                g[id("Price"), 0].Selected = true;
                g[id("Price"), 1].Selected = true;
                Ui.whenShown<FormSummaryInfo>(s => { aText = s.getRichTextBox().Text; s.Close(); });
                command(g, Cv.csSummaryInfoSelected);
                // Only the Price cells of rows 0 and 1 are selected, so the sum is 12.5 + 7 =
                // 19.50.
                Assert.Contains("Price:    19.50", aText);

                g.CurrentCell = g[id("Title"), 0];
                Ui.whenShown<FormSummaryInfo>(s => { aText = s.getRichTextBox().Text; s.Close(); });
                command(g, Cv.csSummaryInfoColumn);
                // The column summary covers only the current cell's column, Title, so Price is
                // absent.
                Assert.DoesNotContain("Price", aText);
            });
        }

        [Fact]
        public void DroppedTextIsSetOnlyOnAWritableCellOfAMatchingType()
        {
            show((f, g) =>
            {
                Assert.True(g.AllowDrop);
                drop(g, "12.75", id("Price"), 1);
                // "abc" cannot be a decimal, so row 2 keeps its price of 4.
                drop(g, "abc", id("Price"), 2);
                // CREATE_DT is read-only, so the dropped date must be refused.
                drop(g, DateTime.Today.ToString(), "CREATE_DT", 0);
                Assert.Equal(12.75m, g[id("Price"), 1].Value);
                Assert.Equal(4m, g[id("Price"), 2].Value);
                Assert.NotEqual(DateTime.Today, g["CREATE_DT", 0].Value);
            });
        }

        private static void drop(DataGridView theGrid, string theText, string theColumn, int theRow)
        {
            Rectangle aCell = theGrid.GetCellDisplayRectangle(theGrid.Columns[theColumn].Index, theRow, false);
            // DragEventArgs carries screen coordinates, so the centre of the cell is converted
            // from grid coordinates before the drop.
            Point aPoint = theGrid.PointToScreen(new Point(aCell.X + aCell.Width / 2, aCell.Y + aCell.Height / 2));
            DragEventArgs aArgs = new DragEventArgs(new DataObject(DataFormats.Text, theText), 0, aPoint.X, aPoint.Y, DragDropEffects.Copy, DragDropEffects.Copy);
            // OnDragDrop is invoked directly, bypassing a real drag operation.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(theGrid, new object[] { aArgs });
        }

        [Fact]
        public void ExportToExcelReachesExcelWhichMonoCannotStart()
        {
            show((f, g) =>
            {
                // The export is expected to throw, and its stack trace must show that the call got
                // as far as code named after Excel.
                Exception aError = Assert.ThrowsAny<Exception>(() => command(g, Cv.csExportToExcel));
                Assert.Contains("Excel", aError.StackTrace);
            });
        }

        [Fact]
        public void CellCommandsClearInvertAndSetValuesButNotOfReadOnlyCells()
        {
            show((f, g) =>
            {
                g.CurrentCell = g[id("Title"), 0];
                command(g, Cv.csClearCell);
                g.CurrentCell = g[id("Price"), 1];
                // Inverting the sign of row 1's price 7 gives -7.
                command(g, Cv.csInvertSign);
                Clipboard.SetText("42");
                g.CurrentCell = g[id("Price"), 2];
                // Pasting the clipboard text "42" into row 2's price replaces the 4.
                command(g, Cv.csPasteValue);
                DateTime aCreated = (DateTime)g["CREATE_DT", 3].Value;
                g.CurrentCell = g["CREATE_DT", 3];
                // CREATE_DT is read-only, so clearing it is expected to leave the date captured
                // just before.
                command(g, Cv.csClearCell);

                Assert.Equal(DBNull.Value, g[id("Title"), 0].Value);
                Assert.Equal(-7m, g[id("Price"), 1].Value);
                Assert.Equal(42m, g[id("Price"), 2].Value);
                Assert.Equal(aCreated, g["CREATE_DT", 3].Value);
            });
        }
    }
}
