// Stand-in for UnityEngine.Resources: Load<TextAsset>(path) reads {Engine.DataPath}/{path}.json.
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        /// <summary>Only text assets exist here; null when the file is missing or T isn't a TextAsset.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Engine.DataPath, path + ".json");
            if (!typeof(T).IsAssignableFrom(typeof(TextAsset)) || !File.Exists(file))
            {
                return null;
            }
            return (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }
    }
}
