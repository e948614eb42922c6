// The game's own Android side: the vibration that Main.DoVibrate and DoVibrateCancel call through
// AndroidJavaClass. Unity's Android build compiles it into the app; it is not built here.
package com.dravirio.voicerecognition;

import android.app.Activity;
import android.content.Context;
import android.os.Vibrator;

public class Utils {
    static Vibrator vibrator;

    public static void Vibrate(Activity activity, long[] pattern, int repeat) {
        vibrator = (Vibrator) activity.getSystemService(Context.VIBRATOR_SERVICE);
        vibrator.vibrate(pattern, repeat);
    }

    public static void VibrateCancel() {
        if (vibrator != null)
            vibrator.cancel();
    }
}
