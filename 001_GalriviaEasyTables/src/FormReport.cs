/*
 * Shows a local report file in a ReportViewer that fills the form. The caller must call init
 * before the form is shown: init sets the report path, binds one DataTable under the given data
 * source name and passes string parameters. The Shown handler then renders the report, so nothing
 * is drawn until init has run and the form appears.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Galrivia.EasyTables.Template;

namespace Galrivia.EasyTables
{
    public class FormReport : FormTemplate_0_0
    {
        private ReportViewer reportViewer1;
        private IContainer components = null;

        public FormReport()
        {
            InitializeComponent();         
        }

        /// <summary>
        /// theReportDataSourceName must match the data set name the report file expects, or the
        /// report has no rows to bind.
        /// </summary>
        public void init(string theReportFileName, string theReportDataSourceName, DataTable theDataTable, Dictionary<string, string> theParams)
        {
            reportViewer1.LocalReport.ReportPath = theReportFileName;
            reportViewer1.LocalReport.DataSources.Add(new ReportDataSource(theReportDataSourceName, theDataTable));
            // A null or empty dictionary skips SetParameters, so the report keeps its own
            // parameter defaults.
            if ((theParams != null) && (theParams.Count > 0))
            {
                ReportParameter[] aReportParams = new ReportParameter[theParams.Count];
                int i = 0;
                foreach (KeyValuePair<string, string> aParam in theParams)
                {
                    aReportParams[i] = new ReportParameter(aParam.Key, aParam.Value);
                    i++;
                }

                reportViewer1.LocalReport.SetParameters(aReportParams);
            }
        }

        private void FormReport_Shown(object sender, EventArgs e)
        {
            // Rendering is deferred to Shown so it runs after init has filled the path, data and
            // parameters.
            if (this.Visible) reportViewer1.RefreshReport();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            reportViewer1 = new ReportViewer();
            this.SuspendLayout();           
            reportViewer1.Dock = DockStyle.Fill;
            reportViewer1.DocumentMapCollapsed = true;
            reportViewer1.Location = new System.Drawing.Point(0, 0);
            reportViewer1.Name = "reportViewer1";
            reportViewer1.ShowBackButton = false;
            reportViewer1.ShowDocumentMapButton = false;
            reportViewer1.ShowFindControls = false;
            reportViewer1.ShowPageNavigationControls = false;
            reportViewer1.ShowPromptAreaButton = false;
            reportViewer1.Size = new System.Drawing.Size(294, 266);
            reportViewer1.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 266);
            this.Controls.Add(this.reportViewer1);
            this.Name = "FormReport";           
            this.RightToLeftLayout = true;
            this.Text = "Report";
            this.Shown += new System.EventHandler(this.FormReport_Shown);
            this.ResumeLayout(false);
        }
    }
}
