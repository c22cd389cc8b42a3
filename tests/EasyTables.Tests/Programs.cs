/*
 * Shared test helpers: reset wipes and rebuilds the program's user folder, registry keys and
 * option store, and makeTable writes a table file together with its config entry. The rest read
 * private fields and walk the agent's tray menu by item text. reset has to run before makeTable
 * and loadConfig, since those use the config and default files that reset recreates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;
using Galrivia.EasyTables.Util;
using Microsoft.Win32;

namespace Galrivia.EasyTables.Tests
{
    /// <summary>
    /// The program's state in the tests' own home folder (test.runsettings), set up as Main does.
    /// </summary>
    internal static class Programs
    {
        /// <summary>
        /// Read from the Personal special folder; reset checks this path before it deletes
        /// anything.
        /// </summary>
        public static string Home { get { return Environment.GetFolderPath(Environment.SpecialFolder.Personal); } }

        public static void reset()
        {
            // Stops unless the path contains "easytables-tests", so the deletes below can't reach
            // a real user's data.
            if (!Home.Contains("easytables-tests")) throw new InvalidOperationException("The tests run only with test.runsettings (HOME of their own), not in " + Home);
            string aFolder = Path.Combine(Home, "EasyTables");
            if (Directory.Exists(aFolder)) Directory.Delete(aFolder, true);
            Registry.CurrentUser.DeleteSubKeyTree("Software\\EasyTables", false);
            Util.Util.deleteFromRegister("Software\\Microsoft\\Windows\\CurrentVersion\\Run", "EasyTables");
            // TuningSaver keeps its options in a private static field; setting it to null drops
            // whatever an earlier test saved in memory.
            typeof(TuningSaver).GetField("dictionaryHash", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Recreates the config and default files in the folder just deleted; the log and
            // option files set next also live under it.
            Cv.checkConfigAndDefaultDataSetBeforeStart();
            Cv.Logger = new LoggerInFile(Cv.getLogFileName());
            TuningSaver.setFileNameInUserApplicationFolder("EasyTables\\" + Cv.csConfigFolderName, "EasyTables.xml");
        }

        public static DataSet loadConfig()
        {
            DataSet aConfig = new DataSet();
            Cv.loadConfigDataSource(aConfig);
            return aConfig;
        }

        /// <summary>
        /// A table file of the default data set with columns "NAME:TYPE" (TYPE+ for a combo box
        /// column), in the config.
        /// </summary>
        public static DataSet makeTable(string theName, params string[] theColumns)
        {
            DataSet aDefault = new DataSet();
            Cv.loadDefaultDataSource(aDefault);
            DataSet aConfig = loadConfig();
            // The new table starts as a copy of the default data set, which supplies its
            // T_DATASOURCE, T_COLUMN and T_MAIN tables.
            DataSet aTable = aDefault.Copy();
            DataRow aProp = aTable.Tables["T_DATASOURCE"].Rows.Add();
            aProp["ID"] = Cv.getNewId();
            aProp["NAME"] = theName;
            aProp["FILENAME"] = theName + ".xml";
            foreach (string aSpec in theColumns)
            {
                // Example: "Tags:STRING+" gives the name Tags, the type STRING and IS_COMBOBOX
                // true; a spec without ':' throws on aParts[1].
                string[] aParts = aSpec.Split(':');
                string aType = aParts[1].TrimEnd('+');
                // The config's row for the column type supplies both the FORMAT and the .NET type
                // name used for the T_MAIN column.
                DataRow aTypeRow = Cv.getColumnTypeRowById(aConfig, aType);
                DataRow aColumn = aTable.Tables["T_COLUMN"].Rows.Add();
                aColumn["ID"] = Cv.getNewId();
                aColumn["NAME"] = aParts[0];
                aColumn["ID_COLUMN_TYPE"] = aType;
                aColumn["IS_VISIBLE"] = true;
                aColumn["IS_READONLY"] = false;
                aColumn["IS_SELECTING"] = false;
                aColumn["IS_COMBOBOX"] = aParts[1].EndsWith("+");
                aColumn["FORMAT"] = aTypeRow["FORMAT"];
                aColumn["CREATE_DT"] = DateTime.Now;
                // The T_MAIN column is named by the column's ID, not its NAME; columnId maps a
                // NAME back to that ID.
                aTable.Tables["T_MAIN"].Columns.Add(aColumn["ID"].ToString(), Type.GetType(aTypeRow["DATA_TYPE"].ToString()));
            }
            // Accepting the changes leaves the data set with no pending changes when it is saved
            // and returned.
            aTable.AcceptChanges();
            DataSource.saveDataSetMain(aTable);
            // Adding the table to the config is what makes it appear in the tray menu.
            DataSource.saveDataSetMainToConfig(aConfig, aTable);
            return aTable;
        }

        /// <summary>Id of the column of the table named theName.</summary>
        public static string columnId(DataSet theTable, string theName)
        {
            // Returns the first row whose NAME matches exactly, or null when none matches.
            foreach (DataRow aRow in theTable.Tables["T_COLUMN"].Rows)
                if (aRow["NAME"].ToString() == theName) return aRow["ID"].ToString();
            return null;
        }

        public static T field<T>(object theObject, string theName)
        {
            // Walks up the base types because GetField doesn't return private fields declared on a
            // base class.
            for (Type aType = theObject.GetType(); aType != null; aType = aType.BaseType)
            {
                FieldInfo aField = aType.GetField(theName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (aField != null) return (T)aField.GetValue(theObject);
            }
            // Thrown only after no type in the chain declares the field.
            throw new MissingFieldException(theName);
        }

        public static ContextMenuStrip menu(FormAgent theAgent)
        {
            return field<ContextMenuStrip>(theAgent, "contextMenuStripMain");
        }

        /// <summary>Texts of the items, "-" for a separator.</summary>
        public static List<string> texts(ToolStripItemCollection theItems)
        {
            List<string> aTexts = new List<string>();
            foreach (ToolStripItem aItem in theItems) aTexts.Add(aItem is ToolStripSeparator ? "-" : aItem.Text);
            return aTexts;
        }

        /// <summary>Clicks the tray menu item at thePath, such as "Config", "Open file".</summary>
        public static void click(FormAgent theAgent, params string[] thePath)
        {
            ToolStripItemCollection aItems = menu(theAgent).Items;
            // Every name but the last opens a submenu: ("Config", "Open file") goes into Config's
            // drop-down, then clicks Open file.
            for (int i = 0; i < thePath.Length - 1; i++) aItems = item(aItems, thePath[i]).DropDownItems;
            item(aItems, thePath[thePath.Length - 1]).PerformClick();
        }

        public static ToolStripMenuItem item(ToolStripItemCollection theItems, string theText)
        {
            // Gives the first item whose text matches exactly, or null; a matching item that isn't
            // a menu item fails the cast.
            foreach (ToolStripItem aItem in theItems)
                if (aItem.Text == theText) return (ToolStripMenuItem)aItem;
            return null;
        }
    }
}
