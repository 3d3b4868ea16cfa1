/*
 * A contract for formatted logging, taking a log type, format and arguments.
 */
using UnityEngine;
public interface ILogService {
    void LogFormat(LogType logType, string format, params object[] args);
}
