using UnityEngine;

/// <summary>
/// The pointing hand (and its circle) of the tutorial, placed at a world position.
/// </summary>
public class TutorialView : MonoBehaviour
{
    [SerializeField] private Canvas canvas;
    [SerializeField] private Transform tranHand;
    [SerializeField] private GameObject objCircle;
    private Camera cam;

    /// <summary>
    /// The canvas is drawn by the given camera, so world positions passed later line up with it.
    /// </summary>
    public void SetUpCanvas(Camera camera)
    {
        cam = camera;
        if (canvas == null)
            canvas = GetComponent<Canvas>();
        if (canvas != null)
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
    }

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    public void SetPositionTutorial(Vector3 pos)
    {
        tranHand.position = pos;
    }

    public void ActiveCirle(bool active)
    {
        objCircle.SetActive(active);
    }
}
