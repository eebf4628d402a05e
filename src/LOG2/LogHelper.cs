/*
 * Writes info and error messages through a log4net logger at the detail set by the LogLevel
 * setting. "Light" logs the text alone and "Full" appends the caller's file and member names; any
 * other value logs nothing.
 */
using ProComm.Properties;
using System.Runtime.CompilerServices;
using System.Reflection;
using log4net;

namespace ProComm.LOG2
{
    class LogHelper
    {
        static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// filename and memberName are filled from the calling location unless passed explicitly.
        /// </summary>
        public static void StoreLog(string text, [CallerFilePath] string filename = "", [CallerMemberName] string memberName = "")
        {
            switch (Settings.Default.LogLevel)
            {
                case "Light":
                    log.Info(text);
                    break;
                case "Full":
                    log.Info(text + " File Name: " + filename + " Member Name: " + memberName);
                    break;
            }
        }

        public static void StoreLogError(string text, [CallerFilePath] string filename = "", [CallerMemberName] string memberName = "")
        {
            switch (Settings.Default.LogLevel)
            {
                case "Light":
                    log.Error(text);
                    break;
                case "Full":
                    log.Error(text + " File Name: " + filename + " Member Name: " + memberName);
                    break;
            }
        }
    }
}
