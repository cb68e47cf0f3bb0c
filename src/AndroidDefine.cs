namespace RalneRia.MovieTexture
{
	/// <summary>
	/// The codes the Java side sends in its JSON replies.
	/// </summary>
	public static class AndroidDefine
	{
		public enum MethodIDType
		{
			AU_RESPONSE_LOAD_ASYNC,
			AU_PLAY_COMPLETED
		}

		public enum ResultType
		{
			SUCCESS,
			FAILED_FILE_NOT_EXIST,
			FAILED_UNAVAILABLE_MEDIA_FORMAT,
			FAILED_EXCEPTION
		}
	}
}
