/*
 * Mission row whose name is set from a localization key; the coin label and lock objects are left
 * for other code.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementMission : MonoBehaviour
{
    public Text txtName;
    public Text txtCoin;
    public GameObject gLock;
    public GameObject gUnlock;

    public void SetName(string key)
    {
        txtName.text = Localization.Get(key);
    }
}
