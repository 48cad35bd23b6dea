/*
 * Gives access to the GamePlay HUD's top bar, TopUIPanel.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public TopUIPanel topUIPanel;
}
