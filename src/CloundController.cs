/*
 * Scrolls a set of side clouds downward and wraps each one 34 units back up once its world y drops
 * 5 below the bottom edge. An optional extra cloud drifts down and jumps to a new random spot
 * every timeShowCloundRandom seconds. Init positions everything once and sets the count that
 * UpdateClound relies on. UpdateClound is meant to be called every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class CloundController : MonoBehaviour
{

    [SerializeField]
    private float speed = 0.65f;
    [SerializeField]
    private float speedCloundRandom = 0.65f;
    [SerializeField]
    private float timeShowCloundRandom = 3;
    public List<Transform> listClound;
    /// <summary>
    /// Stays zero until Init succeeds, so UpdateClound does nothing before then.
    /// </summary>
    private int countClound;
    [SerializeField]
    private Transform cloundRandom;
    private float yCheck;

    private float tmpTimeRunCloundRandom;
    private Vector3 pos = Vector3.zero, posCloundRandom = Vector3.zero;
    private bool isInit;

    public void Init()
    {
        // Later calls return early, so the start height and side positions are randomized only
        // once.
        if (isInit)
        {
            return;
        }
        countClound = listClound.Count;
        // An empty list returns without setting isInit, so a later Init call checks the list
        // again.
        if (countClound == 0)
        {
            return;
        }

        Vector3 startPos = Vector3.zero;
        // The whole cloud group starts at a random height between -1.5 and 5.5.
        startPos.y = UnityEngine.Random.Range(-1.5f, 5.5f);
        transform.position = startPos;
        yCheck = Singleton<GameManager>.Instance.tranSideBottom.position.y - 5;

        Vector3 posChild;
        for (int i = 0; i < countClound; i++)
        {
            posChild = listClound[i].localPosition;
            // The sign of each cloud's authored x picks its side, and it is then placed 0.3 units
            // outside that edge.
            if (posChild.x < 0f)
            {
                posChild.x = Singleton<GameManager>.Instance.tranSideLeft.position.x - 0.3f;
            }
            else
            {
                posChild.x = Singleton<GameManager>.Instance.tranSideRight.position.x + 0.3f;
            }
            listClound[i].localPosition = posChild;
        }

        InitCloundRandom();

        isInit = true;
    }

    private void InitCloundRandom()
    {
        if (cloundRandom == null)
        {
            return;
        }

        // The side is a 50/50 choice: x is between 7 and 8.5 units from centre on that side, and
        // local y is between 15 and 25.5.
        if (UnityEngine.Random.Range(0, 2) == 0)
        {
            posCloundRandom.x = UnityEngine.Random.Range(-8.5f, -7f);
        }
        else
        {
            posCloundRandom.x = UnityEngine.Random.Range(7f, 8.5f);
        }

        posCloundRandom.y = UnityEngine.Random.Range(15f, 25.5f);
        cloundRandom.localPosition = posCloundRandom;
    }

    public void UpdateClound()
    {
        if (countClound == 0)
        {
            return;
        }

        for (int i = 0; i < countClound; i++)
        {
            if (listClound[i].position.y < yCheck)
            {
                pos.x = listClound[i].localPosition.x;
                // The cloud keeps its x and moves 34 units up, for example local y -20 becomes 14.
                // Its local z is set to 0 because pos.z is never assigned.
                pos.y = listClound[i].localPosition.y + 34;
                listClound[i].localPosition = pos;
            }
            else
            {
                listClound[i].localPosition += Vector3.down * speed * Time.deltaTime;
            }
        }

        if (cloundRandom != null)
        {
            tmpTimeRunCloundRandom += Time.deltaTime;
            if (tmpTimeRunCloundRandom > timeShowCloundRandom)
            {
                // On the reset frame the random cloud is repositioned but does not move.
                tmpTimeRunCloundRandom = 0f;
                InitCloundRandom();
            }
            else
            {
                cloundRandom.localPosition += Vector3.down * speedCloundRandom * Time.deltaTime;
            }
        }
    }
}
