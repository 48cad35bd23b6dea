using UnityEngine;

/// <summary>
/// Ground enemy (a tower): it rides the scrolling map down the screen and turns its turret
/// (rotationEnemy) toward the ship.
/// </summary>
public class EnemyE2 : EnemyController
{
    [SerializeField]
    private float speedRotate = 5f;

    protected override void Move(Vector3 dir)
    {
        base.Move(dir);
        GameController game = Singleton<GameController>.Instance;
        if (!game.mapController.isStopBG)
        {
            transform.position += dir * game.mapController.moveSpeed * Time.deltaTime;
        }
        if (rotationEnemy == null)
        {
            return;
        }
        Vector3 target = game.shipController.transform.position;
        float rotationZ = Mathf.Atan2(target.y - transform.position.y, target.x - transform.position.x) * Mathf.Rad2Deg + 90;
        rotationEnemy.rotation = Quaternion.Lerp(rotationEnemy.rotation, Quaternion.Euler(0, 0, rotationZ), speedRotate * Time.deltaTime);
    }
}
