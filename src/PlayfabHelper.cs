using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// PlayFab calls of the game. The login uses a custom id made once per install and kept in
/// PlayerPrefs.
/// </summary>
public static class PlayfabHelper
{
    public static bool isLoggedIn()
    {
        return PlayFabClientAPI.IsClientLoggedIn();
    }

    public static void LoginPlayfab(Action<LoginResult> onSuccess, Action<PlayFabError> onError)
    {
        string customId = PlayerPrefs.GetString("PlayfabCustomId", string.Empty);
        if (string.IsNullOrEmpty(customId))
        {
            customId = Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("PlayfabCustomId", customId);
        }
        LoginWithCustomIDRequest request = new LoginWithCustomIDRequest { CustomId = customId, CreateAccount = true };
        PlayFabClientAPI.LoginWithCustomID(request, onSuccess, onError);
    }

    public static void GetTime(Action<DateTime> onSuccess, Action onError)
    {
        PlayFabClientAPI.GetTime(new GetTimeRequest(), result => onSuccess(result.Time), error => onError());
    }
}
