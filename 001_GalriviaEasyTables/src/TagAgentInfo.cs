using System.Collections.Generic;
using System.Data;
using Galrivia.EasyTables.Template;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Tag пункта таблицы в меню агента: строка T_DATASOURCE конфигурации.
    /// </summary>
    public class TagAgentInfo
    {
        public DataRow _row;

        public TagAgentInfo(DataRow theRow)
        {
            _row = theRow;
        }

        /// <summary>
        /// The table form of the row's table, or (theNew) the record form for a new record of it.
        /// </summary>
        public void openForm(bool theNew)
        {
            using (FormTable aForm = new FormTable())
            {
                Dictionary<InOutParams, object> aParams = new Dictionary<InOutParams, object>();
                aParams.Add(InOutParams.runAction, RunActions.Edit);
                aParams.Add(InOutParams.Id, _row["ID"].ToString());
                aParams.Add(InOutParams.allowDrop, true);
                if (!theNew) Runner.useForm_1_2(aForm, aParams);
                else if (aForm.beforeRun(aParams)) aForm.editRecord(null);
            }
        }

        /// <summary>
        /// A table file chosen in a dialog is shown in the table form.
        /// </summary>
        public static void openForm()
        {
            FormTable.openFile();
        }
    }
}
