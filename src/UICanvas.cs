using UnityEngine;

/// <summary>
/// A screen or popup on its own Canvas. Show switches the canvas object on or off and calls the
/// matching OnEnableCanvas / OnDisableCanvas hook.
/// </summary>
public class UICanvas : MonoBehaviour
{
    public Canvas canvas;
    public bool isShow;

    protected virtual void Awake()
    {
        if (canvas == null)
        {
            canvas = GetComponentInChildren<Canvas>();
        }
        isShow = canvas.gameObject.activeInHierarchy;
    }

    public virtual void OnEnableCanvas()
    {
    }

    public virtual void OnDisableCanvas()
    {
    }

    public virtual void Show(bool _isShown, bool isShowAnimation = false)
    {
        isShow = _isShown;
        // Before Awake has run (an object built inactive) the canvas is not known yet, so the
        // component's own object is switched; activating it runs Awake.
        GameObject target = canvas != null ? canvas.gameObject : gameObject;
        target.SetActive(_isShown);
        if (_isShown)
        {
            OnEnableCanvas();
        }
        else
        {
            OnDisableCanvas();
        }
    }
}
