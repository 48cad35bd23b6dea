/*
 * At start, hides the sunlight effect in cloud zones and shows it otherwise. Any exception raised
 * by the lookup is swallowed, leaving the effect as authored.
 */
using UnityEngine;

public class MapHouseZone6 : MonoBehaviour
{
    public GameObject Fx_SunSight;
    void Start()
    {
        try
        {
            if (Singleton<GameController>.Instance.mapController.isZoneCloud())
            {
                Fx_SunSight.SetActive(false);
            }
            else
            {
                Fx_SunSight.SetActive(true);
            }
        }
        catch
        {

        }
    }
}
