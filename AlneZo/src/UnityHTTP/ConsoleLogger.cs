/*
 * Implements ILogger by writing every message, error, warning and exception to standard console
 * output, with no level prefix to tell them apart.
 */
using System;

namespace UnityHTTP
{
    public class ConsoleLogger : ILogger
    {
        public void Log (string msg) {
            Console.WriteLine(msg);
        }

        public void LogError (string msg) {
            Console.WriteLine(msg);
        }

        public void LogException (Exception e) {
            Console.WriteLine(e);
        }

        public void LogWarning (string msg) {
            Console.WriteLine(msg);
        }
    }
}
