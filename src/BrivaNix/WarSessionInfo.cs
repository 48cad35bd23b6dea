using System;

namespace BrivaNix
{
	/// <summary>
	/// One war session as the server describes it (times in UTC).
	/// </summary>
	public class WarSessionInfo
	{
		public int sessionId;
		public int zone;
		public DateTime startTime;
		public DateTime endTime;
	}
}
