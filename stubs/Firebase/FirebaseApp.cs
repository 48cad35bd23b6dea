// Stand-in for the Firebase SDK's app object: the dependency check the game awaits before it uses
// Firebase. The answer arrives on the next engine frame, as the SDK's asynchronous check does.
using System;
using UnityEngine;

namespace Firebase
{
    public static class FirebaseApp
    {
        /// <summary>What the next checks report: false makes Firebase unusable (the error path).</summary>
        public static bool dependenciesAvailable = true;

        public static void CheckDependencies(Action<bool> onReady)
        {
            Action deliver = null;
            deliver = delegate
            {
                Engine.OnFrame -= deliver;
                if (onReady != null)
                {
                    onReady(dependenciesAvailable);
                }
            };
            Engine.OnFrame += deliver;
        }
    }
}
