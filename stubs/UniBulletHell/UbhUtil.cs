// Stand-in for the Uni Bullet Hell asset: its static helpers.
using System.Collections;
using UnityEngine;

public static class UbhUtil
{
    /// <summary>
    /// Yields frames until waitTime seconds of game time (Time.deltaTime) have passed.
    /// </summary>
    public static IEnumerator WaitForSeconds(float waitTime)
    {
        float elapsed = 0f;
        while (elapsed < waitTime)
        {
            yield return null;
            elapsed += Time.deltaTime;
        }
    }

    /// <summary>
    /// N-way spread: way 0 is on baseAngle, odd ways step up and even ways step down by
    /// betweenAngle (0: base, 1: base + b, 2: base - b, 3: base + 2b ...), so the ways are centred
    /// on baseAngle for odd counts; for even counts the caller passes a base shifted by half a step.
    /// </summary>
    public static float GetShiftedAngle(int wayIndex, float baseAngle, float betweenAngle)
    {
        float steps = Mathf.Ceil(wayIndex / 2f);
        return wayIndex % 2 == 1 ? baseAngle + betweenAngle * steps : baseAngle - betweenAngle * steps;
    }
}
