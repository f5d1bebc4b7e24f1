// Stand-in for the Facebook SDK (a sign-in service, not rebuilt): login succeeds locally, the
// friend list is empty unless a test adds to it, and app requests are printed and kept.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        /// <summary>
        /// Friend id to name: the account's friends. Only a test's own call adds to it.
        /// </summary>
        public static readonly Dictionary<string, string> Friends = new Dictionary<string, string>();

        /// <summary>
        /// Each app request sent: its recipients (null: chosen by the player) and message.
        /// </summary>
        public static readonly List<KeyValuePair<string[], string>> SentRequests = new List<KeyValuePair<string[], string>>();

        public static bool IsLoggedIn { get; private set; }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<bool> callback)
        {
            IsLoggedIn = true;
            Console.WriteLine("Facebook: logged in");
            callback(true);
        }

        public static void LogOut()
        {
            IsLoggedIn = false;
        }

        /// <summary>
        /// The friend list, id to name; empty when logged out.
        /// </summary>
        public static void GetFriends(Action<Dictionary<string, string>> callback)
        {
            callback(IsLoggedIn ? new Dictionary<string, string>(Friends) : new Dictionary<string, string>());
        }

        /// <summary>
        /// Sends a request to the friends in "to", or to those the player picks when it is null.
        /// Only a logged-in player can send.
        /// </summary>
        public static void AppRequest(string message, string[] to, Action<bool> callback)
        {
            if (IsLoggedIn)
            {
                SentRequests.Add(new KeyValuePair<string[], string>(to, message));
                Console.WriteLine("Facebook: app request to " + (to == null ? "friends the player picks" : string.Join(",", to)) + ": " + message);
            }
            if (callback != null)
            {
                callback(IsLoggedIn);
            }
        }
    }
}
