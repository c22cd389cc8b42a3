/*
 * A hidden form with no taskbar entry that owns the tray icon and its context menu, and also
 * serves as the application's handler for unhandled thread exceptions. Call init once after
 * construction. It creates the protection object, loads the config data set, builds one submenu
 * for each T_DATASOURCE row, and shows the icon only if the protection check passes. Each table
 * item carries a TagAgentInfo, and each of its child items carries the DataRow itself. The click
 * handlers read these tags back and, after most config changes, call initDataSetConfig to rebuild
 * the menu. OnThreadException shows the error and exits on a Critical CvException or on Abort.
 */
namespace Galrivia.EasyTables
{
    using Galrivia.EasyTables.Template;
    using Galrivia.EasyTables.Util;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.ExceptionServices;
    using System.Threading;
    using System.Windows.Forms;

    /// <summary>
    /// Агент выступает в следующих случаях:
    /// -- Обработчика ошибок -FormAgent.OnThreadException
    /// -- Стартового окна - через свойство notify-иконку и
    /// тригер FormAgent.init(), вызывающийся из FormAgent.
    /// -- При необходимости обратиться к иконке и списку отчетов.
    ///
    /// </summary>
    public class FormAgent : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used only by FormEvaluation's buy link, which passes it through Encryptor.DecryptStr
        /// with 17 and hands the result to Process.Start.
        /// </summary>
        public static string csOrderPage = "68-A9-EF-F9-74-D7-B4-19-B5-85-55-65-93-B7-E0-C9-3A-B6-F1-CC-62-58-CF-2B-F-CC-89-63-94-D6-C8-1D" ;
        #region general code

        /// <summary>
        /// Статическая ссылка на себя нужна для обозрения из из формы Option
        /// * при выборе иконки для меню.
        /// </summary>
        public static ImageList _imageListMain = null;
        /// <summary>
        /// Null until init runs; Program.Main closes it after the message loop returns.
        /// </summary>
        public static EtProtection _Protection = null;

        /// <summary>
        /// Read only in init, where Encryptor.DecryptStr with 17 turns it into the first argument
        /// of the EtProtection constructor.
        /// </summary>
        private string csRegKey = "43-0-2-2E-CD-2F-CC-7E-E2-31-E6-49-91-61-E4-55-7D-EF-40-D0-1A-25-3F-2D-3C-D0-64-AB-18-19-2D-97-EA-AB-95-34-D1-4D-2-29-7F-59-B6-44";

        public FormAgent()
        {
            // Builds only the designer controls. The config, the table items and the protection
            // object wait for init.
            this.InitializeComponent();
        }

        /// <summary>
        /// Нужен для того, чтобы генерировать ошибку в отдельный поток - в обработчик ошибок.
        /// * Ошибки нельзя генерировать в основном потоке (например в event - обработчиках). - Будет
        /// * генерироваться штатная ошибка не в обработчик, а внутри VS Studio, а приложение - сообщения
        /// * ошибки не выдаст.
        /// Н-р, параметр теста ошибки устанавливается кликом по кнопке.
        /// Если цепляемся отладчиком, то проверок может не потребоваться.
        /// * Для проверки нужно F5->Production Environment.
        /// </summary>
        public void OnThreadException(object sender, ThreadExceptionEventArgs t)
        {
            // Stays Cancel unless a Critical CvException or the user's Abort choice changes it.
            // Retry and Ignore both leave the message loop running.
            DialogResult errorResult = DialogResult.Cancel;
            try
            {
                // A CvException carries its own severity and shows its own message. Any other
                // exception type takes the generic branch, which offers Abort, Retry and Ignore.
                var errorEx = t.Exception as CvException;
                if (errorEx != null)
                {
                    // A CvException of type None is silent and never ends the application.
                    if (errorEx.Type != CvExceptions.None)
                        errorEx.showMessage();

                    if (errorEx.Type == CvExceptions.Critical)
                        errorResult = DialogResult.Abort;
                }
                else
                {
                    // Only non-CvException errors are logged here, using the message and stack
                    // trace.
                    Cv.Logger.Error(t.Exception.Message, t.Exception.StackTrace);
                    errorResult = MessageBox.Show(t.Exception.Message, Cv.lng(Cv.csError),
                        MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                }
            }
            catch  // если вылезли здесь, то плоховато.
            {
                // If the handling above throws, the fallback box is tried, and the finally block
                // exits whichever button is pressed or even if that box throws.
                try
                {
                    MessageBox.Show("Fatal Error", "Fatal Error", MessageBoxButtons.AbortRetryIgnore,
                    MessageBoxIcon.Error);
                }
                finally
                {
                    exitApplication();
                }
            }
            // On the catch path errorResult is still Cancel, so exit is not requested a second
            // time here.
            if (errorResult == DialogResult.Abort)
                exitApplication();
        }

        /// <summary>
        /// Mono's Application.Exit ends only the innermost message loop, that of an open dialog:
        /// each loop around it ends in turn when it is next idle.
        /// </summary>
        private static void exitApplication()
        {
            // The handler is added before the direct call, so it is already in place when the
            // innermost loop ends and the next loop goes idle.
            Application.Idle += delegate { Application.Exit(); };
            Application.Exit();
        }

        /// <summary>
        /// Инициализация формы.
        /// Можно не консолидировать в конструкторе, ибо требуется обращение к форме и "сложной инициализации".
        /// </summary>
        /// <returns>выполнения иниализации</returns>
        public bool init()
        {
            // создать объект защиты
            _Protection = new EtProtection(Encryptor.DecryptStr(csRegKey,17),
                Application.ProductVersion, 127);

            //
            // 1. В конструкторе this уже есть datsSetConfig. Но лучше все
            // в одном месте, в конструкторе ничего не инициализируевм, кроме
            // объектов автонездания в дизайнере.
            // 2. DataSetConfig -> Config есть до создания формы. Постоянная ссылка -
            // _dataSetConfig.
            this.initDataSetConfig();
            // Exposes the designer image list through the static field so code outside this
            // instance can reach it.
            FormAgent._imageListMain = imageListMain;
            // Overrides any tooltip text applied from resources by InitializeComponent.
            notifyIconMain.Text = "EasyTables";
           // False means the evaluation dialog was declined. Main then never starts the message
           // loop, and the process ends.
           // The tray icon, and with it its menu, is shown only after a passed check.
           notifyIconMain.Visible = checkProtection();
           return notifyIconMain.Visible;
        }

        /// <summary>
        /// Добавляет отчеты к агенту.
        /// </summary>
        ///
        private void initDataSetConfig()
        {
            // Any failure, in loading or in rebuilding the menu, is rethrown as a Critical
            // CvException. OnThreadException turns that into an exit.
            try
            {
                Cv.loadConfigDataSource(dataSetConfig);

                // чистить данные по последнему.
                for (int i = contextMenuStripMain.Items.Count - 1; i >= 0; i--)
                {
                    // Removes only the items this method adds: the leading separator, tagged with
                    // a DataRow, and each table item, tagged with a TagAgentInfo. Designer items
                    // have neither tag and stay. The loop runs backwards so that RemoveAt does not
                    // shift indices still to be visited.
                    if (contextMenuStripMain.Items[i].Tag is DataRow
                        || contextMenuStripMain.Items[i].Tag is TagAgentInfo)
                        contextMenuStripMain.Items.RemoveAt(i);
                }

                // добавить разделительную полоску, если есть новое.
                if (dataSetConfig.Tables.Contains("T_DATASOURCE"))
                {
                    // The separator goes in only when there is at least one row. Each table item
                    // is then inserted at index 0 above it. For rows A and B the menu reads B, A,
                    // separator, then the designer items.
                    if (dataSetConfig.Tables["T_DATASOURCE"].Rows.Count > 0)
                    {
                        // tag = row новая строка в T_DATASOURCE
                        ToolStripSeparator tsep = new ToolStripSeparator();
                        tsep.Tag = (dataSetConfig.Tables["T_DATASOURCE"].Rows[0]);
                        contextMenuStripMain.Items.Insert(0, tsep);
                    }

                    // создать новое.
                    foreach (DataRow row in dataSetConfig.Tables["T_DATASOURCE"].Rows)
                        addItemToContextMenuStripMain(row);
                }

            }
            catch (Exception e)
            {
                throw new CvException(Cv.lng(Cv.csErrorLoadingConfig), e, CvExceptions.Critical);
            }
        }

        /// <summary>
        /// Returns true at the first table item whose TagAgentInfo row has an ID equal to theRow's
        /// ID. Items whose tag is not a TagAgentInfo, or whose row is null, are skipped. Because
        /// initDataSetConfig first clears every TagAgentInfo item, this only drops later rows that
        /// repeat an ID.
        /// </summary>
        private bool containsMenuStripTheRow(ContextMenuStrip theContextMenuStrip, DataRow theRow)
        {
            foreach (ToolStripItem item in theContextMenuStrip.Items)
            {
                TagAgentInfo tag = item.Tag as TagAgentInfo;
                if (tag != null)
                    if (tag._row != null)
                        if (tag._row["ID"].Equals(theRow["ID"]))
                            return true;
            }
            return false;
        }

        /// <summary>
        /// Добавить в ContextMenuStripMain новые данные.
        /// </summary>
        ///
        private void addItemToContextMenuStripMain(DataRow theRow)
        {
            string NAME = theRow["NAME"].ToString();
            if (!containsMenuStripTheRow(contextMenuStripMain, theRow))
            {
                // 1. Создаю ToolStripMenuItem_name и добавляю его в contextMenuStrip.
                ToolStripMenuItem tsmi_table = new ToolStripMenuItem(NAME);
                // The parent carries a TagAgentInfo, which Add and Show read through OwnerItem.
                // The child items carry the raw DataRow, which the delete, copy and edit handlers
                // read.
                tsmi_table.Tag = new TagAgentInfo(theRow);
                tsmi_table.Image = Cv.getImageFromIconField(theRow, "ICON");
                // 2-a add
                ToolStripMenuItem tsmi_add = new ToolStripMenuItem(Cv.lng(Cv.csAdd),
                    imageListMain.Images[Cv.ciImageAdd], this.toolStripMenuItem_Add_Click);
                tsmi_add.Tag = theRow;

                // 2-b show
                ToolStripMenuItem tsmi_show = new ToolStripMenuItem(Cv.lng(Cv.csShow),
                    imageListMain.Images[Cv.ciImageTable], this.toolStripMenuItem_Show_Click);
                tsmi_show.Tag = theRow;

                // 4 DeleteFromMenu
                ToolStripMenuItem tsmi_deleteFromMenu = new ToolStripMenuItem(
                    Cv.lng(Cv.csDeleteFromMenu), null,
                    this.toolStripMenuItem_DeleteFromMenu_Click);
                tsmi_deleteFromMenu.Tag = theRow;

                // 5 DeleteFile
                ToolStripMenuItem tsmi_deleteFile = new ToolStripMenuItem(
                    Cv.lng(Cv.csDeletePermanently),
                    imageListMain.Images[Cv.ciImageTableDelete],
                    this.toolStripMenuItem_DeleteFile_Click);
                tsmi_deleteFile.Tag = theRow;

                // 6 Копирования
                ToolStripMenuItem tsmi_copyFromMenu = new ToolStripMenuItem(
                    Cv.lng(Cv.csCopyFromMenu), null,
                    this.toolStripMenuItem_CopyFromMenu_Click);
                tsmi_copyFromMenu.Tag = theRow;

                ToolStripMenuItem tsmi_EmptyCopyFromMenu = new ToolStripMenuItem(
                    Cv.lng(Cv.csEmptyCopyFromMenu), null,
                    this.toolStripMenuItem_EmptyCopyFromMenu_Click);
                tsmi_EmptyCopyFromMenu.Tag = theRow;

                // 7 EditFile
                ToolStripMenuItem tsmi_editFile = new ToolStripMenuItem(
                    Cv.lng(Cv.csEditParams),
                    imageListMain.Images[Cv.ciImageTableEdit],
                    this.toolStripMenuItem_EditFile_Click);
                tsmi_editFile.Tag = theRow;

                // --- Собираем меню
                tsmi_table.DropDownItems.Add(tsmi_add);
                tsmi_table.DropDownItems.Add(tsmi_show);

                tsmi_table.DropDownItems.Add(new ToolStripSeparator());
                tsmi_table.DropDownItems.Add(tsmi_deleteFromMenu);
                tsmi_table.DropDownItems.Add(tsmi_deleteFile);

                tsmi_table.DropDownItems.Add(new ToolStripSeparator());
                tsmi_table.DropDownItems.Add(tsmi_copyFromMenu);
                tsmi_table.DropDownItems.Add(tsmi_EmptyCopyFromMenu);

                tsmi_table.DropDownItems.Add(new ToolStripSeparator());
                tsmi_table.DropDownItems.Add(tsmi_editFile);

                // --- добавить в contextMenuStripMain.
                contextMenuStripMain.Items.Insert(0, tsmi_table);
            }
        }

        private void toolStripMenuItem_Add_Click(Object sender, EventArgs e)
        {
            toolStripMenuItem_AddOrShow_Click(sender, true);
        }
        private void toolStripMenuItem_Show_Click(Object sender, EventArgs e)
        {
            toolStripMenuItem_AddOrShow_Click(sender, false);
        }
        /// <summary>
        /// theNew is true from Add and false from Show. Both read the parent's TagAgentInfo through
        /// OwnerItem rather than the item's own DataRow tag.
        /// </summary>
        private void toolStripMenuItem_AddOrShow_Click(Object sender, bool theNew)
        {
            var tsmi = sender as ToolStripMenuItem;

            if (tsmi != null)
            {
                var agentInfo = tsmi.OwnerItem.Tag as TagAgentInfo;
                if (agentInfo != null)
                    agentInfo.openForm(theNew);
            }
        }

        private void toolStripMenuItem_EmptyCopyFromMenu_Click(Object sender, EventArgs e)
        {
            toolStripMenuItem_CopyOrEmptyCopyFromMenu_Click(sender, e, true);
        }
        private void toolStripMenuItem_CopyFromMenu_Click(Object sender, EventArgs e)
        {
            toolStripMenuItem_CopyOrEmptyCopyFromMenu_Click(sender, e, false);
        }

        /// <summary>
        /// theDeleteData is true only for the empty-copy item. The menu is rebuilt only when the
        /// copy call returns true, which gives the new config row its own item.
        /// </summary>
        private void toolStripMenuItem_CopyOrEmptyCopyFromMenu_Click(Object sender, EventArgs e, bool theDeleteData)
        {
            var tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                var row = tsmi.Tag as DataRow;
                if (row != null)
                {
                    if (DataSource.makeCopyForDataSetMainAndAddItToConfig(dataSetConfig, row, theDeleteData))
                    {   // после копирования
                        initDataSetConfig();
                    }
                }
            }
        }

        private void toolStripMenuItem_EditFile_Click(Object sender, EventArgs e)
        {
            var tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                DataRow theRow = tsmi.Tag as DataRow;
                if (theRow != null)
                {
                    // Same parameter set as addNewFileToolStripMenuItem_Click, except that the
                    // action is Edit and the Id is the row's ID as a string.
                    Dictionary<InOutParams, object> initParams = new Dictionary<InOutParams, object>();
                    initParams.Add(InOutParams.runAction, RunActions.Edit);
                    initParams.Add(InOutParams.IsModal, true);
                    initParams.Add(InOutParams.Id, theRow["ID"].ToString());
                    using (FormMainProperyEdit re = new FormMainProperyEdit())
                    {
                        // The menu is rebuilt only when useForm_1_2 returns true; otherwise it is
                        // left as it was.
                        if (Runner.useForm_1_2(re, initParams))
                        {
                            this.initDataSetConfig();
                        }
                    }
                }
            }
        }

        private void toolStripMenuItem_DeleteFile_Click(Object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                if (MessageBox.Show(Cv.lng(Cv.csDeletePermanently) + " ?", "EasyTables",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The only differences from the remove-from-menu handler are this confirmation
                    // and passing true as the third argument.
                    DataSource.deleteDataSetMain(dataSetConfig, tsmi.Tag as DataRow, true);
                    // Removes only the parent table item, with no full rebuild. The DataRow-tagged
                    // separator stays until the next initDataSetConfig.
                    contextMenuStripMain.Items.Remove(tsmi.OwnerItem);
                }
            }
        }

        private void toolStripMenuItem_DeleteFromMenu_Click(Object sender, EventArgs e)
        {
            ToolStripMenuItem tsmi = sender as ToolStripMenuItem;
            if (tsmi != null)
            {
                // Runs without confirmation and passes false where the delete-file handler passes
                // true.
                DataSource.deleteDataSetMain(dataSetConfig, tsmi.Tag as DataRow, false);
                contextMenuStripMain.Items.Remove(tsmi.OwnerItem);
            }
        }

        private void closeToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Same exit path that OnThreadException uses on Abort.
            exitApplication();
        }

        private void optionsToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Параметры в меню нарисовать нельзя - по правилам - у папки корневого пункта
            // (как будто настроек быть не должно вообще ;-) )
            using (FormOptions fo = new FormOptions())
            {
                // The menu is not rebuilt after the options dialog closes.
                fo.ShowDialog();
            }
        }

        private void addExistingFileToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // Rebuilds only when AddToConfigFromFile returns true.
            if (DataSource.AddToConfigFromFile(dataSetConfig))
            {
                this.initDataSetConfig();
            }
        }

        private void addNewFileToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            Dictionary<InOutParams, object> initParams = new Dictionary<InOutParams, object>();
            initParams.Add(InOutParams.runAction, RunActions.AddNewMainAndPropFile);
            initParams.Add(InOutParams.IsModal, true);
            // Common.csNewId, together with AddNewMainAndPropFile, distinguishes creating a new
            // entry from editing an existing ID.
            initParams.Add(InOutParams.Id, Common.csNewId);
            using (FormMainProperyEdit re = new FormMainProperyEdit())
            {
                if (Runner.useForm_1_2(re, initParams))
                {
                    this.initDataSetConfig();
                }
            }
        }

        private void openFileToolStripMenuItem_Click(Object sender, EventArgs e)
        {
            // The static overload, with no row, as opposed to the instance openForm(bool) used by
            // the per-table items.
            TagAgentInfo.openForm();
        }

        private void contextMenuStripMain_Opening(Object sender, CancelEventArgs e)
        {
        }


        /// <summary>
        /// Return true if passed protection. Else false.
        /// </summary>
        /// <returns>true if passed. Else false.</returns>
        private bool checkProtection()
        {
            // On a failed check the stored registration name is cleared first. The result is then
            // true only if FormEvaluation closes with OK, which it sets only after a successful
            // registration.
            if (!_Protection.checkProtection())
            {
                // при неверном учете дат установить имя регистрации и регкоды в "плохое состояние"
                setRegistrationName("");
                using (FormEvaluation evaluationForm = new FormEvaluation())
                {
                    return evaluationForm.ShowDialog() == DialogResult.OK;
                }
            }
            else
                return true;
        }


        /// <summary>
        /// Reads RegistrationName from the common section of TuningSaver and returns the given
        /// default, an empty string, when it is absent.
        /// </summary>
        public static string getRegistrationName()
        {
            return TuningSaver.getString(Cv.csTuningSaverCommonSection, "RegistrationName", "");
        }
        public static void setRegistrationName(string theName)
        {
            TuningSaver.setString(Cv.csTuningSaverCommonSection, "RegistrationName", theName);
        }

        #endregion // general code


        #region FormAgentDesignerGeneratedCode
        private NotifyIcon notifyIconMain;
        private ContextMenuStrip contextMenuStripMain;
        private ToolStripMenuItem closeToolStripMenuItem;
        private System.Data.DataSet dataSetConfig;
        private ImageList imageListMain;
        private ToolStripMenuItem configToolStripMenuItem;
        private ToolStripMenuItem addExistingFileToolStripMenuItem;
        private ToolStripMenuItem addNewFileToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem openFileToolStripMenuItem;

        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is assigned in InitializeComponent, so this branch runs on any disposing
            // call after construction.
            if (disposing && (components != null))
            {
                components.Dispose();
                // Mono's NotifyIcon(IContainer) does not add itself to the container.
                notifyIconMain.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Images in imageListMain are looked up in addItemToContextMenuStripMain through
        /// Cv.ciImage* values, so changing this list changes those menu icons.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAgent));
            this.notifyIconMain = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStripMain = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.configToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addNewFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addExistingFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.openFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dataSetConfig = new System.Data.DataSet();
            this.imageListMain = new System.Windows.Forms.ImageList(this.components);
            this.contextMenuStripMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetConfig)).BeginInit();
            this.SuspendLayout();
            // 
            // notifyIconMain
            // 
            this.notifyIconMain.ContextMenuStrip = this.contextMenuStripMain;
            resources.ApplyResources(this.notifyIconMain, "notifyIconMain");
            // 
            // contextMenuStripMain
            // 
            this.contextMenuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.configToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.toolStripMenuItem3,
            this.closeToolStripMenuItem});
            this.contextMenuStripMain.Name = "contextMenuStripMain";
            resources.ApplyResources(this.contextMenuStripMain, "contextMenuStripMain");
            this.contextMenuStripMain.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripMain_Opening);
            // 
            // configToolStripMenuItem
            // 
            this.configToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addNewFileToolStripMenuItem,
            this.addExistingFileToolStripMenuItem,
            this.toolStripMenuItem1,
            this.openFileToolStripMenuItem});
            this.configToolStripMenuItem.Name = "configToolStripMenuItem";
            resources.ApplyResources(this.configToolStripMenuItem, "configToolStripMenuItem");
            // 
            // addNewFileToolStripMenuItem
            // 
            this.addNewFileToolStripMenuItem.Image = global::Galrivia.EasyTables.Properties.Resources.AddTableHS;
            this.addNewFileToolStripMenuItem.Name = "addNewFileToolStripMenuItem";
            resources.ApplyResources(this.addNewFileToolStripMenuItem, "addNewFileToolStripMenuItem");
            this.addNewFileToolStripMenuItem.Click += new System.EventHandler(this.addNewFileToolStripMenuItem_Click);
            // 
            // addExistingFileToolStripMenuItem
            // 
            this.addExistingFileToolStripMenuItem.Name = "addExistingFileToolStripMenuItem";
            resources.ApplyResources(this.addExistingFileToolStripMenuItem, "addExistingFileToolStripMenuItem");
            this.addExistingFileToolStripMenuItem.Click += new System.EventHandler(this.addExistingFileToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // openFileToolStripMenuItem
            // 
            this.openFileToolStripMenuItem.Image = global::Galrivia.EasyTables.Properties.Resources.Book_openHS;
            this.openFileToolStripMenuItem.Name = "openFileToolStripMenuItem";
            resources.ApplyResources(this.openFileToolStripMenuItem, "openFileToolStripMenuItem");
            this.openFileToolStripMenuItem.Click += new System.EventHandler(this.openFileToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = global::Galrivia.EasyTables.Properties.Resources.options;
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            resources.ApplyResources(this.optionsToolStripMenuItem, "optionsToolStripMenuItem");
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            resources.ApplyResources(this.closeToolStripMenuItem, "closeToolStripMenuItem");
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // dataSetConfig
            // 
            this.dataSetConfig.DataSetName = "NewDataSet";
            // 
            // imageListMain
            // 
            this.imageListMain.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListMain.ImageStream")));
            this.imageListMain.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListMain.Images.SetKeyName(0, "");
            this.imageListMain.Images.SetKeyName(1, "edit_16.png");
            this.imageListMain.Images.SetKeyName(2, "");
            this.imageListMain.Images.SetKeyName(3, "");
            this.imageListMain.Images.SetKeyName(4, "");
            this.imageListMain.Images.SetKeyName(5, "");
            this.imageListMain.Images.SetKeyName(6, "");
            this.imageListMain.Images.SetKeyName(7, "");
            this.imageListMain.Images.SetKeyName(8, "");
            this.imageListMain.Images.SetKeyName(9, "RepeatHS.png");
            this.imageListMain.Images.SetKeyName(10, "");
            this.imageListMain.Images.SetKeyName(11, "TableHS.png");
            this.imageListMain.Images.SetKeyName(12, "CalculatorHS.png");
            this.imageListMain.Images.SetKeyName(13, "");
            this.imageListMain.Images.SetKeyName(14, "");
            this.imageListMain.Images.SetKeyName(15, "");
            this.imageListMain.Images.SetKeyName(16, "");
            this.imageListMain.Images.SetKeyName(17, "deleteTable3.png");
            this.imageListMain.Images.SetKeyName(18, "options.png");
            this.imageListMain.Images.SetKeyName(19, "AddTableHS.png");
            this.imageListMain.Images.SetKeyName(20, "EditTableHS.png");
            this.imageListMain.Images.SetKeyName(21, "openBook2.png");
            this.imageListMain.Images.SetKeyName(22, "Book_angleHS.png");
            this.imageListMain.Images.SetKeyName(23, "");
            // 
            // FormAgent
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "FormAgent";
            this.ShowInTaskbar = false;
            this.contextMenuStripMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataSetConfig)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion FormAgentDesignerGeneratedCode
    }

}
