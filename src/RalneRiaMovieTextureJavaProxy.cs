using System;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	/// <summary>
	/// Holds the one Java object of the app and hands every reply of the Java side, sent to
	/// OnResponse, to the handler given at Initialize.
	/// </summary>
	public class RalneRiaMovieTextureJavaProxy
	{
		private static RalneRiaMovieTextureJavaProxy _instance = null;

		private IJavaObject _javaObject = null;
		private Action<String> _delegateOnResponse = null;
		private Action<LogType,String> _delegateLog = null;

		private RalneRiaMovieTextureJavaProxy()
		{
		}

		internal static RalneRiaMovieTextureJavaProxy Instance()
		{
			if (_instance == null)
			{
				_instance = new RalneRiaMovieTextureJavaProxy();
			}
			return _instance;
		}

		internal IJavaObject javaObject { get { return _javaObject; } }

		internal void RegisterDelegateLog(Action<LogType,String> delegateLog_)
		{
			_delegateLog = delegateLog_;
		}

		/// <summary>
		/// Hands this proxy to the Java object, so that the Java side knows where to reply.
		/// </summary>
		internal void Initialize(IJavaObject javaObject_, String className_, Action<String> delegateOnResponse_)
		{
			_Log(string.Format("RalneRiaMovieTextureJavaProxy::Initialize(className:{0})",className_));
			_javaObject = javaObject_;
			_delegateOnResponse = delegateOnResponse_;
			if (_javaObject != null)
			{
				_javaObject.Call("Initialize", this);
			}
		}

		internal void Terminate()
		{
			_Log(string.Format("RalneRiaMovieTextureJavaProxy::Terminate()"));
			_javaObject = null;
			_delegateOnResponse = null;
		}

		/// <summary>
		/// Called by the Java side with each JSON reply.
		/// </summary>
		public void OnResponse(String json_)
		{
			_Log(string.Format("RalneRiaMovieTextureJavaProxy::OnResponse({0})",json_));
			if (_delegateOnResponse != null)
			{
				_delegateOnResponse(json_);
			}
		}

		private void _Log(String log_)
		{
			if (_delegateLog != null)
			{
				_delegateLog(LogType.Log, log_);
			}
		}
	}
}
