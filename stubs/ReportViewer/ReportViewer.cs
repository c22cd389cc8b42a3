// Stand-in for Microsoft.Reporting.WinForms: ReportViewer is served by no registry here.
// It holds only the members FormReport uses. It reads the report definition (RDLC) for the
// names of its data sets and of its parameters, refuses what the definition does
// not declare, and shows the parameters and the data table it was given; it draws no charts.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    /// <summary>
    /// Imitates the report classes: LocalReport holds the RDLC path, data sources and parameters,
    /// and ReportViewer.RefreshReport loads the definition again on each call, lists the file name
    /// and parameters in a label and binds the grid to the table of the last data source.
    /// </summary>
    public class ReportDataSource
    {
        public ReportDataSource(string name, DataTable dataSourceValue)
        {
            Name = name;
            Value = dataSourceValue;
        }

        public string Name { get; private set; }
        public DataTable Value { get; private set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    public class LocalReport
    {
        private readonly Collection<ReportDataSource> dataSources = new Collection<ReportDataSource>();
        private readonly Dictionary<string, string> parameters = new Dictionary<string, string>();

        public string ReportPath { get; set; }
        public Collection<ReportDataSource> DataSources { get { return dataSources; } }
        public IDictionary<string, string> Parameters { get { return parameters; } }

        /// <summary>Every parameter must be declared in the report definition.</summary>
        public void SetParameters(IEnumerable<ReportParameter> parameters)
        {
            List<string> declared = ReadNames("ReportParameter");
            foreach (ReportParameter parameter in parameters)
            {
                if (!declared.Contains(parameter.Name))
                    throw new InvalidOperationException("The report parameter '" + parameter.Name + "' is not declared in " + ReportPath + ".");
                this.parameters[parameter.Name] = parameter.Value;
            }
        }

        /// <summary>Names of the report definition's elements of the given local name.</summary>
        internal List<string> ReadNames(string localName)
        {
            List<string> names = new List<string>();
            XmlDocument document = new XmlDocument();
            document.XmlResolver = null;
            document.Load(ReportPath);
            foreach (XmlElement element in document.GetElementsByTagName(localName, document.DocumentElement.NamespaceURI))
                names.Add(element.GetAttribute("Name"));
            return names;
        }
    }

    public class ReportViewer : UserControl
    {
        private readonly LocalReport localReport = new LocalReport();
        private readonly Label labelReport = new Label();
        private readonly DataGridView gridData = new DataGridView();

        public ReportViewer()
        {
            labelReport.Dock = DockStyle.Top;
            labelReport.AutoSize = true;
            labelReport.Padding = new Padding(4);
            gridData.Dock = DockStyle.Fill;
            gridData.ReadOnly = true;
            gridData.AllowUserToAddRows = false;
            gridData.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(gridData);
            Controls.Add(labelReport);
        }

        public LocalReport LocalReport { get { return localReport; } }
        /// <summary>
        /// These toggles are only stored and change nothing on screen, whereas in the real
        /// ReportViewer they show, hide or collapse parts of its toolbar and document map.
        /// </summary>
        public bool DocumentMapCollapsed { get; set; }
        public bool ShowBackButton { get; set; }
        public bool ShowDocumentMapButton { get; set; }
        public bool ShowFindControls { get; set; }
        public bool ShowPageNavigationControls { get; set; }
        public bool ShowPromptAreaButton { get; set; }

        /// <summary>Shows the report's parameters and the data of its data set.</summary>
        public void RefreshReport()
        {
            List<string> dataSets = localReport.ReadNames("DataSet");
            string text = System.IO.Path.GetFileNameWithoutExtension(localReport.ReportPath);
            foreach (KeyValuePair<string, string> parameter in localReport.Parameters)
                text += Environment.NewLine + parameter.Key + ": " + parameter.Value;
            labelReport.Text = text.Trim();
            gridData.DataSource = null;
            foreach (ReportDataSource dataSource in localReport.DataSources)
            {
                if (!dataSets.Contains(dataSource.Name))
                    throw new InvalidOperationException("The data set '" + dataSource.Name + "' is not declared in " + localReport.ReportPath + ".");
                gridData.DataSource = dataSource.Value;
            }
        }
    }
}
