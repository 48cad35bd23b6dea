// Stand-in for UnityEngine.Animation (legacy): keeps whether it was told to play.
namespace UnityEngine
{
    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>Starts the default clip; there are no clips, so it plays until Stop.</summary>
        public bool Play()
        {
            isPlaying = true;
            return true;
        }

        public void Stop() { isPlaying = false; }
    }
}
