// The example does Unity's part on the console: example android|editor MOVIE, where MOVIE is a
// path under StreamingAssets. The stand-ins read no frames, so any file stands for a movie.
using System;
using System.IO;
using RalneRia.MovieTexture.Stubs;
using UnityEngine;
using ResultType = RalneRia.MovieTexture.AbstractMovieTextureComponent.ResultType;

namespace RalneRia.MovieTexture.Example
{
	/// <summary>
	/// The game's component: it hands in the platform objects.
	/// </summary>
	public class ExampleMovieTextureComponent : AbstractMovieTextureComponent
	{
		private readonly IJavaObject _javaObject;
		private readonly IEditorMovieTextureProxy _editorMovieTextureProxy;

		public ExampleMovieTextureComponent(IJavaObject javaObject_, IEditorMovieTextureProxy editorMovieTextureProxy_)
		{
			_javaObject = javaObject_;
			_editorMovieTextureProxy = editorMovieTextureProxy_;
		}

		protected override IJavaObject javaObject { get { return _javaObject; } }
		protected override IEditorMovieTextureProxy editorMovieTextureProxy { get { return _editorMovieTextureProxy; } }
	}

	internal static class Program
	{
		private const Int32 DURATION_MS = 200;

		private static void Main(String[] args_)
		{
			DLog.enableLog = true;
			// Any first argument other than "android" runs the editor path; a second argument is
			// required because args_[1] names the movie.
			Application.platform = args_[0] == "android" ? RuntimePlatform.Android : RuntimePlatform.LinuxEditor;
			var streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
			var editorMovieTextureProxy = new EditorMovieTextureProxyStandIn(DURATION_MS);
			var component = new ExampleMovieTextureComponent(new JavaFacadeStandIn(streamingAssetsPath, DURATION_MS), editorMovieTextureProxy);
			component.targetMaterial = new Material();
			component.targetMaterial.mainTexture = new Texture2D(256, 256, TextureFormat.RGBA32, false);
			// Awake must come first: it creates the shared player and the native texture ID that
			// every later call uses.
			component.SendMessage("Awake");

			var frame = 0;
			var completed = false;
			Action nextFrame = () =>
			{
				component.SendMessage("Update");
				// The component's Update delivers the Android replies and the proxy's Update
				// delivers the editor ones, so one frame advances either platform.
				editorMovieTextureProxy.Update();
				Console.WriteLine("frame {0}: {1} / {2} ms, playing {3}, paused {4}", ++frame, component.GetCurrentTimeMS(), component.GetDurationTimeMS(), component.IsPlaying(), component.IsPaused());
			};
			AbstractMovieTextureComponent.DelegateOnLoadCompleted printLoad = (nativeTextureID_, resultType_, resultDescription_) =>
			{
				Console.WriteLine("load of texture {0}: {1} ({2})", nativeTextureID_, resultType_, resultDescription_);
			};

			// Looping stays off so the movie can reach its end and fire the play callback that
			// ends the loop below.
			component.SetLooping(false);
			Console.WriteLine("looping {0}", component.IsLooping());
			component.LoadAsync(args_[1], (nativeTextureID_, resultType_, resultDescription_) =>
			{
				printLoad(nativeTextureID_, resultType_, resultDescription_);
				// A failed load ends the loop at once, because no play follows it.
				completed = resultType_ != ResultType.SUCCESS;
				if (!completed)
				{
					component.Play((playedTextureID_, completedType_) =>
					{
						Console.WriteLine("play of texture {0} completed: {1}", playedTextureID_, completedType_);
						completed = true;
					});
				}
			});
			while (!completed)
			{
				nextFrame();
				// Pausing on frame 3 and resuming on frame 4 should hold the time still for one
				// frame.
				if (frame == 3)
				{
					component.Pause();
				}
				if (frame == 4)
				{
					component.Resume();
				}
			}

			// These loads report through printLoad only; one frame after each lets its reply
			// arrive.
			component.LoadAsync("missing.mp4", printLoad);
			nextFrame();
			component.LoadAsyncAtAbsolutePath(Path.Combine(streamingAssetsPath, args_[1]), printLoad);
			nextFrame();

			// OnDestroy stops this texture's movie, and OnApplicationQuit then ends the shared
			// player.
			component.SendMessage("OnDestroy");
			component.SendMessage("OnApplicationQuit");
		}
	}
}
