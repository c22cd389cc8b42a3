/*
 * Holds a grid column paired with a property name.
 */
using System.Windows.Forms;

namespace Galrivia.EasyTables
{
    public class TagControlInfo
    {
        public DataGridViewColumn _column;
        public string _propertyName;
    }
}
