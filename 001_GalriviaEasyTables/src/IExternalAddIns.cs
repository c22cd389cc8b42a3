using System.Data;

namespace Galrivia.EasyTables.External
{
    /// <summary>
    /// Дополнение таблицы (ADD_INS_ASSEMBLY_FILE_NAME, ADD_INS_CLASS_NAME): вызывается по кнопке в колонке типа Button.
    /// </summary>
    public interface IExternalAddIns
    {
        /// <summary>
        /// theColumnName - колонка нажатой кнопки в строке theRow. True - строку нужно сохранить.
        /// </summary>
        bool columnButton_OnClick(DataSet theDataSet, DataRow theRow, string theColumnName);
    }
}
