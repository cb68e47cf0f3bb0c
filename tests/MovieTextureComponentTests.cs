using System;
using System.Collections.Generic;
using System.IO;
using RalneRia.MovieTexture.Example;
using RalneRia.MovieTexture.Stubs;
using UnityEngine;
using Xunit;
using CompletedType = RalneRia.MovieTexture.AbstractMovieTextureComponent.CompletedType;
using ResultType = RalneRia.MovieTexture.AbstractMovieTextureComponent.ResultType;

namespace RalneRia.MovieTexture.Tests
{
	/// <summary>
	/// The component's start and public calls, through the example's subclass.
	/// </summary>
	public class MovieTextureComponentTests : IDisposable
	{
		private const Int32 FRAME_MS = StandInMovie.FRAME_MS;
		private readonly String _movie = Path.GetTempFileName();
		/// <summary>
		/// The duration is two frames, so the second Update after Play reaches the end.
		/// </summary>
		private readonly JavaFacadeStandIn _javaObject = new JavaFacadeStandIn(Path.GetTempPath(), 2 * FRAME_MS);
		private readonly EditorMovieTextureProxyStandIn _editorMovieTextureProxy = new EditorMovieTextureProxyStandIn(2 * FRAME_MS);
		/// <summary>
		/// Kept so the tests can check whether Awake replaced the texture.
		/// </summary>
		private readonly Texture _originalTexture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
		private readonly List<String> _replies = new List<String>();
		private ExampleMovieTextureComponent _component;

		private Int32 _Awake(RuntimePlatform platform_)
		{
			Application.platform = platform_;
			_component = new ExampleMovieTextureComponent(_javaObject, _editorMovieTextureProxy);
			_component.targetMaterial = new Material();
			_component.targetMaterial.mainTexture = _originalTexture;
			_component.SendMessage("Awake");
			// The native ID of the texture actually bound is returned.
			return _component.targetMaterial.mainTexture.GetNativeTextureID();
		}

		public void Dispose()
		{
			// The static player must be cleared so that the next test's Awake creates one for its
			// own platform.
			_component.SendMessage("OnApplicationQuit");
		}

		private void _OnLoadCompleted(Int32 nativeTextureID_, ResultType resultType_, String resultDescription_)
		{
			_replies.Add(resultType_ + " " + resultDescription_);
		}

		private void _OnPlayCompleted(Int32 nativeTextureID_, CompletedType completedType_)
		{
			_replies.Add(completedType_.ToString());
		}

		private void _LoadAndPlay()
		{
			// A relative name is used; the reply's description is the full path, as the asserts
			// expect.
			_component.LoadAsync(Path.GetFileName(_movie), _OnLoadCompleted);
			// On Android the load reply arrives only during Update.
			_component.SendMessage("Update");
			_component.Play(_OnPlayCompleted);
		}

		[Fact]
		public void StartBindsANewTextureRendersItEachFrameAndEndsCleanly()
		{
			var nativeTextureID = _Awake(RuntimePlatform.Android);
			Assert.NotSame(_originalTexture, _component.targetMaterial.mainTexture);
			Assert.True(_javaObject.movies.ContainsKey(nativeTextureID));

			_LoadAndPlay();
			_component.SendMessage("Update");
			// One Update after Play advances one frame.
			Assert.Equal(FRAME_MS, _component.GetCurrentTimeMS());

			// OnDestroy reports STOPPED, and OnApplicationQuit detaches the Java object from the
			// proxy.
			_component.SendMessage("OnDestroy");
			_component.SendMessage("OnApplicationQuit");
			Assert.Equal(new[] { "SUCCESS " + _movie, "STOPPED" }, _replies);
			Assert.Null(RalneRiaMovieTextureJavaProxy.Instance().javaObject);
		}

		[Fact]
		public void LoadPlayAndQueriesFollowTheMovieToItsEnd()
		{
			_Awake(RuntimePlatform.Android);
			_LoadAndPlay();
			Assert.True(_component.IsPlaying());
			Assert.Equal(2 * FRAME_MS, _component.GetDurationTimeMS());

			_component.SendMessage("Update");
			Assert.Equal(FRAME_MS, _component.GetCurrentTimeMS());
			_component.SendMessage("Update");
			// The second frame reaches the two-frame end.
			Assert.False(_component.IsPlaying());
			Assert.Equal(new[] { "SUCCESS " + _movie, "REACHED_END" }, _replies);
		}

		[Fact]
		public void LoadAtAnAbsolutePathReachesTheJavaSide()
		{
			_Awake(RuntimePlatform.Android);
			_component.LoadAsyncAtAbsolutePath(_movie, _OnLoadCompleted);
			_component.SendMessage("Update");

			Assert.Equal(new[] { "SUCCESS " + _movie }, _replies);
		}

		[Fact]
		public void StopDropsAPendingLoadAndPauseHoldsTheTime()
		{
			_Awake(RuntimePlatform.Android);
			_component.LoadAsync(Path.GetFileName(_movie), _OnLoadCompleted);
			// Stop before any Update drops the pending load reply.
			_component.Stop();
			_component.SendMessage("Update");
			Assert.Empty(_replies);

			_LoadAndPlay();
			_component.Pause();
			_component.SendMessage("Update");
			Assert.True(_component.IsPaused());
			// While paused, an Update leaves the time at 0.
			Assert.Equal(0, _component.GetCurrentTimeMS());
			_component.Resume();
			_component.SendMessage("Update");
			Assert.Equal(FRAME_MS, _component.GetCurrentTimeMS());
		}

		[Fact]
		public void SeekSoundAndLoopingReachTheJavaSide()
		{
			var movie = _javaObject.movies[_Awake(RuntimePlatform.Android)];
			_LoadAndPlay();
			_component.SeekTo(FRAME_MS);
			_component.SetVolume(0.5f);
			_component.Set3DSoundVolumeMag(0.25f, -1f);
			_component.SetEnable3DSound(true);
			_component.SetLooping(true);
			// SeekTo takes effect at once, before any Update.
			Assert.Equal(FRAME_MS, _component.GetCurrentTimeMS());
			Assert.Equal(new[] { 0.5f, 0.25f, -1f }, new[] { movie.volume, movie.volumeMagByDistance, movie.normalizedAudioPan });
			Assert.True(movie.enable3DSound);
			Assert.True(_component.IsLooping());

			_component.SendMessage("Update");
			// With looping on, the end wraps the time to 0, playback continues, and no REACHED_END
			// is sent.
			Assert.Equal(0, _component.GetCurrentTimeMS());
			Assert.True(_component.IsPlaying());
			Assert.Equal(new[] { "SUCCESS " + _movie }, _replies);
		}

		[Fact]
		public void InTheEditorTheOriginalTextureLoadsAndPlaysThroughTheProxy()
		{
			_Awake(RuntimePlatform.LinuxEditor);
			// In the editor the original texture is kept.
			Assert.Same(_originalTexture, _component.targetMaterial.mainTexture);

			_component.LoadAsync(Path.GetFileName(_movie), _OnLoadCompleted);
			_editorMovieTextureProxy.Update();
			_component.Play(_OnPlayCompleted);
			Assert.True(_component.IsPlaying());
			_component.Stop();
			// The editor reply describes itself as "bound", not by path.
			Assert.Equal(new[] { "SUCCESS bound", "STOPPED" }, _replies);
		}
	}
}
