/*
 * Gates all library logging behind one static switch. Messages go to a caller-supplied delegate
 * or, when none is set, to the Unity console.
 */
using System;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	public static class DLog
	{
		/// <summary>
		/// Off by default, so nothing is logged until a caller sets enableLog.
		/// </summary>
		private static bool _enableLog = false;
		private static Action<LogType,string> _delegateLog = null;

		/// <summary>
		/// Dispatches by severity. Exception and Assert are reported as errors, and any other
		/// LogType is dropped.
		/// </summary>
		internal static void Log(LogType logType_, string log_)
		{
			if (_enableLog)
			{
				switch (logType_)
				{
					case LogType.Log:
					{
						Log(log_);
						break;
					}
					case LogType.Warning:
					{
						Warning(log_);
						break;
					}
					case LogType.Exception:
					case LogType.Assert:
					case LogType.Error:
					{
						Error(log_);
						break;
					}
				}
			}
		}
		internal static void Log(string log_)
		{
			if (_enableLog)
			{
				if (_delegateLog != null)
				{
					_delegateLog(LogType.Log, log_);
				}
				else
				{
					UnityEngine.Debug.Log(log_);
				}
			}
		}

		internal static void Warning(string log_)
		{
			if (_enableLog)
			{
				if (_delegateLog != null)
				{
					_delegateLog(LogType.Warning, log_);
				}
				else
				{
					UnityEngine.Debug.LogWarning(log_);
				}
			}
		}

		internal static void Error(string log_)
		{
			if (_enableLog)
			{
				if (_delegateLog != null)
				{
					_delegateLog(LogType.Error, log_);
				}
				else
				{
					UnityEngine.Debug.LogError(log_);
				}
			}
		}

		public static bool enableLog { get { return _enableLog; } set { _enableLog = value; } }
		/// <summary>
		/// When set, replaces the Unity console for all three severities; enableLog still has to be
		/// true.
		/// </summary>
		public static Action<LogType,string> delegateLog { get { return _delegateLog; } set { _delegateLog = value; } }
	}
}
