/*
 * An empty request body that BrivaNixAPI.GetWarSessionInfo sends to the server.
 */
namespace BrivaNix
{
	public class GetWarSessionInfoRequest
	{
	}
}
