/*
 * Presents an options dialog whose settings are stored through TuningSaver under one section key.
 * Static readers let other code query the same values without opening the form. The loadIni and
 * saveIni overrides copy stored values into the controls and write them back. On load the form
 * also reads the Windows Run registry key to set the autostart box, and every close writes or
 * removes that entry. Backups of data files are copied into a backup folder and pruned by age each
 * time one is made, and also when the form loads with backups enabled.
 */
namespace Galrivia.EasyTables {
 using System;
 using System.Collections.Generic;
 using System.ComponentModel;
 using System.IO;
 using System.Windows.Forms;

 using FormTemplate = Galrivia.EasyTables.Template.FormTemplate_0_8;
 using TuningSaver = Galrivia.EasyTables.Template.TuningSaver;
 using System.Resources;

 public class FormOptions : FormTemplate {
  public FormOptions() {
   InitializeComponent();
  }

  private void FormOptions_Load(object sender, EventArgs e) {
    init();
  }

  /// <summary>
  /// Defaults to true when nothing is stored; loadIni uses the same key and default, so the form
  /// and other callers agree.
  /// </summary>
  public static bool optionBackupDeletedEnable() {
    return TuningSaver.getBool(Cv.csTuningSaverOptionsWindow, "BackupDeletedEnable", true);
  }

  /// <summary>
  /// Retention period in days, 30 when nothing is stored; deleteBackupDeleted subtracts it from the
  /// current time.
  /// </summary>
  public static int optionBackupDeletedDays() {
    return TuningSaver.getInt(Cv.csTuningSaverOptionsWindow, "BackupDeletedDays", 30);
  }

  public static bool passwordProtectFromKeyloggers() {
    return TuningSaver.getBool(Cv.csTuningSaverOptionsWindow, "PasswordProtectFromKeyloggers", false);
  }

  /// <summary>
  /// Encodes the double-click choice as 0, 1 or 2, matching the three radio buttons in loadIni and
  /// saveIni; 0 when nothing is stored.
  /// </summary>
  public static int optionCellDblClickAction() {
    return TuningSaver.getInt(Cv.csTuningSaverOptionsWindow, "CellDblClickAction", 0);
  }

  /// <summary>
  /// Copies the data file resolved from theFileName into the backup area, overwriting a backup of
  /// the same name, then prunes expired backups. Nothing happens when the file does not exist or
  /// backups are disabled.
  /// </summary>
  public static void makeBackupDeleted(string theFileName) {
    string lPath = Cv.getDataFullFileName(theFileName);
    if (File.Exists(lPath) && optionBackupDeletedEnable()) {
      string lBackupFileName = Cv.getBackupDeletedFullFileName(lPath);
      File.Copy(lPath, lBackupFileName, true);
      //доп удаление архивов
      deleteBackupDeleted();
    }
  }

  /// <summary>
  /// Deletes files in the backup folder whose creation time is earlier than theValue. The second
  /// cursor helper runs in finally, so the cursor is restored even if deletion throws.
  /// </summary>
  public static void deleteBackupDeletedFromDate(DateTime theValue) {
    try {
      Util.Util.setHGCursor();
      Util.Util.deleteFilesFormFolderWithCreatingDateTimeLessThenValue(Cv.getBackupDeletedFolderName(), theValue, false);
    } finally {
      Util.Util.setDCursor();
    }
  }

  //удаляем архивы
  public static void deleteBackupDeleted() {
    int days = optionBackupDeletedDays();
    // With 30 days the cutoff is exactly 30 days before the current local time. A setting of 0
    // makes the cutoff now, which removes every existing backup.
    DateTime lDate = DateTime.Now.AddDays(-1 * days);
    deleteBackupDeletedFromDate(lDate);
  }

  public static string externalEditor() {
    return TuningSaver.getString(Cv.csTuningSaverOptionsWindow, "ExternalEditor", "Notepad");
  }

  /// <summary>
  /// Calls base first, then fills the controls from TuningSaver rather than from theDictionary.
  /// Setting checkBoxBackupEnable fires its CheckedChanged handler, which updates the enabled state
  /// of the group. A stored action other than 0, 1 or 2 leaves all three radio buttons unchecked.
  /// The stored day count must fit the spinner's range, whose maximum is 1000.
  /// </summary>
  protected override void loadIni(Dictionary<string, string> theDictionary) {
    base.loadIni(theDictionary);
    checkBoxBackupEnable.Checked = optionBackupDeletedEnable();
    checkBoxPasswordProtect.Checked = passwordProtectFromKeyloggers();
    numericUpDownBackupDays.Value = optionBackupDeletedDays();
    int cellAction = optionCellDblClickAction();
    radioButtonEditCell.Checked = cellAction == 0;
    radioButtonEditRow.Checked = cellAction == 1;
    radioButtonOpenCell.Checked = cellAction == 2;
    textBoxEditor.Text = externalEditor();
  }

  /// <summary>
  /// Writes straight to TuningSaver rather than into theDictionary. The radio checks run in order,
  /// so the last checked one wins; if none is checked, 0 is stored.
  /// </summary>
  protected override void saveIni(Dictionary<string, string> theDictionary) {
    base.saveIni(theDictionary);
    TuningSaver.setBool(Cv.csTuningSaverOptionsWindow, "BackupDeletedEnable", checkBoxBackupEnable.Checked);
    TuningSaver.setBool(Cv.csTuningSaverOptionsWindow, "PasswordProtectFromKeyloggers", checkBoxPasswordProtect.Checked);
    TuningSaver.setInt(Cv.csTuningSaverOptionsWindow, "BackupDeletedDays", (int)numericUpDownBackupDays.Value);
    TuningSaver.setString(Cv.csTuningSaverOptionsWindow, "ExternalEditor", textBoxEditor.Text);
    int cellDblClickAction = 0 ;
    if (radioButtonEditCell.Checked) cellDblClickAction = 0;
    if (radioButtonEditRow.Checked) cellDblClickAction = 1;
    if (radioButtonOpenCell.Checked) cellDblClickAction = 2;
    TuningSaver.setInt(Cv.csTuningSaverOptionsWindow, "CellDblClickAction", cellDblClickAction);
}

  /// <summary>
  /// The autostart box is checked only when the Run entry exists and equals this executable's path,
  /// ignoring case, so an entry that points at another copy shows unchecked. Any registry failure
  /// becomes a CvException with a localized message. After that, the enabled states are synced, and
  /// with backups on, expired backups are pruned each time the form opens.
  /// </summary>
  private void init() {
    try {
      object value = Util.Util.loadFromRegister(_registryRunKey, "EasyTables");
      if (value != null)
        checkBoxRunOnStart.Checked = Application.ExecutablePath.Equals((string)value, StringComparison.InvariantCultureIgnoreCase);
      else checkBoxRunOnStart.Checked = false;
    } catch {
     throw new CvException(Cv.lng(Cv.csErrorLoadingOptions));
    }
    checkBackupGroupBox();
    if (checkBoxBackupEnable.Checked) deleteBackupDeleted();
  }

  /// <summary>
  /// Mirrors the autostart box into the Run key, writing the executable path or deleting the value.
  /// Errors are shown in a message box instead of being thrown from the closing handler.
  /// </summary>
  private void save() {
    try {
      if (checkBoxRunOnStart.Checked) Util.Util.saveToRegister(_registryRunKey, "EasyTables", Application.ExecutablePath);
      else Util.Util.deleteFromRegister(_registryRunKey, "EasyTables");
    } catch {
     MessageBox.Show(Cv.lng(Cv.csErrorSaveOptions));
    }
  }

  private void FormOptions_FormClosing(object sender, FormClosingEventArgs e) {
    save();
  }

  private void label1_Click(object sender, EventArgs e) {

  }

  /// <summary>
  /// Greys out the retention controls and the clear button while backups are off; it runs at load
  /// and on every toggle.
  /// </summary>
  private void checkBackupGroupBox() {
    bool fEnabled = checkBoxBackupEnable.Checked;
    label1.Enabled = fEnabled;
    label2.Enabled = fEnabled;
    numericUpDownBackupDays.Enabled = fEnabled;
    buttonBackupClear.Enabled = fEnabled;
  }

  private void checkBoxBackupEnable_CheckedChanged(object sender, EventArgs e) {
    checkBackupGroupBox();
  }

  private void buttonBackupClear_Click(object sender, EventArgs e) {
    // Uses the current time as the cutoff, so all existing backups are removed whatever the
    // retention setting is.
    deleteBackupDeletedFromDate(DateTime.Now);
  }

  /// <summary>
  /// Path of the Windows Run key; the value named EasyTables under it holds the executable path
  /// while autostart is on.
  /// </summary>
  private static string _registryRunKey = "Software\\Microsoft\\Windows\\CurrentVersion\\Run";

  /// <summary>
  /// The dialog opens at the current editor path, and Cancel leaves the text unchanged; the dialog
  /// is disposed in finally.
  /// </summary>
  private void buttonEditorSelect_Click(object sender, EventArgs e) {
    OpenFileDialog lOpenDialog = new OpenFileDialog();
    try {
      lOpenDialog.Filter = "Program files (*.exe)|*.exe|All files (*.*)|*.*";
      lOpenDialog.FileName = textBoxEditor.Text;
      if (lOpenDialog.ShowDialog() == DialogResult.OK)
        textBoxEditor.Text = lOpenDialog.FileName;
    } finally {
      if (lOpenDialog != null) lOpenDialog.Dispose();
    }
  }

  /// <summary>
  /// Clean up any resources being used.
  /// </summary>
  protected override void Dispose(bool disposing) {
    if (disposing && (components != null)) {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region Code generated by Windows Form Designer
  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent() {
   System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormOptions));
   this.tabPageCommon = new System.Windows.Forms.TabPage();
   this.checkBoxPasswordProtect = new System.Windows.Forms.CheckBox();
   this.groupBoxEditor = new System.Windows.Forms.GroupBox();
   this.buttonEditorSelect = new System.Windows.Forms.Button();
   this.textBoxEditor = new System.Windows.Forms.TextBox();
   this.groupBoxCellDblClickCommand = new System.Windows.Forms.GroupBox();
   this.radioButtonOpenCell = new System.Windows.Forms.RadioButton();
   this.radioButtonEditRow = new System.Windows.Forms.RadioButton();
   this.radioButtonEditCell = new System.Windows.Forms.RadioButton();
   this.groupBoxBackup = new System.Windows.Forms.GroupBox();
   this.label2 = new System.Windows.Forms.Label();
   this.numericUpDownBackupDays = new System.Windows.Forms.NumericUpDown();
   this.label1 = new System.Windows.Forms.Label();
   this.buttonBackupClear = new System.Windows.Forms.Button();
   this.checkBoxBackupEnable = new System.Windows.Forms.CheckBox();
   this.checkBoxRunOnStart = new System.Windows.Forms.CheckBox();
   this.tabControlOptions = new System.Windows.Forms.TabControl();
   this.tabPageCommon.SuspendLayout();
   this.groupBoxEditor.SuspendLayout();
   this.groupBoxCellDblClickCommand.SuspendLayout();
   this.groupBoxBackup.SuspendLayout();
   ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBackupDays)).BeginInit();
   this.tabControlOptions.SuspendLayout();
   this.SuspendLayout();
   // 
   // buttonCancel
   // 
   resources.ApplyResources(this.buttonCancel, "buttonCancel");
   // 
   // buttonOk
   // 
   resources.ApplyResources(this.buttonOk, "buttonOk");
   // 
   // imageListMain
   // 
   this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
   this.imageListMain.Images.SetKeyName(0, "DataContainer_NewRecordHS.png");
   this.imageListMain.Images.SetKeyName(1, "DataContainer_MoveFirstHS.png");
   this.imageListMain.Images.SetKeyName(2, "DataContainer_MoveLastHS.png");
   this.imageListMain.Images.SetKeyName(3, "DataContainer_MoveNextHS.png");
   this.imageListMain.Images.SetKeyName(4, "DataContainer_MovePreviousHS.png");
   this.imageListMain.Images.SetKeyName(5, "DataContainer_MoveFirsHS.png");
   // 
   // tabPageCommon
   // 
   this.tabPageCommon.Controls.Add(this.checkBoxPasswordProtect);
   this.tabPageCommon.Controls.Add(this.groupBoxEditor);
   this.tabPageCommon.Controls.Add(this.groupBoxCellDblClickCommand);
   this.tabPageCommon.Controls.Add(this.groupBoxBackup);
   this.tabPageCommon.Controls.Add(this.checkBoxRunOnStart);
   resources.ApplyResources(this.tabPageCommon, "tabPageCommon");
   this.tabPageCommon.Name = "tabPageCommon";
   this.tabPageCommon.UseVisualStyleBackColor = true;
   // 
   // checkBoxPasswordProtect
   // 
   resources.ApplyResources(this.checkBoxPasswordProtect, "checkBoxPasswordProtect");
   this.checkBoxPasswordProtect.Name = "checkBoxPasswordProtect";
   this.checkBoxPasswordProtect.UseVisualStyleBackColor = true;
   // 
   // groupBoxEditor
   // 
   this.groupBoxEditor.Controls.Add(this.buttonEditorSelect);
   this.groupBoxEditor.Controls.Add(this.textBoxEditor);
   resources.ApplyResources(this.groupBoxEditor, "groupBoxEditor");
   this.groupBoxEditor.Name = "groupBoxEditor";
   this.groupBoxEditor.TabStop = false;
   // 
   // buttonEditorSelect
   // 
   resources.ApplyResources(this.buttonEditorSelect, "buttonEditorSelect");
   this.buttonEditorSelect.Name = "buttonEditorSelect";
   this.buttonEditorSelect.UseVisualStyleBackColor = true;
   this.buttonEditorSelect.Click += new System.EventHandler(this.buttonEditorSelect_Click);
   // 
   // textBoxEditor
   // 
   resources.ApplyResources(this.textBoxEditor, "textBoxEditor");
   this.textBoxEditor.Name = "textBoxEditor";
   // 
   // groupBoxCellDblClickCommand
   // 
   this.groupBoxCellDblClickCommand.Controls.Add(this.radioButtonOpenCell);
   this.groupBoxCellDblClickCommand.Controls.Add(this.radioButtonEditRow);
   this.groupBoxCellDblClickCommand.Controls.Add(this.radioButtonEditCell);
   resources.ApplyResources(this.groupBoxCellDblClickCommand, "groupBoxCellDblClickCommand");
   this.groupBoxCellDblClickCommand.Name = "groupBoxCellDblClickCommand";
   this.groupBoxCellDblClickCommand.TabStop = false;
   // 
   // radioButtonOpenCell
   // 
   resources.ApplyResources(this.radioButtonOpenCell, "radioButtonOpenCell");
   this.radioButtonOpenCell.Name = "radioButtonOpenCell";
   this.radioButtonOpenCell.TabStop = true;
   this.radioButtonOpenCell.UseVisualStyleBackColor = true;
   // 
   // radioButtonEditRow
   // 
   resources.ApplyResources(this.radioButtonEditRow, "radioButtonEditRow");
   this.radioButtonEditRow.Name = "radioButtonEditRow";
   this.radioButtonEditRow.TabStop = true;
   this.radioButtonEditRow.UseVisualStyleBackColor = true;
   // 
   // radioButtonEditCell
   // 
   resources.ApplyResources(this.radioButtonEditCell, "radioButtonEditCell");
   this.radioButtonEditCell.Name = "radioButtonEditCell";
   this.radioButtonEditCell.TabStop = true;
   this.radioButtonEditCell.UseVisualStyleBackColor = true;
   // 
   // groupBoxBackup
   // 
   this.groupBoxBackup.Controls.Add(this.label2);
   this.groupBoxBackup.Controls.Add(this.numericUpDownBackupDays);
   this.groupBoxBackup.Controls.Add(this.label1);
   this.groupBoxBackup.Controls.Add(this.buttonBackupClear);
   this.groupBoxBackup.Controls.Add(this.checkBoxBackupEnable);
   resources.ApplyResources(this.groupBoxBackup, "groupBoxBackup");
   this.groupBoxBackup.Name = "groupBoxBackup";
   this.groupBoxBackup.TabStop = false;
   // 
   // label2
   // 
   resources.ApplyResources(this.label2, "label2");
   this.label2.Name = "label2";
   // 
   // numericUpDownBackupDays
   // 
   resources.ApplyResources(this.numericUpDownBackupDays, "numericUpDownBackupDays");
   this.numericUpDownBackupDays.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
   this.numericUpDownBackupDays.Name = "numericUpDownBackupDays";
   // 
   // label1
   // 
   resources.ApplyResources(this.label1, "label1");
   this.label1.Name = "label1";
   this.label1.Click += new System.EventHandler(this.label1_Click);
   // 
   // buttonBackupClear
   // 
   resources.ApplyResources(this.buttonBackupClear, "buttonBackupClear");
   this.buttonBackupClear.Name = "buttonBackupClear";
   this.buttonBackupClear.UseVisualStyleBackColor = true;
   this.buttonBackupClear.Click += new System.EventHandler(this.buttonBackupClear_Click);
   // 
   // checkBoxBackupEnable
   // 
   resources.ApplyResources(this.checkBoxBackupEnable, "checkBoxBackupEnable");
   this.checkBoxBackupEnable.Name = "checkBoxBackupEnable";
   this.checkBoxBackupEnable.UseVisualStyleBackColor = true;
   this.checkBoxBackupEnable.CheckedChanged += new System.EventHandler(this.checkBoxBackupEnable_CheckedChanged);
   // 
   // checkBoxRunOnStart
   // 
   resources.ApplyResources(this.checkBoxRunOnStart, "checkBoxRunOnStart");
   this.checkBoxRunOnStart.Name = "checkBoxRunOnStart";
   this.checkBoxRunOnStart.UseVisualStyleBackColor = true;
   // 
   // tabControlOptions
   // 
   resources.ApplyResources(this.tabControlOptions, "tabControlOptions");
   this.tabControlOptions.Controls.Add(this.tabPageCommon);
   this.tabControlOptions.Name = "tabControlOptions";
   this.tabControlOptions.SelectedIndex = 0;
   // 
   // FormOptions
   // 
   resources.ApplyResources(this, "$this");
   this.Controls.Add(this.tabControlOptions);
   this.Name = "FormOptions";
   this.Load += new System.EventHandler(this.FormOptions_Load);
   this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormOptions_FormClosing);
   this.Controls.SetChildIndex(this.tabControlOptions, 0);
   this.Controls.SetChildIndex(this.buttonCancel, 0);
   this.Controls.SetChildIndex(this.buttonOk, 0);
   this.tabPageCommon.ResumeLayout(false);
   this.tabPageCommon.PerformLayout();
   this.groupBoxEditor.ResumeLayout(false);
   this.groupBoxEditor.PerformLayout();
   this.groupBoxCellDblClickCommand.ResumeLayout(false);
   this.groupBoxCellDblClickCommand.PerformLayout();
   this.groupBoxBackup.ResumeLayout(false);
   this.groupBoxBackup.PerformLayout();
   ((System.ComponentModel.ISupportInitialize)(this.numericUpDownBackupDays)).EndInit();
   this.tabControlOptions.ResumeLayout(false);
   this.ResumeLayout(false);

  }
  #endregion

  #region Components
  /// <summary>
  /// Required designer variable.
  /// </summary>
  private System.ComponentModel.IContainer components = null;
  #endregion
  /// <summary>
  /// Tab "Comon" for the control 
  /// </summary>
  private System.Windows.Forms.TabPage tabPageCommon;
  /// <summary>
  /// TabControl for control
  /// </summary>
  private System.Windows.Forms.TabControl tabControlOptions;
  /// <summary>
  /// Автоматически запускать
  /// </summary>
  private System.Windows.Forms.CheckBox checkBoxRunOnStart;
  /// <summary>
  /// Группа бэкап параметров
  /// </summary>
  private System.Windows.Forms.GroupBox groupBoxBackup;
  /// <summary>
  /// Кнопка для очистки всех резевных копий
  /// </summary>
  private System.Windows.Forms.Button buttonBackupClear;
  /// <summary>
  /// Включение бэкапа
  /// </summary>
  private System.Windows.Forms.CheckBox checkBoxBackupEnable;
  /// <summary>
  /// Число дней хранения резервных копий
  /// </summary>
  private System.Windows.Forms.NumericUpDown numericUpDownBackupDays;
  /// <summary>
  /// Текст - удалять если старше чем
  /// </summary>
  private System.Windows.Forms.Label label1;
  /// <summary>
  /// Текст - дней
  /// </summary>
  private System.Windows.Forms.Label label2;
  private System.Windows.Forms.GroupBox groupBoxCellDblClickCommand;
  private System.Windows.Forms.RadioButton radioButtonEditRow;
  private System.Windows.Forms.RadioButton radioButtonEditCell;
  private System.Windows.Forms.RadioButton radioButtonOpenCell;
  private System.Windows.Forms.GroupBox groupBoxEditor;
  private System.Windows.Forms.Button buttonEditorSelect;
  private System.Windows.Forms.TextBox textBoxEditor;
  private System.Windows.Forms.CheckBox checkBoxPasswordProtect;
 }
}
