/*
 * Tests the utility library: XML encryption of data sets and files, string encryption to hex,
 * row-change detection, and the file logger. Each test instance works in its own temporary folder,
 * created by the constructor and deleted recursively by Dispose. makeDataSet gives a small T_MAIN
 * table whose second ID is non-ASCII, to check that text survives encryption.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;
using Galrivia.EasyTables.Util;
using Xunit;

namespace Galrivia.EasyTables.Tests
{
    public class UtilTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "et_util_" + Guid.NewGuid().ToString("N"));

        public UtilTests() { Directory.CreateDirectory(_folder); }

        public void Dispose() { Directory.Delete(_folder, true); }

        private static DataSet makeDataSet()
        {
            DataSet aDataSet = new DataSet("DS");
            DataTable aTable = aDataSet.Tables.Add("T_MAIN");
            aTable.Columns.Add("ID");
            aTable.Columns.Add("AMOUNT", typeof(decimal));
            aTable.Rows.Add("A1", 12.5m);
            // A Cyrillic ID and a negative amount check that non-ASCII text and signed decimals
            // round-trip.
            aTable.Rows.Add("Ж2", -3m);
            return aDataSet;
        }

        [Fact]
        public void EncryptedDataSetIsReadBackOnlyWithItsPassword()
        {
            string aFile = Path.Combine(_folder, "t.xml");
            Encryptor_B64.EncryptDataSet_XML(makeDataSet(), XmlWriteMode.WriteSchema, aFile, "SECRET");
            // The plain ID must not appear anywhere in the encrypted file.
            Assert.DoesNotContain("A1", File.ReadAllText(aFile));

            DataSet aRead = new DataSet();
            Assert.True(Encryptor_B64.DecryptDataSet_XML(aRead, XmlReadMode.ReadSchema, aFile, "SECRET"));
            Assert.Equal("Ж2", aRead.Tables["T_MAIN"].Rows[1]["ID"]);
            Assert.Equal(-3m, aRead.Tables["T_MAIN"].Rows[1]["AMOUNT"]);

            // A different password is expected to fail inside XML parsing rather than to return
            // false.
            Assert.ThrowsAny<XmlException>(() => Encryptor_B64.DecryptDataSet_XML(new DataSet(), XmlReadMode.ReadSchema, aFile, "SECRET2"));
        }

        [Fact]
        public void PlainXmlIsNotTakenForEncrypted()
        {
            string aPlain = Path.Combine(_folder, "plain.xml");
            string aEncrypted = Path.Combine(_folder, "enc.xml");
            makeDataSet().WriteXml(aPlain, XmlWriteMode.WriteSchema);
            Encryptor_B64.EncryptFile_XML(aPlain, aEncrypted, "K");

            Assert.False(Encryptor_B64.isFileEncrypted_XML(aPlain));
            Assert.True(Encryptor_B64.isFileEncrypted_XML(aEncrypted));
            // Decrypting a plain file returns false instead of throwing.
            Assert.False(Encryptor_B64.DecryptFile_XML(aPlain, Path.Combine(_folder, "out.xml"), "K"));
        }

        [Fact]
        public void EncryptStrGivesHexTextThatAnyKeyDecryptsWithoutThrowing()
        {
            string aHex = Encryptor.EncryptStr("Hello, Мир", 17);
            // Output is hex bytes joined by dashes. The second pattern forbids a leading zero, so
            // byte 10 is written as "A", not "0A".
            Assert.Matches("^[0-9A-F]{1,2}(-[0-9A-F]{1,2})*$", aHex);
            Assert.DoesNotMatch("(^|-)0[0-9A-F]", aHex);
            Assert.Equal("Hello, Мир", Encryptor.DecryptStr(aHex, 17));
            // A wrong key must still decode without throwing, only to different text.
            Assert.NotEqual("Hello, Мир", Encryptor.DecryptStr(aHex, 18));
            Assert.Equal(Encryptor.getHashCode("PASS"), Encryptor.getHashCode("PASS"));
        }

        [Fact]
        public void RowsCountAsChangedAfterAnEndedEditOrADeletion()
        {
            DataTable aTable = makeDataSet().Tables["T_MAIN"];
            // Once accepted, all rows are Unchanged, so no change is reported.
            aTable.AcceptChanges();
            Assert.False(Galrivia.EasyTables.Util.Util.isRowsChanged(aTable.Rows));
            aTable.Rows[0]["AMOUNT"] = 1m;
            Assert.True(Galrivia.EasyTables.Util.Util.isRowsChanged(aTable.Rows));
            aTable.AcceptChanges();
            aTable.Rows[1].Delete();
            // A deleted row counts as a change just as an edited one does.
            Assert.True(Galrivia.EasyTables.Util.Util.isRowsChanged(aTable.Rows));
        }

        [Fact]
        public void LoggerInFileAppendsErrorRecords()
        {
            string aLog = Path.Combine(_folder, "et.log");
            LoggerInFile aLogger = new LoggerInFile(aLog);
            aLogger.Error("first", "at A");
            aLogger.Error("second", "at B");

            string[] aLines = Galrivia.EasyTables.Util.Util.getLog(aLog);
            Assert.Equal(2, aLines.Length);
            // Each record is one line, with tab-separated fields for the level, the message and
            // the location.
            Assert.Contains("\tError\tsecond\tat B", aLines[1]);
        }
    }
}
