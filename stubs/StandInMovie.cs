// Part of the stand-ins for the host's movie playback (the Java side on a device and the editor's
// own playback): the state that they keep for one native texture ID. It decodes nothing: a movie
// is only its length, and each frame moves a playing movie on by FRAME_MS.
using System;
using CompletedType = RalneRia.MovieTexture.AbstractMovieTextureComponent.CompletedType;

namespace RalneRia.MovieTexture.Stubs
{
	public class StandInMovie
	{
		public const Int32 FRAME_MS = 40;

		public Int32 durationMS = 0;
		public Int32 positionMS = 0;
		public Boolean playing = false;
		public Boolean paused = false;
		public Boolean looping = false;
		public Single volume = 1f;
		public Single volumeMagByDistance = 1f;
		public Single normalizedAudioPan = 0f;
		public Boolean enable3DSound = false;

		private Action _loadReply = null;
		private Action<CompletedType> _completedReply = null;

		/// <summary>
		/// The load is replied to at the next frame.
		/// </summary>
		public void Load(Int32 durationMS_, Action loadReply_)
		{
			durationMS = durationMS_;
			positionMS = 0;
			_loadReply = loadReply_;
		}

		public void Play(Action<CompletedType> completedReply_)
		{
			_completedReply = completedReply_;
			playing = true;
			paused = false;
		}

		public void Stop()
		{
			if (playing || paused)
			{
				playing = false;
				paused = false;
				positionMS = 0;
				_completedReply(CompletedType.STOPPED);
			}
		}

		public void Pause()
		{
			if (playing)
			{
				playing = false;
				paused = true;
			}
		}

		public void Resume()
		{
			if (paused)
			{
				paused = false;
				playing = true;
			}
		}

		public void NextFrame()
		{
			if (playing)
			{
				positionMS += FRAME_MS;
				if (positionMS >= durationMS)
				{
					if (looping)
					{
						positionMS = 0;
					}
					else
					{
						positionMS = durationMS;
						playing = false;
						_completedReply(CompletedType.REACHED_END);
					}
				}
			}
			var loadReply = _loadReply;
			_loadReply = null;
			if (loadReply != null)
			{
				loadReply();
			}
		}
	}
}
