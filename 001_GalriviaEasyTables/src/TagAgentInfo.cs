using System;
using System.Data;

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

        public void openForm(bool theNew)
        {
            throw new NotImplementedException();
        }

        public static void openForm()
        {
            throw new NotImplementedException();
        }
    }
}
