/*
 * Opens the settings panel by activating panelSetting; nothing here hides it again.
 */
using UnityEngine;

public class OptionController : MonoBehaviour
{
    [SerializeField] private GameObject panelSetting;

    public void OpenPanelSetting()
    {
        panelSetting.SetActive(true);
    }
}
