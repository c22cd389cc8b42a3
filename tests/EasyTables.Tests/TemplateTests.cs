/*
 * Tests the form template helpers, the Runner that shows template forms for an action, FormFind,
 * and TuningSaver. Each instance points TuningSaver at its own file in a folder with a fresh name,
 * and deletes that folder afterwards. Runner.useForm and useForm_1_2 receive an in/out dictionary
 * holding the action and Id. Their bool result is checked for each way a form can be closed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Galrivia.EasyTables.Template;
using Xunit;

namespace Galrivia.EasyTables.Tests
{
    public class TemplateTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps the saved tuning values of one test from being read
        /// by another.
        /// </summary>
        private readonly string _folder = "EasyTablesTests_" + Guid.NewGuid().ToString("N");

        public TemplateTests()
        {
            TuningSaver.setFileNameInUserApplicationFolder(_folder, "tuning.xml");
        }

        public void Dispose()
        {
            // Deletes the folder of that name under the Personal special folder, where the test
            // expects the tuning file to be written.
            Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), _folder), true);
        }

        private static Dictionary<InOutParams, object> makeParams(RunActions theAction, object theId)
        {
            Dictionary<InOutParams, object> aParams = new Dictionary<InOutParams, object>();
            aParams.Add(InOutParams.runAction, theAction);
            aParams.Add(InOutParams.Id, theId);
            return aParams;
        }

        [Fact]
        public void EditShowsTheFormAndReportsASave()
        {
            bool aShown = false;
            Ui.whenShown<FormTemplate_1_2>(f => { aShown = true; f.buttonSave.PerformClick(); f.buttonClose.PerformClick(); });
            Dictionary<InOutParams, object> aParams = makeParams(RunActions.Edit, 5);

            // Saving and then closing makes useForm_1_2 return true, and the Id passed in comes
            // back unchanged.
            using (FormTemplate_1_2 aForm = new FormTemplate_1_2()) Assert.True(Runner.useForm_1_2(aForm, aParams));
            Assert.True(aShown);
            Assert.Equal(5, aParams[InOutParams.Id]);

            Ui.whenShown<FormTemplate_1_2>(f => f.buttonClose.PerformClick());
            // Closing without a save gives false.
            using (FormTemplate_1_2 aForm = new FormTemplate_1_2()) Assert.False(Runner.useForm_1_2(aForm, makeParams(RunActions.Edit, 5)));
        }

        [Fact]
        public void DeleteRemovesTheRecordWithoutShowingTheForm()
        {
            FormTemplate_1_2 aForm = new FormTemplate_1_2();
            DataTable aTable = aForm.dataSetMain.Tables.Add("T");
            aTable.Columns.Add("ID");
            aTable.Rows.Add("A");
            // Accepting the changes makes the row Unchanged, so Delete marks it Deleted instead of
            // removing it, and its state can be checked.
            aTable.AcceptChanges();
            aForm.bindingSourceMain.DataMember = "T";
            bool aShown = false;
            aForm.Shown += (s, e) => aShown = true;
            // Answers the delete confirmation. The form itself is never shown.
            Ui.answer("Yes");

            Assert.True(Runner.useForm(aForm, makeParams(RunActions.Delete, "A")));
            Assert.False(aShown);
            Assert.Equal(DataRowState.Deleted, aTable.Rows[0].RowState);
            // The confirmation text quotes the record's Id.
            Assert.Contains("\"A\"", Ui.Messages[Ui.Messages.Count - 1]);
        }

        [Fact]
        public void UseFormWithoutRunActionThrows()
        {
            // Without a runAction entry, useForm has no action to run and is expected to throw
            // TemplateException.
            Assert.Throws<TemplateException>(() => Runner.useForm(typeof(FormTemplate_3_6), new Dictionary<InOutParams, object>()));
        }

        [Fact]
        public void UseForm14IsTrueOnlyForASelectionClosedWithApply()
        {
            Ui.whenShown<FormTemplate_5_9>(f => f.buttonApply.PerformClick());
            // Of the three cases, only FormTemplate_5_9 closed with Apply is expected to give
            // true.
            Assert.True(Runner.useForm(typeof(FormTemplate_5_9), makeParams(RunActions.View, null)));

            Ui.whenShown<FormTemplate_4_5>(f => f.buttonClose.PerformClick());
            Assert.False(Runner.useForm(new FormTemplate_4_5(), makeParams(RunActions.View, null)));

            Ui.whenShown<FormTemplate_1_4>(f => { f.DialogResult = DialogResult.OK; });
            // A DialogResult of OK set directly, without the template's own button, still gives
            // false.
            Assert.False(Runner.useForm(new FormTemplate_1_4(), makeParams(RunActions.View, null)));
        }

        [Fact]
        public void FindRaisesItsCallbacksAndKeepsItsHistory()
        {
            List<string> aCalls = new List<string>();
            // The first callback records its second to seventh arguments joined by bars. The
            // second callback records "stop" and ends the search.
            FormFind.startFind("Find", 2, 7,
                (s, t, c, p, m, w, u) => aCalls.Add(string.Format("{0}|{1}|{2}|{3}|{4}|{5}", t, c, p, m, w, u)),
                (s, e) => { aCalls.Add("stop"); FormFind.stopFind(); });
            Form aFind = Application.OpenForms["FormFind"];
            Ui.find<ComboBox>(aFind, "comboBoxFind").Text = "Oak";
            Ui.find<CheckBox>(aFind, "checkBoxMatchCase").Checked = true;
            Ui.find<CheckBox>(aFind, "checkBoxWholeWord").Checked = false;
            Ui.find<CheckBox>(aFind, "checkBoxSearchUp").Checked = false;
            Button aButtonFind = Ui.find<Button>(aFind, "buttonFind");
            aButtonFind.PerformClick();
            // The record holds the typed text, the 2 and 7 given to startFind, and the match-case,
            // whole-word and search-up boxes in that order.
            Assert.Equal("Oak|2|7|True|False|False", aCalls[0]);
            // The Find button stays disabled until nextFind reports where the next search should
            // start.
            Assert.False(aButtonFind.Enabled);

            // Passing 11 re-enables Find, and the next search starts from 11.
            FormFind.nextFind(11);
            aButtonFind.PerformClick();
            Assert.Equal("Oak|2|11|True|False|False", aCalls[1]);

            Ui.answer("OK");
            // Passing 0 shows the end-of-search message, and the next search starts again from 0.
            FormFind.nextFind(0);
            Assert.Equal("Find reached the ending point of the search.", Ui.Messages[Ui.Messages.Count - 1]);
            aButtonFind.PerformClick();
            Assert.Equal("Oak|2|0|True|False|False", aCalls[2]);

            FormFind.stopFind();
            Assert.Equal("stop", aCalls[3]);

            FormFind.startFind("Find", 0, 0, null, null);
            aFind = Application.OpenForms["FormFind"];
            // Reopening keeps the earlier text in the combo history and the match-case setting.
            Assert.True(Ui.find<ComboBox>(aFind, "comboBoxFind").Items.Contains("Oak"));
            Assert.True(Ui.find<CheckBox>(aFind, "checkBoxMatchCase").Checked);
            FormFind.stopFind();
        }

        [Fact]
        public void TuningSaverReloadsItsValuesFromTheFile()
        {
            TuningSaver.setString("Section", "Name", "Oak");
            TuningSaver.setInt("Section", "Count", 3);
            TuningSaver.setBool("Section", "On", true);
            // Only the in-memory dictionary is changed. "x" would fail an int parse, so reading 3
            // back shows that the getters reread the saved file.
            TuningSaver.getDictionary("Section")["Name"] = "changed in memory";
            TuningSaver.getDictionary("Section")["Count"] = "x";

            Assert.Equal("Oak", TuningSaver.getString("Section", "Name"));
            Assert.Equal(3, TuningSaver.getInt("Section", "Count", 0));
            Assert.True(TuningSaver.getBool("Section", "On", false));
            // A key that was never saved yields the given default.
            Assert.Equal(7, TuningSaver.getInt("Section", "Missing", 7));
        }

        [Fact]
        public void FormRestoresItsSizeAndGridColumnWidths()
        {
            Dictionary<string, string> aTuning = TuningSaver.getDictionary("FormTemplate_0_0");
            aTuning["Left"] = "10"; aTuning["Top"] = "20"; aTuning["Width"] = "420"; aTuning["Height"] = "330";
            // Grid column widths are stored under "<grid name>_Column_<index>".
            aTuning["grid1_Column_0"] = "150";
            TuningSaver.Save("FormTemplate_0_0");
            // Clearing memory after the save makes the form take its values from the file.
            aTuning.Clear();

            using (FormTemplate_0_0 aForm = new FormTemplate_0_0())
            {
                DataGridView aGrid = new DataGridView();
                aGrid.Name = "grid1";
                aGrid.Columns.Add("c0", "c0");
                aForm.Controls.Add(aGrid);
                aForm.Show();
                // Lets the form's load and show handlers run, since they apply the stored size and
                // widths.
                Application.DoEvents();

                Assert.Equal(420, aForm.Width);
                Assert.Equal(330, aForm.Height);
                Assert.Equal(150, aGrid.Columns[0].Width);

                aGrid.Columns[0].Width = 90;
                // Closing stores the current width, 90, in place of the restored 150.
                aForm.Close();
            }
            Assert.Equal("90", TuningSaver.getString("FormTemplate_0_0", "grid1_Column_0"));
        }
    }
}
