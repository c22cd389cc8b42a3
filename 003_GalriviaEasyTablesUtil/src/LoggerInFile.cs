/*
 * Error log written to one file: each Error call passes Util.toLog a tab-separated line of the
 * event type, message and details.
 */
namespace Galrivia.EasyTables.Util
{
    /// <summary>
    /// 写入文件的日志
    /// </summary>
    public class LoggerInFile
    {
        private string _fileName;

        public LoggerInFile(string theFileName)
        {
            _fileName = theFileName;
        }

        /// <summary>
        /// 记录错误: 时间, 事件类型, 消息和详情
        /// </summary>
        public void Error(string theMessage, string theDetails)
        {
            Util.toLog(LoggerEventType.Error + "\t" + theMessage + "\t" + theDetails, _fileName);
        }
    }
}
