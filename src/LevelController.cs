using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using SkyForce;

/// <summary>
/// Loads a level file (levels/level_{n}, or levels/Boss{n} in BossMode): the map type, the islands and the waves. Each wave's
/// InfoWave lives on its own GameObject under this controller.
/// </summary>
public class LevelController : MonoBehaviour
{
    public List<IslandData> listIsLand = new List<IslandData>();
    public List<PathData> listPath = new List<PathData>();
    public TypeMap typeMap;

    /// <summary>
    /// Replaces the previous level's data; the old wave objects are destroyed.
    /// </summary>
    public void Load(string file)
    {
        for (int i = 0; i < listPath.Count; i++)
        {
            Destroy(listPath[i].infoWave.gameObject);
        }
        listIsLand = new List<IslandData>();
        listPath = new List<PathData>();

        TextAsset textAsset = Resources.Load<TextAsset>("levels/" + file);
        if (textAsset == null)
        {
            Debug.LogError("Level " + file + " not found");
            return;
        }

        JObject jLevel = JObject.Parse(textAsset.text);
        typeMap = jLevel["typeMap"].ToObject<TypeMap>();
        listIsLand = jLevel["listIsLand"].ToObject<List<IslandData>>();
        JArray jPaths = (JArray)jLevel["listPath"];
        for (int i = 0; i < jPaths.Count; i++)
        {
            JToken jPath = jPaths[i];
            PathData pathData = new PathData();
            pathData.posStart = jPath["posStart"].ToObject<float>();
            pathData.typeMove = jPath["typeMove"].ToObject<TypeMove>();
            pathData.listPos = jPath["listPos"] != null ? jPath["listPos"].ToObject<List<Vector3>>() : new List<Vector3>();

            GameObject objWave = new GameObject("Wave_" + i);
            objWave.transform.SetParent(transform, false);
            pathData.infoWave = objWave.AddComponent<InfoWave>();
            JsonConvert.PopulateObject(jPath["infoWave"].ToString(), pathData.infoWave);
            listPath.Add(pathData);
        }
    }
}
