namespace Galrivia.EasyTables.Util
{
    /// <summary>
    /// 事件类型
    /// </summary>
    public enum LoggerEventType
    {
        /// <summary>
        /// Kinds of logged event; Error is the zero default value.
        /// </summary>
        Error, Info
    }
}
