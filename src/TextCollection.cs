/*
 * Maps popup title and content types to localization keys and button types to sprites, and also
 * holds tip texts. Callers pass the content keys to Localization.Get.
 */
using UnityEngine;
using Sirenix.OdinInspector;
using System.Collections.Generic;


[CreateAssetMenu(fileName = "TextCollection", menuName = "SkyForce/Text Collection")]
public class TextCollection : SerializedScriptableObject
{
    public Dictionary<TypeTitlePopup, string> dictTitlePopup;
    public Dictionary<TypeContentPopup, string> dictContentPopup;
    public Dictionary<TypeButtonPopup, Sprite> dictButtomPopup;
    public List<string> listTextTips;
}
