// Stand-in for UnityEngine.ParticleSystem: keeps whether it plays (nothing is emitted).
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        /// <summary>
        /// Only Play and Stop change this flag in this stub, whereas Unity's non-looping systems
        /// stop playing by themselves once their duration ends and their particles die.
        /// </summary>
        public bool isPlaying { get; private set; }

        /// <summary>With children, every ParticleSystem below this one's object follows.</summary>
        public void Play(bool withChildren = true)
        {
            SetPlaying(withChildren ? transform : null, true);
        }

        public void Stop(bool withChildren = true)
        {
            SetPlaying(withChildren ? transform : null, false);
        }

        private void SetPlaying(Transform tree, bool playing)
        {
            isPlaying = playing;
            if (tree == null)
            {
                return;
            }
            foreach (ParticleSystem system in tree.GetComponents<ParticleSystem>())
            {
                system.isPlaying = playing;
            }
            foreach (Transform child in tree)
            {
                SetPlaying(child, playing);
            }
        }
    }
}
