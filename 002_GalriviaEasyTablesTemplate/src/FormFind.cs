/*
 * Runs one shared find dialog that gathers the search text and options and passes them to a
 * handler supplied by the caller, who performs the search itself. startFind either builds the form
 * and stores the handlers, column and start position, or just shows the existing form again. Each
 * Find click disables the button and raises the start handler with the current Position. The
 * caller answers through nextFind, which stores the new position and re-enables the button.
 * Closing raises the stop handler and clears IsValid, and the check boxes and search history
 * persist through loadIni and saveIni.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Galrivia.EasyTables.Util;

namespace Galrivia.EasyTables.Template {
    /// <summary>
    /// Form find!
    /// </summary>
    public class FormFind : FormTemplate_0_1 {

        /// <summary>
        /// Startibg find delegate!
        /// </summary>
        /// <param name="sender">Sender of the event!</param>
        /// <param name="theTextToFind">comboBoxFind.Text!</param>
        /// <param name="theColumnIndex">Column in the grid we are looking into!</param>
        /// <param name="thePosition">The serching point!</param>
        /// <param name="theMatchCase">Is case sensetive!</param>
        /// <param name="theMatchWholeWord">Does it match the whole word!</param>
        /// <param name="theSearchUp">Does the search go up!</param>
        public delegate void StartFindEventHandler(object sender, string theTextToFind, int theColumnIndex, int thePosition,
                                                   bool theMatchCase, bool theMatchWholeWord, bool theSearchUp);
        /// <summary>
        /// Stored by startFind and raised only from buttonFind_Click, which skips it when null.
        /// </summary>
        protected StartFindEventHandler startFindEvent = null;
        protected EventHandler stopFindEvent           = null;
        
        /// <summary>
        /// The single shared instance; together with IsValid it decides whether startFind builds a
        /// new form or reuses this one.
        /// </summary>
        protected static FormFind formFind             = null;
        
        /// <summary>
        /// Set once by startFind and passed unchanged to every start event.
        /// </summary>
        protected  int ColumnIndex;
        /// <summary>
        /// Starts at the value given to startFind, is replaced by each nextFind, and is sent with
        /// the next Find click.
        /// </summary>
        protected  int Position;

        private System.ComponentModel.IContainer components = null;
        private Label                            label1;
        private ComboBox                         comboBoxFind;
        private GroupBox                         groupBoxOptions;
        private CheckBox                         checkBoxWholeWord;
        private CheckBox                         checkBoxMatchCase;
        private Button                           buttonFind;
        private CheckBox                         checkBoxSearchUp;

        /// <summary>
        /// Is the form valid?
        /// </summary>
        protected static bool IsValid = false;
        
        /// <summary>
        /// Show form going to find!
        /// </summary>
        /// <param name="theCaption">TItle of the form!</param>
        /// <param name="theColumnIndex">Column in the grid to find in!</param>
        /// <param name="theStartPosition">The point where the search begins!</param>
        /// <param name="theStartFindEvent">startFindEvent!</param>
        /// <param name="theStopFindEvent">stopFindEvent!</param>
        public static void startFind(string theCaption, int theColumnIndex, int theStartPosition,
                                     StartFindEventHandler theStartFindEvent, EventHandler theStopFindEvent) {
            // When a form is already valid, only its visibility is restored, so the caption,
            // handlers, column and position passed in this call are ignored and the earlier ones
            // stay.
            if (!IsValid) {
                formFind                = new FormFind();
                IsValid                 = true;
                formFind.startFindEvent = theStartFindEvent;
                formFind.stopFindEvent  = theStopFindEvent;
                formFind.Text           = theCaption;
                formFind.ColumnIndex    = theColumnIndex;
                formFind.Position       = theStartPosition;
                formFind.Show();
            } else formFind.Visible     = true;

            // Needed in both branches because a previous Find click may have left the button
            // disabled.
            formFind.buttonFind.Enabled = true;
        }

        /// <summary>
        /// Stop find!
        /// </summary>
        public static void stopFind() {
            // Close raises FormClosed, which calls stopFindEvent. A caller that calls stopFind
            // from inside its own stop handler will therefore enter this method a second time;
            // the shared form is cleared before Close, so that second call finds nothing to close.
            if (formFind != null) { FormFind aForm = formFind; formFind = null; aForm.Close(); aForm.Dispose(); }
            // Cleared even when no form existed, so the next startFind always builds a fresh form.
            IsValid = false;
        }

        /// <summary>
        /// Next find!
        /// </summary>
        /// <param name="thePosition">If 0 message box saying the search reached its ending point!</param>
        public static void nextFind(int thePosition) {
            // Does nothing when no valid form is open, for example after the user has closed the
            // window.
            if (IsValid && formFind != null) {
                     // Zero marks the end of the search: nextFind(0) shows this message and also
                     // stores 0 as the next start position.
                     if (thePosition == 0) MessageBox.Show("Find reached the ending point of the search.");
                formFind.buttonFind.Enabled = true;
                         // For example, nextFind(42) makes the next Find click pass thePosition 42
                         // to the start handler.
                         formFind.Position   = thePosition;
            }
        }
        
        /// <summary>
        /// Cunstructor of FormFind class! 
        /// </summary>
        public FormFind() {
            InitializeComponent();
            statusBarPanelMain2.Text = "";
            statusBarPanelMain3.Text = "";
        }

        /// <summary>
        /// Overriden load initialization file function from IniFile!
        /// </summary>
        /// <param name="theDictionary">Incoming file for parsing!</param>
        protected override void loadIni(Dictionary<string, string> theDictionary) {
            // The base settings load first; each check box keeps its current state when its key is
            // absent, so Whole word stays checked by default.
            base.loadIni(theDictionary);
            checkBoxMatchCase.Checked  = Util.Util.getTuningFromDictionary(theDictionary, checkBoxMatchCase.Name, checkBoxMatchCase.Checked);
            checkBoxWholeWord.Checked  = Util.Util.getTuningFromDictionary(theDictionary, checkBoxWholeWord.Name, checkBoxWholeWord.Checked);
            checkBoxSearchUp.Checked   = Util.Util.getTuningFromDictionary(theDictionary, checkBoxSearchUp.Name, checkBoxSearchUp.Checked);
            String                aText;
            // Reads the keys ComboBoxFind_0 through ComboBoxFind_{MaxDropDownItems-1}, skipping
            // null or empty values, so gaps collapse: if only keys 0 and 2 are present, two items
            // are added.
            for (int i = 0; i < comboBoxFind.MaxDropDownItems; i++) {
                aText                  = Util.Util.getTuningFromDictionary(theDictionary, string.Format("ComboBoxFind_{0}", i));
                if (!string.IsNullOrEmpty(aText)) comboBoxFind.Items.Add(aText); 
            }
        }

        /// <summary>
        /// Overriden save initialization file function from IniFile!
        /// </summary>
        /// <param name="theDictionary">Outgoing dictionary to be filled!</param>
        protected override void saveIni(Dictionary<string, string> theDictionary) {
            base.saveIni(theDictionary);
            Util.Util.setTuningToDictionary(theDictionary, checkBoxMatchCase.Name, checkBoxMatchCase.Checked);
            Util.Util.setTuningToDictionary(theDictionary, checkBoxWholeWord.Name, checkBoxWholeWord.Checked);
            Util.Util.setTuningToDictionary(theDictionary, checkBoxSearchUp.Name, checkBoxSearchUp.Checked);
            // Saves at most MaxDropDownItems history entries in list order, so with a limit of 8
            // and 10 items, items 0 to 7 are written.
            for (int i = 0; i < comboBoxFind.MaxDropDownItems; i++) {
                if (i < comboBoxFind.Items.Count) {
                    Util.Util.setTuningToDictionary(theDictionary, string.Format("ComboBoxFind_{0}", i),
                                                   (string) comboBoxFind.Items[i]);
                }
            }
        }

        /// <summary>
        /// Runs on every close, whether it comes from stopFind or from the user, and notifies the
        /// caller before IsValid is cleared.
        /// </summary>
        private void FormFind_FormClosed(object sender, FormClosedEventArgs e) {
            // The handler receives a fixed integer as its sender and null as its arguments, so it
            // cannot rely on either.
            if (stopFindEvent != null) stopFindEvent(123, null); 
            IsValid = false;
        }

        private void buttonFind_Click(object sender, EventArgs e) {
            // Text that contains only whitespace counts as empty.
            if (string.IsNullOrEmpty(comboBoxFind.Text.Trim())) {
                MessageBox.Show("Nothing to find!");
            } else {
                string aText = comboBoxFind.Text.Trim();
                // The trimmed text joins the history only once; the comparison is exact, so "abc"
                // and "ABC" are stored as two entries.
                if (!comboBoxFind.Items.Contains(aText)) comboBoxFind.Items.Add(aText);
                buttonFind.Enabled = false;     // Disable the Next find button even before next find actually comes along!
                // Without a handler, the button stays disabled until nextFind or startFind enables
                // it again.
                if (startFindEvent != null) {
                    startFindEvent(this, aText, ColumnIndex, Position,
                                   checkBoxMatchCase.Checked, checkBoxWholeWord.Checked, checkBoxSearchUp.Checked);
                }
            }
        }

        private void comboBoxFind_SelectedIndexChanged(object sender, EventArgs e) {

        }

        private void statusBarMain_PanelClick(object sender, StatusBarPanelClickEventArgs e) {

        }

        /// <summary>
        /// Clean up any resources being used!
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed!</param>
        protected override void Dispose(bool disposing) {
            // The components container is disposed only on an explicit dispose, and base disposal
            // runs in every case.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer support: builds the controls of the form!
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormFind));
            label1            = new Label();
            comboBoxFind      = new ComboBox();
            groupBoxOptions   = new GroupBox();
            checkBoxSearchUp  = new CheckBox();
            checkBoxWholeWord = new CheckBox();
            checkBoxMatchCase = new CheckBox();
            buttonFind        = new Button();
            ((System.ComponentModel.ISupportInitialize)(statusBarPanelMainLog)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(statusBarPanelMain2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(statusBarPanelMain3)).BeginInit();
            panelBottom.SuspendLayout();
            groupBoxOptions.SuspendLayout();
            SuspendLayout();
            // statusBarMain
            resources.ApplyResources(statusBarMain, "statusBarMain");
            statusBarMain.PanelClick += new StatusBarPanelClickEventHandler(statusBarMain_PanelClick);
            // pictureBoxLogo
            resources.ApplyResources(pictureBoxLogo, "pictureBoxLogo");
            // panelBottom
            panelBottom.Controls.Add(buttonFind);
            resources.ApplyResources(panelBottom, "panelBottom");
            panelBottom.Controls.SetChildIndex(buttonFind, 0);
            panelBottom.Controls.SetChildIndex(buttonClose, 0);
            // buttonClose
            resources.ApplyResources(buttonClose, "buttonClose");
            // imageListMain
            imageListMain.ImageStream = (ImageListStreamer)resources.GetObject("imageListMain.ImageStream");
            imageListMain.Images.SetKeyName(0, "DataContainer_NewRecordHS.png");
            imageListMain.Images.SetKeyName(1, "DataContainer_MoveFirstHS.png");
            imageListMain.Images.SetKeyName(2, "DataContainer_MoveLastHS.png");
            imageListMain.Images.SetKeyName(3, "DataContainer_MoveNextHS.png");
            imageListMain.Images.SetKeyName(4, "DataContainer_MovePreviousHS.png");
            imageListMain.Images.SetKeyName(5, "DataContainer_MoveFirsHS.png");
            imageListMain.Images.SetKeyName(6, "20.bmp");
            // label1
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // comboBoxFind
            resources.ApplyResources(comboBoxFind, "comboBoxFind");
            comboBoxFind.FormattingEnabled     = true;
            comboBoxFind.Name                  = "comboBoxFind";
            comboBoxFind.SelectedIndexChanged += new EventHandler(comboBoxFind_SelectedIndexChanged);
            // groupBoxOptions
            resources.ApplyResources(groupBoxOptions, "groupBoxOptions");
            groupBoxOptions.Controls.Add(checkBoxSearchUp);
            groupBoxOptions.Controls.Add(checkBoxWholeWord);
            groupBoxOptions.Controls.Add(checkBoxMatchCase);
            groupBoxOptions.Name    = "groupBoxOptions";
            groupBoxOptions.TabStop = false;
            // checkBoxSearchUp
            resources.ApplyResources(checkBoxSearchUp, "checkBoxSearchUp");
            checkBoxSearchUp.Name                    = "checkBoxSearchUp";
            checkBoxSearchUp.UseVisualStyleBackColor = true;
            // checkBoxWholeWord
            resources.ApplyResources(checkBoxWholeWord, "checkBoxWholeWord");
            checkBoxWholeWord.Checked                 = true;
            checkBoxWholeWord.CheckState              = CheckState.Checked;
            checkBoxWholeWord.Name                    = "checkBoxWholeWord";
            checkBoxWholeWord.UseVisualStyleBackColor = true;
            // checkBoxMatchCase
            resources.ApplyResources(checkBoxMatchCase, "checkBoxMatchCase");
            checkBoxMatchCase.Name                    = "checkBoxMatchCase";
            checkBoxMatchCase.UseVisualStyleBackColor = true;
            // buttonFind
            resources.ApplyResources(buttonFind, "buttonFind");
            buttonFind.Name                    = "buttonFind";
            buttonFind.UseVisualStyleBackColor = true;
            buttonFind.Click                  += new EventHandler(buttonFind_Click);
            // FormFind
            resources.ApplyResources(this, "$this");
            Controls.Add(label1);
            Controls.Add(comboBoxFind);
            Controls.Add(groupBoxOptions);
            Name          = "FormFind";
            ShowIcon      = false;
            ShowInTaskbar = false;
            TopMost       = true;
            FormClosed   += new FormClosedEventHandler(FormFind_FormClosed);
            Controls.SetChildIndex(groupBoxOptions, 0);
            Controls.SetChildIndex(comboBoxFind, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(statusBarMain, 0);
            Controls.SetChildIndex(pictureBoxLogo, 0);
            Controls.SetChildIndex(panelBottom, 0);
            ((System.ComponentModel.ISupportInitialize)(statusBarPanelMainLog)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(statusBarPanelMain2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBoxLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(statusBarPanelMain3)).EndInit();
            panelBottom.ResumeLayout(false);
            groupBoxOptions.ResumeLayout(false);
            groupBoxOptions.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

    } // End of class FormFind!
} // End of namespace Galrivia.EasyTables.Template!
