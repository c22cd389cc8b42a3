/*
 * Collects static helpers for a WinForms data-entry application. They persist settings in the
 * current user's registry, capture and restore form bounds and DataGridView layout through string
 * dictionaries, and read typed values and the current or selected rows from data-bound grids.
 * Other helpers keep name/value pairs in DataTables and handle files, logs, assemblies and
 * processes. Settings move in two steps: the form or grid helpers write string values into a
 * Hashtable or Dictionary, and the register helpers store that collection under an
 * HKEY_CURRENT_USER subkey. Restoring runs the same path backwards, loading from the registry
 * first and then applying to the form or grid. The class holds no state, and each method works
 * only on its arguments, the registry, the file system or the current process.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using Microsoft.Win32;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Diagnostics;

namespace Galrivia.EasyTables.Util
{
    /// <summary>
    /// Контейнер вспомогательных функций.
    /// </summary>
    public class Util
    {
        /// <summary>
        /// Switches the current cursor to the wait cursor; the comparison skips the assignment when
        /// it is already shown. setDCursor undoes it.
        /// </summary>
        public static void setHGCursor()
        {
            if (Cursor.Current != Cursors.WaitCursor)
                Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Puts back the default cursor after setHGCursor; nothing is assigned when the default is
        /// already current.
        /// </summary>
        public static void setDCursor()
        {
            if (Cursor.Current != Cursors.Default)
                Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Возвращает запись из реестра.
        /// </summary>
        /// <param name="theKey"></param>
        /// <param name="theName"></param>
        public static object loadFromRegister(string theKey, string theName)
        {
            // Opens the subkey read-only; OpenSubKey yields null for a missing subkey and GetValue
            // yields null for a missing value, so the caller gets null in both cases and cannot
            // tell them apart.
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(theKey, false))
            {
                if (r == null)
                    return null;

                try
                {
                    return r.GetValue(theName);
                }
                finally
                {
                    r.Close();
                }
            }
        }

        /// <summary>
        /// Сохраняет запись в реестре.
        /// </summary>
        /// <param name="theKey"></param>
        /// <param name="theName"></param>
        /// <param name="theValue"></param>
        public static void saveToRegister(string theKey, string theName, object theValue)
        {
            // CreateSubKey opens the key for writing and creates every missing level of the path,
            // so saving never depends on an earlier load.
            using (RegistryKey r = Registry.CurrentUser.CreateSubKey(theKey))
            {
                if (r != null)
                {
                    try
                    {
                        // SetValue picks the registry value kind from the runtime type of
                        // theValue; Flush pushes the write out before the key is closed.
                        r.SetValue(theName, theValue);
                        r.Flush();
                    }
                    finally
                    {
                        r.Close();
                    }
                }
            }
        }

        public static void deleteFromRegister(string theKey, string theName)
        {
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(theKey, true))
            {
                if (r != null)
                {
                    try
                    {
                        // The name is looked up first because DeleteValue throws when the value is
                        // absent; the match ignores case, as registry value names do, and the loop
                        // stops after the first hit.
                        string[] names = r.GetValueNames();
                        foreach (string name in names)
                            if (name.Equals(theName, StringComparison.InvariantCultureIgnoreCase))
                            {
                                r.DeleteValue(theName);
                                r.Flush();
                                break;
                            }
                    }
                    finally
                    {
                        r.Close();
                    }
                }
            }
        }


        /// <summary>
        /// Загружает хэш значений из ветви реестра.
        /// </summary>
        /// <param name="theKey"></param>
        public static Hashtable loadHashFromRegister(string theKey)
        {
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(theKey, false))
            {
                if (r == null)
                    return null;

                try
                {
                    // Each non-null value is cast to string, so the subkey must hold only string
                    // values; a DWORD or binary value throws InvalidCastException, which leaves
                    // the method after the finally closes the key. A key with no values gives an
                    // empty table, and a missing key gives null.
                    Hashtable hash = new Hashtable();
                    string[] names = r.GetValueNames();
                    foreach (string name in names)
                    {
                        object value = r.GetValue(name);
                        if (value != null)
                            hash.Add(name, (string)value);
                    }

                    return hash;
                }
                finally
                {
                    r.Close();
                }
            }
        }

        /// <summary>
        /// Сохраняет хэш значений в ветви реестра.
        /// </summary>
        /// <param name="theKey"></param>
        /// <param name="theHash"></param>
        public static void saveHashToRegister(string theKey, Hashtable theHash)
        {
            using (RegistryKey r = Registry.CurrentUser.CreateSubKey(theKey))
            {
                if (r != null)
                {
                    try
                    {
                        // Entries whose key or value is not a string are skipped without notice,
                        // so numbers must be formatted first, as formSizeToHash does. Values
                        // already stored in the subkey but absent from the table stay in place.
                        IDictionaryEnumerator en = theHash.GetEnumerator();
                        while (en.MoveNext())
                        {
                            object theName = en.Key;
                            object theValue = en.Value;
                            if (!(theName is string) || !(theValue is string))
                                continue;

                            r.SetValue((string)en.Key, (string)en.Value);
                        }

                        r.Flush();
                    }
                    finally
                    {
                        r.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Загружает значения из ветви реестра.
        /// </summary>
        /// <param name="theKey"></param>
        /// <param name="theDictionary"></param>
        public static void loadDictionaryFromRegister(string theKey, Dictionary<string, string> theDictionary)
        {
            // Merges into the caller's dictionary: registry values overwrite entries with the same
            // name, and entries the registry lacks keep their current values, so the caller can
            // preload defaults. A missing key leaves the dictionary untouched. The same
            // string-cast rule as in loadHashFromRegister applies.
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(theKey, true))
            {
                if (r != null)
                {
                    try
                    {
                        string[] names = r.GetValueNames();
                        foreach (string name in names)
                        {
                            object value = r.GetValue(name);
                            if (value == null)
                                continue;

                            if (theDictionary.ContainsKey(name))
                                theDictionary[name] = (string)value;
                            else
                                theDictionary.Add(name, (string)value);
                        }
                    }
                    finally
                    {
                        r.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Загружает словарь словарей из ветви реестра.
        /// </summary>
        /// <param name="theKey"></param>
        /// <param name="theDictionaryHash"></param>
        public static void loadDictionaryHashFromRegister(string theKey, Hashtable theDictionaryHash)
        {
            // Reads one dictionary per immediate subkey. For subkeys A and B under theKey,
            // theDictionaryHash ends up with entries A and B, each merged like
            // loadDictionaryFromRegister. Existing entries are reused, so their defaults survive.
            // An existing entry that is not a Dictionary<string, string> becomes null through
            // 'as', and that subkey is closed without being read.
            using (RegistryKey r = Registry.CurrentUser.OpenSubKey(theKey, true))
            {
                if (r != null)
                {
                    try
                    {
                        string[] subKeys = r.GetSubKeyNames();
                        foreach (string subKey in subKeys)
                        {
                            RegistryKey k = r.OpenSubKey(subKey);
                            Dictionary<string, string> theDictionary = null;
                            if (theDictionaryHash.ContainsKey(subKey))
                                theDictionary = theDictionaryHash[subKey] as Dictionary<string, string>;
                            else
                            {
                                // The new dictionary is added to the hash before it is filled, so
                                // the caller reaches it through theDictionaryHash even if reading
                                // its values throws.
                                theDictionary = new Dictionary<string, string>();
                                theDictionaryHash.Add(subKey, theDictionary);
                            }

                            if (theDictionary != null)
                            {
                                try
                                {
                                    string[] names = k.GetValueNames();
                                    foreach (string name in names)
                                    {
                                        object value = k.GetValue(name);
                                        if (value == null)
                                            continue;

                                        if (theDictionary.ContainsKey(name))
                                            theDictionary[name] = (string)value;
                                        else
                                            theDictionary.Add(name, (string)value);
                                    }
                                }
                                finally
                                {
                                    k.Close();
                                }
                            }
                            else k.Close();
                        }
                    }
                    finally
                    {
                        r.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет словарь значений в ветви реестра.
        /// </summary>
        /// <param name="theKey"></param>
        /// <param name="theDictionary"></param>
        public static void saveDictionaryToRegister(string theKey, Dictionary<string, string> theDictionary)
        {
            using (RegistryKey r = Registry.CurrentUser.CreateSubKey(theKey))
            {
                if (r != null)
                {
                    try
                    {
                        // Every pair is written as a string value. As in saveHashToRegister,
                        // values already stored under the key but absent from the dictionary stay
                        // in the subkey.
                        foreach (KeyValuePair<string, string> entry in theDictionary)
                            r.SetValue(entry.Key, entry.Value);

                        r.Flush();
                    }
                    finally
                    {
                        r.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Сохраняет в хэш позиции формы.
        /// </summary>
        /// <param name="theForm">Форма</param>
        /// <param name="theHash">Хеш значений</param>
        public static void formSizeToHash(Form theForm, Hashtable theHash)
        {
            try
            {
                // Coordinates are stored as strings so that saveHashToRegister, which skips
                // non-string entries, will keep them; the catch turns any failure, such as a null
                // table, into a silent no-op.
                theHash["Left"] = String.Format("{0}", theForm.Left);
                theHash["Top"] = String.Format("{0}", theForm.Top);
                theHash["Width"] = String.Format("{0}", theForm.Width);
                theHash["Height"] = String.Format("{0}", theForm.Height);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Location is applied before size, and a missing or non-numeric entry throws into the
        /// silent catch. A failure part way therefore leaves the earlier steps applied: with Left
        /// and Top valid but Width absent, the form moves but keeps its size.
        /// </summary>
        public static void formSizeFromHash(Form theForm, Hashtable theHash)
        {
            try
            {
                theForm.Location = new Point(int.Parse((string)theHash["Left"]), int.Parse((string)theHash["Top"]));
                // Width and Height are applied only for border styles other than the four fixed
                // ones, so a fixed dialog keeps the size it already has.
                if (theForm.FormBorderStyle != FormBorderStyle.Fixed3D && theForm.FormBorderStyle != FormBorderStyle.FixedDialog
                    && theForm.FormBorderStyle != FormBorderStyle.FixedSingle && theForm.FormBorderStyle != FormBorderStyle.FixedToolWindow)
                {
                    theForm.Width = int.Parse((string)theHash["Width"]);
                    theForm.Height = int.Parse((string)theHash["Height"]);
                }
            }
            catch
            {
                return;
            }
        }


        /// <summary>
        /// Uses the same four keys and string formatting as formSizeToHash, written as an upsert
        /// because Dictionary.Add throws on an existing key.
        /// </summary>
        public static void formSizeToDictionary(Form theForm, Dictionary<string, string> theDictionary)
        {
            try
            {
                string theValue = String.Format("{0}", theForm.Left);
                if (theDictionary.ContainsKey("Left"))
                    theDictionary["Left"] = theValue;
                else
                    theDictionary.Add("Left", theValue);

                theValue = String.Format("{0}", theForm.Top);
                if (theDictionary.ContainsKey("Top"))
                    theDictionary["Top"] = theValue;
                else
                    theDictionary.Add("Top", theValue);

                theValue = String.Format("{0}", theForm.Width);
                if (theDictionary.ContainsKey("Width"))
                    theDictionary["Width"] = theValue;
                else
                    theDictionary.Add("Width", theValue);

                theValue = String.Format("{0}", theForm.Height);
                if (theDictionary.ContainsKey("Height"))
                    theDictionary["Height"] = theValue;
                else
                    theDictionary.Add("Height", theValue);
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Dictionary twin of formSizeFromHash: a missing key makes the indexer throw
        /// KeyNotFoundException, which is swallowed, so a dictionary loaded from an empty registry
        /// branch leaves the form where it already is.
        /// </summary>
        public static void formSizeFromDictionary(Form theForm, Dictionary<string, string> theDictionary)
        {
            try
            {
                theForm.Location = new Point(int.Parse(theDictionary["Left"]), int.Parse(theDictionary["Top"]));
                if (theForm.FormBorderStyle != FormBorderStyle.Fixed3D && theForm.FormBorderStyle != FormBorderStyle.FixedDialog
                    && theForm.FormBorderStyle != FormBorderStyle.FixedSingle && theForm.FormBorderStyle != FormBorderStyle.FixedToolWindow)
                {
                    theForm.Width = int.Parse(theDictionary["Width"]);
                    theForm.Height = int.Parse(theDictionary["Height"]);
                }
            }
            catch
            {
                return;
            }
        }


        /// <summary>
        /// Сохраняет в словарь настройки грида.
        /// </summary>
        /// <param name="theGrid">DataGrid</param>
        /// <param name="theDictionary">Словарь значений.</param>
        public static void gridTuningToDictionary(DataGridView theGrid, Dictionary<string, string> theDictionary)
        {
            // Keys are built from the grid's Name plus the column's position, so two grids with
            // the same Name share entries, and a saved layout fits only a grid whose columns come
            // in the same order. For a grid named g with two columns it writes g_Column_0,
            // g_ColumnOrder_0, g_Column_1 and g_ColumnOrder_1.
            try
            {
                for (int i = 0; i < theGrid.ColumnCount; i++)
                {
                    setTuningToDictionary(theDictionary, theGrid.Name + "_Column_" + i.ToString(), theGrid.Columns[i].Width.ToString());
                    setTuningToDictionary(theDictionary, theGrid.Name + "_ColumnOrder_" + i.ToString(), theGrid.Columns[i].DisplayIndex.ToString());
                }

                // Sort keys are written only while the grid is sorted; otherwise keys from an
                // earlier save remain in the dictionary and will be restored. The order is stored
                // as 0 for ascending, 1 for descending and -1 for any other SortOrder value.
                if (theGrid.SortedColumn != null)
                {
                    int columnIndex = theGrid.SortedColumn.Index;
                    setTuningToDictionary(theDictionary, string.Format("{0}_SortedColumn", theGrid.Name), columnIndex.ToString());
                    int sortOrder = -1;
                    if (theGrid.SortOrder == SortOrder.Ascending)
                        sortOrder = 0;

                    if (theGrid.SortOrder == SortOrder.Descending)
                        sortOrder = 1;

                    setTuningToDictionary(theDictionary, string.Format("{0}_SortOrder", theGrid.Name), sortOrder.ToString());
                }
            }
            catch
            {
                return;
            }
        }

        public static void gridTuningFromDictionary(DataGridView theGrid, Dictionary<string, string> theDictionary)
        {
            try
            {
                // Widths and display indexes are restored column by column, each only when its key
                // exists, so a dictionary saved from a grid with fewer columns restores the
                // leading ones. Setting DisplayIndex shifts the indexes of other columns, so the
                // final arrangement depends on this column order. A non-numeric entry throws into
                // the silent catch and stops everything after it, sorting included.
                for (int i = 0; i < theGrid.ColumnCount; i++)
                {
                    string key = theGrid.Name + "_Column_" + i.ToString();
                    if (theDictionary.ContainsKey(key))
                        theGrid.Columns[i].Width = int.Parse(theDictionary[key]);

                    key = theGrid.Name + "_ColumnOrder_" + i.ToString();
                    if (theDictionary.ContainsKey(key))
                        theGrid.Columns[i].DisplayIndex = int.Parse(theDictionary[key]);
                }

                // An empty result means no sort was saved; the stored column index is
                // range-checked against the current grid before use.
                string sortedColumnIndex = getTuningFromDictionary(theDictionary, string.Format("{0}_SortedColumn", theGrid.Name));
                if (!string.IsNullOrEmpty(sortedColumnIndex))
                {
                    int columnIndex = int.Parse(sortedColumnIndex);
                    if (columnIndex >= 0 && columnIndex < theGrid.Columns.Count)
                    {
                        // If the SortOrder key is missing, getTuningFromDictionary returns an
                        // empty string and int.Parse throws into the catch, so the sort is
                        // skipped. Only a stored 1 means descending; 0 and -1 both give ascending.
                        int sortOrder = int.Parse(getTuningFromDictionary(theDictionary, string.Format("{0}_SortOrder", theGrid.Name)));
                        ListSortDirection theSortOrder = ListSortDirection.Ascending;
                        if (sortOrder == 1)
                            theSortOrder = ListSortDirection.Descending;

                        // Sort runs when the grid has at most one row or at least 1000 rows, or
                        // when it is not already sorted by this column in this direction; only a
                        // grid of 2 to 999 rows already sorted the same way is left alone. The
                        // direction test compares enum names, which works because SortOrder and
                        // ListSortDirection both name their members Ascending and Descending;
                        // SortOrder.None never matches.
                        if (theGrid.RowCount <= 1 || theGrid.RowCount >= 1000 || theGrid.SortedColumn == null || theGrid.SortedColumn.Index != columnIndex
                            || theGrid.SortOrder.ToString() != theSortOrder.ToString())
                            theGrid.Sort(theGrid.Columns[columnIndex], theSortOrder);
                    }
                }
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// Upsert used by every typed setter; a null or empty key is ignored rather than stored.
        /// </summary>
        public static void setTuningToDictionary(Dictionary<string, string> theDictionary, string theTuningKey, string theTuningValue)
        {
            if (!string.IsNullOrEmpty(theTuningKey))
            {
                if (theDictionary.ContainsKey(theTuningKey))
                    theDictionary[theTuningKey] = theTuningValue;
                else
                    theDictionary.Add(theTuningKey, theTuningValue);
            }
        }

        /// <summary>
        /// Returns string.Empty for a missing or empty key, so an entry stored as empty text looks
        /// the same as a missing one; the typed overloads treat both as a reason to return the
        /// default.
        /// </summary>
        public static string getTuningFromDictionary(Dictionary<string, string> theDictionary, string theTuningKey)
        {
            if (!string.IsNullOrEmpty(theTuningKey) && theDictionary.ContainsKey(theTuningKey))
                return theDictionary[theTuningKey];

            return string.Empty;
        }

        /// <summary>
        /// bool.ToString stores the text True or False.
        /// </summary>
        public static void setTuningToDictionary(Dictionary<string, string> theDictionary, string theTuningKey, bool theTuningValue)
        {
            setTuningToDictionary(theDictionary, theTuningKey, theTuningValue.ToString());
        }

        /// <summary>
        /// bool.Parse accepts True or False in any letter case, with surrounding whitespace; any
        /// other non-empty text throws FormatException to the caller, unlike the int overload.
        /// </summary>
        public static bool getTuningFromDictionary(Dictionary<string, string> theDictionary, string theTuningKey, bool theDefaultValue)
        {
            string theValue = getTuningFromDictionary(theDictionary, theTuningKey);
            if (!string.IsNullOrEmpty(theValue))
                return bool.Parse(theValue);

            return theDefaultValue;
        }

        public static void setTuningToDictionary(Dictionary<string, string> theDictionary, string theTuningKey, int theTuningValue)
        {
            setTuningToDictionary(theDictionary, theTuningKey, theTuningValue.ToString());
        }

        /// <summary>
        /// Falls back to theDefaultValue both for a missing entry and for text TryParse rejects:
        /// "12" gives 12, while "12px" or "99999999999" (beyond int range) gives the default.
        /// </summary>
        public static int getTuningFromDictionary(Dictionary<string, string> theDictionary, string theTuningKey, int theDefaultValue)
        {
            string theValue = getTuningFromDictionary(theDictionary, theTuningKey);
            if (!string.IsNullOrEmpty(theValue))
            {
                int value = 0;
                if (int.TryParse(theValue, out value))
                    return value;

                return theDefaultValue;
            }

            return theDefaultValue;
        }

        /// <summary>
        /// Parses the hex digits as a signed 32-bit ARGB value: "ff0000ff" becomes alpha 255, red
        /// 0, green 0, blue 255, an opaque blue. Any failure gives Color.Black, including null
        /// text, non-hex characters or more than eight digits.
        /// </summary>
        public static Color getColorFromArgb(string theArgb)
        {
            try
            {
                return Color.FromArgb(int.Parse(theArgb.Trim(), NumberStyles.AllowHexSpecifier));
            }
            catch
            {
                return Color.Black;
            }
        }

        /// <summary>
        /// Formats ToArgb as lowercase hex without leading zeros, so Color.Red gives ffff0000 and a
        /// color with zero alpha gives fewer than eight digits; getColorFromArgb reads both back to
        /// the same value.
        /// </summary>
        public static string getArgbFromColor(Color theValue)
        {
            return string.Format("{0:x}", theValue.ToArgb());
        }

        /// <summary>
        /// Обрабатывает конструкции DBNull.Value и возвращает строку.
        /// </summary>
        /// <param name="theRow"></param>
        /// <param name="theColumnName"></param>
        /// <param name="theDefault">Значение по умолчанию</param>
        public static string getStringFromRow(DataRow theRow, string theColumnName, string theDefault)
        {
            // DBNull maps to theDefault; otherwise the stored object is cast to string, so the
            // column must hold strings or the cast throws InvalidCastException.
            if (theRow.IsNull(theRow.Table.Columns[theColumnName]))
                return theDefault;

            return (string)theRow[theColumnName];
        }

        public static string getStringFromRow(DataRow theRow, string theColumnName)
        {
            return getStringFromRow(theRow, theColumnName, "");
        }

        /// <summary>
        /// Обрабатывает конструкции DBNull.Value и возвращает число.
        /// </summary>
        /// <param name="theRow"></param>
        /// <param name="theColumnName"></param>
        /// <param name="theDefault">Значение по умолчанию</param>
        public static double getDoubleFromRow(DataRow theRow, string theColumnName, double theDefault)
        {
            if (theRow.IsNull(theRow.Table.Columns[theColumnName]))
                return theDefault;

            // The cast unboxes, so it succeeds only when the column stores System.Double; an int,
            // float or decimal column throws InvalidCastException even though the number would
            // fit.
            return (double)theRow[theColumnName];
        }

        public static double getDoubleFromRow(DataRow theRow, string theColumnName)
        {
            return getDoubleFromRow(theRow, theColumnName, 0D);
        }

        /// <summary>
        /// Проверяет правленый кортеж.
        /// </summary>
        /// <param name="theRow">Кортеж.</param>
        public static bool isRowChanged(DataRow theRow)
        {
            // A null row counts as unchanged.
            if (theRow == null)
                return false;

            // A row counts as changed while it has a pending edit (Proposed), and when it was added,
            // modified or deleted since the last AcceptChanges.
            return theRow.HasVersion(DataRowVersion.Proposed) || theRow.RowState != DataRowState.Unchanged;
        }

        /// <summary>
        /// Проверяет, правились ли строки.
        /// </summary>
        /// <param name="theRows">Список строк.</param>
        public static bool isRowsChanged(DataRowCollection theRows)
        {
            // Stops at the first changed row; an empty collection yields false. Rows marked
            // Deleted are still in the collection and count as changes.
            foreach (DataRow row in theRows)
                if (isRowChanged(row))
                    return true;

            return false;
        }

        /// <summary>
        /// Returns a value only when the grid is bound through a BindingSource whose current item
        /// is a DataRowView. In any other case, and when the field holds DBNull, it returns null,
        /// so a null result does not say which case occurred.
        /// </summary>
        public static object getCurrentFieldValue(DataGridView theDataGridView, string theFieldName)
        {
            BindingSource theBindingSource = theDataGridView.DataSource as BindingSource;
            if (theBindingSource != null)
            {
                DataRowView theCurrentView = theBindingSource.Current as DataRowView;
                if (theCurrentView != null)
                    if (!theCurrentView.Row.IsNull(theFieldName))
                        return theCurrentView.Row[theFieldName];
            }

            return null;
        }

        /// <summary>
        /// Declared as object but always returns a string: the value's ToString, or an empty string
        /// when getCurrentFieldValue gave null.
        /// </summary>
        public static object getCurrentFieldValueAsString(DataGridView theDataGridView, string theFieldName)
        {
            object theValue = getCurrentFieldValue(theDataGridView, theFieldName);
            if (theValue == null)
                return "";

            return theValue.ToString();
        }

        /// <summary>
        /// Reads the id column of the current data row; null when there is no such row or the id is
        /// DBNull.
        /// </summary>
        public static object getCurrentId(DataGridView theDataGridView, string theIdFieldName)
        {
            return getCurrentFieldValue(theDataGridView, theIdFieldName);
        }

        /// <summary>
        /// Возвращает идентификаторы отмеченных строк.
        /// </summary>
        /// <param name="theDataGridView">Таблица.</param>
        /// <param name="theIdFieldName">Имя столбца с идентификаторами.</param>
        /// <returns>Список идентификаторов.</returns>
        public static ArrayList getSelectedIds(DataGridView theDataGridView, string theIdFieldName)
        {
            // With no whole-row selection, for example when only cells are selected, the list
            // holds exactly one element: the current row's id, which may be null. Otherwise it
            // holds one id per selected row bound to a DataRowView, and a DBNull id is added as
            // DBNull.Value rather than skipped.
            ArrayList theArray = new ArrayList();
            DataGridViewSelectedRowCollection theSelectedRows = theDataGridView.SelectedRows;
            if (theSelectedRows.Count == 0)
            {
                theArray.Add(getCurrentId(theDataGridView, theIdFieldName));
            }
            else
            {
                foreach (DataGridViewRow item in theSelectedRows)
                {
                    DataRowView rowView = item.DataBoundItem as DataRowView;
                    if (rowView != null)
                        theArray.Add(rowView[theIdFieldName]);
                }
            }

            return theArray;
        }

        /// <summary>
        /// Возвращает массив выбранных кортежей.
        /// </summary>
        /// <param name="theDataGridView"></param>
        public static DataRow[] getSelectedRows(DataGridView theDataGridView)
        {
            // Follows the same selection rule as getSelectedIds, but a missing current row adds
            // nothing. An empty result comes back as null instead of an empty array, so callers
            // must check for null.
            ArrayList theArray = new ArrayList();
            DataGridViewSelectedRowCollection theSelectedRows = theDataGridView.SelectedRows;
            if (theSelectedRows.Count == 0)
            {
                BindingSource theBindingSource = theDataGridView.DataSource as BindingSource;
                if (theBindingSource != null)
                {
                    DataRowView theCurrentView = theBindingSource.Current as DataRowView;
                    if (theCurrentView != null)
                        theArray.Add(theCurrentView.Row);
                }
            }
            else
            {
                foreach (DataGridViewRow item in theSelectedRows)
                {
                    DataRowView rowView = item.DataBoundItem as DataRowView;
                    if (rowView != null)
                        theArray.Add(rowView.Row);
                }
            }

            if (theArray.Count == 0)
                return null;

            return (DataRow[])theArray.ToArray(typeof(DataRow));
        }

        /// <summary>
        /// Names that resolve to no column are skipped; columns not named keep their visibility.
        /// </summary>
        public static void setColumnsVisible(DataGridView theDataGridView, string[] theColumnNames, bool theVisible)
        {
            DataGridViewColumn theColumn = null;
            foreach (string columnName in theColumnNames)
            {
                theColumn = theDataGridView.Columns[columnName];
                if (theColumn != null)
                    theColumn.Visible = theVisible;
            }
        }

        /// <summary>
        /// Устанавливает указатель в таблице на данную запись.
        /// </summary>
        /// <param name="theDataGridView">Таблица</param>
        /// <param name="theIdFieldName">Имя поля с идентификатором.</param>
        /// <param name="theId">Идентификатор.</param>
        public static void gotoIdInDataGridView(DataGridView theDataGridView, string theIdFieldName, object theId, int theCurrnetColumnIndex)
        {
            // Does nothing for a null id, for a grid with no current cell, for an empty string id,
            // and for any id that is not a string, so numeric ids must be converted by the caller
            // first. Matching compares each row's cell text with the id exactly, letter case
            // included.
            if (theId == null)
                return;

            if (theDataGridView.CurrentCell == null)
                return;

            if (theId is string)
            {
                string theMasterId = (string)theId;
                if (string.IsNullOrEmpty(theMasterId))
                    return;

                // The scan does not stop at a match, so when several rows carry the same id the
                // last one becomes current. The target column is the given index when it is zero
                // or more, otherwise the column of the cell that was current before the move; -1
                // keeps the user in the same column.
                for (int i = 0; i < theDataGridView.Rows.Count; i++)
                {
                    if (theDataGridView.Rows[i].Cells[theIdFieldName].Value != null)
                        if (theDataGridView.Rows[i].Cells[theIdFieldName].Value.ToString() == theMasterId)
                        {
                            int theColumnIndex = theDataGridView.CurrentCell.ColumnIndex;
                            if (theCurrnetColumnIndex >= 0)
                                theColumnIndex = theCurrnetColumnIndex;

                            theDataGridView.CurrentCell = theDataGridView.Rows[i].Cells[theColumnIndex];
                        }
                }
            }
        }

        /// <summary>
        /// Создает таблицу настроек.
        /// </summary>
        /// <param name="theTableName"></param>
        public static DataTable createParamsTable(string theTableName)
        {
            // Both columns are created without a type and therefore hold strings;
            // saveNameAndValueToPropertyTable and loadPropertyForName expect exactly these two
            // column names.
            DataTable table = new DataTable(theTableName);
            table.Columns.Add(new DataColumn("NAME"));
            table.Columns.Add(new DataColumn("VALUE"));
            return table;
        }

        /// <summary>
        /// Добавляет или устанавливает значение свойства (таблица сортируется по полю NAME).
        /// </summary>
        /// <param name="theDataTable">Таблица.</param>
        /// <param name="theName">Имя.</param>
        /// <param name="theValue">Значение.</param>
        public static void saveNameAndValueToPropertyTable(DataTable theDataTable, string theName, string theValue)
        {
            // A new DataView sorted by NAME is built on every call so that Find can locate the row
            // by key; Find returns its position in that sorted view, or -1 when no row has the
            // name. With duplicate names only one of them is updated.
            DataView theDataView = new DataView(theDataTable);
            theDataView.Sort = "NAME";

            DataRow theCurrentRow;
            int theLocation = theDataView.Find(theName);
            if (theLocation < 0)
            {
                theCurrentRow = theDataTable.NewRow();
                theCurrentRow["NAME"] = theName;
                theCurrentRow["VALUE"] = theValue;
                theDataTable.Rows.Add(theCurrentRow);
            }
            else
            {
                // Indexes into the same view that Find searched, because the position is one in
                // the sorted view, not in the table's Rows.
                theCurrentRow = theDataView[theLocation].Row;
                theCurrentRow["NAME"] = theName;
                theCurrentRow["VALUE"] = theValue;
            }

            theCurrentRow.EndEdit();
        }

        /// <summary>
        /// Возвращает значение свойства по имени.
        /// </summary>
        /// <param name="theDataTable"></param>
        /// <param name="theName"></param>
        public static string loadPropertyForName(DataTable theDataTable, string theName)
        {
            // Scans linearly in table order and returns the first match. The stored name is
            // trimmed but theName is not, and the comparison is ordinal and case-sensitive, so "
            // Size" in the table matches "Size" while "size" does not. A DBNull in NAME or VALUE
            // makes the cast throw, and a missing name yields string.Empty.
            foreach (DataRow row in theDataTable.Rows)
            {
                string name = ((string)row["NAME"]).Trim();
                string value = ((string)row["VALUE"]).Trim();
                if (name.Equals(theName))
                    return value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Parses text such as a=1,b=2: all double quotes are removed first, then the text is split
        /// on every comma and each piece on '='. For "a=1",b=2,c the result maps a to 1 and b to 2,
        /// and c is dropped for lacking '='. Text after a second '=' is lost (x=1=2 gives 1), a
        /// quoted value holding a comma is split in two, and a later duplicate key overwrites an
        /// earlier one. Spaces next to '=' stay in the key and value.
        /// </summary>
        public static Dictionary<string, string> getDictionaryFromParamsAsTStringsCommaText(string theCommaText)
        {
            if (!string.IsNullOrEmpty(theCommaText))
            {
                Dictionary<string, string> theDictionary = new Dictionary<string, string>();
                string[] lines = theCommaText.Replace("\"", "").Split(',');
                foreach (string line in lines)
                {
                    string[] pair = line.Trim().Split('=');
                    if (pair.Length > 1)
                    {
                        if (theDictionary.ContainsKey(pair[0]))
                            theDictionary[pair[0]] = pair[1];
                        else
                            theDictionary.Add(pair[0], pair[1]);
                    }
                }

                // Non-empty input without a single pair gives an empty dictionary, while null or
                // empty input gives null.
                return theDictionary;
            }
            else
                return null;
        }

        /// <summary>
        /// Записывает сообщение в журнал.
        /// </summary>
        /// <param name="theMessage"></param>
        public static void toLog(string theMessage, string theFileName)
        {
            // Opens the file in append mode, creating it when absent, and writes one line: the
            // local time in the current culture's default format, a tab, then the message. The
            // file is reopened for each message, so no handle is held between calls.
            using (StreamWriter theLog = new StreamWriter(theFileName, true))
            {
                theLog.WriteLine(DateTime.Now + "\t" + theMessage);
                theLog.Close();
            }
        }

        public static void toLog(string theMessage)
        {
            // The default log sits next to the executable with its extension replaced, so prog.exe
            // logs to prog.log; getLog reads the same file.
            string theFileName = Path.ChangeExtension(Application.ExecutablePath, "log");
            toLog(theMessage, theFileName);
        }

        public static string[] getLog(string theFileName)
        {
            // Returns every line in file order; Peek returns -1 at end of file, which ends the
            // loop. A missing file throws FileNotFoundException to the caller.
            using (StreamReader theReader = new StreamReader(theFileName))
            {
                List<string> lst = new List<string>();
                while (theReader.Peek() >= 0)
                    lst.Add(theReader.ReadLine());

                theReader.Close();
                return lst.ToArray();
            }
        }

        public static string[] getLog()
        {
            string theFileName = Path.ChangeExtension(Application.ExecutablePath, "log");
            return getLog(theFileName);
        }

        /// <summary>
        /// Делает компоненты формы недоступными для ввода или модификации.
        /// </summary>
        /// <param name="theControl">Контейнер компонентов.</param>
        public static void setControlsReadOnly(Control theControl, bool theReadOnly)
        {
            // Visits every descendant control. Text boxes, numeric boxes and grids get ReadOnly,
            // while buttons, binding navigators, date pickers, check and radio boxes and lists are
            // disabled; controls of other types are left alone. Only one branch applies per
            // control: CheckedListBox is tested before its base class ListBox, and CheckBox and
            // RadioButton are not Button subclasses, so they reach their own branches.
            foreach (Control c in theControl.Controls)
            {
                if (c is Button)
                    c.Enabled = !theReadOnly;
                else if (c is BindingNavigator)
                    c.Enabled = !theReadOnly;
                else if (c is TextBox)
                    ((TextBox)c).ReadOnly = theReadOnly;
                else if (c is MaskedTextBox)
                    ((MaskedTextBox)c).ReadOnly = theReadOnly;
                else if (c is RichTextBox)
                    ((RichTextBox)c).ReadOnly = theReadOnly;
                else if (c is NumericUpDown)
                    ((NumericUpDown)c).ReadOnly = theReadOnly;
                else if (c is DateTimePicker)
                    ((DateTimePicker)c).Enabled = !theReadOnly;
                else if (c is DataGridView)
                    ((DataGridView)c).ReadOnly = theReadOnly;
                else if (c is CheckBox)
                    ((CheckBox)c).Enabled = !theReadOnly;
                else if (c is RadioButton)
                    ((RadioButton)c).Enabled = !theReadOnly;
                else if (c is CheckedListBox)
                    ((CheckedListBox)c).Enabled = !theReadOnly;
                else if (c is ComboBox)
                    ((ComboBox)c).Enabled = !theReadOnly;
                else if (c is ListBox)
                    ((ListBox)c).Enabled = !theReadOnly;

                // Recursion runs for every control with children, including ones matched above, so
                // panels, group boxes and tab pages are covered; a TextBox inside a GroupBox on a
                // TabPage is reached two levels below the tab control.
                if (c.HasChildren)
                    setControlsReadOnly(c, theReadOnly);
            }
        }

        /// <summary>
        /// Compares simple names, without version, culture or key, case-insensitively against the
        /// assemblies already in the current application domain.
        /// </summary>
        private static bool isAssemblyLoaded(string theName)
        {
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblies)
                if (assembly.GetName().Name.Equals(theName, StringComparison.InvariantCultureIgnoreCase))
                    return true;

            return false;
        }

        /// <summary>
        /// Loads the named assembly, then depth first each referenced assembly whose full name
        /// contains neither System nor Microsoft (case-sensitive substring tests). Each assembly is
        /// in the domain once loaded, so isAssemblyLoaded stops a second visit, even for circular
        /// references: if A references B and B references A, loading A loads B, and B's reference
        /// to A is found already loaded. Assembly.Load throws when a name cannot be resolved, which
        /// aborts the remaining references.
        /// </summary>
        public static void loadAssembly(string theName)
        {
            if (!isAssemblyLoaded(theName))
            {
                Assembly theAssembly = Assembly.Load(theName);
                AssemblyName[] referencedAssemblies = theAssembly.GetReferencedAssemblies();
                foreach (AssemblyName assemblyName in referencedAssemblies)
                    if (!assemblyName.FullName.Contains("System") && !assemblyName.FullName.Contains("Microsoft"))
                        loadAssembly(assemblyName.Name);
            }
        }

        /// <summary>
        /// Удаляет файлы на диске, созданные до даты.
        /// </summary>
        public static void deleteFilesFormFolderWithCreatingDateTimeLessThenValue(string theFolderName, DateTime theValue, bool theDeleteFolders)
        {
            // Walks the tree depth first: every subfolder is visited whatever its age, and each
            // file whose creation time is before theValue is deleted. A delete that throws is
            // ignored so the walk continues. With theDeleteFolders set, a folder older than
            // theValue is removed after its contents are processed, but only if it is empty by
            // then; this includes theFolderName itself. A missing folder does nothing.
            DirectoryInfo dir = new DirectoryInfo(theFolderName);
            if (!dir.Exists)
                return;

            FileSystemInfo[] items = dir.GetFileSystemInfos();
            if (items == null)
                return;

            foreach (FileSystemInfo fsi in items)
                if (fsi is DirectoryInfo)
                {
                    DirectoryInfo di = (DirectoryInfo)fsi;
                    deleteFilesFormFolderWithCreatingDateTimeLessThenValue(di.FullName, theValue, theDeleteFolders);
                }
                else if (fsi is FileInfo)
                {
                    FileInfo fi = (FileInfo)fsi;
                    if (fi.CreationTime < theValue)
                        try
                        {
                            fi.Delete();
                        }
                        catch
                        {
                        }
                }

            if (theDeleteFolders && dir.CreationTime < theValue)
            {
                // Lists the folder again because the deletions above may have emptied it;
                // DirectoryInfo.Delete without the recursive flag removes only an empty folder.
                items = dir.GetFileSystemInfos();
                if (items != null)
                    if (items.Length == 0)
                        try
                        {
                            dir.Delete();
                        }
                        catch
                        {
                        }
            }
        }

        /// <summary>
        /// Проверяет, относится ли путь к диску со сменными носителями.
        /// </summary>
        /// <param name="thePath"></param>
        public static bool isDriveRemovable(string thePath)
        {
            // Reduces the path to its first character after expanding it to a full path, then
            // looks that letter up among the system drives, ignoring case. A one-character
            // argument such as E skips expansion and is taken as a drive letter. A UNC path starts
            // with a backslash and matches no drive, so it yields false, as do null, empty and
            // unknown drives.
            if (!string.IsNullOrEmpty(thePath))
            {
                string path = thePath;
                if (path.Length > 1)
                    path = Path.GetFullPath(path);

                char drive = path.ToUpper()[0];
                DriveInfo[] drivesInfo = System.IO.DriveInfo.GetDrives();
                foreach (DriveInfo driveInfo in drivesInfo)
                    if (drive.Equals(driveInfo.Name.ToUpper()[0]))
                        return (driveInfo.DriveType == DriveType.Removable);
            }

            return false;
        }

        public static long getFileSize(string theFileName)
        {
            // FileInfo.Length throws FileNotFoundException when the file does not exist.
            FileInfo fi = new FileInfo(theFileName);
            return fi.Length;
        }

        public static void runProcess(string theProcessName)
        {
            // Starts the named file as a new process and returns at once without keeping the
            // Process object.
            Process.Start(theProcessName);
        }

        public static string editInExternalEditor(string theEditorFileName, string theValue, bool theReturnResult)
        {
            // GetTempFileName creates an empty, uniquely named file; theValue is written into it
            // before the editor starts, so the editor opens the text to be changed.
            string theTempFileName = Path.GetTempFileName();
            using (StreamWriter theWriter = File.CreateText(theTempFileName))
            {
                theWriter.Write(theValue);
                theWriter.Flush();
                theWriter.Close();
            }

            Process theEditorProcess = new Process();
            theEditorProcess.StartInfo.FileName = theEditorFileName;
            // The path is quoted so that a temp folder path with spaces reaches the editor as one
            // argument; WaitForInputIdle then blocks until the editor's message loop is idle.
            theEditorProcess.StartInfo.Arguments = "\"" + theTempFileName + "\"";
            theEditorProcess.Start();
            theEditorProcess.WaitForInputIdle();

            // With theReturnResult set, the call blocks until the editor exits, returns the saved
            // file contents and deletes the file; if the file is gone, theValue comes back
            // unchanged. Without it, the method returns string.Empty at once and the temp file
            // stays on disk for the editor.
            if (theReturnResult)
            {
                theEditorProcess.WaitForExit();
                theEditorProcess.Dispose();
                if (File.Exists(theTempFileName))
                {
                    string result = theValue;
                    using (StreamReader theReader = new StreamReader(theTempFileName))
                    {
                        result = theReader.ReadToEnd();
                        theReader.Close();
                    }

                    File.Delete(theTempFileName);
                    return result;
                }
                else
                    return theValue;
            }

            theEditorProcess.Dispose();
            return string.Empty;
        }
    }
}
