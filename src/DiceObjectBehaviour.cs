/*
 * Gives each die impact feedback and keeps it in the play area. On each collision the impact speed
 * picks a sound pitch, a volume and a vibration pattern index. On each physics step the die is
 * clamped into a fixed box and pushed by the phone's user acceleration.
 */
using UnityEngine;

class DiceObjectBehaviour : MonoBehaviour
{
    /// <summary>
    /// Harder impacts give lower pitch, louder volume and a longer vibration. For example, a
    /// relative speed of 4 falls in the v &lt; 6 tier, giving pitch 1.5, volume 0.05 and pattern 3.
    /// </summary>
    void OnCollisionEnter(Collision col)
    {
        float v = col.relativeVelocity.magnitude;
        float vp = 0.5f;
        float vv = 1;
        if (v < 1)
        {
            vp = 2.5f;
            vv = 0.01f;
            Camera.main.GetComponent<Main>().DoVibrateDice(3);
        }
        else if (v < 3)
        {
            vp = 2;
            vv = 0.02f;
            Camera.main.GetComponent<Main>().DoVibrateDice(3);
        }
        else if (v < 6)
        {
            vp = 1.5f;
            vv = 0.05f;
            Camera.main.GetComponent<Main>().DoVibrateDice(3);
        }
        else if (v < 10)
        {
            vp = 1.25f;
            vv = 0.2f;
            Camera.main.GetComponent<Main>().DoVibrateDice(2);
        }
        else if (v < 20)
        {
            vp = 1;
            vv = 0.5f;
            Camera.main.GetComponent<Main>().DoVibrateDice(2);
        }
        else if (v < 30)
        {
            vp = 0.75f;
            vv = 0.8f;
            Camera.main.GetComponent<Main>().DoVibrateDice(1);
        }
        else
        {
            // At speed 30 or more, the defaults apply: pitch 0.5, volume 1 and pattern 0, the
            // longest.
            Camera.main.GetComponent<Main>().DoVibrateDice(0);
        }

        if (vp != -1)
        {
            // SoundManager settings are static and shared, so they are set only for this clip and
            // restored to 1 right after.
            SoundManager.VolumeSound(vv);
            SoundManager.UpdateSoundPitch(vp);
            SoundManager.PlayAudioClip(SoundManager.SoundType.DICE, gameObject.transform.position);
            SoundManager.VolumeSound(1);
            SoundManager.UpdateSoundPitch(1);
        }
    }

    Vector3 b_rate = Vector3.zero;
    bool is_first = true;
    Vector3 b_rate2 = Vector3.zero;
    bool is_first2 = true;

    void FixedUpdate()
    {
        // Clamps x and z to [-2,2] and y to [0,7.5], placing the die 0.01 inside any crossed edge,
        // so x = 2.3 becomes 1.99.
        Vector3 r = transform.position;
        if (transform.position.x < -2) r.x = -2.0f + 0.01f;
        if (transform.position.x > 2) r.x = 2.0f - 0.01f;

        if (transform.position.y < 0) r.y = 0.0f + 0.01f;
        if (transform.position.y > 7.5f) r.y = 7.5f - 0.01f;

        if (transform.position.z < -2) r.z = -2f + 0.01f;
        if (transform.position.z > 2) r.z = 2f - 0.01f;

        transform.position = r;

        // Shaking adds user acceleration times 1.5, with z negated to match the gravity mapping in
        // Main.FixedUpdate.
        Rigidbody r2 = GetComponent<Rigidbody>();
        Vector3 acc = Input.gyro.userAcceleration;
        acc *= 1.5f;
        r2.AddForce(acc.x, acc.y, -acc.z);
    }
}
