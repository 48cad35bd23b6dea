// Stand-in for the PlayFab client SDK: the request and result models of the calls the game makes.
using System;

namespace PlayFab.ClientModels
{
    public class LoginWithCustomIDRequest
    {
        public string CustomId;
        public bool? CreateAccount;
    }

    public class LoginResult
    {
        public string PlayFabId;
        public string SessionTicket;
        public bool NewlyCreated;
        public DateTime? LastLoginTime;
    }

    public class GetTimeRequest
    {
    }

    public class GetTimeResult
    {
        /// <summary>The server's current time, UTC.</summary>
        public DateTime Time;
    }
}
