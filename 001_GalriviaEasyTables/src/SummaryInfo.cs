/*
 * Sums the decimal cell values of a DataGridView and shows the results in FormSummaryInfo, either
 * as plain text or as colored rich text. A static entry point builds an instance, calls Calculate
 * to fill the per-column totals and the per-group sums, then formats them. The sums cover all
 * visible decimal columns, one column, or the selected cells. For every visible combo box column,
 * each summed value is also added to a group keyed by that combo cell's string in the same row.
 * The rich text path also fills the form's dictionary with one SummaryInfoReport per grouped
 * column, keyed by the link text written into the box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Galrivia.EasyTables
{
    public class SummaryInfo
    { 
        /// <summary>
        /// Как выводить информацию - для всего(0), выделенного(1), для одного столбца(2)
        /// </summary>
        public enum SummatyInfoType
        {
            All = 0,
            Selected = 1,
            Column = 2
        }

        /// <summary>
        /// Chooses which cells Calculate visits.
        /// </summary>
        private SummatyInfoType _type;

        #region static methods

        /// <summary>
        /// Вывести информацию по таблице в обычном текстовом формате
        /// </summary>
        /// <param name="theGrid">DataGridView for which print summary info </param>        
        public static void showSummaryInfoForGridAsPlainText(string theFirstString, DataGridView theGrid, SummatyInfoType theSummatyInfoType, int theParam)
        {
            // The constructor only prepares empty group dictionaries; Calculate must run before
            // getInfo, or every section comes out empty.
            SummaryInfo aSummaryInfo = new SummaryInfo(theGrid, theSummatyInfoType, theParam);
            aSummaryInfo.Calculate();
            string aInfo = aSummaryInfo.getInfo();
            // The caller's heading goes on its own line above the totals.
            if (!String.IsNullOrEmpty(theFirstString)) aInfo = theFirstString + Environment.NewLine + aInfo;
            FormSummaryInfo.showInfo(aInfo);            
        }

        public static void showSummaryInfoForGridAsRichText(string theFirstString, DataGridView theGrid, SummatyInfoType theSummatyInfoType, int theParam)
        {
            SummaryInfo aSummaryInfo = new SummaryInfo(theGrid, theSummatyInfoType, theParam);
            aSummaryInfo.Calculate();
            // The using block disposes the form once the modal dialog closes.
            using (FormSummaryInfo aFormSummaryInfo = new FormSummaryInfo())
            {
                // The box and the report dictionary are filled before ShowDialog, so the dialog
                // opens with content already in place.
                aSummaryInfo.getInfoForRichTextBox(theFirstString, aFormSummaryInfo.getRichTextBox(), aFormSummaryInfo.getSummaryInfoReportDictionary());
                aFormSummaryInfo.ShowDialog();
            }
        }
        
        #endregion

        #region private members
        
        /// <summary>
        /// Indent put before each label and value.
        /// </summary>
        private static string scSeparator = "    ";
        /// <summary>
        /// Blank-line framed rule written before each output section.
        /// </summary>
        private static string scSeparatorLine = Environment.NewLine +"----------------" + Environment.NewLine+Environment.NewLine;
        
        /// <summary>
        /// Column index used only for the Column type; Calculate reads Columns[_param] directly, so
        /// it must be a valid index then.
        /// </summary>
        private int _param = 0;
        private DataGridView _grid = null;
        /// <summary>
        /// Keyed by grid column index; a column gets an entry only once one of its cells holds a
        /// non-null decimal.
        /// </summary>
        private Dictionary<int, decimal> _columnTotal = new Dictionary<int, decimal>();
        /// <summary>
        /// Outer key is a combo box column index, inner key is that combo cell's string, value is
        /// the sum of amounts in rows showing that string.
        /// </summary>
        private Dictionary<int, Dictionary<string, decimal>> _columnComboBoxInfo = new Dictionary<int, Dictionary<string, decimal>>();
        /// <summary>
        /// Colors used by the rich text output: captions, values and plain text; negative values
        /// use Cv.clNegative instead.
        /// </summary>
        private Color clColorColumn = Color.Blue;
        private Color clColorValue = Color.Black;
        private Color clColorText = Color.Black;
        #endregion

        private SummaryInfo(DataGridView theGrid, SummatyInfoType theSummatyInfoType, int theParam)
        {
            _grid = theGrid;
            _type = theSummatyInfoType;
            _param = theParam;
            init();
        }

        /// <summary>
        /// The set of grouping columns is fixed here at construction, from the visible combo box
        /// columns; Calculate empties their contents but keeps the keys.
        /// </summary>
        private void init() 
        { 
            _columnTotal.Clear();
            _columnComboBoxInfo.Clear();
            foreach (DataGridViewColumn aColumn in _grid.Columns)
            {
                if (aColumn.Visible)
                {
                    if (aColumn is DataGridViewComboBoxColumn)
                    {
                        _columnComboBoxInfo.Add(aColumn.Index, new Dictionary<string, decimal>());
                    }
                }
            }            
        }

        private void Calculate()
        {
            // Clearing first lets Calculate run again on the same instance without adding to
            // earlier sums.
            _columnTotal.Clear();

            foreach (Dictionary<string, decimal> aDictionary in _columnComboBoxInfo.Values)
            {
                aDictionary.Clear();
            }

            // All visits every row of each visible column whose ValueType is decimal; other
            // columns are skipped entirely.
            if (_type == SummatyInfoType.All)
            {
                int i = 0;
                
                for (; i < _grid.ColumnCount; ++i)
                {
                    DataGridViewColumn aColumn = _grid.Columns[i];
                    if (aColumn.Visible && aColumn.ValueType == typeof(decimal))
                    {
                        for (int j = 0; j < _grid.RowCount; ++j)
                        {
                            calculateCell(_grid[i, j]);                            
                        }
                    }
                }
            }
            else if (_type == SummatyInfoType.Column)
            {
                // Same rule as All, applied to the single column _param; a hidden or non-decimal
                // column yields no totals.
                DataGridViewColumn aColumn = _grid.Columns[_param];
                if (aColumn.Visible && aColumn.ValueType == typeof(decimal))
                {                    
                    for (int j = 0; j < _grid.RowCount; ++j)
                    {                        
                        calculateCell(_grid[_param, j]);
                    }
                }
            }
            else if(_type == SummatyInfoType.Selected)
            {
                // Selected checks each cell's ValueType and has no Visible check; cells are summed
                // under their own column index.
                foreach (DataGridViewCell aCell in _grid.SelectedCells)
                {
                    if (aCell.ValueType == typeof(decimal)) calculateCell(aCell);
                }                
            }
        }
        
        /// <summary>
        /// Adds one cell's value to its column total and to every combo box group of its row; null
        /// and DBNull cells add nothing.
        /// </summary>
        private void calculateCell(DataGridViewCell theCell)
        {            
            if (theCell == null) return;
            if (theCell.Value == null) return;
            if (theCell.Value == DBNull.Value) return;
            // The unboxing cast needs a boxed decimal, which the ValueType checks in Calculate are
            // meant to ensure.
            decimal aValue = (decimal)theCell.Value;
            
            // Every grouping column receives the value. Example: under All, a row with combo text
            // "A" and amounts 5 and 3 in two decimal columns gives group "A" a sum of 8, because
            // both columns feed the same group dictionary.
            foreach(KeyValuePair<int, Dictionary<string, decimal>> aPair in _columnComboBoxInfo)
            {
                DataGridViewCell aComboBoxCell = _grid[aPair.Key, theCell.RowIndex];
                if (aComboBoxCell.Value == null)
                { 
                    //соответствующих ячеек combobox нет.
                }
                else
                {
                    // DBNull, null and empty combo strings form no group, so such rows count only
                    // in the column totals.
                    if (aComboBoxCell.Value == DBNull.Value) continue;
                    // The cast requires the combo cell value to be a string.
                    string aComboBoxKey = (string)_grid[aPair.Key, theCell.RowIndex].Value;
                    if (String.IsNullOrEmpty(aComboBoxKey)) continue;

                    if (!aPair.Value.ContainsKey(aComboBoxKey)) aPair.Value.Add(aComboBoxKey, aValue);
                    else aPair.Value[aComboBoxKey] += aValue;
                }
            }

            // The first value creates the entry; later values accumulate.
            if (!_columnTotal.ContainsKey(theCell.ColumnIndex)) _columnTotal.Add(theCell.ColumnIndex, aValue);
            else _columnTotal[theCell.ColumnIndex] += aValue;
        }

        /// <summary>
        /// Walks columns in grid index order so sections follow the grid's column order; columns
        /// with no group entries are left out.
        /// </summary>
        private string getColumnComboBoxInfo()
        {
            string aResult = "";

            for (int i=0; i<_grid.ColumnCount; ++i)
            {
                if (_columnComboBoxInfo.ContainsKey(i))
                {
                    if (_columnComboBoxInfo[i].Count > 0)
                    {
                        DataGridViewColumn aColumn = _grid.Columns[i];
                        string aTempString = scSeparator + Cv.lng(Cv.csMessageForColumn) + " " + aColumn.HeaderText+":"+Environment.NewLine+Environment.NewLine;
                        foreach (KeyValuePair<string, decimal> aPair in _columnComboBoxInfo[i])
                        {
                            // Each group sum uses the owning column's DefaultCellStyle format and
                            // provider, so it reads like the grid's own cells.
                            aTempString = aTempString + scSeparator + aPair.Key + ":" + scSeparator + aPair.Value.ToString(aColumn.DefaultCellStyle.Format, aColumn.DefaultCellStyle.FormatProvider) + Environment.NewLine;
                        }

                        aResult = aResult + aTempString + Environment.NewLine;
                    }
                    
                }                
            }

            return aResult;
        }

        /// <summary>
        /// One line per column that has a total, in column order, formatted like that column's
        /// cells.
        /// </summary>
        private string getColumnTotal()
        {
            string aResult = "";
            for (int i = 0; i < _grid.ColumnCount; ++i)
            { 
                if(_columnTotal.ContainsKey(i))
                { 
                    DataGridViewColumn aColumn = _grid.Columns[i];
                    string aTempString = scSeparator + aColumn.HeaderText + ":" + scSeparator + _columnTotal[i].ToString(aColumn.DefaultCellStyle.Format, aColumn.DefaultCellStyle.FormatProvider);
                    aResult = aResult + aTempString + Environment.NewLine;
                }                
            }

            return aResult;
        }

        /// <summary>
        /// Produces a grand total only when more than one column has a total; with one column it
        /// returns "" because the column total already shows it.
        /// </summary>
        private string getTotalForAllColumns(ref bool theNegative)
        {
            string aResult="";
            theNegative = false;

            if (_columnTotal.Count > 1)
            {
                decimal aTotal = 0;
                string aFormatColumn = "";
                IFormatProvider aIformatProvider = null;
                bool aIsFirst = true;
                bool aTotalInThisFormat = false;
                foreach (KeyValuePair<int, decimal> akeyValue in _columnTotal)
                {
                    DataGridViewColumn aColumn = _grid.Columns[akeyValue.Key];
                    if (aIsFirst) 
                    {
                        aFormatColumn = aColumn.DefaultCellStyle.Format;
                        aIformatProvider = aColumn.DefaultCellStyle.FormatProvider;
                        aTotalInThisFormat = true;
                    }
                    else
                    {
                        // The shared format survives only if every column has the same Format
                        // string and the same FormatProvider reference. Example: columns formatted
                        // "N2" and "C2" make the total fall back to plain ToString().
                        if (aTotalInThisFormat && (aFormatColumn != aColumn.DefaultCellStyle.Format || aIformatProvider != aColumn.DefaultCellStyle.FormatProvider)) aTotalInThisFormat = false;                        
                    }
                    aTotal = aTotal + akeyValue.Value;
                    aIsFirst = false;
                }

                string aSummaryInfoTotalString = scSeparator;

                if (aTotalInThisFormat) aSummaryInfoTotalString +=  aTotal.ToString(aFormatColumn, aIformatProvider ); 
                else aSummaryInfoTotalString +=  aTotal.ToString();

                // Reported through the ref flag so the rich text path can color a negative grand
                // total.
                theNegative = aTotal < 0;
                aResult = aResult + aSummaryInfoTotalString + Environment.NewLine;
            }
            
            return aResult;
        }

        /// <summary>
        /// Builds the plain text as grand total, column totals, then group sums, skipping empty
        /// sections.
        /// </summary>
        private string getInfo()
        {
            // aResult starts as a single space, so it is never empty and the separator line is
            // written before the first section as well.
            string aResult = " ";
            string aTempstring = "";
            bool aNegative = false;

            aTempstring = getTotalForAllColumns(ref aNegative);
            if (!String.IsNullOrEmpty(aTempstring))
            { 
                if (!String.IsNullOrEmpty(aResult)) aResult += scSeparatorLine; 
                aResult = aResult + Cv.lng(Cv.csMessageSummaryInfoTotal) + aTempstring;                
            }

            aTempstring = getColumnTotal();
            if (!String.IsNullOrEmpty(aTempstring))
            { 
                if (!String.IsNullOrEmpty(aResult)) aResult += scSeparatorLine;
                aResult = aResult + Cv.lng(Cv.csMessageSummaryInfoColumnsTotal) + aTempstring;
            }

            aTempstring = getColumnComboBoxInfo();
            if (!String.IsNullOrEmpty(aTempstring))
            {
                if (!String.IsNullOrEmpty(aResult)) aResult += scSeparatorLine;
                aResult = aResult + Cv.lng(Cv.csMessageSummaryInfoColumnsComboBoxTotal) + aTempstring;
            }

            return aResult;
        }

        /// <summary>
        /// Setting SelectionColor and then SelectedText inserts text at the caret in that color;
        /// the caret then sits after the insert, so successive calls append in order.
        /// </summary>
        private void addToRichTextBox(RichTextBox theRichTextBox, string theValue, Color theColor)
        {
            theRichTextBox.SelectionColor = theColor;
            theRichTextBox.SelectedText = theValue;
        }

        /// <summary>
        /// The section heading is written once, just before the first column that has a total.
        /// </summary>
        private void getColumnTotalToRichTextBox(RichTextBox theRichTextBox)
        { 
            bool aIsFirst = true;
            for (int i = 0; i < _grid.ColumnCount; ++i)
            {
                if (_columnTotal.ContainsKey(i))
                {
                    if (aIsFirst)
                    { 
                        addToRichTextBox(theRichTextBox, scSeparatorLine + Cv.lng(Cv.csMessageSummaryInfoColumnsTotal), clColorText);
                        aIsFirst = false;
                    }
                    DataGridViewColumn aColumn = _grid.Columns[i];
                    addToRichTextBox(theRichTextBox, scSeparator + aColumn.HeaderText, clColorColumn);
                    addToRichTextBox(theRichTextBox, ":", clColorText);
                    Color aColumnTotalColor = clColorValue;
                    // Each negative total is drawn in Cv.clNegative; others use clColorValue.
                    if (_columnTotal[i]<0) aColumnTotalColor = Cv.clNegative;
                    addToRichTextBox(theRichTextBox, scSeparator + _columnTotal[i].ToString(aColumn.DefaultCellStyle.Format, aColumn.DefaultCellStyle.FormatProvider) + Environment.NewLine, aColumnTotalColor);
                }
            }            
        }

        /// <summary>
        /// Reuses getTotalForAllColumns, so the grand total appears only when two or more columns
        /// have totals.
        /// </summary>
        private void getTotalForAllColumnsToRichTextBox(RichTextBox theRichTextBox)
        {
            bool aNegative = false;
            string aString = getTotalForAllColumns(ref aNegative);

            if (!String.IsNullOrEmpty(aString))
            {
                Color aTotalColor = clColorValue;
                if (aNegative) aTotalColor = Cv.clNegative;
                addToRichTextBox(theRichTextBox, scSeparatorLine + Cv.lng(Cv.csMessageSummaryInfoTotal), clColorText);
                addToRichTextBox(theRichTextBox, aString, aTotalColor);
            }
        }

        /// <summary>
        /// Clears the caller's dictionary, then numbers each grouped column from 1 and keys its
        /// SummaryInfoReport by the link text shown in the box.
        /// </summary>
        private void getColumnComboBoxInfoToRichTextBox(RichTextBox theRichTextBox, Dictionary<string, SummaryInfoReport> theSummaryInfoReportDictionary)
        {
            bool aIsFirst = true;
            int aReportID = 0;

            theSummaryInfoReportDictionary.Clear();
            for (int i = 0; i < _grid.ColumnCount; ++i)
            {
                if (_columnComboBoxInfo.ContainsKey(i))
                {
                    if (_columnComboBoxInfo[i].Count > 0)
                    {
                        if (aIsFirst)
                        {
                            addToRichTextBox(theRichTextBox, scSeparatorLine + Cv.lng(Cv.csMessageSummaryInfoColumnsComboBoxTotal), clColorText);
                            aIsFirst = false;
                        }
                            DataGridViewColumn aColumn = _grid.Columns[i];

                            addToRichTextBox(theRichTextBox, scSeparator + Cv.lng(Cv.csMessageForColumn) + " ", clColorText);
                            addToRichTextBox(theRichTextBox, aColumn.HeaderText, clColorColumn);

                            aReportID++;
                            // The link text is two backslashes followed by the Cv.lng pattern
                            // formatted with the running number, which keeps keys distinct per
                            // column.
                            string aReportLink = String.Format(@"\\" + Cv.lng(Cv.csMessageSummaryInfoReportLink), aReportID);
                            addToRichTextBox(theRichTextBox, ". " + Cv.lng(Cv.csMessageSummaryInfoDiagram) + " ( " + aReportLink + " ) ", clColorText);
                            
                            SummaryInfoReport aSummaryInfoReport = new SummaryInfoReport(_columnComboBoxInfo[i]);
                            // The report gets the column caption as a parameter named
                            // "Parameter_1".
                            aSummaryInfoReport.reportParams.Add("Parameter_1", Cv.lng(Cv.csMessageForColumn) + " " + aColumn.HeaderText);
                            theSummaryInfoReportDictionary.Add(aReportLink, aSummaryInfoReport);

                            addToRichTextBox(theRichTextBox, ":" + Environment.NewLine+Environment.NewLine, clColorText);                            

                            foreach (KeyValuePair<string, decimal> aPair in _columnComboBoxInfo[i])
                            { 
                                addToRichTextBox(theRichTextBox, scSeparator + aPair.Key, clColorColumn);
                                addToRichTextBox(theRichTextBox, ":" + scSeparator, clColorText);
                                Color aValueColor = clColorValue;
                                if (aPair.Value < 0) aValueColor = Cv.clNegative;
                                addToRichTextBox(theRichTextBox, aPair.Value.ToString(aColumn.DefaultCellStyle.Format, aColumn.DefaultCellStyle.FormatProvider) + Environment.NewLine, aValueColor);
                            }

                            // The extra newline separates one grouped column's block from the
                            // next.
                            addToRichTextBox(theRichTextBox, Environment.NewLine, clColorText);
                    }

                }
            }
        }

        /// <summary>
        /// Writes the optional blue heading, then grand total, column totals and group sums in that
        /// order, mirroring getInfo.
        /// </summary>
        private void getInfoForRichTextBox(string theFirstString, RichTextBox theRichTextBox, Dictionary<string, SummaryInfoReport> theSummaryInfoReportDictionary)
        {
            if (!String.IsNullOrEmpty(theFirstString))
            {
                addToRichTextBox(theRichTextBox, theFirstString + Environment.NewLine, Color.Blue);
            }

            getTotalForAllColumnsToRichTextBox(theRichTextBox);
            getColumnTotalToRichTextBox(theRichTextBox);
            getColumnComboBoxInfoToRichTextBox(theRichTextBox, theSummaryInfoReportDictionary);
            // Moving the caret to the start and scrolling makes the dialog open showing the top of
            // the text rather than the end of the last insert.
            theRichTextBox.Select(0, 0);
            theRichTextBox.ScrollToCaret();
        }
    }
}
