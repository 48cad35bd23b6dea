// Stand-in for Odin Inspector's SerializedScriptableObject (Sirenix.OdinInspector). Odin adds editor
// drawing and serialization of dictionaries; here assets are filled by the host, so it is a plain
// ScriptableObject. src uses no Odin attribute.
namespace Sirenix.OdinInspector
{
    public abstract class SerializedScriptableObject : UnityEngine.ScriptableObject
    {
    }
}
