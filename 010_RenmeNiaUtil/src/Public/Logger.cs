using System;
using RenmeNia.Core.Services;
using RenmeNia.Core.Services.Logging;

namespace RenmeNia.Util.Public
{
    /// <summary>
    /// Writes errors, warnings and exceptions to the log file "Logger" of the log service.
    /// </summary>
    public static class Logger
    {
        private const string LOG_ID = "Logger";

        public static void Error(string message, bool withStack = true)
        {
            Out("ERROR", message, withStack);
        }

        public static void Warning(string message, bool withStack = true)
        {
            Out("WARNING", message, withStack);
        }

        public static void ExceptionOut(Exception ex)
        {
            ExceptionOut(null, ex, true);
        }

        /// <summary> logs the exception (with its inner exceptions and stack) under the given context text </summary>
        public static void ExceptionOut(string context, Exception ex, bool withStack = true)
        {
            var text = (context != null ? context + ": " : "") + (withStack ? ex.ToString() : ex.Message);
            Out("EXCEPTION", text, false);
        }

        private static void Out(string type, string message, bool withStack)
        {
            StaticServices.Pool.GetDependency<ILogService>()?.Out(LOG_ID, type, withStack ? message + Environment.NewLine + Environment.StackTrace : message);
        }
    }
}
