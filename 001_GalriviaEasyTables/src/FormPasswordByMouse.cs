/*
 * Lets the user enter a password by clicking an on-screen keyboard. The constructor builds one
 * button per character of csKeys and one extra key, and all of them share buttonKey_Click, which
 * appends the clicked character or removes the last one. When the option is on, the text box is
 * read-only and can be filled only through these buttons. checkPassedString accepts only
 * characters that have a button.
 */
using System;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Ввод пароля мышью: экранная клавиатура из букв и цифр (пароли в верхнем регистре).
    /// С защитой от клавиатурных шпионов поле пароля набирается только кнопками.
    /// </summary>
    public class FormPasswordByMouse : FormTemplate_0_8
    {
        /// <summary>
        /// This set drives both the buttons and checkPassedString, so a character outside it can
        /// never be typed by clicking.
        /// </summary>
        private const string csKeys = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

        private Label labelPrompt;
        private TextBox textBoxPassword;
        private FlowLayoutPanel panelKeys;

        public FormPasswordByMouse()
        {
            InitializeComponent();
            // The character added after csKeys is not in csKeys, so buttonKey_Click treats its
            // button as backspace.
            foreach (char aKey in csKeys + "\u2190")
            {
                Button aButton = new Button();
                aButton.Text = aKey.ToString();
                aButton.Name = "buttonKey" + aKey;
                aButton.Size = new System.Drawing.Size(30, 28);
                aButton.Click += new EventHandler(buttonKey_Click);
                panelKeys.Controls.Add(aButton);
            }
            // When read-only, the box accepts no keyboard input, and the buttons are the only way
            // to type.
            textBoxPassword.ReadOnly = FormOptions.passwordProtectFromKeyloggers();
        }

        /// <summary>
        /// True when every character can be clicked on the keyboard of the form.
        /// </summary>
        public static bool checkPassedString(string theValue)
        {
            // Checking is case-sensitive: "ABC1" passes and "abc1" fails, and an empty string
            // passes.
            foreach (char aChar in theValue)
                if (csKeys.IndexOf(aChar) < 0) return false;
            return true;
        }

        public static bool inputPassword(string theCaption, string thePrompt, ref string theValue)
        {
            using (FormPasswordByMouse aForm = new FormPasswordByMouse())
            {
                aForm.Text = theCaption;
                aForm.labelPrompt.Text = thePrompt;
                // The box starts with the current value, so an existing password can be edited.
                aForm.textBoxPassword.Text = theValue;
                if (aForm.ShowDialog() != DialogResult.OK) return false;
                theValue = aForm.textBoxPassword.Text;
                return true;
            }
        }

        private void buttonKey_Click(object sender, EventArgs e)
        {
            string aKey = ((Button)sender).Text;
            string aText = textBoxPassword.Text;
            // The backspace key does nothing on an empty box.
            if (csKeys.Contains(aKey)) textBoxPassword.Text = aText + aKey;
            else if (aText.Length > 0) textBoxPassword.Text = aText.Substring(0, aText.Length - 1);
        }

        private void InitializeComponent()
        {
            this.labelPrompt = new System.Windows.Forms.Label();
            this.textBoxPassword = new System.Windows.Forms.TextBox();
            this.panelKeys = new System.Windows.Forms.FlowLayoutPanel();
            this.SuspendLayout();
            // 
            // labelPrompt
            // 
            this.labelPrompt.AutoSize = true;
            this.labelPrompt.Location = new System.Drawing.Point(8, 8);
            this.labelPrompt.Name = "labelPrompt";
            this.labelPrompt.TabIndex = 0;
            // 
            // textBoxPassword
            // 
            this.textBoxPassword.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.textBoxPassword.Location = new System.Drawing.Point(8, 26);
            this.textBoxPassword.Name = "textBoxPassword";
            this.textBoxPassword.Size = new System.Drawing.Size(320, 20);
            this.textBoxPassword.TabIndex = 1;
            this.textBoxPassword.UseSystemPasswordChar = true;
            // 
            // panelKeys
            // 
            this.panelKeys.Location = new System.Drawing.Point(8, 52);
            this.panelKeys.Name = "panelKeys";
            this.panelKeys.Size = new System.Drawing.Size(324, 170);
            this.panelKeys.TabIndex = 2;
            // 
            // buttonOk, buttonCancel
            // 
            this.buttonOk.Location = new System.Drawing.Point(172, 230);
            this.buttonCancel.Location = new System.Drawing.Point(253, 230);
            // 
            // FormPasswordByMouse
            // 
            this.ClientSize = new System.Drawing.Size(336, 260);
            this.Controls.Add(this.labelPrompt);
            this.Controls.Add(this.textBoxPassword);
            this.Controls.Add(this.panelKeys);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPasswordByMouse";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
