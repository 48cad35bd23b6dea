// Stand-in for UnityEngine.Camera: an orthographic camera looking down +z at the screen's centre.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 6.4f;

        /// <summary>The first enabled camera tagged MainCamera, else any enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera any = null;
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (!camera.enabled)
                    {
                        continue;
                    }
                    if (camera.CompareTag("MainCamera"))
                    {
                        return camera;
                    }
                    any = any ?? camera;
                }
                return any;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>Pixels (0,0 bottom-left) to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float x = (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect;
            float y = (position.y / Screen.height - 0.5f) * 2f * orthographicSize;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }
    }
}
