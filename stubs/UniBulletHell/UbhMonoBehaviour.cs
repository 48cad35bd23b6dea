// Stand-in for the Uni Bullet Hell asset: the base of its components.
using UnityEngine;

public abstract class UbhMonoBehaviour : MonoBehaviour
{
}
