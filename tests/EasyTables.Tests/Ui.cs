using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galrivia.EasyTables.Tests
{
    /// <summary>
    /// Drives windows from a timer of the test thread: a modal window's own loop runs the timer.
    /// After ten seconds without a match the open windows are closed, so no test hangs.
    /// </summary>
    internal static class Ui
    {
        /// <summary>Texts of the message boxes answered so far.</summary>
        public static readonly List<string> Messages = new List<string>();

        public static Timer when(Func<Form, bool> theMatch, Action<Form> theAction)
        {
            Timer aTimer = new Timer();
            aTimer.Interval = 50;
            int aTicks = 0;
            aTimer.Tick += (s, e) =>
            {
                foreach (Form aForm in new List<Form>(Application.OpenForms.Cast()))
                {
                    if (aForm.Visible && theMatch(aForm))
                    {
                        aTimer.Dispose();
                        theAction(aForm);
                        return;
                    }
                }
                if (++aTicks > 200)
                {
                    // Message boxes get No, else their first button; other windows are closed.
                    foreach (Form aForm in new List<Form>(Application.OpenForms.Cast()))
                    {
                        if (aForm.GetType().Name != "MessageBoxForm") aForm.Close();
                        else foreach (Control aControl in aForm.Controls) if (aControl is Button && (aTimer.Tag == null || aControl.Text == "No")) aTimer.Tag = aControl;
                    }
                    if (aTimer.Tag != null) ((Button)aTimer.Tag).PerformClick();
                    aTimer.Tag = null;
                    if (Application.OpenForms.Count == 0) aTimer.Dispose();
                }
            };
            aTimer.Start();
            return aTimer;
        }

        public static void whenShown<T>(Action<T> theAction) where T : Form
        {
            when(f => f is T, f => theAction((T)f));
        }

        /// <summary>Clicks theButtonText in the next message box.</summary>
        public static Timer answer(string theButtonText)
        {
            return when(f => f.GetType().Name == "MessageBoxForm", f =>
            {
                Messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                foreach (Control aControl in f.Controls)
                    if (aControl is Button && aControl.Text == theButtonText) ((Button)aControl).PerformClick();
            });
        }

        /// <summary>Types theFileName into the next file dialog and presses its Open or Save button.</summary>
        public static Timer chooseFile(string theFileName)
        {
            return when(f => f.GetType().Name == "DialogForm", f =>
            {
                foreach (Control aControl in f.Controls)
                    if (aControl.GetType() == typeof(ComboBox) && ((ComboBox)aControl).DropDownStyle == ComboBoxStyle.DropDown) aControl.Text = theFileName;
                foreach (Control aControl in f.Controls)
                    if (aControl is Button && (aControl.Text == "Open" || aControl.Text == "Save")) ((Button)aControl).PerformClick();
            });
        }

        public static T find<T>(Control theParent, string theName) where T : Control
        {
            return (T)theParent.Controls.Find(theName, true)[0];
        }

        private static IEnumerable<Form> Cast(this FormCollection theForms)
        {
            foreach (Form aForm in theForms) yield return aForm;
        }
    }
}
