// Stand-in for the PlayFab service: an in-process title server that keeps its players (by custom
// id) and session tickets, answers the time from the machine's clock, and delivers answers on the
// next engine frame. Hosts and tests read its state and can take it down with `available`.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabServer
    {
        /// <summary>False: every call fails with a ServiceUnavailable error.</summary>
        public static bool available = true;

        /// <summary>Custom id -> PlayFabId of every player the server knows.</summary>
        public static readonly Dictionary<string, string> players = new Dictionary<string, string>();

        /// <summary>Name of each call the server received, in order.</summary>
        public static readonly List<string> calls = new List<string>();

        private static readonly Dictionary<string, string> playerByTicket = new Dictionary<string, string>();
        private static List<Action> pending = new List<Action>();
        private static int ticketCounter;

        /// <summary>
        /// Forgets every player, ticket, logged call and undelivered answer; back online.
        /// </summary>
        public static void Reset()
        {
            available = true;
            players.Clear();
            calls.Clear();
            playerByTicket.Clear();
            pending.Clear();
            ticketCounter = 0;
            Engine.OnFrame -= Deliver;
        }

        internal static void Send(Action call)
        {
            pending.Add(call);
            Engine.OnFrame -= Deliver;
            Engine.OnFrame += Deliver;
        }

        internal static LoginResult LoginWithCustomID(string customId, bool createAccount, out PlayFabError error)
        {
            calls.Add("LoginWithCustomID");
            error = Unavailable();
            if (error != null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(customId))
            {
                error = new PlayFabError { HttpCode = 400, Error = "InvalidParams", ErrorMessage = "Invalid input parameters: CustomId is required" };
                return null;
            }

            bool created = false;
            string playFabId;
            if (!players.TryGetValue(customId, out playFabId))
            {
                if (!createAccount)
                {
                    error = new PlayFabError { HttpCode = 400, Error = "AccountNotFound", ErrorMessage = "User not found" };
                    return null;
                }
                playFabId = (0x10000000 + players.Count + 1).ToString("X16");
                players[customId] = playFabId;
                created = true;
            }

            string ticket = playFabId + "-" + (++ticketCounter).ToString("X8");
            playerByTicket[ticket] = playFabId;
            return new LoginResult { PlayFabId = playFabId, SessionTicket = ticket, NewlyCreated = created, LastLoginTime = DateTime.UtcNow };
        }

        internal static GetTimeResult GetTime(string sessionTicket, out PlayFabError error)
        {
            calls.Add("GetTime");
            error = Unavailable();
            if (error != null)
            {
                return null;
            }
            if (sessionTicket == null || !playerByTicket.ContainsKey(sessionTicket))
            {
                error = new PlayFabError { HttpCode = 401, Error = "NotAuthenticated", ErrorMessage = "Must be logged in to call this method" };
                return null;
            }
            return new GetTimeResult { Time = DateTime.UtcNow };
        }

        private static PlayFabError Unavailable()
        {
            return available ? null : new PlayFabError { HttpCode = 503, Error = "ServiceUnavailable", ErrorMessage = "Could not reach the PlayFab server" };
        }

        private static void Deliver()
        {
            Engine.OnFrame -= Deliver;
            List<Action> batch = pending;
            pending = new List<Action>();
            foreach (Action call in batch)
            {
                call();
            }
        }
    }
}
