/*
 * Shows a dialog to edit one date, date-and-time or time value. Edit sets the picker's format from
 * ceType, checks the picker's box only for a DateTime value, and on OK returns DBNull for a
 * cleared box or the chosen value otherwise.
 */
using System;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Редактор даты, даты и времени или времени ячейки; снятая галочка - пустое значение.
    /// </summary>
    public class FormDataEditorDateTime : FormTemplate_0_8
    {
        public enum ceType { Date, DateTime, Time }

        private DateTimePicker dateTimePickerValue;

        public FormDataEditorDateTime()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On Cancel it returns false and leaves theValue as it was.
        /// </summary>
        public static bool Edit(Form theOwner, string theCaption, ref object theValue, ceType theType)
        {
            using (FormDataEditorDateTime aForm = new FormDataEditorDateTime())
            {
                aForm.Text = theCaption;
                DateTimePicker aPicker = aForm.dateTimePickerValue;
                if (theType == ceType.Date) aPicker.Format = DateTimePickerFormat.Short;
                else if (theType == ceType.Time) aPicker.Format = DateTimePickerFormat.Time;
                else
                {
                    aPicker.Format = DateTimePickerFormat.Custom;
                    // The format joins the current culture's short date and long time patterns;
                    // for en-US this gives "M/d/yyyy h:mm:ss tt".
                    aPicker.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                }
                // A value that is not a DateTime, such as DBNull, leaves the box unchecked, and
                // the picker keeps its default value.
                aPicker.Checked = theValue is DateTime;
                if (theValue is DateTime) aPicker.Value = (DateTime)theValue;
                if (aForm.ShowDialog(theOwner) != DialogResult.OK) return false;
                if (!aPicker.Checked) theValue = DBNull.Value;
                else if (theType == ceType.Date) theValue = aPicker.Value.Date;
                else theValue = aPicker.Value;
                return true;
            }
        }

        private void InitializeComponent()
        {
            this.dateTimePickerValue = new System.Windows.Forms.DateTimePicker();
            this.SuspendLayout();
            // 
            // dateTimePickerValue
            // 
            this.dateTimePickerValue.Location = new System.Drawing.Point(8, 12);
            this.dateTimePickerValue.Name = "dateTimePickerValue";
            this.dateTimePickerValue.ShowCheckBox = true;
            this.dateTimePickerValue.Size = new System.Drawing.Size(240, 20);
            this.dateTimePickerValue.TabIndex = 0;
            // 
            // buttonOk, buttonCancel
            // 
            this.buttonOk.Location = new System.Drawing.Point(92, 48);
            this.buttonCancel.Location = new System.Drawing.Point(173, 48);
            // 
            // FormDataEditorDateTime
            // 
            this.ClientSize = new System.Drawing.Size(256, 80);
            this.Controls.Add(this.dateTimePickerValue);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormDataEditorDateTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
