// Stand-in for the BrivaNix game server and the network to it: it keeps the war session state
// (open or closed, how many sessions were opened) and answers requests on the next engine frame.
// Offline, requests end in an exception; with no open session, in a response carrying an error.
using System;
using System.IO;
using UnityEngine;

namespace BrivaNix
{
    public static class BrivaNixServer
    {
        /// <summary>False: requests fail with an IOException, as when the device has no network.</summary>
        public static bool online = true;

        /// <summary>Number of war sessions opened so far; the latest session has this id.</summary>
        public static int sessionCounter;

        private static WarSessionInfo session;

        /// <summary>
        /// Opens a new war session for zone, from now for duration; it replaces any open one.
        /// </summary>
        public static WarSessionInfo OpenSession(int zone, TimeSpan duration)
        {
            DateTime now = DateTime.UtcNow;
            session = new WarSessionInfo { sessionId = ++sessionCounter, zone = zone, startTime = now, endTime = now + duration };
            return Copy(session);
        }

        public static void CloseSession()
        {
            session = null;
        }

        /// <summary>
        /// True while a session was opened and has not reached its end time.
        /// </summary>
        public static bool IsSessionOpen()
        {
            return session != null && DateTime.UtcNow < session.endTime;
        }

        internal static void Send(GetWarSessionInfoRequest request, Action<GetWarSessionInfoResponse> onResponse, Action<Exception> onException)
        {
            Action deliver = null;
            deliver = delegate
            {
                Engine.OnFrame -= deliver;
                if (!online)
                {
                    if (onException != null)
                    {
                        onException(new IOException("Cannot reach the BrivaNix server."));
                    }
                    return;
                }

                GetWarSessionInfoResponse response = new GetWarSessionInfoResponse();
                if (IsSessionOpen())
                {
                    response.sessionInfo = Copy(session);
                }
                else
                {
                    response.error = "No war session is open.";
                }
                if (onResponse != null)
                {
                    onResponse(response);
                }
            };
            Engine.OnFrame += deliver;
        }

        private static WarSessionInfo Copy(WarSessionInfo info)
        {
            return new WarSessionInfo { sessionId = info.sessionId, zone = info.zone, startTime = info.startTime, endTime = info.endTime };
        }
    }
}
