// Stand-in for the response types of the Weibo share plug-in (UniShare): the kind of answer a share
// or authorisation got.
public static class UniShare
{
	public enum ReturnType
	{
		SUCCESS,
		FAILTURE,
		REPEAT,
		AUTHORIZE_FAILTURE,
		AUTHORIZE_CANCEL,
		OTHER
	}

	public class ResponseResult
	{
		public ReturnType returnType;
		public string description;

		public ResponseResult(ReturnType returnType, string description)
		{
			this.returnType = returnType;
			this.description = description;
		}
	}
}
