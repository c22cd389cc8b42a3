// Example add-in, not part of the program: a table whose T_DATASOURCE names this assembly
// (ADD_INS_ASSEMBLY_FILE_NAME = Galrivia.EasyTables.AddInExample.dll, next to the program) and this
// class (ADD_INS_CLASS_NAME = Galrivia.EasyTables.AddInExample.StampAddIn) stamps the clicked row:
// the button's cell gets the time of the click.
using System;
using System.Data;
using Galrivia.EasyTables.External;

namespace Galrivia.EasyTables.AddInExample
{
    public class StampAddIn : IExternalAddIns
    {
        public bool columnButton_OnClick(DataSet theDataSet, DataRow theRow, string theColumnName)
        {
            theRow[theColumnName] = "Done " + DateTime.Now.ToString("g");
            return true;
        }
    }
}
