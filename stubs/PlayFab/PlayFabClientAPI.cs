// Stand-in for the PlayFab client SDK's PlayFabClientAPI: requests go to the in-process
// PlayFabServer and the answer comes back on a later engine frame, like a network call.
using System;
using PlayFab.ClientModels;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        private static string sessionTicket;

        public static bool IsClientLoggedIn()
        {
            return !string.IsNullOrEmpty(sessionTicket);
        }

        /// <summary>
        /// Drops the session ticket: later calls that need a login fail until the next login.
        /// </summary>
        public static void ForgetAllCredentials()
        {
            sessionTicket = null;
        }

        public static void LoginWithCustomID(LoginWithCustomIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            string customId = request != null ? request.CustomId : null;
            bool create = request != null && request.CreateAccount == true;
            PlayFabServer.Send(delegate
            {
                PlayFabError error;
                LoginResult result = PlayFabServer.LoginWithCustomID(customId, create, out error);
                if (result != null)
                {
                    sessionTicket = result.SessionTicket;
                }
                Answer(result, error, resultCallback, errorCallback);
            });
        }

        public static void GetTime(GetTimeRequest request, Action<GetTimeResult> resultCallback, Action<PlayFabError> errorCallback)
        {
            string ticket = sessionTicket;
            PlayFabServer.Send(delegate
            {
                PlayFabError error;
                GetTimeResult result = PlayFabServer.GetTime(ticket, out error);
                Answer(result, error, resultCallback, errorCallback);
            });
        }

        private static void Answer<T>(T result, PlayFabError error, Action<T> resultCallback, Action<PlayFabError> errorCallback) where T : class
        {
            if (error == null)
            {
                if (resultCallback != null)
                {
                    resultCallback(result);
                }
            }
            else if (errorCallback != null)
            {
                errorCallback(error);
            }
        }
    }
}
