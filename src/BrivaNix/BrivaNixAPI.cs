using System;

namespace BrivaNix
{
	/// <summary>
	/// Client calls to the BrivaNix game server. Answers come back asynchronously: onResponse with
	/// the server's response (its error set when the server refuses), onException when the server
	/// cannot be reached.
	/// </summary>
	public static class BrivaNixAPI
	{
		public static void GetWarSessionInfo(GetWarSessionInfoRequest request, Action<GetWarSessionInfoResponse> onResponse, Action<Exception> onException)
		{
			BrivaNixServer.Send(request, onResponse, onException);
		}
	}
}
