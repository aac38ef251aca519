using System;
using System.Collections.Generic;
using System.IO;

namespace Norrevik.DocumentDeployer.Core
{
    /// <summary>
    /// Receives every logged line, line break included.
    /// </summary>
    public interface ILoggingDestination
    {
        void LogLine(string line);
    }

    /// <summary>
    /// Writes each line to the console.
    /// </summary>
    public class ConsoleLoggingDestination : ILoggingDestination
    {
        public void LogLine(string line)
        {
            Console.Write(line);
        }
    }

    /// <summary>
    /// Writes each line to a file, which is created anew unless append is set.
    /// </summary>
    public class FileLoggingDestination : ILoggingDestination
    {
        private string _path;

        public FileLoggingDestination(string path, bool append)
        {
            _path = path;

            if (!append)
            {
                File.WriteAllText(_path, string.Empty);
            }
        }

        public void LogLine(string line)
        {
            File.AppendAllText(_path, line);
        }
    }

    /// <summary>
    /// Hands each line at or below the current level to every destination. Warnings, errors and
    /// critical lines are always handed on.
    /// </summary>
    public class Logging
    {
        public enum LoggingLevel { Normal, Verbose, Detailed, Warning, Errors, Critical };

        private LoggingLevel _currentLevel;
        private bool _outputTime;
        private List<ILoggingDestination> _destinations = new List<ILoggingDestination>();

        public Logging(LoggingLevel currentLevel, bool outputTime)
        {
            _currentLevel = currentLevel;
            _outputTime = outputTime;
        }

        public void AddLoggingDestination(ILoggingDestination destination)
        {
            _destinations.Add(destination);
        }

        public void LogLine(string line)
        {
            LogLine(line, LoggingLevel.Normal);
        }

        public void LogLine(string line, LoggingLevel loggingLevel)
        {
            if (loggingLevel > _currentLevel && loggingLevel < LoggingLevel.Warning)
            {
                return;
            }

            if (_outputTime)
            {
                line = DateTime.Now.ToString("HH:mm:ss ") + line;
            }

            foreach (ILoggingDestination destination in _destinations)
            {
                destination.LogLine(line + Environment.NewLine);
            }
        }
    }
}
