using System;
using System.Diagnostics;
using Newtonsoft.Json;

namespace JALNETRA.Common.Log
{
    /// <summary>
    /// Where LogObjDebug writes an object besides the trace.
    /// </summary>
    public enum outputType
    {
        Trace,
        Console
    }

    /// <summary>
    /// Application log: each entry goes to System.Diagnostics.Trace with its level and the type
    /// that wrote it; objects are written as JSON.
    /// </summary>
    public class LogManager
    {
        public void LogError(Type type, Exception ex)
        {
            Write("ERROR", type, ex.ToString());
        }

        public void LogError(Type type, string message)
        {
            Write("ERROR", type, message);
        }

        public void LogError(Type type, Exception ex, string method)
        {
            Write("ERROR", type, method + ": " + ex);
        }

        public void LogDebug(Type type, string message)
        {
            Write("DEBUG", type, message);
        }

        public void LogInfo(Type type, string message)
        {
            Write("INFO", type, message);
        }

        public void LogObjDebug(object obj)
        {
            LogObjDebug(obj, outputType.Trace);
        }

        public void LogObjDebug(object obj, outputType output)
        {
            string json = ToJson(obj);
            Write("DEBUG", obj?.GetType() ?? typeof(object), json);
            if (output == outputType.Console)
                Console.WriteLine(json);
        }

        public void LogDebugStartService(Type type, string operationName, object[] inputs)
        {
            Write("DEBUG", type, "start " + operationName + " " + ToJson(inputs));
        }

        public void LogErrorService(Type type, string operationName, object[] inputs, Exception ex)
        {
            Write("ERROR", type, operationName + " " + ToJson(inputs) + ": " + ex);
        }

        internal static void Write(string level, Type type, string message)
        {
            Trace.WriteLine(string.Format("{0:u} {1} [{2}] {3}", DateTime.Now, level, type?.FullName, message));
        }

        static string ToJson(object obj)
        {
            try
            {
                return JsonConvert.SerializeObject(obj, new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, MaxDepth = 4 });
            }
            catch (Exception ex)
            {
                return obj + " (" + ex.Message + ")";
            }
        }
    }

    /// <summary>
    /// Log of the SQL that Entity Framework sends.
    /// </summary>
    public class LogDBManager
    {
        public void LogDatabaseDebug(Type type, string message)
        {
            LogManager.Write("DEBUG", type, message);
        }
    }
}
