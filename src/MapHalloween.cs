/*
 * During the in-game state, turns the light object on every timeActive seconds and off again 1
 * second later, giving a periodic flash.
 */
using UnityEngine;
using UnityEngine.Events;

public class MapHalloween : MonoBehaviour
{
    [SerializeField]
    private GameObject objLight;
    [SerializeField]
    private float timeActive;
    private float time;

    private void Update()
    {
        // The timer pauses outside the in-game state and resumes from where it stopped.
        if (Singleton<GameController>.Instance.fsmController.GameFSM.currentState != Singleton<GameController>.Instance.fsmController.inGameState)
        {
            return;
        }

        time += Time.deltaTime;

        if (time > timeActive)
        {
            time = 0f;
            objLight.SetActive(true);
            Helper.StartActionNotUseCorutines(()=>
            {
                objLight.SetActive(false);
            },1f);
        }
    }
}
