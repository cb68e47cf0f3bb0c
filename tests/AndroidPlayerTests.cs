using System;
using System.Collections.Generic;
using System.IO;
using RalneRia.MovieTexture.Stubs;
using UnityEngine;
using Xunit;
using ResultType = RalneRia.MovieTexture.AbstractMovieTextureComponent.ResultType;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RalneRia.MovieTexture.Tests
{
	/// <summary>
	/// The Java side's replies, through AndroidPlayer, the proxy and the Java side's stand-in.
	/// </summary>
	public class AndroidPlayerTests
	{
		/// <summary>
		/// The hand-written JSON replies below name this same ID.
		/// </summary>
		private const Int32 ID = 7;
		private readonly String _movie = Path.GetFileName(Path.GetTempFileName());
		private readonly AndroidPlayer _player = new AndroidPlayer();
		private readonly List<ResultType> _loadResults = new List<ResultType>();

		public AndroidPlayerTests()
		{
			// The duration is two frames, so two renders after Play reach the end.
			_player.Initialize(new JavaFacadeStandIn(Path.GetTempPath(), 2 * StandInMovie.FRAME_MS), null);
			_player.BindRenderTarget(ID, null, new Material());
		}

		private void _OnLoadCompleted(Int32 nativeTextureID_, ResultType resultType_, String resultDescription_)
		{
			Assert.Equal(ID, nativeTextureID_);
			_loadResults.Add(resultType_);
		}

		[Fact]
		public void LoadAndPlayRepliesEachReachTheirCallbackOnce()
		{
			var completedTypes = new List<Int32>();
			_player.LoadAsync(ID, _movie, _OnLoadCompleted);
			_player.RenderObject(ID);
			_player.Play(ID, (nativeTextureID_, completedType_) => completedTypes.Add(completedType_));
			_player.RenderObject(ID);
			_player.RenderObject(ID);
			// These repeat replies already delivered; they must reach no callback a second time.
			RalneRiaMovieTextureJavaProxy.Instance().OnResponse("{\"MethodIDType\":0,\"NativeTextureID\":7,\"Result\":0}");
			RalneRiaMovieTextureJavaProxy.Instance().OnResponse("{\"MethodIDType\":1,\"NativeTextureID\":7,\"CompletedType\":0}");

			Assert.Equal(new[] { ResultType.SUCCESS }, _loadResults);
			Assert.Equal(new[] { (Int32)AbstractMovieTextureComponent.CompletedType.REACHED_END }, completedTypes);
		}

		[Fact]
		public void ACallbackCanStartTheNextLoadOrPlayOnItsOwnID()
		{
			var completedTypes = new List<Int32>();
			var playAgain = PlayerCallbacks.PlayAgainOnce(_player, ID, completedTypes);
			_player.LoadAsync(ID, _movie, (nativeTextureID_, resultType_, resultDescription_) =>
			{
				_OnLoadCompleted(nativeTextureID_, resultType_, resultDescription_);
				// A new load on the same ID from inside the callback; its missing file must still
				// report FAILED_FILE_NOT_EXIST.
				_player.LoadAsync(ID, "missing.mp4", _OnLoadCompleted);
			});
			_player.RenderObject(ID);
			_player.Play(ID, playAgain);
			_player.RenderObject(ID);
			_player.RenderObject(ID);

			Assert.Equal(new[] { ResultType.SUCCESS, ResultType.FAILED_FILE_NOT_EXIST }, _loadResults);
			Assert.Equal(2, completedTypes.Count);
		}

		[Fact]
		public void AnUnlistedResultCodeIsReportedAsFailedException()
		{
			_player.LoadAsync(ID, _movie, _OnLoadCompleted);
			// 99 is outside ResultType.
			RalneRiaMovieTextureJavaProxy.Instance().OnResponse("{\"MethodIDType\":0,\"NativeTextureID\":7,\"Result\":99}");

			Assert.Equal(new[] { ResultType.FAILED_EXCEPTION }, _loadResults);
		}

		[Fact]
		public void TextThatIsNotJsonReachesNoCallbackAndIsLoggedAsAnError()
		{
			var errors = new List<String>();
			DLog.enableLog = true;
			// Non-errors are stored as null, so only an Error can match below.
			DLog.delegateLog = (logType_, log_) => errors.Add(logType_ == LogType.Error ? log_ : null);
			_player.LoadAsync(ID, _movie, _OnLoadCompleted);
			// Text that is not JSON must reach no callback and must be logged as an error.
			RalneRiaMovieTextureJavaProxy.Instance().OnResponse("not JSON");

			Assert.Empty(_loadResults);
			Assert.Contains("_HandleOnResponse JSON INVALID : not JSON", errors);
		}

		[Fact]
		public void ACallbackThatThrowsDoesNotEscapeTheHandler()
		{
			_player.LoadAsync(ID, _movie, (nativeTextureID_, resultType_, resultDescription_) => { throw new InvalidOperationException(); });

			// The throwing callback runs while RenderObject delivers the reply.
			Assert.Null(Record.Exception(() => _player.RenderObject(ID)));
		}
	}
}
