/*
 * Runs the scene. At start it decides whether motion sensors drive the dice and wires the dice and
 * door buttons. With sensors, each physics step points gravity along the device tilt. Vibration
 * goes to an Android helper through cached runnables posted to the activity's UI thread. Opening
 * the door may show an interstitial, limited by a cooldown that Update counts down.
 */
using UnityEngine;
using System;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
  public MonoPInvokeCallbackAttribute(Type type) { }
}

public class Main : MonoBehaviour {
    AndroidJavaObject _UnityActivity;
    /// <summary>
    /// Caches runnables by key, so each distinct vibration request is wrapped once and then reused.
    /// </summary>
    System.Collections.Generic.Dictionary<string, AndroidJavaRunnable> _AndroidRun = new System.Collections.Generic.Dictionary<string, AndroidJavaRunnable>();

    public AndroidJavaObject unity_activity { get { return _UnityActivity; } }

    public AndroidJavaRunnable GetRunable(string key)
    {
        AndroidJavaRunnable outv = null;
        if (_AndroidRun.TryGetValue(key, out outv)) return outv;
        return null;
    }

    public void SetRunable(string key, AndroidJavaRunnable run)
    {
        // Dictionary.Add throws on an existing key, so callers add only after GetRunable returned
        // null.
        _AndroidRun.Add(key, run);
    }

    System.Collections.Generic.List<long[]> vibrate_pattern = new System.Collections.Generic.List<long[]>() {
        new long[]{0,30,500},
        new long[]{0,25,500},
        new long[]{0,20,500},
        new long[]{0,15,500}
    };

    /// <summary>
    /// idx must be 0 to 3. Index 0 has the largest middle value (30) and index 3 the smallest (15).
    /// </summary>
    public void DoVibrateDice(int idx)
    {
        DoVibrate(vibrate_pattern[idx], -1);
    }

    public void DoVibrate(long[] pattern, int repeat)
    {
        if (unity_activity != null)
        {
            // The key encodes both pattern and repeat, so {0,30,500} with -1 gives "0_30_500_-1".
            string key = string.Empty;
            for (int i=0;i<pattern.Length;i++)
                key += pattern[i].ToString() + "_";

            key += repeat.ToString();

            AndroidJavaRunnable run = GetRunable(key);
            if (run == null)
            {
                run = new AndroidJavaRunnable(() =>
                {
                    AndroidJavaClass up = new AndroidJavaClass("com.dravirio.voicerecognition.Utils");
                    up.CallStatic("Vibrate", new object[] { unity_activity, pattern, repeat });
                });

                SetRunable(key, run);
            }
            unity_activity.Call("runOnUiThread", run);
        }
    }

    public void DoVibrateCancel()
    {
        if (unity_activity != null)
        {
            AndroidJavaRunnable run = GetRunable("vibrate_cancel");
            if (run == null)
            {
                run = new AndroidJavaRunnable(() =>
                {
                    AndroidJavaClass up = new AndroidJavaClass("com.dravirio.voicerecognition.Utils");
                    up.CallStatic("VibrateCancel");
                });

                SetRunable("vibrate_cancel", run);
            }
            unity_activity.Call("runOnUiThread", run);
        }
    }

    static AndroidJavaRunnable ac;

    bool _SupportReal = false;
    public bool support_real { get { return _SupportReal; } }

    public GameObject _NotSupport;
    
    protected void Start()
    {
        // Sensor mode needs both sensors, and the gyro is enabled so DiceObjectBehaviour can read
        // userAcceleration.
        _SupportReal = SystemInfo.supportsGyroscope && SystemInfo.supportsAccelerometer;
        if (_SupportReal)
            Input.gyro.enabled = true;

        _NotSupport.SetActive(!_SupportReal);
        

        AndroidJavaClass BaseP = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _UnityActivity = BaseP.GetStatic<AndroidJavaObject>("currentActivity");

        SoundManager.UpdateBGMAndSound();

        UIObjectButton b1 = GameObject.Find("b1").GetComponent<UIObjectButton>();
        b1.SetCallBack(OnDice);

        UIObjectButton b2 = GameObject.Find("b2").GetComponent<UIObjectButton>();
        b2.SetCallBack(OnDoor);
    }

    System.Collections.Generic.List<GameObject> _Dices = new System.Collections.Generic.List<GameObject>();
    /// <summary>
    /// Spawn points are indexed by count minus one: one die at the centre, or two at x = -1 and 1.
    /// All spawn at height 3.5, inside the clamp box.
    /// </summary>
    System.Collections.Generic.List<Vector3[]> _Pos = new System.Collections.Generic.List<Vector3[]>() { new Vector3[] { new Vector3(0, 3.5f, 0) }, new Vector3[] { new Vector3(-1, 3.5f, 0), new Vector3(1, 3.5f, 0) } };

    public System.Collections.Generic.List<GameObject> GetCurDices { get { return _Dices; } }

    void CreateDice(int quan)
    {
        for (int i = 0; i < _Dices.Count; i++)
            UnityEngine.Object.Destroy(_Dices[i]);

        _Dices.Clear();

        Vector3[] p = _Pos[quan - 1];

        for (int i=0;i<quan;i++)
        {
            GameObject go = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("dice"), p[i], Quaternion.identity) as GameObject;
            go.name = "dice" + i;

            _Dices.Add(go);
        }
    }

    void OnDice(params object[] args)
    {
        MonoBehaviour.print("OnDice");

        // Alternates the count: from none or two dice it makes one, and from one it makes two.
        if (_Dices.Count <= 0 || _Dices.Count == 2)
            CreateDice(1);
        else
            CreateDice(2);
    }

    void OnDoor(params object[] args)
    {
        MonoBehaviour.print("OnDoor");

        Animator ani = GameObject.Find("root/front/door").GetComponent<Animator>();
        bool open = ani.GetBool("open");
        ani.SetBool("open", !open);

        // Int Random.Range gives 0 to 9999, so r below about 3333 is roughly a one-in-three
        // chance. This is tried only after the cooldown ends.
        float r = UnityEngine.Random.Range(0, 10000);
        if ( r < (10000 * 0.3333f) && _AdsDelay <= 0 )
        {
            // A shown ad blocks further tries for 180 seconds, and an ad that isn't loaded yet is
            // retried after 10.
            if (Camera.main.GetComponent<GoogleMobileAdsDemoScript>().DoShowInterstitial())
                _AdsDelay = 180f;
            else
                _AdsDelay = 10f;
        }
    }

    float _AdsDelay = 0.0f;

    void Update()
    {
        if ( _AdsDelay > 0 )
        {
            _AdsDelay -= Time.deltaTime;
            if (_AdsDelay < 0) _AdsDelay = 0;
        }
    }

    void FixedUpdate()
    {
        if (_SupportReal)
        {
            Vector3 dir = new Vector3(Input.acceleration.x, Input.acceleration.y, -Input.acceleration.z);
            // Input.acceleration is about 1 at rest, so gravity is about 120, around twelve times
            // Unity's default of 9.81.
            Physics.gravity = dir * 120;
        }
    }
}
