// Stand-in for UnityEngine.Sprite: a named placeholder image (nothing is drawn).
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite() : this("Sprite")
        {
        }

        public Sprite(string name) { this.name = name; }
    }
}
