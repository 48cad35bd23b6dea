/*
 * Scrolls each glow cloud down and sends it back to local y 35.28 once it reaches -35.28, a
 * 70.56-unit loop. Scrolling pauses while the map controller's isStopBG is set.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MoveGlowClound : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private List<Transform> listGlowClound;
    private float posBottomY = -35.28f;
    
    private Vector3 v3Start = new Vector3(0f, 35.28f, 0f);
    void Update()
    {
        if (Singleton<GameController>.Instance.mapController.isStopBG)
        {
            return;
        }

        for (int i = 0; i < listGlowClound.Count;i++)
        {
            listGlowClound[i].Translate(Vector3.down * speed * Time.deltaTime);
            // The reset also sets local x and z to 0, so any authored horizontal offset is lost
            // after the first wrap.
            if (listGlowClound[i].localPosition.y <= posBottomY)
            {
                listGlowClound[i].localPosition = v3Start;
            }
        }
    }
}
