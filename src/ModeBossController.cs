using System.Collections.Generic;
using UnityEngine;

public class ModeBossController : MonoBehaviour
{
    [SerializeField] private List<ElementLevelBoss> listElementLevelBoss = new List<ElementLevelBoss>();
    private bool isInit;

    /// <summary>
    /// Init wires each tile's buttons, so it runs once; Setup re-reads the boss progress on every
    /// call. The tile index picks the avatar sprites.
    /// </summary>
    public void SetupLevelModeBoss()
    {
        if (!isInit)
        {
            isInit = true;
            for (int i = 0; i < listElementLevelBoss.Count; i++)
            {
                listElementLevelBoss[i].Init();
            }
        }
        for (int i = 0; i < listElementLevelBoss.Count; i++)
        {
            listElementLevelBoss[i].Setup(i);
        }
    }
}
