using Galrivia.EasyTables.Template;
using Galrivia.EasyTables.Util;
using System;
using System.Windows.Forms;

namespace Galrivia.EasyTables
{
    internal static class Program
    {
        /// <summary>
        /// Главная точка входа для приложения.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws.
            Application.SetCompatibleTextRenderingDefault(true);
            Application.VisualStyleState = System.Windows.Forms.VisualStyles.VisualStyleState.ClientAndNonClientAreasEnabled;
            Cv.checkConfigAndDefaultDataSetBeforeStart();

            // до этого момента ошибки обрабатывает стандартный диалог.
            Cv.Logger = new LoggerInFile(Cv.getLogFileName());
            // Must be set before form.init(), because the protection check may write the
            // registration name through TuningSaver.
            TuningSaver.setFileNameInUserApplicationFolder("EasyTables\\" + Cv.csConfigFolderName,
                "EasyTables.xml");

            FormAgent form = new FormAgent();
            // The handlers are attached only after a passed check. Application.Run() without a
            // form keeps running until Application.Exit, and the tray icon is the only UI.
            if (form.init())
            {
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CvType.ResolveExpectedAssembly);
                Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(form.OnThreadException);
                Application.Run();
                if (FormAgent._Protection != null)
                    FormAgent._Protection.Close();   // прикрыть fs
            }
            // Removes the tray icon while the display is still open, before a finalizer does.
            form.Dispose();
        }
    }
}
