using System;
using System.Windows.Forms;

namespace Galrivia.EasyTables
{
    /// <summary>
    /// Тип ошибки: None - молча прервать действие, Error - показать, Critical - показать и закрыть программу.
    /// </summary>
    public enum CvExceptions
    {
        None,
        Error,
        Critical
    }

    /// <summary>
    /// Ошибка программы; FormAgent.OnThreadException показывает её по типу.
    /// </summary>
    [Serializable]
    public class CvException : Exception
    {
        private CvExceptions _type = CvExceptions.Error;

        public CvException(string theMessage)
            : base(theMessage)
        {
        }

        public CvException(string theMessage, Exception theInnerException, CvExceptions theType)
            : base(theMessage, theInnerException)
        {
            _type = theType;
        }

        public CvExceptions Type
        {
            get { return _type; }
        }

        public void showMessage()
        {
            string aMessage = Message;
            if (InnerException != null) aMessage += Environment.NewLine + Environment.NewLine + InnerException.Message;
            showMessage(aMessage);
        }

        public static void showMessage(string theMessage)
        {
            MessageBox.Show(theMessage, Cv.lng(Cv.csError), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Прерывает текущее действие без сообщения.
        /// </summary>
        public static void Abort()
        {
            throw new CvException(string.Empty, null, CvExceptions.None);
        }
    }
}
