/*
 * Forwards playback requests for movie textures to a Java-side object on Android and turns its
 * asynchronous JSON replies back into C# callbacks. Initialize gives the Java proxy singleton a
 * facade class name and _HandleOnResponse. Until that proxy holds a Java object, every method here
 * does nothing or returns the base default. LoadAsync, LoadAsyncAtAbsolutePath and Play store
 * their callback per ID before calling Java. _HandleOnResponse later looks the callback up by the
 * ID in the reply, removes it and invokes it.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	internal class AndroidPlayer : AbstractPlayer
	{
		/// <summary>
		/// Holds one pending callback per ID. An entry is removed when its reply arrives, before
		/// its callback runs.
		/// </summary>
		private Dictionary<Int32, DelegateOnLoadCompleted> _loadCompletedDelegateDic = new Dictionary<int, DelegateOnLoadCompleted>();
		/// <summary>
		/// Pending play-completion callbacks, one per ID. Dictionary.Add in Play throws if an ID
		/// already has one waiting, and only an AU_PLAY_COMPLETED reply for that ID clears it.
		/// </summary>
		private Dictionary<Int32, DelegateOnPlayCompleted> _playCompletedDelegateDic = new Dictionary<int, DelegateOnPlayCompleted>();


		public AndroidPlayer()
		{

		}

		public override void Initialize(IJavaObject javaObject_, IEditorMovieTextureProxy editorMovieTexture_)
		{
			DLog.Log(string.Format("AndroidPlayer::Initialize(javaObject:{0})",javaObject_));
			// Routes the proxy's own log output through DLog, so it obeys the same enable switch
			// and custom sink.
			RalneRiaMovieTextureJavaProxy.Instance().RegisterDelegateLog(DLog.Log);
			// Registers _HandleOnResponse as the sink for each JSON reply the Java side sends
			// back.
			RalneRiaMovieTextureJavaProxy.Instance().Initialize(javaObject_, "com.ralbeza.movietexture.Facade", _HandleOnResponse);
		}

		public override void Terminate()
		{
			DLog.Log(string.Format("AndroidPlayer::Terminate()"));
			RalneRiaMovieTextureJavaProxy.Instance().Terminate();
		}

		public override Texture CreateTexture(Texture originalTexture_, Int32 width_, Int32 height_)
		{
			// Ignores originalTexture_ and allocates a new RGBA32 Texture2D of width_ by height_
			// with no mip chain, unlike the base, which returns the original.
			return new Texture2D(width_,height_,TextureFormat.RGBA32,false);
		}

		public override void BindRenderTarget(Int32 nativeTextureID_, AbstractMovieTextureComponent ownedMovieTextureComponent_, Material targetMaterial_)
		{
			DLog.Log(string.Format("AndroidPlayer::BindRenderTarget(Material:{0})",targetMaterial_));
			// Only the ID reaches Java. The material serves just as a guard here, so a null
			// material skips binding, and the component is not used.
			if (null != targetMaterial_ && RalneRiaMovieTextureJavaProxy.Instance().javaObject != null )
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("BindTexture",nativeTextureID_);
			}
		}

		public override void LoadAsync(Int32 nativeTextureID_, String fullPathRelativeToTheStreamingAssets_,
			DelegateOnLoadCompleted delegateCompleted_)
		{
			DLog.Log(string.Format("AndroidPlayer::LoadAsync(nativeTextureID_:{0}, path:{1})",nativeTextureID_,fullPathRelativeToTheStreamingAssets_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				// The callback is stored before the Java call so that a reply, however soon it
				// comes, finds it. Add throws if a load for this ID is still pending.
				_loadCompletedDelegateDic.Add(nativeTextureID_,delegateCompleted_);
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("LoadAsync", nativeTextureID_,fullPathRelativeToTheStreamingAssets_);
			}
		}

		public override void LoadAsyncAtAbsolutePath(Int32 nativeTextureID_, String fullPath_, DelegateOnLoadCompleted delegateCompleted_)
		{
			DLog.Log(string.Format("AndroidPlayer::LoadAsyncAtAbsolutePath(nativeTextureID_:{0}, path:{1})",nativeTextureID_,fullPath_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				_loadCompletedDelegateDic.Add(nativeTextureID_,delegateCompleted_);
				// Same flow as LoadAsync, but the path is passed to Java unchanged as an absolute
				// path rather than one under StreamingAssets.
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("LoadAsyncAtAbsolutePath", nativeTextureID_,fullPath_);
			}
		}

		public override void Play(Int32 nativeTextureID_,DelegateOnPlayCompleted delegateCompleted_)
		{
			DLog.Log(string.Format("AndroidPlayer::Play(nativeTextureID_:{0})",nativeTextureID_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				// Registered before the call for the same reason as in LoadAsync; the
				// AU_PLAY_COMPLETED reply consumes it.
				_playCompletedDelegateDic.Add(nativeTextureID_,delegateCompleted_);

				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("Play",nativeTextureID_);
			}
		}

		public override void Stop(Int32 nativeTextureID_)
		{
			DLog.Log(string.Format("AndroidPlayer::Stop(nativeTextureID_:{0})",nativeTextureID_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("Stop",nativeTextureID_);
			}
			// Drops a pending load callback even when the Java object is gone. A late load reply
			// for this ID is then ignored, and a new load on the ID can register again.
			_loadCompletedDelegateDic.Remove(nativeTextureID_);
		}

		public override void Pause(Int32 nativeTextureID_)
		{
			DLog.Log(string.Format("AndroidPlayer::Pause(nativeTextureID_:{0})",nativeTextureID_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("Pause",nativeTextureID_);
			}
		}

		public override void Resume(Int32 nativeTextureID_)
		{
			DLog.Log(string.Format("AndroidPlayer::Resume(nativeTextureID_:{0})",nativeTextureID_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("Resume",nativeTextureID_);
			}
		}

		public override void SeekTo(Int32 nativeTextureID_, Int32 timeMS_)
		{
			DLog.Log(string.Format("AndroidPlayer::SeekTo(nativeTextureID_:{0} time{1})",nativeTextureID_,timeMS_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("SeekTo",nativeTextureID_,timeMS_);
			}
		}

		public override void SetVolume(Int32 nativeTextureID_, Single normalizedVolume_)
		{
			DLog.Log(string.Format("AndroidPlayer::SetVolume(nativeTextureID_:{0} volume{1})",nativeTextureID_,normalizedVolume_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("SetVolume",nativeTextureID_,normalizedVolume_);
			}
		}

		public override void Set3DSoundVolumeMag(Int32 nativeTextureID_, Single volumeMagByDistance_, Single normalizedAudioPan_)
		{
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				// Forwards the distance-based volume magnitude and the pan as given, with no range
				// check on this side.
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("Set3DSoundVolumeMag",nativeTextureID_, volumeMagByDistance_, normalizedAudioPan_);
			}
		}

		public override void SetEnable3DSound(Int32 nativeTextureID_, Boolean enable_)
		{
			DLog.Log(string.Format("AndroidPlayer::SetEnable3DSound(nativeTextureID_:{0} enable{1})",nativeTextureID_,enable_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("SetEnable3DSound",nativeTextureID_,enable_);
			}
		}

		public override void SetLooping(Int32 nativeTextureID_, Boolean loop_)
		{
			DLog.Log(string.Format("AndroidPlayer::SetLooping(nativeTextureID_:{0} Loop{1})",nativeTextureID_,loop_));
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("SetLooping",nativeTextureID_,loop_);
			}
		}

		public override void RenderObject(Int32 nativeTextureID_)
		{
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call("RenderObject", nativeTextureID_);
			}
		}

		public override bool IsPlaying(Int32 nativeTextureID_)
		{
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				// Synchronous query answered directly by the Java object; without it, the base
				// default of false applies.
				return RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call<bool>("IsPlaying", nativeTextureID_);
			}
			return base.IsPlaying(nativeTextureID_);
		}

		public override bool IsPaused(Int32 nativeTextureID_)
		{
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				return RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call<bool>("IsPaused", nativeTextureID_);
			}
			return base.IsPaused(nativeTextureID_);
		}

		public override bool IsLooping(Int32 nativeTextureID_)
		{
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				return RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call<bool>("IsLooping", nativeTextureID_);
			}
			return base.IsPaused(nativeTextureID_);
		}

		public override Int32 GetDurationTimeMS(Int32 nativeTextureID_)
		{
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				// Returns the result of Java's GetDuration unchanged; with no Java object, the
				// base returns 0.
				return RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call<int>("GetDuration", nativeTextureID_);
			}
			return base.GetDurationTimeMS(nativeTextureID_);
		}

		public override Int32 GetCurrentTimeMS(Int32 nativeTextureID_)
		{
			if (RalneRiaMovieTextureJavaProxy.Instance().javaObject != null)
			{
				return RalneRiaMovieTextureJavaProxy.Instance().javaObject.Call<int>("GetCurrentPosition", nativeTextureID_);
			}
			return base.GetCurrentTimeMS(nativeTextureID_);
		}

		/// <summary>
		/// Handles one reply from Java. The JSON carries MethodIDType. Load replies add
		/// NativeTextureID, Result and ResultDescription, and play replies add NativeTextureID and
		/// CompletedType. Replies with any other method ID are logged and otherwise ignored.
		/// </summary>
		private void _HandleOnResponse(String jsonString_)
		{
			// Any exception, including one thrown by a user callback, is caught and reported
			// through DLog, so it goes unseen when logging is disabled.
			try
			{
				var responseJsonObject = JSON.Parse(jsonString_);
				if (null == responseJsonObject)
				{
					DLog.Error(string.Format("_HandleOnResponse JSON INVALID : {0}",jsonString_));
					return;
				}

				// The integer is cast straight to the enum; a value with no matching case passes
				// through the switch without effect.
				var methodIDType = (AndroidDefine.MethodIDType)responseJsonObject["MethodIDType"].AsInt;
				DLog.Log(string.Format("AndroidPlayer::_HandleOnResponse {0}",methodIDType.ToString()));

				switch (methodIDType)
				{
					case AndroidDefine.MethodIDType.AU_RESPONSE_LOAD_ASYNC:
					{
						var nativeTextureID = responseJsonObject["NativeTextureID"].AsInt;
						var androidResult = (AndroidDefine.ResultType)responseJsonObject["Result"].AsInt;
						AbstractMovieTextureComponent.ResultType movieTextureResult = _AndroidResultToMovieTextureResult(androidResult);
						string resultDescription = responseJsonObject["ResultDescription"];

						DelegateOnLoadCompleted loadCompletedDelegate = null;
						if (_loadCompletedDelegateDic.TryGetValue(nativeTextureID,out loadCompletedDelegate))
						{
							// The entry is removed before the callback runs, so the callback may
							// start another load on the same ID.
							_loadCompletedDelegateDic.Remove(nativeTextureID);
							loadCompletedDelegate(nativeTextureID, movieTextureResult, resultDescription);
						}
						break;
					}

					case AndroidDefine.MethodIDType.AU_PLAY_COMPLETED :
					{
						var nativeTextureID = responseJsonObject["NativeTextureID"].AsInt;
						// CompletedType is forwarded as a raw integer, with no conversion to an
						// enum.
						var completedType = responseJsonObject["CompletedType"].AsInt;

						DelegateOnPlayCompleted playCompletedDelegate = null;
						if (_playCompletedDelegateDic.TryGetValue(nativeTextureID, out playCompletedDelegate))
						{
							// Removed before invoking, as in the load case, so the callback can
							// start Play on the same ID again.
							_playCompletedDelegateDic.Remove(nativeTextureID);
							playCompletedDelegate(nativeTextureID, completedType);
						}
						break;
					}

				}
			}
			catch (Exception e_)
			{
				DLog.Error("_HandleOnResponse : " + e_.ToString());
			}
		}

		/// <summary>
		/// Maps each known Android result one to one. Any unrecognised code, for example a Result
		/// of 99 in the reply, becomes FAILED_EXCEPTION.
		/// </summary>
		private static AbstractMovieTextureComponent.ResultType _AndroidResultToMovieTextureResult(AndroidDefine.ResultType androidResult_)
		{
			switch (androidResult_)
			{
				case AndroidDefine.ResultType.SUCCESS:
					return AbstractMovieTextureComponent.ResultType.SUCCESS;

				case AndroidDefine.ResultType.FAILED_FILE_NOT_EXIST:
					return AbstractMovieTextureComponent.ResultType.FAILED_FILE_NOT_EXIST;

				case AndroidDefine.ResultType.FAILED_UNAVAILABLE_MEDIA_FORMAT:
					return AbstractMovieTextureComponent.ResultType.FAILED_UNAVAILABLE_MEDIA_FORMAT;

				case AndroidDefine.ResultType.FAILED_EXCEPTION:
					return AbstractMovieTextureComponent.ResultType.FAILED_EXCEPTION;
				default:
					return AbstractMovieTextureComponent.ResultType.FAILED_EXCEPTION;
			}
		}

	}
}
