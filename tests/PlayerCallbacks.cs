using System;
using System.Collections.Generic;

namespace RalneRia.MovieTexture.Tests
{
	internal static class PlayerCallbacks
	{
		/// <summary>
		/// A play callback that records each completion and, at the first, plays the same ID again
		/// from inside the callback.
		/// </summary>
		public static AbstractPlayer.DelegateOnPlayCompleted PlayAgainOnce(AbstractPlayer player_, Int32 nativeTextureID_, List<Int32> completedTypes_)
		{
			AbstractPlayer.DelegateOnPlayCompleted playAgain = null;
			playAgain = (playedTextureID_, completedType_) =>
			{
				completedTypes_.Add(completedType_);
				if (completedTypes_.Count == 1)
				{
					player_.Play(nativeTextureID_, playAgain);
				}
			};
			return playAgain;
		}
	}
}
