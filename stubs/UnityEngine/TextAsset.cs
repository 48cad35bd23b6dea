// Stand-in for UnityEngine.TextAsset: text loaded by Resources.Load.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly string content;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }
}
