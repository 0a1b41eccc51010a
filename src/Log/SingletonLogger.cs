using System;
using System.Diagnostics;

namespace Log
{
    /// <summary>
    /// One logger for the whole process. Lines go through System.Diagnostics.Trace, so the hosting
    /// application's trace listeners receive them.
    /// </summary>
    public sealed class SingletonLogger
    {
        private static readonly Lazy<SingletonLogger> _instance = new Lazy<SingletonLogger>(() => new SingletonLogger());

        private SingletonLogger()
        { }

        /// <summary>
        /// Created once, on first use, safely from any thread.
        /// </summary>
        public static SingletonLogger Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Writes one timestamped debug line.
        /// </summary>
        public void Debug(string message)
        {
            Trace.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} DEBUG {message}");
        }
    }
}
