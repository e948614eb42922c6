/*
 * Tapping this object's collider, only when Main found no motion sensors, pushes each current die
 * with random x and y in [-1,1), z -0.75, times 30.
 */
using UnityEngine;

class DiceManual : MonoBehaviour
{
    private void OnMouseDown()
    {
        Main main = Camera.main.GetComponent<Main>();
        if (main.support_real) return;

        System.Collections.Generic.List<GameObject> dices = main.GetCurDices;
        if (dices.Count <= 0) return;

        for (int i = 0; i < dices.Count; i++)
        {
            Vector3 dir = new Vector3(Random.value * 2 - 1, Random.value * 2 - 1, -0.75f);
            Rigidbody r = dices[i].GetComponent<Rigidbody>();
            r.AddForce(dir * 30, ForceMode.Force);
        }
    }
}
