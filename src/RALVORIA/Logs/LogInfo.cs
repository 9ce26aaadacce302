/*
 * One event as Logger.ReadLog returns it; Level is text such as "INFO".
 */
using System;

namespace RALVORIA.Logs
{
    public class LogInfo
    {
        public string Message { get; set; }
        public DateTime TimeStamp { get; set; }
        public string Level { get; set; }
        public string Component { get; set; }
    }
}
