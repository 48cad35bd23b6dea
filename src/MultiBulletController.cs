using System.Collections.Generic;

/// <summary>
/// Several patterns (waves) fired one at a time. Shoot fires the first wave; callers fire the
/// others by index.
/// </summary>
public class MultiBulletController : BaseBulletController
{
    public List<UbhBaseShot> listWave = new List<UbhBaseShot>();

    public override void Shoot()
    {
        if (listWave.Count > 0)
        {
            Fire(listWave[0]);
        }
    }
}
