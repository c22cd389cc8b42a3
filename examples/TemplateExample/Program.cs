/*
 * Opens two template forms through Runner.useForm, a record edit form for Id 7 and then a view
 * form, printing each boolean result and the Id left in the parameters.
 */
using System;
using System.Collections.Generic;
using Galrivia.EasyTables.Template;

// Opens FormTemplate_3_6 and FormTemplate_5_9 through Runner.useForm and prints what comes back.
internal static class Program
{
    [STAThread]
    private static void Main()
    {
        Dictionary<InOutParams, object> aParams = new Dictionary<InOutParams, object>();
        aParams.Add(InOutParams.runAction, RunActions.Edit);
        aParams.Add(InOutParams.Id, 7);
        bool aChanged = Runner.useForm(typeof(FormTemplate_3_6), aParams);
        Console.WriteLine("FormTemplate_3_6: changed = {0}, Id = {1}", aChanged, aParams[InOutParams.Id]);

        // A fresh dictionary, so Id 7 and the Edit action do not carry into the second form.
        aParams = new Dictionary<InOutParams, object>();
        aParams.Add(InOutParams.runAction, RunActions.View);
        bool aApplied = Runner.useForm(typeof(FormTemplate_5_9), aParams);
        Console.WriteLine("FormTemplate_5_9: applied = {0}", aApplied);
    }
}
