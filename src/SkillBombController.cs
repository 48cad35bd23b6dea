/*
 * Runs the bomb skill. Init caches the controller, creates the bomb list, and fixes the spawn
 * height 1 unit below the bottom edge and the first-phase target 1.5 units above it. InstanceBomb
 * launches a centre bomb with no delay and numberBomb/2 bombs on each side, spaced distanceBomb
 * apart, whose delays grow outward. UpdateBomb must be called every frame. It drives each bomb
 * upward at its own x, removes bombs once they pass 2 units above the top edge, and raises a
 * camera shake every 0.6 s while any bomb remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillBombController : MonoBehaviour
{
    private GameController gameController;
    /// <summary>
    /// Created in Init; UpdateBomb and InstanceBomb need Init to have run first.
    /// </summary>
    private List<ElementBomb> listElementBomb;

    [SerializeField]
    private int numberBomb;

    [SerializeField]
    private float distanceBomb, timeDelayToMove;

    private float posYinstance, posXinstance;
    private Vector3 posInstace;
    private Vector3 posTargetP1;
    private float posYtargetP1;
    //các giá trị shaking camera khi bom sắp phát nổ
    private float time;
    private float timeToShakingCamera = 0.6f;
    EventShakingCamera eventShakingCamera = new EventShakingCamera();

    public void Init(GameController controller)
    {
        gameController = controller;
        listElementBomb = new List<ElementBomb>();
        posYinstance = Singleton<GameManager>.Instance.tranSideBottom.position.y - 1f;
        posInstace = Vector3.zero;

        posYtargetP1 = Singleton<GameManager>.Instance.tranSideBottom.position.y + 1.5f;
        posTargetP1.y = posYtargetP1;

        // Starting at 1 makes the first UpdateBomb with bombs exceed 0.6 and shake right away.
        time = 1f;
    }

    public void UpdateBomb()
    {
        int count = listElementBomb.Count;
        if (count <= 0)
        {
            return;
        }
        for (int i = 0; i < count; i++)
        {
            // Using each bomb's own x as the target keeps its first phase vertical.
            posTargetP1.x = listElementBomb[i].transform.position.x;
            listElementBomb[i].UpdateBomb(posTargetP1);
        }
        // Removal happens after the loop, so the count taken above stays valid during it.
        CheckDestroyBomb();
        SendShakingCamera();
    }

    public void InstanceBomb()
    {
        posInstace.x = 0f;
        posInstace.y = posYinstance;
        ElementBomb elementBomb = gameController.poolController.SpawnElementBomb(posInstace);
        elementBomb.Init();
        elementBomb.SetTimeDelay(0f);
        listElementBomb.Add(elementBomb);

        //bắn bên phải
        for (int i = 0; i < numberBomb / 2; i++)
        {
            posXinstance = (i + 1) * distanceBomb;
            posInstace.x = posXinstance;

            elementBomb = gameController.poolController.SpawnElementBomb(posInstace);
            elementBomb.Init();
            elementBomb.SetTimeDelay((i + 1) * timeDelayToMove);
            listElementBomb.Add(elementBomb);
        }

        //bắn bên trái
        for (int i = 0; i < numberBomb / 2; i++)
        {
            posXinstance = -(i + 1) * distanceBomb;
            posInstace.x = posXinstance;

            elementBomb = gameController.poolController.SpawnElementBomb(posInstace);
            elementBomb.Init();
            elementBomb.SetTimeDelay((i + 1) * timeDelayToMove);
            listElementBomb.Add(elementBomb);
        }
    }

    public void DestroyBomb(ElementBomb bomb)
    {
        gameController.poolController.DestroyElementBomb(bomb);
        // The bomb goes back to the pool before it is dropped from the list.
        listElementBomb.Remove(bomb);
    }

    private void CheckDestroyBomb()
    {
        // Looping backward lets DestroyBomb remove entries without skipping the next one.
        for (int i = listElementBomb.Count - 1; i >= 0; i--)
        {
            if (listElementBomb[i].transform.position.y > Singleton<GameManager>.Instance.tranSideTop.position.y + 2)
            {
                DestroyBomb(listElementBomb[i]);
            }
        }
    }

    private void SendShakingCamera()
    {
        time += Time.deltaTime;

        if (time > timeToShakingCamera)
        {
            time = 0f;
            // The same event instance is raised each time rather than a new one.
            EventManager.Instance.Raise(eventShakingCamera);
        }
    }
}
