using System;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	/// <summary>
	/// The start. Its subclass hands in the Java object (Android) or the editor proxy (elsewhere).
	/// One player serves every component of the app, each by its own native texture ID.
	/// </summary>
	public abstract class AbstractMovieTextureComponent : MonoBehaviour
	{
		/// <summary>
		/// In the tests, a reply "Result" of 0 arrives as SUCCESS, and a code outside this list (99
		/// in the tests) arrives as FAILED_EXCEPTION.
		/// </summary>
		public enum ResultType
		{
			SUCCESS,
			FAILED_FILE_NOT_EXIST,
			FAILED_UNAVAILABLE_MEDIA_FORMAT,
			FAILED_EXCEPTION,
			FAILED_NOT_SUPPORTED
		}

		/// <summary>
		/// Play() casts the player's Int32 by this order (0 is REACHED_END, 1 is STOPPED), so
		/// reordering changes what callers see.
		/// </summary>
		public enum CompletedType
		{
			REACHED_END,
			STOPPED
		}

		public delegate void DelegateOnLoadCompleted(Int32 nativeTextureID_, ResultType resultType_, String resultDescription_);

		public delegate void DelegateOnPlayCompleted(Int32 nativeTextureID_, CompletedType completedType_);

		/// <summary>
		/// This is shared by every component: the first Awake creates it and the first
		/// OnApplicationQuit clears it.
		/// </summary>
		private static AbstractPlayer _player = null;

		public Material targetMaterial = null;
		/// <summary>
		/// Read only in Awake, so set these before it runs.
		/// </summary>
		public Int32 width = 256;
		public Int32 height = 256;

		private Int32 _nativeTextureID = 0;

		protected abstract IJavaObject javaObject { get; }
		protected abstract IEditorMovieTextureProxy editorMovieTextureProxy { get; }

		private void Awake()
		{
			DLog.Log(string.Format("AbstractMovieTextureComponent::Awake(platform:{0})",Application.platform));
			// The platform is fixed by the first Awake; later components reuse that player
			// whatever the platform is by then.
			if (_player == null)
			{
				_player = Application.platform == RuntimePlatform.Android ? new AndroidPlayer() : new EditorPlayer();
				_player.Initialize(javaObject, editorMovieTextureProxy);
			}
			// On Android this gives a new texture, and in the editor it keeps the one passed in.
			// The ID is read afterwards so that it names the texture actually bound.
			targetMaterial.mainTexture = _player.CreateTexture(targetMaterial.mainTexture, width, height);
			_nativeTextureID = targetMaterial.mainTexture.GetNativeTextureID();
			_player.BindRenderTarget(_nativeTextureID, this, targetMaterial);
		}

		private void Update()
		{
			_player.RenderObject(_nativeTextureID);
		}

		private void OnDestroy()
		{
			// An earlier OnApplicationQuit may already have cleared the shared player.
			if (_player != null)
			{
				_player.Stop(_nativeTextureID);
			}
		}

		/// <summary>
		/// Every component receives it; the first one ends the shared player.
		/// </summary>
		private void OnApplicationQuit()
		{
			if (_player != null)
			{
				_player.Terminate();
				_player = null;
			}
		}

		/// <summary>
		/// Callable only between Awake and OnApplicationQuit, while the shared player exists.
		/// </summary>
		public void LoadAsync(String fullPathRelativeToTheStreamingAssets_, DelegateOnLoadCompleted delegateCompleted_)
		{
			_player.LoadAsync(_nativeTextureID, fullPathRelativeToTheStreamingAssets_, delegateCompleted_.Invoke);
		}

		public void LoadAsyncAtAbsolutePath(String fullPath_, DelegateOnLoadCompleted delegateCompleted_)
		{
			_player.LoadAsyncAtAbsolutePath(_nativeTextureID, fullPath_, delegateCompleted_.Invoke);
		}

		public void Play(DelegateOnPlayCompleted delegateCompleted_)
		{
			// The player reports the completion as an Int32, and this maps it onto CompletedType.
			_player.Play(_nativeTextureID, (nativeTextureID_, completedType_) => delegateCompleted_(nativeTextureID_, (CompletedType)completedType_));
		}

		public void Stop()
		{
			_player.Stop(_nativeTextureID);
		}

		public void Pause()
		{
			_player.Pause(_nativeTextureID);
		}

		public void Resume()
		{
			_player.Resume(_nativeTextureID);
		}

		public void SeekTo(Int32 timeMS_)
		{
			_player.SeekTo(_nativeTextureID, timeMS_);
		}

		public void SetVolume(Single normalizedVolume_)
		{
			_player.SetVolume(_nativeTextureID, normalizedVolume_);
		}

		public void Set3DSoundVolumeMag(Single volumeMagByDistance_, Single normalizedAudioPan_)
		{
			_player.Set3DSoundVolumeMag(_nativeTextureID, volumeMagByDistance_, normalizedAudioPan_);
		}

		public void SetEnable3DSound(Boolean enable_)
		{
			_player.SetEnable3DSound(_nativeTextureID, enable_);
		}

		public void SetLooping(Boolean loop_)
		{
			_player.SetLooping(_nativeTextureID, loop_);
		}

		public bool IsPlaying()
		{
			return _player.IsPlaying(_nativeTextureID);
		}

		public bool IsPaused()
		{
			return _player.IsPaused(_nativeTextureID);
		}

		public bool IsLooping()
		{
			return _player.IsLooping(_nativeTextureID);
		}

		public Int32 GetDurationTimeMS()
		{
			return _player.GetDurationTimeMS(_nativeTextureID);
		}

		public Int32 GetCurrentTimeMS()
		{
			return _player.GetCurrentTimeMS(_nativeTextureID);
		}
	}
}
