/*
 * Gun part that fires its bullet controller only while the game is in action and, when isRotation
 * is set, eases its rotation toward the ship or toward a fixed base angle.
 */
using SkyForce;
using UnityEngine;

public class PartGunQ1 : PartEnemy
{
    [SerializeField]
    private float baseAngle;

    protected override void Shoot()
    {
        bulletController.Shoot();
    }

    public override void UpdateEnemy(Vector3 dir)
    {
   
    }

    public void Attack()
    {
        if(Singleton<GameController>.Instance.isActionIngame == false){
            return;
        }
        Shoot();
    }

    private void RotationWithAngle(float angle)
    {
        if (isRotation)
        {
            Quaternion endRoataion = Quaternion.AngleAxis(angle,Vector3.forward);
            // Slerp with a factor of 5 × deltaTime spreads the turn over several frames.
            rotationEnemy.rotation =Quaternion.Slerp(rotationEnemy.rotation,endRoataion, Time.deltaTime * 5);

        }
    }

    public override void RotationToShip()
    {
        float distanceX = Singleton<GameController>.Instance.shipController.transform.position.x - transform.position.x;
        float distanceY = Singleton<GameController>.Instance.shipController.transform.position.y - transform.position.y;
        // Subtracting 90 makes an angle of 0 mean pointing up: a ship straight below gives atan2 =
        // -90, so -180, and a ship to the right gives -90.
        float angle = Mathf.Atan2(distanceY,distanceX) * Mathf.Rad2Deg - 90;
        RotationWithAngle(angle);
        
    }

    public void RotationAngleBase()
    {
        RotationWithAngle(baseAngle);
    }
    public override void FXExploision()
    {
        Singleton<GameController>.Instance.poolController.SpawnFXExloision(transform.position, TypeEffectExploision.EffectE_xploision_Enemy_Sky2);
    }

}
