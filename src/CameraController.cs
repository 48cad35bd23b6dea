/*
 * Plays the camera animator's shake trigger whenever an EventShakingCamera is raised. It
 * subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    [SerializeField]
    private Animator aniCamera;

    private void Start()
    {
        EventManager.Instance.AddListener<EventShakingCamera>(OnShakingCamera);
    }

    private void OnDestroy()
    {
        EventManager.Instance.RemoveListener<EventShakingCamera>(OnShakingCamera);
    }

    private void OnShakingCamera(EventShakingCamera data)
    {
        aniCamera.SetTrigger(Helper.shaking);
    }
}
