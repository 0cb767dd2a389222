/*
 * Every public method here and in LogDBManager ends in the static Write, which sends one line to
 * Trace. Objects and service inputs first pass through ToJson. There, DepthWriter reports how many
 * objects and arrays are open, and DepthResolver checks that count before each property, so deep
 * graphs are cut off. Serialization errors become text instead of being thrown.
 */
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
        /// <summary>
        /// Console also writes the JSON to standard output; the trace line is written for both
        /// values.
        /// </summary>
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
            // Concatenating ex calls its ToString, so the exception type, message and stack trace
            // follow the method name.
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
            // A null obj is logged under typeof(object) instead of failing on GetType.
            Write("DEBUG", obj?.GetType() ?? typeof(object), json);
            if (output == outputType.Console)
                Console.WriteLine(json);
        }

        public void LogDebugStartService(Type type, string operationName, object[] inputs)
        {
            // inputs is written as one JSON array, which is itself one open level. Each argument's
            // members are therefore checked at Depth 2, so one nesting level fewer is shown than
            // for the same object logged alone.
            Write("DEBUG", type, "start " + operationName + " " + ToJson(inputs));
        }

        public void LogErrorService(Type type, string operationName, object[] inputs, Exception ex)
        {
            Write("ERROR", type, operationName + " " + ToJson(inputs) + ": " + ex);
        }

        internal static void Write(string level, Type type, string message)
        {
            // The u format appends Z without converting, so the stamp is local time despite the Z;
            // a null type leaves the brackets empty.
            Trace.WriteLine(string.Format("{0:u} {1} [{2}] {3}", DateTime.Now, level, type?.FullName, message));
        }

        static string ToJson(object obj)
        {
            try
            {
                // MaxDepth only limits reading, so the writer stops writing members below depth 4
                // itself; otherwise lazy-loaded entities would pull their whole graph in.
                using (var text = new System.IO.StringWriter())
                using (var writer = new DepthWriter(text))
                {
                    JsonSerializer.Create(new JsonSerializerSettings { ReferenceLoopHandling = ReferenceLoopHandling.Ignore, MaxDepth = 4, ContractResolver = new DepthResolver(writer, 4) }).Serialize(writer, obj);
                    return text.ToString();
                }
            }
            catch (Exception ex)
            {
                // Any serialization error falls back to obj's ToString plus the error message
                // instead of reaching the caller.
                return obj + " (" + ex.Message + ")";
            }
        }
    }

    sealed class DepthWriter : JsonTextWriter
    {
        public DepthWriter(System.IO.TextWriter textWriter) : base(textWriter) { }

        /// <summary>
        /// Top counts the objects and arrays currently open, e.g. 1 while the properties of a
        /// top-level object are written.
        /// </summary>
        public int Depth { get { return Top; } }
    }

    sealed class DepthResolver : Newtonsoft.Json.Serialization.DefaultContractResolver
    {
        readonly DepthWriter _writer;
        readonly int _maxDepth;

        public DepthResolver(DepthWriter writer, int maxDepth)
        {
            _writer = writer;
            _maxDepth = maxDepth;
        }

        protected override Newtonsoft.Json.Serialization.JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            // This is evaluated as each property is about to be written, so it reads the live
            // depth. A root object's properties see 1, a child's 2 and a grandchild's 3; an object
            // one level further is written as {} because 4 is not below 4.
            property.ShouldSerialize = instance => _writer.Depth < _maxDepth;
            return property;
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
