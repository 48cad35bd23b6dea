using System.Collections.Generic;
using UnityEngine;

public class ObjectPooler : MonoBehaviour
{
    /// <summary>
    /// Indexed by (int)TypeGift, so the order follows the enum.
    /// </summary>
    public List<Sprite> listSpriteGift = new List<Sprite>();
}
