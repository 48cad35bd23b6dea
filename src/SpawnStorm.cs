/*
 * Shows a storm particle effect over the parts of a level listed in DataStorm. Init(level) loads
 * that level's list, resets to its first entry, and creates the storm object once or reactivates
 * it. Levels without data turn the storm checks off. UpdateStorm takes the scroll position,
 * negates it, and compares it with the current entry. Passing the start plays the storm and
 * advances the index; passing the end stops the particles and loads the next entry until none are
 * left.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnStorm : MonoBehaviour
{
    public DataStorm dataStorm;
    public GameObject gStorm;
    private bool isInitStorm, isShowingStorm;
    private List<DataElementStorm> listDataStorm;
    private int numStorm, currentStorm;
    private DataElementStorm dataStormCurrent;
    private GameObject storm;
    private ParticleSystem parStorm;
    public void Init(int level)
    {
        if (storm != null)
        {
            // Any storm from an earlier Init is hidden first, even when the new level has no storm
            // data.
            storm.SetActive(false);
        }
        isShowingStorm = false;

        if (dataStorm.dataStorm.ContainsKey(level))
        {
            listDataStorm = dataStorm.dataStorm[level];
            numStorm = listDataStorm.Count;
            currentStorm = 0;
            // The level's list must hold at least one entry, otherwise this indexer throws.
            dataStormCurrent = listDataStorm[currentStorm];
            isInitStorm = true;

            if (storm == null)
            {
                // The storm object is instantiated only on the first Init that finds data, and is
                // reused afterward.
                storm = Instantiate(gStorm);
            }
            else
            {
                storm.SetActive(true);
            }
            parStorm = storm.GetComponent<ParticleSystem>();
        }
        else
        {
            isInitStorm = false;
        }
    }

    public void InitStorm()
    {
        if (!storm.activeSelf)
        {
            storm.SetActive(true);
        }
        else
        {
            // If the object is already active, the particles and their children are played again.
            parStorm.Play(true);
        }
    }

    public void UpdateStorm(float posY)
    {
        if (isInitStorm)
        {
            if (isShowingStorm)
            {
                // Example: posY -120 and posXEnd 100 give 120 > 100, so the storm stops.
                if (posY * -1 > dataStormCurrent.posXEnd)
                {
                    isShowingStorm = false;
                    parStorm.Stop(true);
                    // Once every entry has run, no more storm checks run.
                    if (currentStorm >= numStorm)
                    {
                        isInitStorm = false;
                        return;
                    }

                    dataStormCurrent = listDataStorm[currentStorm];
                }
            }
            else
            {
                if (posY * -1 > dataStormCurrent.posXStart)
                {
                    isShowingStorm = true;
                    // The index is advanced at start, so when this storm ends it already points to
                    // the next entry. With 2 entries, the index becomes 2 after the second start,
                    // and that storm's end turns checking off.
                    currentStorm++;
                    InitStorm();
                }
            }
        }
    }
}
