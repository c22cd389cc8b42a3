using System.Collections.Generic;
using System.Data;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Отчет (диаграмма) по разбивке суммы по значениям колонки.
    /// </summary>
    public class SummaryInfoReport
    {
        /// <summary>Name of the data set in the report definition.</summary>
        public const string csReportDataSourceName = "DataSetSummaryInfo";

        public Dictionary<string, string> reportParams = new Dictionary<string, string>();
        private Dictionary<string, decimal> _values;

        public SummaryInfoReport(Dictionary<string, decimal> theValues)
        {
            _values = new Dictionary<string, decimal>(theValues);
        }

        /// <summary>
        /// NAME and VALUE of each part of the breakdown.
        /// </summary>
        public DataTable getDataTable()
        {
            DataTable aTable = new DataTable("SummaryInfo");
            aTable.Columns.Add("NAME", typeof(string));
            aTable.Columns.Add("VALUE", typeof(decimal));
            foreach (KeyValuePair<string, decimal> aPair in _values) aTable.Rows.Add(aPair.Key, aPair.Value);
            return aTable;
        }

        public void showReport()
        {
            using (FormReport aForm = new FormReport())
            {
                aForm.init(Cv.getReportFileName(), csReportDataSourceName, getDataTable(), reportParams);
                aForm.ShowDialog();
            }
        }
    }
}
