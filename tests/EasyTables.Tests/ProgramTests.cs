/*
 * Tests the program through its tray agent and its dialogs, each test starting from Programs.reset
 * so files, registry keys and options left by an earlier test don't carry over. A dialog is modal
 * and blocks, so its steps are queued with Ui.whenShown or Ui.when before the call that opens it.
 * Ui.answer is queued the same way before a step expected to raise a message box, and the asserts
 * read the message texts from Ui.Messages. Tests that end in Application.Exit run through
 * inADomainOfItsOwn and hand back the string their callback stored under "result".
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;
using Galrivia.EasyTables.Util;
using Microsoft.Win32;
using Xunit;

namespace Galrivia.EasyTables.Tests
{
    public class ProgramTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so this reset runs before every [Fact] in the
        /// class.
        /// </summary>
        public ProgramTests()
        {
            Programs.reset();
        }

        [Fact]
        public void StartCreatesTheUserFilesAndBuildsTheMenuFromTheConfig()
        {
            // Both user files are deleted first, so the check below has to create them from
            // nothing.
            File.Delete(Cv.getConfigFileName());
            File.Delete(Cv.getDefaultFileName());
            Cv.checkConfigAndDefaultDataSetBeforeStart();
            Assert.True(File.Exists(Cv.getConfigFileName()));
            Assert.True(File.Exists(Cv.getDefaultFileName()));
            // Films is made after Books but is listed first in the menu below, so the newest table
            // comes first.
            Programs.makeTable("Books", "Title:STRING");
            Programs.makeTable("Films", "Year:INTEGER");

            using (FormAgent aAgent = new FormAgent())
            {
                Assert.True(aAgent.init());
                ToolStripItemCollection aItems = Programs.menu(aAgent).Items;
                // The tables come first, then Config, Options and Close, with each separator given
                // as "-".
                Assert.Equal(new[] { "Films", "Books", "-", "Config", "Options", "-", "Close" }, Programs.texts(aItems));
                Assert.Equal(new[] { "Add new file", "Add existing file", "-", "Open file" }, Programs.texts(Programs.item(aItems, "Config").DropDownItems));
                Assert.Equal(new[] { "Add", "Show", "-", "Delete from menu", "Delete permanently", "-", "Copy", "Empty copy", "-", "Edit params" },
                    Programs.texts(Programs.item(aItems, "Books").DropDownItems));
                // Each table item carries a TagAgentInfo whose _row is that table's config row;
                // index 1 is Books because Films is at index 0.
                Assert.Equal("Books", ((TagAgentInfo)aItems[1].Tag)._row["NAME"]);
            }
        }

        [Fact]
        public void OptionsAreSavedAndReadBackAndRunOnStartFollowsTheBox()
        {
            // A stale file in the backup-of-deleted folder, which the Clear button is expected to
            // remove.
            string aOldBackup = Path.Combine(Cv.getBackupDeletedFolderName(), "old.xml");
            File.WriteAllText(aOldBackup, "x");
            Ui.whenShown<FormOptions>(f =>
            {
                Ui.find<CheckBox>(f, "checkBoxRunOnStart").Checked = true;
                Ui.find<NumericUpDown>(f, "numericUpDownBackupDays").Value = 12;
                // Picking "open cell" is read back below as double-click action 2.
                Ui.find<RadioButton>(f, "radioButtonOpenCell").Checked = true;
                Ui.find<TextBox>(f, "textBoxEditor").Text = "gedit";
                Ui.find<CheckBox>(f, "checkBoxPasswordProtect").Checked = true;
                Ui.find<Button>(f, "buttonBackupClear").PerformClick();
                Ui.find<Button>(f, "buttonOk").PerformClick();
            });
            // ShowDialog blocks here while the queued steps set the options and press OK, which
            // saves them.
            using (FormOptions aForm = new FormOptions()) aForm.ShowDialog();

            Assert.False(File.Exists(aOldBackup));
            Assert.Equal(12, FormOptions.optionBackupDeletedDays());
            Assert.Equal(2, FormOptions.optionCellDblClickAction());
            Assert.Equal("gedit", FormOptions.externalEditor());
            Assert.True(FormOptions.passwordProtectFromKeyloggers());
            // Checking run-on-start stores the executable path as "EasyTables" under the current
            // user's Run key.
            Assert.Equal(Application.ExecutablePath, Util.Util.loadFromRegister("Software\\Microsoft\\Windows\\CurrentVersion\\Run", "EasyTables"));

            // A new dialog shows the saved values, which proves they were read back; then both
            // boxes are cleared and saved.
            Ui.whenShown<FormOptions>(f =>
            {
                Assert.Equal(12, Ui.find<NumericUpDown>(f, "numericUpDownBackupDays").Value);
                Assert.True(Ui.find<CheckBox>(f, "checkBoxRunOnStart").Checked);
                Ui.find<CheckBox>(f, "checkBoxRunOnStart").Checked = false;
                Ui.find<CheckBox>(f, "checkBoxBackupEnable").Checked = false;
                Ui.find<Button>(f, "buttonOk").PerformClick();
            });
            using (FormOptions aForm = new FormOptions()) aForm.ShowDialog();

            Assert.False(FormOptions.optionBackupDeletedEnable());
            // Clearing the box removes the Run entry instead of leaving the old path in place.
            Assert.Null(Util.Util.loadFromRegister("Software\\Microsoft\\Windows\\CurrentVersion\\Run", "EasyTables"));
        }

        [Fact]
        public void RegistrationRefusesAWrongKeyAndKeepsTheEvaluation()
        {
            // A fresh static protection object; its check passes on the registry that reset has
            // just cleared.
            FormAgent._Protection = new EtProtection("tests", "1.0", 127);
            Assert.True(FormAgent._Protection.checkProtection());
            // The message count before the dialog opens, so the index of the message it adds is
            // known.
            int aMessages = Ui.Messages.Count;
            Ui.whenShown<FormRegistration>(f =>
            {
                Ui.find<TextBox>(f, "textBoxName").Text = "JOHN SMITH";
                Ui.find<TextBox>(f, "textBoxKey").Text = "123-456-789-1011";
                // Queued before OK, so the error message box that the click raises is answered.
                Ui.answer("OK");
                Ui.find<Button>(f, "buttonOk").PerformClick();
                // Once the error message has been added, Cancel closes the form that is still
                // open, and show then returns false.
                Ui.when(g => g is FormRegistration && Ui.Messages.Count > aMessages, g => Ui.find<Button>(g, "buttonCancel").PerformClick());
            });

            Assert.False(FormRegistration.show());
            Assert.Equal("The name or the key is not valid.", Ui.Messages[aMessages]);
            // The wrong key leaves no trace: the registration name is empty and the first subkey
            // of Software\EasyTables has no Name value.
            Assert.Equal("", FormAgent.getRegistrationName());
            Assert.Null(Registry.CurrentUser.OpenSubKey("Software\\EasyTables").OpenSubKey(Registry.CurrentUser.OpenSubKey("Software\\EasyTables").GetSubKeyNames()[0]).GetValue("Name"));
        }

        /// <summary>
        /// Rewrites the stored first start as the encrypted tick count of now plus theDaysFromNow;
        /// a negative count moves it into the past. The trial subkey must already exist, so an init
        /// has to run first.
        /// </summary>
        private static void setFirstStart(int theDaysFromNow)
        {
            RegistryKey aKey = Registry.CurrentUser.OpenSubKey("Software\\EasyTables", true);
            using (RegistryKey aTrial = aKey.OpenSubKey(aKey.GetSubKeyNames()[0], true))
                aTrial.SetValue("FirstStart", Encryptor.EncryptStr(DateTime.Now.AddDays(theDaysFromNow).Ticks.ToString(), 127));
        }

        private static bool trayIconVisible(FormAgent theAgent)
        {
            return Programs.field<NotifyIcon>(theAgent, "notifyIconMain").Visible;
        }

        [Fact]
        public void AnExpiredTrialFailsAndShowsTheEvaluation()
        {
            // This first init creates the trial subkey that setFirstStart rewrites.
            using (FormAgent aAgent = new FormAgent()) Assert.True(aAgent.init());
            // 14 days back still passes: the tray icon is hidden before init and shown after it.
            setFirstStart(-14);
            using (FormAgent aAgent = new FormAgent())
            {
                Assert.False(trayIconVisible(aAgent));
                Assert.True(aAgent.init());
                Assert.True(trayIconVisible(aAgent));
            }

            int aShown = 0;
            bool aIconWithTheEvaluation = true;
            // 16 days back fails: init returns false, the evaluation form shows once, and its Run
            // button closes it.
            setFirstStart(-16);
            using (FormAgent aAgent = new FormAgent())
            {
                // No tray icon, and so no menu, while the evaluation dialog is up.
                Ui.whenShown<FormEvaluation>(f => { aShown++; aIconWithTheEvaluation = trayIconVisible(aAgent); Ui.find<Button>(f, "buttonRun").PerformClick(); });
                Assert.False(aAgent.init());
                Assert.False(trayIconVisible(aAgent));
            }
            Assert.Equal(1, aShown);
            // The flag starts as true, so this assert passes only if the check inside the form
            // found the icon hidden.
            Assert.False(aIconWithTheEvaluation);

            // A clock set back before the first start fails as well.
            setFirstStart(1);
            // aShown reaches 2 only if the evaluation form shows again for a first start set one
            // day ahead.
            Ui.whenShown<FormEvaluation>(f => { aShown++; Ui.find<Button>(f, "buttonRun").PerformClick(); });
            using (FormAgent aAgent = new FormAgent()) Assert.False(aAgent.init());
            Assert.Equal(2, aShown);
        }

        [Fact]
        public void ThreadExceptionsAreSwallowedLoggedOrEndTheProgramByType()
        {
            using (FormAgent aAgent = new FormAgent())
            {
                int aMessages = Ui.Messages.Count;
                // The guard answers any message box, so an unexpected one can't block; the
                // unchanged count after DoEvents shows that none appeared.
                System.Windows.Forms.Timer aGuard = Ui.answer("OK");
                // A CvException of kind None is swallowed and shows no message.
                aAgent.OnThreadException(null, new ThreadExceptionEventArgs(new CvException("", null, CvExceptions.None)));
                Application.DoEvents();
                aGuard.Dispose();
                Assert.Equal(aMessages, Ui.Messages.Count);

                Ui.answer("Ignore");
                // Any other exception shows its message, answered here with Ignore, and is logged
                // as a tab-separated Error line.
                aAgent.OnThreadException(null, new ThreadExceptionEventArgs(new InvalidOperationException("boom")));
                Assert.Equal("boom", Ui.Messages[Ui.Messages.Count - 1]);
                Assert.Contains("\tError\tboom\t", File.ReadAllText(Cv.getLogFileName()));
            }

            // A critical error ends the program through Application.Exit, so it runs in a separate
            // domain; "Disk gone|True" means its message was shown and the open form was disposed.
            Assert.Equal("Disk gone|True", inADomainOfItsOwn(criticalEndsTheProgram));
        }

        [Fact]
        public void CloseInADialogEndsEveryMessageLoop()
        {
            // The three parts show that the modal dialog returned, that Application.Run ended, and
            // that the guard didn't have to end it.
            Assert.Equal("dialog closed|run ended|not hung", inADomainOfItsOwn(closeFromADialog));
        }

        /// <summary>
        /// Runs theCallBack in a domain of its own, as Application.Exit ends every later message loop,
        /// and gives the "result" it set.
        /// </summary>
        private static object inADomainOfItsOwn(CrossAppDomainDelegate theCallBack)
        {
            // The new domain reuses this domain's setup information, so it loads the same
            // assemblies and configuration.
            AppDomain aDomain = AppDomain.CreateDomain("own", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                aDomain.DoCallBack(theCallBack);
                // The result is read before the domain is unloaded, since it lives in that domain.
                return aDomain.GetData("result");
            }
            finally
            {
                // Unloaded in finally, so a callback that throws still doesn't leave the domain
                // behind.
                AppDomain.Unload(aDomain);
            }
        }

        /// <summary>Tray > Close while a dialog of the program is open, as Main runs the agent.</summary>
        private static void closeFromADialog()
        {
            string aResult = "";
            using (FormAgent aAgent = new FormAgent())
            {
                Assert.True(aAgent.init());
                // From inside Application.Run, this timer opens a modal dialog, as a user would
                // from the tray.
                System.Windows.Forms.Timer aOpen = new System.Windows.Forms.Timer();
                aOpen.Tick += (s, e) =>
                {
                    // Disposed on its first tick so it fires only once, even while the dialog's
                    // own loop keeps running.
                    aOpen.Dispose();
                    using (Form aDialog = new Form()) aDialog.ShowDialog();
                    aResult += "dialog closed|";
                };
                aOpen.Start();
                // When the modal form shows, Close is clicked in the tray menu while that form is
                // still open.
                Ui.when(f => f.Modal, f => Programs.click(aAgent, "Close"));
                bool aHung = false;
                System.Windows.Forms.Timer aGuard = new System.Windows.Forms.Timer();
                aGuard.Interval = 5000;
                // If Close hasn't ended the loops within 5000 ms, the guard marks the run as hung
                // and exits, so the test can't block forever.
                aGuard.Tick += (s, e) => { aHung = true; aGuard.Dispose(); Application.Exit(); };
                aGuard.Start();
                Application.Run();
                aGuard.Dispose();
                aResult += "run ended|" + (aHung ? "hung" : "not hung");
            }
            AppDomain.CurrentDomain.SetData("result", aResult);
        }

        /// <summary>A critical error with a form of the program open.</summary>
        private static void criticalEndsTheProgram()
        {
            // A plain form left open, which the critical path is expected to dispose.
            Form aOpenForm = new Form();
            aOpenForm.Show();
            Ui.answer("OK");
            using (FormAgent aAgent = new FormAgent())
                aAgent.OnThreadException(null, new ThreadExceptionEventArgs(new CvException("Disk gone", null, CvExceptions.Critical)));
            // In this new domain, Messages[0] is the first message shown, the critical one.
            AppDomain.CurrentDomain.SetData("result", Ui.Messages[0] + "|" + aOpenForm.IsDisposed);
        }
    }
}
