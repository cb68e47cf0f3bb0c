/*
 * Stands in for the native player inside the editor. It forwards calls to an
 * IEditorMovieTextureProxy given at Initialize and reports completion through per-ID callback
 * dictionaries, as the Android path does. When no proxy is set, loads fail at once with
 * FAILED_EXCEPTION, queries return false or zero, and the other calls do nothing. Absolute-path
 * loads always fail as not supported. Members not overridden here, such as the 3D sound calls,
 * RenderObject and CreateTexture, keep the base behaviour.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	internal class EditorPlayer : AbstractPlayer
	{
		private IEditorMovieTextureProxy _editorMovieTexture;
		/// <summary>
		/// Pending load callbacks keyed by ID; an entry is cleared by its completion or by Stop.
		/// </summary>
		private Dictionary<Int32,DelegateOnLoadCompleted> _loadCompletedDelegateDic = new Dictionary<int, DelegateOnLoadCompleted>();
		private Dictionary<Int32,DelegateOnPlayCompleted> _playCompletedDelegateDic = new Dictionary<int, DelegateOnPlayCompleted>();

		public EditorPlayer()
		{
		}

		public override void Initialize(IJavaObject javaObject_,IEditorMovieTextureProxy editorMovieTexture_)
		{
			// The Java object is not used here; only the editor proxy matters, and it may be null.
			_editorMovieTexture = editorMovieTexture_;
		}

		public override  void LoadAsync(Int32 nativeTextureID_, String fullPathRelativeToTheStreamingAssets_,DelegateOnLoadCompleted delegateCompleted_)
		{
			DLog.Log(string.Format("DefaultPlayer::LoadAsync(nativeTextureID_:{0}, path:{1})",nativeTextureID_,fullPathRelativeToTheStreamingAssets_));
			// Registered first so that the synchronous failure path below, or a proxy that
			// completes at once, can find the callback. Add throws if this ID already has a load
			// pending.
			_loadCompletedDelegateDic.Add(nativeTextureID_,delegateCompleted_);

			if (_editorMovieTexture != null)
			{
				_editorMovieTexture.LoadAsync(nativeTextureID_,_HandleOnLoadCompleted);
			}
			else
			{
				// Without a proxy, the caller's callback runs before LoadAsync returns, with
				// FAILED_EXCEPTION.
				_HandleOnLoadCompleted(nativeTextureID_, AbstractMovieTextureComponent.ResultType.FAILED_EXCEPTION, "IEditorMovieTexture == NULL");
			}
		}

		public override void LoadAsyncAtAbsolutePath(Int32 nativeTextureID_, String fullPath_, DelegateOnLoadCompleted delegateCompleted_)
		{
			_loadCompletedDelegateDic.Add(nativeTextureID_,delegateCompleted_);
			// Always completes synchronously with FAILED_NOT_SUPPORTED. The callback is registered
			// only so that _HandleOnLoadCompleted can find it, remove it and invoke it.
			_HandleOnLoadCompleted(nativeTextureID_, AbstractMovieTextureComponent.ResultType.FAILED_NOT_SUPPORTED, "LoadAsyncAtAbsolutePath support only mobile");
		}

		/// <summary>
		/// The entry is removed before the callback, so the callback may start another load on the
		/// same ID.
		/// </summary>
		private void _HandleOnLoadCompleted(Int32 nativeTextureID_, AbstractMovieTextureComponent.ResultType resultType_,String description_)
		{

			DelegateOnLoadCompleted loadCompletedDelegate = null;
			if (_loadCompletedDelegateDic.TryGetValue(nativeTextureID_,out loadCompletedDelegate))
			{
				_loadCompletedDelegateDic.Remove(nativeTextureID_);
				loadCompletedDelegate(nativeTextureID_,resultType_,description_);
			}
		}

		public override void Play(Int32 nativeTextureID_,DelegateOnPlayCompleted delegateCompleted_)
		{
			DLog.Log(string.Format("DefaultPlayer::Play(nativeTextureID_:{0})",nativeTextureID_));

			// Stays registered until the proxy reports completion; with no proxy, nothing reports,
			// so the entry remains.
			_playCompletedDelegateDic.Add(nativeTextureID_,delegateCompleted_);

			if (_editorMovieTexture != null)
			{
				_editorMovieTexture.Play(nativeTextureID_, _HandleOnPlayCompleted);
			}
		}

		/// <summary>
		/// Casts the enum to Int32, so that callers get the same delegate signature as on Android.
		/// </summary>
		private void _HandleOnPlayCompleted(Int32 nativeTextureID_, AbstractMovieTextureComponent.CompletedType playCompletedType_)
		{
			DelegateOnPlayCompleted playCompletedDelegate = null;
			if (_playCompletedDelegateDic.TryGetValue(nativeTextureID_, out playCompletedDelegate))
			{
				_playCompletedDelegateDic.Remove(nativeTextureID_);
				playCompletedDelegate(nativeTextureID_, (Int32)playCompletedType_);
			}
		}

		public override void Stop(Int32 nativeTextureID_)
		{
			DLog.Log(string.Format("DefaultPlayer::Stop(nativeTextureID:{0})",nativeTextureID_));

			if (_editorMovieTexture != null)
			{
				_editorMovieTexture.Stop(nativeTextureID_);
			}
			// Only the pending load callback is dropped; the play callback stays until its
			// completion arrives.
			_loadCompletedDelegateDic.Remove(nativeTextureID_);
		}

		public override void BindRenderTarget(Int32 nativeTextureID_, AbstractMovieTextureComponent ownedMovieTextureComponent_, Material targetMaterial_)
		{
			DLog.Log(string.Format("DefaultPlayer::BindTexture(nativeTextureID:{0})",nativeTextureID_));

			if (_editorMovieTexture != null)
			{
				// Unlike the Android path, the component and material are passed through to the
				// proxy.
				_editorMovieTexture.BindRenderTarget(nativeTextureID_,ownedMovieTextureComponent_,targetMaterial_);
			}

		}

		public override  void Pause(Int32 nativeTextureID_)
		{
			DLog.Log(string.Format("DefaultPlayer::Pause(nativeTextureID:{0})",nativeTextureID_));

			if (_editorMovieTexture != null)
			{
				_editorMovieTexture.Pause(nativeTextureID_);
			}
		}

		public override  void Resume(Int32 nativeTextureID_)
		{
			DLog.Log(string.Format("DefaultPlayer::Resume(nativeTextureID:{0})",nativeTextureID_));

			if (_editorMovieTexture != null)
			{
				_editorMovieTexture.Resume(nativeTextureID_);
			}
		}

		public override void SeekTo(Int32 nativeTextureID_, Int32 timeMS_)
		{
			DLog.Log(string.Format("DefaultPlayer::SeekTo(nativeTextureID:{0} time{1})",nativeTextureID_,timeMS_));

		}

		public override void SetVolume(Int32 nativeTextureID_, Single normalizeVolume_)
		{
			DLog.Log(string.Format("DefaultPlayer::SetVolume(nativeTextureID:{0} volume{1})",nativeTextureID_,normalizeVolume_));

			if (_editorMovieTexture != null)
			{
				// The normalized volume reaches the proxy unchanged.
				_editorMovieTexture.SetVolume(nativeTextureID_,normalizeVolume_);
			}
		}


		public override  void SetLooping(Int32 nativeTextureID_, Boolean loop_)
		{
			DLog.Log(string.Format("DefaultPlayer::SetLooping(nativeTextureID:{0} Loop{1})",nativeTextureID_,loop_));

			if (_editorMovieTexture != null)
			{
				_editorMovieTexture.SetLooping(nativeTextureID_,loop_);
			}
		}

		public override Int32 GetDurationTimeMS(Int32 nativeTextureID_)
		{
			if (_editorMovieTexture != null)
			{
				// Proxy values are returned unchanged; with no proxy, the result is 0.
				return _editorMovieTexture.GetDuration(nativeTextureID_);
			}
			return 0;
		}

		public override Int32 GetCurrentTimeMS(Int32 nativeTextureID_)
		{
			if (_editorMovieTexture != null)
			{
				return _editorMovieTexture.GetCurrentPosition(nativeTextureID_);
			}
			return 0;
		}

		/// <summary>
		/// Returns false when no proxy is set, matching the base default.
		/// </summary>
		public override bool IsPlaying(Int32 nativeTextureID_)
		{
			if (_editorMovieTexture != null)
			{
				return _editorMovieTexture.IsPlaying(nativeTextureID_);
			}
			return false;
		}

		public override  bool IsPaused(Int32 nativeTextureID_)
		{
			if (_editorMovieTexture != null)
			{
				return _editorMovieTexture.IsPaused(nativeTextureID_);
			}
			return false;
		}

		public override bool IsLooping(Int32 nativeTextureID_)
		{
			if (_editorMovieTexture != null)
			{
				return _editorMovieTexture.IsLooping(nativeTextureID_);
			}
			return false;
		}
	}
}
