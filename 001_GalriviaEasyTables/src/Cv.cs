/*
 * Holds the string keys for texts, the column type ids, image indexes, colours and the user's
 * folder and file names, plus helpers shared by the rest of the program. Every folder getter
 * builds a path under the user's Personal folder plus "EasyTables" and creates the folder if it is
 * missing, so asking for a name can create a directory. Table file names are stored short when the
 * file lies directly in the data folder; getDataFullFileName turns them back into full paths.
 * checkConfigAndDefaultDataSetBeforeStart has to run before loadConfigDataSource and
 * loadDefaultDataSource, because those read the user copies it makes from the program's own "data"
 * folder.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Galrivia.EasyTables.Util;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Константы и общие функции программы: ключи строк (тексты через Cv.lng), типы колонок,
    /// индексы картинок FormAgent.imageListMain, цвета, папки и файлы пользователя.
    /// </summary>
    public class Cv
    {
        #region strings (keys of Properties.Resources)
        /// <summary>
        /// Keys passed to lng, which looks them up in the resources; a key with no text shows on
        /// screen as the key itself.
        /// </summary>
        public const string csAdd = "csAdd";
        public const string csShow = "csShow";
        public const string csDelete = "csDelete";
        public const string csDeleteFromMenu = "csDeleteFromMenu";
        public const string csDeletePermanently = "csDeletePermanently";
        public const string csCopyFromMenu = "csCopyFromMenu";
        public const string csEmptyCopyFromMenu = "csEmptyCopyFromMenu";
        public const string csCopyName = "csCopyName";
        public const string csEditParams = "csEditParams";
        public const string csNewColumnName = "csNewColumnName";
        public const string csInputPasswordWithMouse = "csInputPasswordWithMouse";
        public const string csConfirmPasswordWithMouse = "csConfirmPasswordWithMouse";
        public const string csError = "csError";
        public const string csErrorLoadingConfig = "csErrorLoadingConfig";
        public const string csErrorLoadingDefault = "csErrorLoadingDefault";
        public const string csErrorLoadingOptions = "csErrorLoadingOptions";
        public const string csErrorSaveOptions = "csErrorSaveOptions";
        public const string csErrorLoadingAssembly = "csErrorLoadingAssembly";
        public const string csErrorLoadingFile = "csErrorLoadingFile";
        public const string csErrorNameIsAbsent = "csErrorNameIsAbsent";
        public const string csErrorPasswordIsInvalid = "csErrorPasswordIsInvalid";
        public const string csErrorPasswordAreDifferent = "csErrorPasswordAreDifferent";
        public const string csErrorFileNameIsDad = "csErrorFileNameIsDad";
        public const string csErrorGridCellInputIsInvalid = "csErrorGridCellInputIsInvalid";
        public const string csErrorGridCellInputNeededAs = "csErrorGridCellInputNeededAs";
        public const string csWarning = "csWarning";
        public const string csWarningDataTypeChanged = "csWarningDataTypeChanged";
        public const string csColumn_Name = "csColumn_Name";
        public const string csColumn_Type = "csColumn_Type";
        public const string csColumn_IsVisible = "csColumn_IsVisible";
        public const string csColumn_IsReadonly = "csColumn_IsReadonly";
        public const string csColumn_IsSelecting = "csColumn_IsSelecting";
        public const string csColumn_IsComboBox = "csColumn_IsComboBox";
        public const string csColumn_DefaultValue = "csColumn_DefaultValue";
        public const string csColumn_Expression = "csColumn_Expression";
        public const string csColumn_Format = "csColumn_Format";
        public const string csColumn_Comments = "csColumn_Comments";
        /// <summary>Prefix: csColumnTypeLng + id of the column type.</summary>
        public const string csColumnTypeLng = "ColumnType_";
        /// <summary>Prefix: csColumnNameLng + id of a default column.</summary>
        public const string csColumnNameLng = "ColumnName_";
        public const string csFind = "csFind";
        public const string csSummaryInfo = "csSummaryInfo";
        public const string csSummaryInfoSelected = "csSummaryInfoSelected";
        public const string csSummaryInfoColumn = "csSummaryInfoColumn";
        public const string csSummaryInfoAsText = "csSummaryInfoAsText";
        public const string csExportToExcel = "csExportToExcel";
        public const string csClearCell = "csClearCell";
        public const string csInvertSign = "csInvertSign";
        public const string csPasteValue = "csPasteValue";
        public const string csMessageEvaluationVersion = "csMessageEvaluationVersion";
        public const string csMessageRegistredTo = "csMessageRegistredTo";
        public const string csMessageRegistrationInvalidNameOrKey = "csMessageRegistrationInvalidNameOrKey";
        public const string csMessageRegistrationThanks = "csMessageRegistrationThanks";
        public const string csMessageForColumn = "csMessageForColumn";
        public const string csMessageSummaryInfoTotal = "csMessageSummaryInfoTotal";
        public const string csMessageSummaryInfoColumnsTotal = "csMessageSummaryInfoColumnsTotal";
        public const string csMessageSummaryInfoColumnsComboBoxTotal = "csMessageSummaryInfoColumnsComboBoxTotal";
        public const string csMessageSummaryInfoDiagram = "csMessageSummaryInfoDiagram";
        public const string csMessageSummaryInfoReportLink = "csMessageSummaryInfoReportLink";
        #endregion

        #region column types (ID of T_COLUMN_TYPE, upper case)
        /// <summary>
        /// getColumnTypeRowById matches these ids against T_COLUMN_TYPE.ID ignoring case, so
        /// "string" also finds the STRING row.
        /// </summary>
        public const string csColumnTypeId_String = "STRING";
        public const string csColumnTypeId_FileName = "FILENAME";
        public const string csColumnTypeId_FolderName = "FOLDERNAME";
        public const string csColumnTypeId_Date = "DATE";
        public const string csColumnTypeId_DateTime = "DATETIME";
        public const string csColumnTypeId_Time = "TIME";
        public const string csColumnTypeId_Button = "BUTTON";
        #endregion

        #region images of FormAgent.imageListMain, colours, keys
        /// <summary>
        /// Positions in FormAgent.imageListMain, so they must follow the order of the images there.
        /// </summary>
        public const int ciImageAdd = 0;
        public const int ciImageTable = 11;
        public const int ciImageTableDelete = 17;
        public const int ciImageTableEdit = 20;
        public static readonly Color clNegative = Color.Red;
        public static readonly Color clReadOnly = Color.Gainsboro;
        /// <summary>Key of the passwords kept in T_DATASOURCE.PASSWORD.</summary>
        public const int ciEcryptKey = 20071;
        #endregion

        #region folders and files
        public const string csTuningSaverCommonSection = "Common";
        public const string csTuningSaverOptionsWindow = "OptionsWindow";
        public const string csTuningSaverFileDialogSection = "FileDialog";
        public const string csConfigFolderName = "Config";
        private const string csDataFolderName = "Data";
        private const string csBackupDeletedFolderName = "Backup";
        private const string csLogFolderName = "Log";
        private const string csConfigFileName = "Config.xml";
        private const string csDefaultFileName = "Default.xml";
        private const string csReportFileName = "SummaryInfoReport.rdlc";

        /// <summary>
        /// One logger shared by the whole program; it stays null until some code assigns it.
        /// </summary>
        public static LoggerInFile Logger = null;

        public static string lng(string theKey)
        {
            // GetString returns null when neither the culture nor its fallbacks have the key, and
            // the key is then returned, e.g. lng("csUnknown") gives "csUnknown".
            string aResult = Properties.Resources.ResourceManager.GetString(theKey, Properties.Resources.Culture);
            if (aResult == null) return theKey;
            return aResult;
        }

        private static string getFolderName(string theFolderName)
        {
            // For "Data" this gives Personal\EasyTables\Data; CreateDirectory also creates the
            // missing EasyTables level, and the check runs on every call.
            string aPath = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "EasyTables"), theFolderName);
            if (!Directory.Exists(aPath)) Directory.CreateDirectory(aPath);
            return aPath;
        }

        /// <summary>
        /// Each getter creates its folder on demand; the file getters below create only the folder,
        /// never the file.
        /// </summary>
        public static string getDataFolderName() { return getFolderName(csDataFolderName); }
        public static string getBackupDeletedFolderName() { return getFolderName(csBackupDeletedFolderName); }
        public static string getConfigFileName() { return Path.Combine(getFolderName(csConfigFolderName), csConfigFileName); }
        public static string getDefaultFileName() { return Path.Combine(getFolderName(csConfigFolderName), csDefaultFileName); }
        public static string getLogFileName() { return Path.Combine(getFolderName(csLogFolderName), "EasyTables.log"); }
        /// <summary>
        /// Unlike the others, this name points into the program's own "data" folder and creates
        /// nothing.
        /// </summary>
        public static string getReportFileName() { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("data", csReportFileName)); }

        /// <summary>A name without folder lies in the data folder.</summary>
        public static string getDataFullFileName(string theFileName)
        {
            // A rooted path is returned unchanged; "T.xml" becomes <data folder>\T.xml, and a
            // relative "Sub\T.xml" becomes a path below the data folder.
            if (Path.IsPathRooted(theFileName)) return theFileName;
            return Path.Combine(getDataFolderName(), theFileName);
        }

        /// <summary>A file of the data folder is kept by its name only.</summary>
        public static string getDataShortFileNameIfPossible(string theFileName)
        {
            // The folder is compared as text, ignoring case, so only files lying directly in the
            // data folder are shortened; <data folder>\Sub\T.xml keeps its full path. This
            // reverses getDataFullFileName for those files.
            if (Path.IsPathRooted(theFileName) && string.Equals(Path.GetDirectoryName(theFileName), getDataFolderName(), StringComparison.InvariantCultureIgnoreCase))
                return Path.GetFileName(theFileName);
            return theFileName;
        }

        public static string getBackupDeletedFullFileName(string theFileName)
        {
            // Only the file name is kept, so files of the same name from different folders share
            // one backup path.
            return Path.Combine(getBackupDeletedFolderName(), Path.GetFileName(theFileName));
        }

        /// <summary>The name after the last folder separator is not empty and holds no character Windows refuses.</summary>
        public static bool isCorrectFileName(string theFileName)
        {
            if (string.IsNullOrEmpty(theFileName)) return false;
            // With no separator LastIndexOfAny gives -1, so the whole string is checked. For
            // "C:\Data\a?.xml" only "a?.xml" is checked and is refused for '?'. A drive colon
            // before the last separator is not looked at.
            string aName = theFileName.Substring(theFileName.LastIndexOfAny(new char[] { '\\', '/' }) + 1).Trim();
            if (aName.Length == 0 || aName.IndexOfAny(":*?\"<>|".ToCharArray()) >= 0) return false;
            // Control characters are refused anywhere in the path, not just in the last part.
            foreach (char aChar in theFileName) if (char.IsControl(aChar)) return false;
            return true;
        }
        #endregion

        /// <summary>New id; it is also the name of the data column, so it starts with a letter.</summary>
        public static string getNewId()
        {
            // Format "N" gives 32 hex digits with no hyphens; after the "C" the id has 33
            // upper-case characters.
            return "C" + Guid.NewGuid().ToString("N").ToUpperInvariant();
        }

        public static DataRow getColumnTypeRowById(DataSet theDataSetConfig, string theId)
        {
            // Linear scan that ignores case; returns null when no row matches.
            foreach (DataRow aRow in theDataSetConfig.Tables["T_COLUMN_TYPE"].Rows)
                if (aRow["ID"].ToString().Equals(theId, StringComparison.InvariantCultureIgnoreCase)) return aRow;
            return null;
        }

        /// <summary>Columns of the default data set (ID and the default columns).</summary>
        public static bool isDefaultDataColumn(DataSet theDataSetDefault, string theId)
        {
            // Unlike getColumnTypeRowById, this comparison is case-sensitive.
            foreach (DataRow aRow in theDataSetDefault.Tables["T_COLUMN"].Rows)
                if (aRow["ID"].ToString().Equals(theId)) return true;
            return false;
        }

        public static Icon getIconFromField(DataRow theRow, string theFieldName)
        {
            // Returns null when the row's table has no such column or the field is DBNull.
            if (!theRow.Table.Columns.Contains(theFieldName) || theRow.IsNull(theFieldName)) return null;
            try
            {
                // Only ArgumentException, which Icon raises for bytes it cannot read as an icon,
                // is turned into null.
                return new Icon(new MemoryStream((byte[])theRow[theFieldName]));
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        public static Image getImageFromIconField(DataRow theRow, string theFieldName)
        {
            Icon aIcon = getIconFromField(theRow, theFieldName);
            // A field that is missing, empty or unreadable gives null rather than an image.
            if (aIcon == null) return null;
            return aIcon.ToBitmap();
        }

        private static void loadDataSource(DataSet theDataSet, string theFileName)
        {
            // Reset drops the old tables and schema, so the set takes the file's schema as it
            // stands. AcceptChanges then marks every row as Unchanged, so only edits made after
            // loading count as changes.
            theDataSet.Reset();
            theDataSet.ReadXml(theFileName, XmlReadMode.ReadSchema);
            theDataSet.AcceptChanges();
        }

        public static void loadConfigDataSource(DataSet theDataSet) { loadDataSource(theDataSet, getConfigFileName()); }
        public static void loadDefaultDataSource(DataSet theDataSet) { loadDataSource(theDataSet, getDefaultFileName()); }

        /// <summary>
        /// The config and default data sets are copied from the ones shipped with the program when
        /// the user has none yet.
        /// </summary>
        public static void checkConfigAndDefaultDataSetBeforeStart()
        {
            // The shipped copies are taken only when the user has none, so the user's own config
            // and defaults are never overwritten. File.Copy throws when a shipped file is missing.
            string aShipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            if (!File.Exists(getConfigFileName())) File.Copy(Path.Combine(aShipped, csConfigFileName), getConfigFileName());
            if (!File.Exists(getDefaultFileName())) File.Copy(Path.Combine(aShipped, csDefaultFileName), getDefaultFileName());
            // Called only so that the data and backup folders exist from the start.
            getDataFolderName();
            getBackupDeletedFolderName();
        }
    }
}
