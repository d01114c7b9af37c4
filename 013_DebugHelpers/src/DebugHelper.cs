/*
 * Logs a false condition as an error, then throws an exception of the caller's chosen type.
 */
using System;

namespace DebugHelpers
{
    public class DebugHelper
    {
        public static void Assert<T>(bool condition, string message) where T: System.Exception
        {
            if (!condition)
            {
                LoggerCLIWrapper.Logger.Error("Assert<T>", message);
                // T needs a public constructor taking one string; otherwise Activator throws
                // MissingMethodException instead.
                throw Activator.CreateInstance(typeof(T), new object[] { message }) as T;
            }
        }
    }
}
