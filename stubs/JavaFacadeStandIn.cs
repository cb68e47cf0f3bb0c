// Stand-in for the Java side on an Android device (com.ralbeza.movietexture.Facade), which these
// machines lack: it answers every method that AndroidPlayer calls, keeps the state of each native
// texture ID and replies in JSON through the proxy's OnResponse. A load is SUCCESS when the file
// exists (a relative path under the StreamingAssets folder, an absolute one as it is); every
// movie that loads has the length the stand-in was given.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace RalneRia.MovieTexture.Stubs
{
	public class JavaFacadeStandIn : IJavaObject
	{
		public readonly Dictionary<Int32, StandInMovie> movies = new Dictionary<Int32, StandInMovie>();

		private readonly String _streamingAssetsPath;
		private readonly Int32 _durationMS;
		private RalneRiaMovieTextureJavaProxy _proxy = null;

		public JavaFacadeStandIn(String streamingAssetsPath_, Int32 durationMS_)
		{
			_streamingAssetsPath = streamingAssetsPath_;
			_durationMS = durationMS_;
		}

		public void Call(String methodName_, params object[] args_)
		{
			Call<object>(methodName_, args_);
		}

		/// <summary>
		/// An unknown method, or an ID that was never bound, throws, as Java would.
		/// </summary>
		public T Call<T>(String methodName_, params object[] args_)
		{
			if (methodName_ == "Initialize")
			{
				_proxy = (RalneRiaMovieTextureJavaProxy)args_[0];
				return default(T);
			}
			var nativeTextureID = (Int32)args_[0];
			if (methodName_ == "BindTexture")
			{
				movies[nativeTextureID] = new StandInMovie();
				return default(T);
			}
			var movie = movies[nativeTextureID];
			switch (methodName_)
			{
				case "LoadAsync":
					_Load(nativeTextureID, movie, Path.Join(_streamingAssetsPath, (String)args_[1]));
					break;
				case "LoadAsyncAtAbsolutePath":
					_Load(nativeTextureID, movie, (String)args_[1]);
					break;
				case "Play":
					movie.Play(completedType_ => _Reply(new { MethodIDType = AndroidDefine.MethodIDType.AU_PLAY_COMPLETED, NativeTextureID = nativeTextureID, CompletedType = completedType_ }));
					break;
				case "Stop":
					movie.Stop();
					break;
				case "Pause":
					movie.Pause();
					break;
				case "Resume":
					movie.Resume();
					break;
				case "SeekTo":
					movie.positionMS = Math.Clamp((Int32)args_[1], 0, movie.durationMS);
					break;
				case "SetVolume":
					movie.volume = (Single)args_[1];
					break;
				case "Set3DSoundVolumeMag":
					movie.volumeMagByDistance = (Single)args_[1];
					movie.normalizedAudioPan = (Single)args_[2];
					break;
				case "SetEnable3DSound":
					movie.enable3DSound = (Boolean)args_[1];
					break;
				case "SetLooping":
					movie.looping = (Boolean)args_[1];
					break;
				case "RenderObject":
					movie.NextFrame();
					break;
				case "IsPlaying":
					return (T)(object)movie.playing;
				case "IsPaused":
					return (T)(object)movie.paused;
				case "IsLooping":
					return (T)(object)movie.looping;
				case "GetDuration":
					return (T)(object)movie.durationMS;
				case "GetCurrentPosition":
					return (T)(object)movie.positionMS;
				default:
					throw new MissingMethodException("com.ralbeza.movietexture.Facade", methodName_);
			}
			return default(T);
		}

		private void _Load(Int32 nativeTextureID_, StandInMovie movie_, String path_)
		{
			var result = File.Exists(path_) ? AndroidDefine.ResultType.SUCCESS : AndroidDefine.ResultType.FAILED_FILE_NOT_EXIST;
			movie_.Load(result == AndroidDefine.ResultType.SUCCESS ? _durationMS : 0, () => _Reply(new { MethodIDType = AndroidDefine.MethodIDType.AU_RESPONSE_LOAD_ASYNC, NativeTextureID = nativeTextureID_, Result = result, ResultDescription = path_ }));
		}

		/// <summary>
		/// Enums are written as their numbers, as the Java side sends them.
		/// </summary>
		private void _Reply(object reply_)
		{
			_proxy.OnResponse(JsonSerializer.Serialize(reply_));
		}
	}
}
