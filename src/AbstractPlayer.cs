/*
 * Defines the common playback interface for movie textures, with every operation keyed by an
 * integer native texture ID. Each member is virtual and does nothing by default: queries report
 * false or zero, and CreateTexture hands back the texture it was given, so a subclass overrides
 * only what its platform supports. Load and play results come back later through the two delegate
 * types rather than as return values.
 */
using System;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	internal abstract class AbstractPlayer
	{
		/// <summary>
		/// Called once a load for the given ID finishes, with the outcome and a text description of
		/// it.
		/// </summary>
		public delegate void DelegateOnLoadCompleted(Int32 nativeTextureID_, AbstractMovieTextureComponent.ResultType resultType_, string resultDescription_);

		/// <summary>
		/// Reports the end of playback. The completed type travels as a plain integer, so a value
		/// read from a JSON reply and a cast enum value can both be passed.
		/// </summary>
		public delegate void DelegateOnPlayCompleted(Int32 nativeTextureID_, Int32 completedType_);

		protected AbstractPlayer()
		{
		}

		/// <summary>
		/// Receives both a Java object and an editor proxy; AndroidPlayer uses only the first and
		/// EditorPlayer only the second.
		/// </summary>
		public virtual void Initialize(IJavaObject javaObject_,IEditorMovieTextureProxy editorMovieTexture_){}
		public virtual void Terminate(){}

		public virtual void LoadAsync(Int32 nativeTextureID_, String fullPathRelativeToTheStreamingAssets_, DelegateOnLoadCompleted delegateCompleted_)
		{}

		public virtual void LoadAsyncAtAbsolutePath(Int32 nativeTextureID_, String fullPath_, DelegateOnLoadCompleted delegateCompleted_)
		{}

		public virtual void Play(Int32 nativeTextureID_,DelegateOnPlayCompleted delegateCompleted_)
		{}

		public virtual  void Stop(Int32 nativeTextureID_)
		{}

		public virtual  void Pause(Int32 nativeTextureID_)
		{}

		public virtual  void Resume(Int32 nativeTextureID_)
		{}

		public virtual void SeekTo(Int32 nativeTextureID_, Int32 timeMS_)
		{}

		public virtual void SetVolume(Int32 nativeTextureID_, Single normalizedVolume_)
		{}

		public virtual void Set3DSoundVolumeMag(Int32 nativeTextureID_, Single volumeMagByDistance_, Single normalizedAudioPan_)
		{}

		public virtual void SetEnable3DSound(Int32 nativeTextureID_, Boolean enable_)
		{}

		public virtual void SetLooping(Int32 nativeTextureID_, Boolean loop_)
		{}

		public virtual void BindRenderTarget(Int32 nativeTextureID_, AbstractMovieTextureComponent ownedMovieTextureComponent_, Material targetMaterial_)
		{}

		public virtual void RenderObject(Int32 nativeTextureID_)
		{}

		public virtual bool IsPlaying(Int32 nativeTextureID_)
		{ return false; }

		public virtual  bool IsPaused(Int32 nativeTextureID_)
		{ return false; }

		public virtual bool IsLooping(Int32 nativeTextureID_)
		{ return false; }

		public virtual Int32 GetDurationTimeMS(Int32 nativeTextureID_)
		{ return 0; }

		public virtual Int32 GetCurrentTimeMS(Int32 nativeTextureID_)
		{ return 0; }

		/// <summary>
		/// The base keeps the given texture and ignores the size arguments.
		/// </summary>
		public virtual Texture CreateTexture(Texture originalTexture_, Int32 width_, Int32 height_)
		{ return originalTexture_; }

	}
}
