/*
 * A skill bomb moves in two phases, each starting only after timeDelayToMove has passed. First it
 * eases toward the given target with SmoothDamp until it is within 0.2 units. Then it waits the
 * same delay again and flies straight up at 10 units per second. Init must be called before each
 * reuse to reset the phase and timer. Any touched collider whose parent carries IHealth takes dmg.
 */
using UnityEngine;

public class ElementBomb : MonoBehaviour
{
    private float timeMoveP1 = 0.3f;
    private float speedMoveP2 = 10f;

    private float timeDelayToMove;
    private float time;
    private bool isMoveP2;
    private Vector3 velocity;
    private IHealth ihealth;

    [SerializeField]
    private float dmg;

    public void Init()
    {
        isMoveP2 = false;
        time = 0f;
    }

    public void UpdateBomb(Vector3 target)
    {
        MoveP1(target);
        MoveP2();
    }
    private void MoveP1(Vector3 target)
    {
        // The timer only advances here during phase 1, so it is not counted twice in the same
        // frame as MoveP2.
        if (!isMoveP2)
            time += Time.deltaTime;
        // With a delay of 0.4, the bomb stays still for the first 0.4 s after Init.
        if (time < timeDelayToMove || isMoveP2)
        {
            return;
        }

        transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, timeMoveP1);
        if (Vector3.Distance(transform.position, target) < 0.2f)
        {
            isMoveP2 = true;
            // Resetting the timer makes phase 2 wait the full delay again, so with a delay of 0.4
            // the bomb starts climbing 0.4 s after it arrives.
            time = 0;
        }
    }

    private void MoveP2()
    {
        if (!isMoveP2)
            return;

        time += Time.deltaTime;
        if (time < timeDelayToMove)
        {
            return;
        }

        transform.Translate(Vector3.up * speedMoveP2 * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // IHealth is looked up on the collider's parent object, not on the collider itself.
        ihealth = other.transform.parent.gameObject.GetComponent<IHealth>();
        if (ihealth != null)
        {
            ihealth.HP(dmg);
        }
    }

    public void SetTimeDelay(float time)
    {
        timeDelayToMove = time;
    }
}
