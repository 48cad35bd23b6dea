namespace BrivaNix
{
	/// <summary>
	/// Base of every BrivaNix server answer: error is null on success, else the server's error.
	/// </summary>
	public class BrivaNixResponse
	{
		public object error;
	}
}
