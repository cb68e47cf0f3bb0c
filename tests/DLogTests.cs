using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

namespace RalneRia.MovieTexture.Tests
{
	/// <summary>
	/// Logging.
	/// </summary>
	public class DLogTests
	{
		private readonly List<String> _logs = new List<String>();

		public DLogTests()
		{
			DLog.delegateLog = (logType_, log_) => _logs.Add(logType_ + " " + log_);
		}

		[Fact]
		public void OnlyWhenSwitchedOnDoesAPlayersTraceReachTheDelegateInsteadOfTheConsole()
		{
			var standardOutput = Console.Out;
			var console = new StringWriter();
			Console.SetOut(console);
			// With logging off, the trace reaches neither the delegate nor the console. With it
			// on, the trace reaches only the delegate.
			DLog.enableLog = false;
			new EditorPlayer().SeekTo(1, 2);
			DLog.enableLog = true;
			new EditorPlayer().SeekTo(1, 2);
			Console.SetOut(standardOutput);

			// The exact trace text is matched, so rewording it breaks this test.
			Assert.Equal(new[] { "Log DefaultPlayer::SeekTo(nativeTextureID:1 time2)" }, _logs);
			Assert.Equal("", console.ToString());
		}

		[Fact]
		public void ExceptionAndAssertArriveAsErrors()
		{
			DLog.enableLog = true;
			// Both Exception and Assert must arrive as Error.
			DLog.Log(LogType.Exception, "thrown");
			DLog.Log(LogType.Assert, "asserted");

			Assert.Equal(new[] { "Error thrown", "Error asserted" }, _logs);
		}
	}
}
