/*
 * Static helpers that connect WinForms drag-and-drop to string, decimal and DateTime values and to
 * DataGridView cells. The DragOver helpers only set e.Effect to Copy or None. The DragDrop helpers
 * read the payload and parse it, and the typed DragOver helpers run that same extraction while
 * hovering, so a payload that will not parse is refused before it is dropped. For grids,
 * getCellForPoint hit-tests the pointer to find a cell, and the cell's ValueType chooses the
 * string, decimal or DateTime path; any other type is refused. doDragDropGridView starts a drag
 * from a cell as text, so a grid using dragDropDataGridView can parse it back.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Galrivia.EasyTables.Util
{
    /// <summary>
    /// 拖放辅助类(Windows Form)
    /// </summary>
    public class dragDrop
    {

        /// <summary>
        /// 是否包含文本数据
        /// </summary>
        private static bool isPresentText(DragEventArgs e)
        {
            // This checks only that one of three formats is present, not that its content parses.
            return e.Data.GetDataPresent(DataFormats.Text)
                || e.Data.GetDataPresent(DataFormats.Html)
                || e.Data.GetDataPresent(DataFormats.FileDrop);
        }

        /// <summary>
        /// 拖放文本检测与提取
        /// </summary>
        public static bool dragDropText(ref string theValue, DragEventArgs e)
        {
            // dragOverText sets Copy, so a drop on a control whose DragOver refused the data
            // arrives with None and returns false here.
            if (e.Effect != DragDropEffects.Copy && e.Effect != DragDropEffects.Move) return false;
            // Formats are tried in this order, so a payload that carries both plain text and HTML
            // yields the plain text.
            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                theValue = e.Data.GetData(DataFormats.Text).ToString();
                return true;
            }
            if (e.Data.GetDataPresent(DataFormats.Html))
            {
                theValue = e.Data.GetData(DataFormats.Html).ToString();
                return true;
            }
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] s = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only the first dropped path is used. A null or empty array leaves theValue as it
                // was but still returns true.
                if (s != null && s.Length > 0) theValue = s[0];
                return true;
            }
            return false;
        }

        /// <summary>
        /// 拖放文本过程判断鼠标状态
        /// </summary>
        public static void dragOverText(DragEventArgs e)
        {
            if (isPresentText(e))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// 拖放Decimal数据的检测与提取
        /// </summary>
        public static bool dragDropDecimal(ref decimal theValue, DragEventArgs e)
        {
            string s = "";
            if (dragDropText(ref s, e))
            {
                // TryParse uses the current culture and sets theValue to 0 on failure, so "12.5"
                // succeeds and "abc" returns false with the value overwritten.
                if (decimal.TryParse(s, out theValue))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 拖放Decimal过程判断鼠标状态
        /// </summary>
        public static void dragOverDecimal(DragEventArgs e)
        {
            dragOverText(e);
            // Parsing happens only when a text format was found, so hovering "42" keeps the Copy
            // cursor while "abc" switches it to None.
            if (e.Effect == DragDropEffects.Copy)
            {
                decimal d = 0;
                if (!dragDropDecimal(ref d, e)) e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// 拖放DateTime数据的检测与提取
        /// </summary>
        public static bool dragDropDateTime(ref DateTime theValue, DragEventArgs e)
        {
            string s = "";
            if (dragDropText(ref s, e))
            {
                // A failed parse sets theValue to DateTime.MinValue and returns false.
                if (DateTime.TryParse(s, out theValue)) 
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 拖放DateTime过程判断鼠标状态
        /// </summary>
        public static void dragOverDateTime(DragEventArgs e)
        {
            dragOverText(e);
            if (e.Effect == DragDropEffects.Copy)
            {
                // The starting value does not matter because TryParse always overwrites it.
                DateTime d = DateTime.Now;
                if (!dragDropDateTime(ref d, e)) e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// 获取 DataGridView 在指定坐标的单元格
        /// </summary>
        /// <param name="theGrid">DataGridView 控件</param>
        /// <param name="theX">x 坐标</param>
        /// <param name="theY">y 坐标</param>
        /// <param name="theInClient">x,y 是否使用 ClientCoordinate 系统？</param>
        private static DataGridViewCell getCellForPoint(DataGridView theGrid, int theX, int theY, bool theInClient)
        {
            Point p = new Point(theX, theY);
            // Drag events report screen coordinates and mouse events report client coordinates, so
            // the flag decides whether to convert.
            if (!theInClient) p = theGrid.PointToClient(p);

            DataGridView.HitTestInfo hit = theGrid.HitTest(p.X, p.Y);
            // Header hits have negative indices and are rejected. The last row is also excluded,
            // so with 5 rows only indices 0 to 3 return a cell.
            if (hit.RowIndex >= 0 && hit.ColumnIndex >= 0
                && hit.RowIndex < theGrid.RowCount - 1 && hit.ColumnIndex < theGrid.ColumnCount)
            {
                return theGrid.Rows[hit.RowIndex].Cells[hit.ColumnIndex];
            }
            return null;
        }

        /// <summary>
        /// 插入拖放数据到DataGridView前引发的事件的方法签名
        /// </summary>
        /// <param name="theValue">拖入的对象， 可以转换成目标列的类型</param>
        /// <param name="theCell">当前鼠标所在的单元格</param>
        /// <returns>返回 FALSE 将会中止数据插入单元格</returns>
        public delegate bool BeforeInsertValueToCellEventHandler(object theValue, DataGridViewCell theCell);

        /// <summary>
        /// 拖放数据到 DataGridView 的通用方法
        /// </summary>
        /// <param name="theGrid">DataGridView 控件</param>
        /// <param name="e">拖放事件</param>
        public static void dragDropDataGridView(DataGridView theGrid, DragEventArgs e, BeforeInsertValueToCellEventHandler onBeforeInsertValueToCell)
        {
            if (isPresentText(e))
            {
                // false is passed because e.X and e.Y of a drag event are screen coordinates.
                DataGridViewCell c = getCellForPoint(theGrid, e.X, e.Y, false);
                if (c != null)
                {
                    // The column's value type picks the parser. For any other type v stays null
                    // and the cell is left untouched.
                    Type typ = c.ValueType;
                    object v = null;
                    
                    if (typ == typeof(string))
                    {
                        string s = ""; if (dragDropText(ref s, e)) v = s;
                    }
                    else if (typ == typeof(decimal))
                    {
                        decimal d = 0; if (dragDropDecimal(ref d, e)) v = d;
                    }
                    else if (typ == typeof(DateTime))
                    {
                        DateTime t = DateTime.Now; if (dragDropDateTime(ref t, e)) v = t;
                    }

                    // A null v means extraction or parsing failed, so nothing is written.
                    if (v != null)
                    {
                        bool canContinue = true;
                        // With no callback the value is always written. A callback returning false
                        // vetoes the write.
                        if (onBeforeInsertValueToCell != null)
                            canContinue = onBeforeInsertValueToCell(v, c);
                        if (canContinue)
                            c.Value = v;
                    }
                }
            }
        }

        /// <summary>
        /// 拖放文本到DataGridView过程判断鼠标状态
        /// </summary>
        /// <param name="theGrid">DataGridView 控件</param>
        /// <param name="e">拖放事件数据</param>
        public static void dragOverDataGridView(DataGridView theGrid, DragEventArgs e)
        {
            // This mirrors dragDropDataGridView, so the cursor shows Copy only where a drop would
            // actually be written.
            DataGridViewCell c = getCellForPoint(theGrid, e.X, e.Y, false);
            if (c != null)
            {
                Type typ = c.ValueType;
                
                if (typ == typeof(string))
                    dragOverText(e);
                
                else if (typ == typeof(decimal)) 
                    dragOverDecimal(e);
                
                else if (typ == typeof(DateTime)) 
                    dragOverDateTime(e);

                else 
                    e.Effect = DragDropEffects.None;
            }
            else e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// 在DataGridView拖放数据
        /// </summary>
        /// <param name="theGrid">DataGridView 控件</param>
        /// <param name="e">鼠标按下的事件数据</param>
        public static void doDragDropGridView(DataGridView theGrid, MouseEventArgs e)
        {
            // A drag starts only on a single left click while Alt is the only modifier held;
            // Ctrl+Alt or Shift+Alt does not match.
            if (e.Button == MouseButtons.Left && e.Clicks == 1 && Control.ModifierKeys == Keys.Alt)
            {
                // true is passed because MouseEventArgs coordinates are already client-relative.
                DataGridViewCell c = getCellForPoint(theGrid, e.X, e.Y, true);
                if (c != null)
                {
                    // Cells being edited are skipped so the editing control keeps its mouse input.
                    if (!c.IsInEditMode)
                    {
                        object v = c.Value;
                        if (v != null)
                        {
                            // Any exception here, including a failed cast of v, is discarded and
                            // no drag takes place.
                            try
                            {
                                Type typ = c.ValueType;
                                if (typ == typeof(string))
                                {
                                    theGrid.DoDragDrop(v, DragDropEffects.Copy);
                                }
                                else if (typ == typeof(decimal))
                                {
                                    // Decimal and DateTime values are sent as ToString text, which
                                    // the receiving side reads through the Text format and parses
                                    // with TryParse.
                                    theGrid.DoDragDrop(((decimal)v).ToString(), DragDropEffects.Copy);
                                }
                                else if (typ == typeof(DateTime))
                                {
                                    theGrid.DoDragDrop(((DateTime)v).ToString(), DragDropEffects.Copy);
                                }
                            }
                            catch { }
                        }
                    }
                }
            }
        }

    }
}
