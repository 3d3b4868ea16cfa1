/*
 * Formats with string.Format for Debug.Log; being an IGameService, ServiceLocator.Register can
 * hold it.
 */
using UnityEngine;
public class LogService : ILogService, IGameService {
    public void LogFormat(LogType logType, string format, params object[] args) { Debug.Log(string.Format(format, args)); }
}
