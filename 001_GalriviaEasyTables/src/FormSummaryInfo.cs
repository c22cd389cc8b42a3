/*
 * Shows summary text in a read-only rich text box that fills the form. showInfo fills the box with
 * plain text and shows the form modally. Callers can instead fill the box and the link dictionary
 * through the two getters. A mouse-up on a word that is a dictionary key then opens that report.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Итоги таблицы: простой текст или цветной текст со ссылками на отчеты (щелчок по ссылке открывает отчет).
    /// </summary>
    public class FormSummaryInfo : FormTemplate_0_0
    {
        private RichTextBox richTextBoxInfo;
        /// <summary>
        /// Keys are exact words as they appear in the text, delimited by whitespace; a clicked word
        /// that is not a key does nothing.
        /// </summary>
        private Dictionary<string, SummaryInfoReport> _summaryInfoReportDictionary = new Dictionary<string, SummaryInfoReport>();

        public FormSummaryInfo()
        {
            InitializeComponent();
        }

        public static void showInfo(string theInfo)
        {
            using (FormSummaryInfo aForm = new FormSummaryInfo())
            {
                aForm.richTextBoxInfo.Text = theInfo;
                aForm.ShowDialog();
            }
        }

        public RichTextBox getRichTextBox()
        {
            return richTextBoxInfo;
        }

        public Dictionary<string, SummaryInfoReport> getSummaryInfoReportDictionary()
        {
            return _summaryInfoReportDictionary;
        }

        /// <summary>
        /// The word under the caret is looked up among the report links.
        /// </summary>
        private void richTextBoxInfo_MouseUp(object sender, MouseEventArgs e)
        {
            string aText = richTextBoxInfo.Text;
            // SelectionStart is clamped so the scans stay in range. The two loops then widen the
            // empty span to the whitespace-free run around the caret. For example, with the caret
            // at 6 in "see R12 now", the span becomes 4 to 7, which gives "R12".
            int aStart = Math.Min(richTextBoxInfo.SelectionStart, aText.Length);
            int aEnd = aStart;
            while (aStart > 0 && !char.IsWhiteSpace(aText[aStart - 1])) aStart--;
            while (aEnd < aText.Length && !char.IsWhiteSpace(aText[aEnd])) aEnd++;
            SummaryInfoReport aReport;
            if (_summaryInfoReportDictionary.TryGetValue(aText.Substring(aStart, aEnd - aStart), out aReport)) aReport.showReport();
        }

        private void InitializeComponent()
        {
            this.richTextBoxInfo = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // richTextBoxInfo
            // 
            this.richTextBoxInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxInfo.Name = "richTextBoxInfo";
            this.richTextBoxInfo.ReadOnly = true;
            this.richTextBoxInfo.TabIndex = 0;
            this.richTextBoxInfo.MouseUp += new System.Windows.Forms.MouseEventHandler(this.richTextBoxInfo_MouseUp);
            // 
            // FormSummaryInfo
            // 
            this.ClientSize = new System.Drawing.Size(420, 360);
            this.Controls.Add(this.richTextBoxInfo);
            this.Name = "FormSummaryInfo";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "EasyTables";
            this.ResumeLayout(false);
        }
    }
}
