/*
 * Moves its object down by speed units per second in local space each time UpdateMove is called.
 */
using UnityEngine;

public class MoveBgStartGame : MonoBehaviour
{
    [SerializeField]
    private float speed ;
    public void UpdateMove()
    {
        transform.Translate(Vector3.down * speed * Time.deltaTime);
    }
}
