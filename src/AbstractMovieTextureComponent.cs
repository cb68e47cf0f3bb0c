using System;
using UnityEngine;

namespace RalneRia.MovieTexture
{
	public abstract class AbstractMovieTextureComponent : MonoBehaviour
	{
		public enum ResultType
		{
			SUCCESS,
			FAILED_FILE_NOT_EXIST,
			FAILED_UNAVAILABLE_MEDIA_FORMAT,
			FAILED_EXCEPTION,
			FAILED_NOT_SUPPORTED
		}

		public enum CompletedType
		{
			REACHED_END,
			STOPPED
		}

		public delegate void DelegateOnLoadCompleted(Int32 nativeTextureID_, ResultType resultType_, String resultDescription_);

		public delegate void DelegateOnPlayCompleted(Int32 nativeTextureID_, CompletedType completedType_);
	}
}
