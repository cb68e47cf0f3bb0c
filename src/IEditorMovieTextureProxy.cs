using System;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	/// <summary>
	/// The editor's own movie playback, handed in by the component's subclass. Everything is keyed
	/// by native texture ID.
	/// </summary>
	public interface IEditorMovieTextureProxy
	{
		void LoadAsync(Int32 nativeTextureID_, AbstractMovieTextureComponent.DelegateOnLoadCompleted delegateCompleted_);
		void Play(Int32 nativeTextureID_, AbstractMovieTextureComponent.DelegateOnPlayCompleted delegateCompleted_);
		void Stop(Int32 nativeTextureID_);
		void Pause(Int32 nativeTextureID_);
		void Resume(Int32 nativeTextureID_);
		void BindRenderTarget(Int32 nativeTextureID_, AbstractMovieTextureComponent ownedMovieTextureComponent_, Material targetMaterial_);
		void SetVolume(Int32 nativeTextureID_, Single normalizedVolume_);
		void SetLooping(Int32 nativeTextureID_, Boolean loop_);
		Int32 GetDuration(Int32 nativeTextureID_);
		Int32 GetCurrentPosition(Int32 nativeTextureID_);
		bool IsPlaying(Int32 nativeTextureID_);
		bool IsPaused(Int32 nativeTextureID_);
		bool IsLooping(Int32 nativeTextureID_);
	}
}
