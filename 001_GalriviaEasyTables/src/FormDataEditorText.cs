/*
 * Shows a resizable multiline dialog to edit a cell's text and hands the text back through Edit's
 * ref parameter.
 */
using System.Windows.Forms;
using Galrivia.EasyTables.Template;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Редактор текста ячейки.
    /// </summary>
    public class FormDataEditorText : FormTemplate_0_8
    {
        private TextBox textBoxValue;

        public FormDataEditorText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On Cancel it returns false and leaves theValue unchanged; on OK the text comes back with
        /// any typed line breaks, since the box accepts Enter.
        /// </summary>
        public static bool Edit(Form theOwner, string theCaption, ref string theValue)
        {
            using (FormDataEditorText aForm = new FormDataEditorText())
            {
                aForm.Text = theCaption;
                aForm.textBoxValue.Text = theValue;
                if (aForm.ShowDialog(theOwner) != DialogResult.OK) return false;
                theValue = aForm.textBoxValue.Text;
                return true;
            }
        }

        private void InitializeComponent()
        {
            this.textBoxValue = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // textBoxValue
            // 
            this.textBoxValue.AcceptsReturn = true;
            this.textBoxValue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxValue.Location = new System.Drawing.Point(3, 3);
            this.textBoxValue.Multiline = true;
            this.textBoxValue.Name = "textBoxValue";
            this.textBoxValue.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxValue.Size = new System.Drawing.Size(286, 235);
            this.textBoxValue.TabIndex = 0;
            // 
            // FormDataEditorText
            // 
            this.Controls.Add(this.textBoxValue);
            this.Name = "FormDataEditorText";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
