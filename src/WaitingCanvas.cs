using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The waiting overlay shown during a server request. It hides itself and calls onTimeout when
/// Hide has not come within timeout seconds of game time.
/// </summary>
public class WaitingCanvas : SingletonUICanvas<WaitingCanvas>
{
    public Text txtMessage;

    private Action onTimeout;
    private float timeLeft;
    private bool isWaiting;

    public void Show(string message, Action onTimeout, float timeout)
    {
        if (txtMessage != null)
        {
            txtMessage.text = message;
        }
        this.onTimeout = onTimeout;
        timeLeft = timeout;
        isWaiting = timeout > 0f;
        Show(true);
    }

    public void Hide()
    {
        isWaiting = false;
        onTimeout = null;
        Show(false);
    }

    private void Update()
    {
        if (!isWaiting)
        {
            return;
        }
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0f)
        {
            Action callback = onTimeout;
            Hide();
            if (callback != null)
            {
                callback();
            }
        }
    }
}
