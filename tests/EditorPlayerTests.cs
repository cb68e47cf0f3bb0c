using System;
using System.Collections.Generic;
using RalneRia.MovieTexture.Stubs;
using Xunit;
using ResultType = RalneRia.MovieTexture.AbstractMovieTextureComponent.ResultType;

namespace RalneRia.MovieTexture.Tests
{
	/// <summary>
	/// EditorPlayer's own rules.
	/// </summary>
	public class EditorPlayerTests
	{
		private const Int32 ID = 3;
		private readonly EditorPlayer _player = new EditorPlayer();
		private readonly List<ResultType> _loadResults = new List<ResultType>();

		private void _OnLoadCompleted(Int32 nativeTextureID_, ResultType resultType_, String resultDescription_)
		{
			_loadResults.Add(resultType_);
		}

		[Fact]
		public void WithoutAProxyALoadFailsAndAnAbsolutePathIsNeverSupported()
		{
			// Without a proxy, a relative load fails with FAILED_EXCEPTION. An absolute path gives
			// FAILED_NOT_SUPPORTED in the editor regardless.
			_player.Initialize(null, null);
			_player.LoadAsync(ID, "movie.mp4", _OnLoadCompleted);
			_player.LoadAsyncAtAbsolutePath(ID, "/movie.mp4", _OnLoadCompleted);

			Assert.Equal(new[] { ResultType.FAILED_EXCEPTION, ResultType.FAILED_NOT_SUPPORTED }, _loadResults);
		}

		[Fact]
		public void StopDropsAPendingLoadCallback()
		{
			var editorMovieTextureProxy = new EditorMovieTextureProxyStandIn(100);
			_player.Initialize(null, editorMovieTextureProxy);
			_player.BindRenderTarget(ID, null, null);
			_player.LoadAsync(ID, "movie.mp4", _OnLoadCompleted);
			// Stop comes before the proxy's Update, so the pending callback must be dropped.
			_player.Stop(ID);
			editorMovieTextureProxy.Update();

			Assert.Empty(_loadResults);
		}

		[Fact]
		public void ACallbackCanStartTheNextLoadOrPlayOnItsOwnID()
		{
			var completedTypes = new List<Int32>();
			var playAgain = PlayerCallbacks.PlayAgainOnce(_player, ID, completedTypes);
			var editorMovieTextureProxy = new EditorMovieTextureProxyStandIn(100);
			_player.Initialize(null, editorMovieTextureProxy);
			_player.BindRenderTarget(ID, null, null);
			_player.LoadAsync(ID, "movie.mp4", (nativeTextureID_, resultType_, resultDescription_) =>
			{
				_OnLoadCompleted(nativeTextureID_, resultType_, resultDescription_);
				_player.LoadAsync(ID, "movie.mp4", _OnLoadCompleted);
			});
			// The first Update delivers the first load, whose callback starts the second; the
			// second Update delivers that one.
			editorMovieTextureProxy.Update();
			editorMovieTextureProxy.Update();
			_player.Play(ID, playAgain);
			// In the editor, Stop completes the play. The callback plays again once, so the second
			// Stop completes the second play.
			_player.Stop(ID);
			_player.Stop(ID);

			Assert.Equal(new[] { ResultType.SUCCESS, ResultType.SUCCESS }, _loadResults);
			Assert.Equal(2, completedTypes.Count);
		}
	}
}
