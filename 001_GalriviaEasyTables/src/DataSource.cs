/*
 * Moves table files between disk and the config DataSet. A table file holds T_DATASOURCE, whose
 * first row (Rows[0]) carries the properties, together with T_COLUMN and T_MAIN. The config's
 * T_DATASOURCE lists the tables by ID with FILENAME and the password, which is encrypted with
 * Cv.ciEcryptKey. readDataSetMain reads a file and decrypts it when it is encrypted.
 * saveDataSetMain writes it in plain or encrypted form according to IS_ENCRYPT.
 * saveDataSetMainToConfig copies the property row into the config and at once writes the config
 * file, so each config change is saved at once.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Galrivia.EasyTables.Util;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Файлы таблиц (T_DATASOURCE - свойства, T_COLUMN - колонки, T_MAIN - записи) и их строки
    /// в конфигурации (T_DATASOURCE конфигурации - таблицы меню).
    /// </summary>
    public class DataSource
    {
        private static DataRow findConfigRow(DataSet theDataSetConfig, object theId)
        {
            // Deleted rows are skipped because reading their fields throws. IDs are compared as
            // text and case-sensitively.
            if (theId == null) return null;
            foreach (DataRow aRow in theDataSetConfig.Tables["T_DATASOURCE"].Rows)
                if (aRow.RowState != DataRowState.Deleted && aRow["ID"].ToString().Equals(theId.ToString())) return aRow;
            return null;
        }

        private static void saveConfig(DataSet theDataSetConfig)
        {
            theDataSetConfig.WriteXml(Cv.getConfigFileName(), XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Reads a table file; an encrypted one is read with thePassword, asked for when empty.
        /// </summary>
        public static bool readDataSetMain(DataSet theDataSet, string theFileName, ref string thePassword)
        {
            // Relative names from the config are resolved against the data folder.
            string aFileName = Cv.getDataFullFileName(theFileName);
            if (!File.Exists(aFileName))
            {
                CvException.showMessage(Cv.lng(Cv.csErrorLoadingFile) + Environment.NewLine + aFileName);
                return false;
            }
            if (!Encryptor_B64.isFileEncrypted_XML(aFileName)) theDataSet.ReadXml(aFileName, XmlReadMode.ReadSchema);
            else
            {
                // The password is asked for only when none is given. Because it is a ref, a typed
                // password goes back to the caller, and AddToConfigFromFile stores it. A cancelled
                // prompt returns false before anything is read.
                if (string.IsNullOrEmpty(thePassword) && !FormPasswordByMouse.inputPassword("EasyTables", Path.GetFileName(aFileName), ref thePassword)) return false;
                try
                {
                    // A false result from decryption returns with no message, while an
                    // XmlException raised during decryption is reported as a wrong password.
                    if (!Encryptor_B64.DecryptDataSet_XML(theDataSet, XmlReadMode.ReadSchema, aFileName, thePassword)) return false;
                }
                catch (XmlException)
                {
                    CvException.showMessage(Cv.lng(Cv.csErrorPasswordIsInvalid));
                    return false;
                }
            }
            // The rows read are the saved state.
            theDataSet.AcceptChanges();
            return true;
        }

        /// <summary>
        /// Asks for a table file and reads it; returns its name, or null.
        /// </summary>
        public static string selectAndReadDataSetMain(DataSet theDataSet, ref string thePassword)
        {
            using (OpenFileDialog aDialog = new OpenFileDialog())
            {
                aDialog.Filter = "Xml files (*.xml)|*.xml";
                aDialog.InitialDirectory = Cv.getDataFolderName();
                if (aDialog.ShowDialog() != DialogResult.OK) return null;
                if (!readDataSetMain(theDataSet, aDialog.FileName, ref thePassword)) return null;
                // Callers read T_DATASOURCE.Rows[0] and T_MAIN, so a file lacking either, or with
                // an empty T_DATASOURCE, is refused here.
                if (!theDataSet.Tables.Contains("T_DATASOURCE") || theDataSet.Tables["T_DATASOURCE"].Rows.Count == 0 || !theDataSet.Tables.Contains("T_MAIN"))
                {
                    CvException.showMessage(Cv.lng(Cv.csErrorLoadingFile) + Environment.NewLine + aDialog.FileName);
                    return null;
                }
                return aDialog.FileName;
            }
        }

        public static bool AddToConfigFromFile(DataSet theDataSetConfig)
        {
            DataSet aDataSet = new DataSet();
            // Starts with no password so that an encrypted file makes readDataSetMain ask for one;
            // the typed password comes back through the ref.
            string aPassword = null;
            string aFileName = selectAndReadDataSetMain(aDataSet, ref aPassword);
            if (aFileName == null) return false;
            DataRow aProp = aDataSet.Tables["T_DATASOURCE"].Rows[0];
            aProp["FILENAME"] = Cv.getDataShortFileNameIfPossible(aFileName);
            // The password is stored only in encrypted form, and only when one was typed.
            if (!string.IsNullOrEmpty(aPassword)) aProp["PASSWORD"] = Encryptor.EncryptStr(aPassword, Cv.ciEcryptKey);
            // An entry whose ID is already in the config is replaced, not added twice.
            saveDataSetMainToConfig(theDataSetConfig, aDataSet);
            return true;
        }

        /// <summary>
        /// Removes the table from the config; with theDeleteFile its file is backed up and deleted.
        /// </summary>
        public static void deleteDataSetMain(DataSet theDataSetConfig, DataRow theRow, bool theDeleteFile)
        {
            // The name is read before Delete, because a deleted row's fields can no longer be
            // read. AcceptChanges then removes the row for good before the config is written.
            string aFileName = Cv.getDataFullFileName(theRow["FILENAME"].ToString());
            theRow.Delete();
            theDataSetConfig.AcceptChanges();
            saveConfig(theDataSetConfig);
            // The config is saved even when the file is already gone. The file is copied to the
            // backup folder before it is deleted.
            if (theDeleteFile && File.Exists(aFileName))
            {
                FormOptions.makeBackupDeleted(aFileName);
                File.Delete(aFileName);
            }
        }

        public static bool loadDataSetMainFromConfig(DataSet theDataSetConfig, DataSet theDataSet, object theId)
        {
            DataRow aRow = findConfigRow(theDataSetConfig, theId);
            if (aRow == null) return false;
            string aPassword = null;
            // DecryptStr reverses the EncryptStr of AddToConfigFromFile with the same key, so an
            // encrypted table opens without a prompt.
            if (!aRow.IsNull("PASSWORD")) aPassword = Encryptor.DecryptStr(aRow["PASSWORD"].ToString(), Cv.ciEcryptKey);
            return readDataSetMain(theDataSet, aRow["FILENAME"].ToString(), ref aPassword);
        }

        /// <summary>
        /// Copy of the table under a new id, name and file, with or without its records.
        /// </summary>
        public static bool makeCopyForDataSetMainAndAddItToConfig(DataSet theDataSetConfig, DataRow theRow, bool theWithoutData)
        {
            DataSet aDataSet = new DataSet();
            if (!loadDataSetMainFromConfig(theDataSetConfig, aDataSet, theRow["ID"])) return false;
            DataRow aProp = aDataSet.Tables["T_DATASOURCE"].Rows[0];
            aProp["ID"] = Cv.getNewId();
            // csCopyName is a format text whose {0} receives the old name.
            aProp["NAME"] = string.Format(Cv.lng(Cv.csCopyName), aProp["NAME"]);
            string aFileName = Cv.getDataFullFileName(aProp["FILENAME"].ToString());
            string aNewFileName = aFileName;
            // The check starts on the source's own name, which normally exists, so "T.xml" becomes
            // "T_1.xml", then "T_2.xml", and so on. Each try adds a single suffix to the original
            // base name.
            for (int i = 1; File.Exists(aNewFileName); i++)
                aNewFileName = Path.Combine(Path.GetDirectoryName(aFileName), Path.GetFileNameWithoutExtension(aFileName) + "_" + i + Path.GetExtension(aFileName));
            aProp["FILENAME"] = Cv.getDataShortFileNameIfPossible(aNewFileName);
            // Clear removes the records but keeps T_MAIN's columns. IS_ENCRYPT and PASSWORD are
            // kept, so the copy is encrypted with the same password.
            if (theWithoutData) aDataSet.Tables["T_MAIN"].Rows.Clear();
            // The file is written before the config entry, so the new entry points to a file that
            // exists.
            saveDataSetMain(aDataSet);
            saveDataSetMainToConfig(theDataSetConfig, aDataSet);
            return true;
        }

        /// <summary>
        /// Plain XML, or encrypted with the table's password when IS_ENCRYPT.
        /// </summary>
        public static void saveDataSetMain(DataSet theDataSet)
        {
            DataRow aProp = theDataSet.Tables["T_DATASOURCE"].Rows[0];
            string aFileName = Cv.getDataFullFileName(aProp["FILENAME"].ToString());
            // A DBNull IS_ENCRYPT counts as false, and the file is then written as plain XML with
            // its schema.
            if (!aProp.IsNull("IS_ENCRYPT") && (bool)aProp["IS_ENCRYPT"])
                Encryptor_B64.EncryptDataSet_XML(theDataSet, XmlWriteMode.WriteSchema, aFileName, Encryptor.DecryptStr(aProp["PASSWORD"].ToString(), Cv.ciEcryptKey));
            else
                theDataSet.WriteXml(aFileName, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Adds or replaces the table's row (by ID) in the config and saves the config.
        /// </summary>
        public static void saveDataSetMainToConfig(DataSet theDataSetConfig, DataSet theDataSet)
        {
            DataRow aProp = theDataSet.Tables["T_DATASOURCE"].Rows[0];
            DataTable aConfigTable = theDataSetConfig.Tables["T_DATASOURCE"];
            // The lookup is by ID; when the ID is missing, a new row with the column defaults is
            // added.
            DataRow aRow = findConfigRow(theDataSetConfig, aProp["ID"]);
            if (aRow == null) aRow = aConfigTable.Rows.Add();
            // Only columns found in both tables are copied. Config-only columns keep their old
            // values, and T_COLUMN and T_MAIN never reach the config.
            foreach (DataColumn aColumn in aConfigTable.Columns)
                if (aProp.Table.Columns.Contains(aColumn.ColumnName)) aRow[aColumn.ColumnName] = aProp[aColumn.ColumnName];
            saveConfig(theDataSetConfig);
        }
    }
}
