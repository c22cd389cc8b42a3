/*
 * Changes a column's data type by building a column of the new type under a temporary name and
 * converting the old values into it, then putting it in the old column's place under the old name.
 */
using System;
using System.Data;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Преобразование данных таблицы.
    /// </summary>
    public class DataTransformation
    {
        /// <summary>
        /// Replaces the column by one of the new type at the same place; values that do not
        /// convert become DBNull.
        /// </summary>
        public static void ChangeColumnTypeInTable(DataTable theTable, string theColumnId, string theOldTypeName, string theNewTypeName)
        {
            DataColumn aOldColumn = theTable.Columns[theColumnId];
            // Type.GetType needs a name it can resolve, such as "System.Int32"; an unknown name
            // gives null and leaves the table untouched.
            Type aNewType = Type.GetType(theNewTypeName);
            if (aOldColumn == null || aNewType == null || aOldColumn.DataType == aNewType) return;

            // A GUID suffix keeps the temporary name from clashing with an existing column.
            DataColumn aNewColumn = new DataColumn(theColumnId + "_" + Guid.NewGuid().ToString("N"), aNewType);
            theTable.Columns.Add(aNewColumn);
            foreach (DataRow aRow in theTable.Rows)
            {
                // Deleted rows cannot be read and are skipped, and nulls stay DBNull.
                if (aRow.RowState == DataRowState.Deleted || aRow.IsNull(aOldColumn)) continue;
                try
                {
                    // Convert.ChangeType uses the current culture: "12" to Int32 gives 12, while
                    // "abc" throws FormatException and the cell stays DBNull.
                    aRow[aNewColumn] = Convert.ChangeType(aRow[aOldColumn], aNewType);
                }
                catch (Exception e)
                {
                    // Only conversion failures are swallowed; any other exception propagates.
                    if (!(e is FormatException || e is InvalidCastException || e is OverflowException)) throw;
                }
            }
            // The position is taken while the old column is still in the table.
            int aOrdinal = aOldColumn.Ordinal;
            // The expression is set after the values are filled in, so the new column becomes
            // computed in the same way as the old one.
            if (aOldColumn.Expression.Length > 0) aNewColumn.Expression = aOldColumn.Expression;
            theTable.Columns.Remove(aOldColumn);
            // The old name can be reused only after the old column is removed, because column
            // names must be unique.
            aNewColumn.ColumnName = theColumnId;
            aNewColumn.SetOrdinal(aOrdinal);
        }
    }
}
