using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BrivaNix
{
	/// <summary>
	/// The parameterless constructor leaves sessionInfo null until it is assigned.
	/// </summary>
	public class GetWarSessionInfoResponse : BrivaNixResponse
	{
		public WarSessionInfo sessionInfo;

		public GetWarSessionInfoResponse ()
		{
		}
	}
}
