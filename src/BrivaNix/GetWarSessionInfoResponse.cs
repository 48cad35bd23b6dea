using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BrivaNix
{
	/// <summary>
	/// sessionInfo stays null until it is assigned.
	/// </summary>
	public class GetWarSessionInfoResponse : BrivaNixResponse
	{
		public WarSessionInfo sessionInfo;
	}
}
