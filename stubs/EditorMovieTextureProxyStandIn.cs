// Stand-in for the editor's own movie playback (the host's renderer, which is not rebuilt): an
// IEditorMovieTextureProxy that keeps the state of each bound native texture ID and decodes
// nothing. A load succeeds for a bound ID, with the length the stand-in was given, and fails for
// one that never was. The host runs it once a frame through Update.
using System;
using System.Collections.Generic;
using UnityEngine;
using ResultType = RalneRia.MovieTexture.AbstractMovieTextureComponent.ResultType;

namespace RalneRia.MovieTexture.Stubs
{
	public class EditorMovieTextureProxyStandIn : IEditorMovieTextureProxy
	{
		private readonly Dictionary<Int32, StandInMovie> _movies = new Dictionary<Int32, StandInMovie>();
		private readonly Int32 _durationMS;

		public EditorMovieTextureProxyStandIn(Int32 durationMS_)
		{
			_durationMS = durationMS_;
		}

		public void Update()
		{
			foreach (var movie in _movies.Values)
			{
				movie.NextFrame();
			}
		}

		public void BindRenderTarget(Int32 nativeTextureID_, AbstractMovieTextureComponent ownedMovieTextureComponent_, Material targetMaterial_)
		{
			_movies[nativeTextureID_] = new StandInMovie();
		}

		public void LoadAsync(Int32 nativeTextureID_, AbstractMovieTextureComponent.DelegateOnLoadCompleted delegateCompleted_)
		{
			StandInMovie movie;
			if (_movies.TryGetValue(nativeTextureID_, out movie))
			{
				movie.Load(_durationMS, () => delegateCompleted_(nativeTextureID_, ResultType.SUCCESS, "bound"));
			}
			else
			{
				delegateCompleted_(nativeTextureID_, ResultType.FAILED_FILE_NOT_EXIST, "never bound");
			}
		}

		public void Play(Int32 nativeTextureID_, AbstractMovieTextureComponent.DelegateOnPlayCompleted delegateCompleted_)
		{
			_movies[nativeTextureID_].Play(completedType_ => delegateCompleted_(nativeTextureID_, completedType_));
		}

		public void Stop(Int32 nativeTextureID_)
		{
			_movies[nativeTextureID_].Stop();
		}

		public void Pause(Int32 nativeTextureID_)
		{
			_movies[nativeTextureID_].Pause();
		}

		public void Resume(Int32 nativeTextureID_)
		{
			_movies[nativeTextureID_].Resume();
		}

		public void SetVolume(Int32 nativeTextureID_, Single normalizedVolume_)
		{
			_movies[nativeTextureID_].volume = normalizedVolume_;
		}

		public void SetLooping(Int32 nativeTextureID_, Boolean loop_)
		{
			_movies[nativeTextureID_].looping = loop_;
		}

		public Int32 GetDuration(Int32 nativeTextureID_)
		{
			return _movies[nativeTextureID_].durationMS;
		}

		public Int32 GetCurrentPosition(Int32 nativeTextureID_)
		{
			return _movies[nativeTextureID_].positionMS;
		}

		public bool IsPlaying(Int32 nativeTextureID_)
		{
			return _movies[nativeTextureID_].playing;
		}

		public bool IsPaused(Int32 nativeTextureID_)
		{
			return _movies[nativeTextureID_].paused;
		}

		public bool IsLooping(Int32 nativeTextureID_)
		{
			return _movies[nativeTextureID_].looping;
		}
	}
}
