using UnityEngine;

public class UITopMainMenu : MonoBehaviour
{
    [SerializeField] private Transform iconDiamond;

    /// <summary>
    /// World position where flying diamonds land.
    /// </summary>
    public Vector3 PosIconDiamond()
    {
        return iconDiamond.position;
    }
}
