using System;
using System.Reflection;
namespace FenteNor.Cafe.Logging
{
    /// <summary>
    /// Hands every line to the writer the program set; with none set nothing is written. Lines are
    /// indented by the enter/leave nesting depth.
    /// </summary>
    public static class Log
    {
        private static LogWriter writer;
        private static int depth;
        public static LogWriter Writer
        {
            get { return writer; }
            set { writer = value; }
        }
        public static void Write(LogImportance importance, string text)
        {
            WriteLine(importance == LogImportance.High ? LogLevel.Warnings : LogLevel.Info, text);
        }
        public static void Write(Exception x)
        {
            WriteLine(LogLevel.Errors, x.ToString());
        }
        /// <summary>
        /// Returns the depth found, for the matching WriteLeave, and deepens it.
        /// </summary>
        public static int WriteEnter(MethodBase method)
        {
            int enterDepth = depth;
            WriteLine(LogLevel.EnterLeave, "Enter " + method.DeclaringType.Name + "." + method.Name);
            depth = enterDepth + 1;
            return enterDepth;
        }
        public static void WriteLeave(MethodBase method, int enterDepth)
        {
            depth = enterDepth;
            WriteLine(LogLevel.EnterLeave, "Leave " + method.DeclaringType.Name + "." + method.Name);
        }
        public static void WriteInput(string name, object value)
        {
            WriteLine(LogLevel.Verbose, name + " = " + value);
        }
        private static void WriteLine(LogLevel logLevel, string text)
        {
            if (writer != null)
                writer.Write(logLevel, new string(' ', depth * 2) + text);
        }
    }
}
