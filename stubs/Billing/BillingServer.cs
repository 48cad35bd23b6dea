// Stand-in for the store's receipt verification server: it answers, on the next engine frame,
// whether a purchase token is paid. No token is paid unless a test registers it with
// MarkPaidForTest; nothing else (key, date, setting) makes a purchase pass.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing
{
    public static class BillingServer
    {
        public class Verification
        {
            public string purchaseToken;
            public string productName;
            public bool paid;
        }

        /// <summary>Every verification answered, in order.</summary>
        public static readonly List<Verification> verifications = new List<Verification>();

        private static readonly HashSet<string> paidTokens = new HashSet<string>();

        /// <summary>
        /// Test-only: the store will report this token as paid.
        /// </summary>
        public static void MarkPaidForTest(string purchaseToken)
        {
            paidTokens.Add(purchaseToken);
        }

        /// <summary>
        /// Test-only: forgets paid tokens and the verification log.
        /// </summary>
        public static void ResetForTest()
        {
            paidTokens.Clear();
            verifications.Clear();
        }

        public static void Verify(string purchaseToken, string productName, Action<bool> onResult)
        {
            Action deliver = null;
            deliver = delegate
            {
                Engine.OnFrame -= deliver;
                bool paid = !string.IsNullOrEmpty(purchaseToken) && paidTokens.Contains(purchaseToken);
                verifications.Add(new Verification { purchaseToken = purchaseToken, productName = productName, paid = paid });
                if (onResult != null)
                {
                    onResult(paid);
                }
            };
            Engine.OnFrame += deliver;
        }
    }
}
