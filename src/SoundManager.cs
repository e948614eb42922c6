/*
 * Plays sound effects and background music as static calls, keeping mute and volume settings in
 * PlayerPrefs. The static constructor loads one clip per SoundType from Resources, and each
 * one-shot sound gets its own temporary GameObject that is destroyed after playback. Music lives
 * on a single GameObject named "BGM" that is kept across scene loads and is found by name by every
 * BGM method. UpdateBGMAndSound reads the saved settings and applies them to both channels, and
 * AddBGM calls it after setting up the music.
 */
using UnityEngine;

public class SoundManager {
	/// <summary>
	/// Each value indexes both _Sound and _ResourceStr, so a new type needs a resource name at the
	/// same position; MAX is only the count.
	/// </summary>
	public enum SoundType {
		DICE,
		MAX
	}

	static string[] _ResourceStr = {
		"dice",
	};
	static AudioClip[] _Sound = new AudioClip[ (int)SoundType.MAX ];
	/// <summary>
	/// This starts at 0, so one-shot sounds are silent until VolumeSound runs, directly or through
	/// UpdateBGMAndSound or AddBGM.
	/// </summary>
	static float _SoundVolume = 0.0f;
	static float _SoundPitch = 1.0f;

	public SoundManager()
	{
		//nothing
	}

	/// <summary>
	/// Runs once before the first static use, which is why calling the empty Init is enough to load
	/// the clips; a missing or non-audio asset leaves a null entry.
	/// </summary>
	static SoundManager()
	{
		for ( int i = 0; i < (int)SoundType.MAX; ++i ) {
			_Sound[i] = Resources.Load("Sound/" + _ResourceStr[i]) as AudioClip;
		}
	}
	
	public static void Init()
	{
		//nothing
	}

	static AudioClip GetSound( SoundType sound_type )
	{
		return _Sound[(int)sound_type];
	}

	//音を再生する
	public static AudioSource PlayAudioClip( SoundType sound_type, Vector3 position )
	{
		// -1 for time means the object lives for the clip's full length.
		return PlayAudioClip( GetSound(sound_type), position, 1, -1 );
	}

	public static AudioSource PlayAudioClip( SoundType sound_type, Vector3 position, float volume )
	{
		return PlayAudioClip( GetSound(sound_type), position, volume, -1 );
	}

	public static AudioSource PlayAudioClip( SoundType sound_type, Vector3 position, float volume, float time )
	{
		return PlayAudioClip( GetSound(sound_type), position, volume, time );
	}

	public static AudioSource PlayAudioClip( AudioClip clip, Vector3 position, float volume )
	{
		return PlayAudioClip( clip, position, volume, -1 );
	}

	public static AudioSource PlayAudioClip( AudioClip clip, Vector3 position, float volume, float time )
	{
		// The mute flag is read from PlayerPrefs on every call, and callers get null when muted.
		if ( GetMuteSound() ) {
			return null;
		}

		//単発再生
		GameObject objGeneral = new GameObject("One shot audio");
		objGeneral.transform.position = position;

		//シーン遷移でも破壊しない
		UnityEngine.Object.DontDestroyOnLoad(objGeneral);

		//再生
		AudioSource audioSource = objGeneral.AddComponent<AudioSource>();
		audioSource.clip = clip;
		// Final volume is the global one times the per-call one, e.g. 0.8 × 0.2 = 0.16.
		audioSource.volume = _SoundVolume * volume;
		audioSource.pitch = _SoundPitch;
		audioSource.Play();

		//再生時間後に破壊
		float destroyTime = clip.length;
		// A given time replaces the clip length, so a shorter time cuts the sound off when the
		// object is destroyed.
		if ( time != -1 ) {
			destroyTime = time;
		}

		UnityEngine.Object.Destroy(objGeneral, destroyTime);

		return audioSource;
	}

	//BGM用オブジェクトを追加してBGMをセットする
	public static void AddBGM()
	{//シーン毎に好きなBGM調整してくれ
		// For scene names other than the two listed, bgmName stays empty.
		string bgmName = string.Empty;
		switch ( Application.loadedLevelName ) {
		case "Start": bgmName = "theme";break;
		case "Game": bgmName = "theme";break;
		}

		// The BGM object is created once and survives scene loads, so later calls reuse it.
		GameObject objBGM = GameObject.Find("BGM");

		//BGMオブジェクト生成
		if ( objBGM == null ) {
			objBGM = new GameObject();
			objBGM.name = "BGM";
			UnityEngine.Object.DontDestroyOnLoad(objBGM);

			AudioSource source = objBGM.AddComponent<AudioSource>();
			source.loop = true;
		}

		//再生準備
		AudioSource bgm = objBGM.GetComponent<AudioSource>();
		if ( bgm.clip == null ) {
			bgm.clip = Resources.Load("BGM/" + bgmName) as AudioClip;//クリップなければロード
		}else if ( bgm.clip.name != bgmName ) {
			bgm.Stop();
			bgm.clip = Resources.Load("BGM/" + bgmName) as AudioClip;//クリップ変わってたら入れ替え
		}

		//再生
		if ( !bgm.isPlaying ) {
			bgm.Play(1);
		}

		// This uses Camera.main, so a main camera must exist.
		objBGM.transform.position = Camera.main.transform.position;//再配置

		//設定の変更反映
		UpdateBGMAndSound();
	}

	/// <summary>
	/// This affects only one-shot sounds started after the call.
	/// </summary>
	public static void UpdateSoundPitch( float pitch )
	{
		_SoundPitch = pitch;
	}

	/// <summary>
	/// Changes only the BGM source and does nothing without a BGM object or clip.
	/// </summary>
	public static void UpdateAudioPitch( float pitch ) 
	{
		GameObject objBGM = GameObject.Find("BGM");
		if ( objBGM == null ) {
			return;
		}

		AudioSource audioSource = objBGM.GetComponent<AudioSource>();
		if ( audioSource.clip == null ) {
			return;
		}

		audioSource.pitch = pitch;

	}

	//BGMとSoundの音量をセーブデータからロードして反映する
	public static void UpdateBGMAndSound()
	{
		//出力音量
		bool bMuteBGM = SoundManager.GetMuteBGM();
		// The saved values are written back unchanged, so this applies them to the audio and
		// re-saves them.
		bool bMuteSound = SoundManager.GetMuteSound();
		float bgm_volume = SoundManager.GetVolumeBGM();
		float sound_volume = SoundManager.GetVolumeSound();

		//出力音量の更新
		SoundManager.MuteBGM(bMuteBGM);
		SoundManager.MuteSound(bMuteSound);
		SoundManager.VolumeBGM(bgm_volume);
		SoundManager.VolumeSound(sound_volume);
	}
	
	//BGMをミュートするか
	public static void MuteBGM( bool mute )
	{
		// Without a BGM object this returns before saving, so the mute choice is not stored.
		GameObject objBGM = GameObject.Find("BGM");
		if ( objBGM == null ) {
			return;
		}

		AudioSource audioSource = objBGM.GetComponent<AudioSource>();
		audioSource.mute = mute;//ミュート可否
		PlayerPrefs.SetInt("mute_bgm", (mute) ? 1 : 0);
	}

	//SEをミュートするか
	public static void MuteSound( bool mute )
	{
		// Only saved here; PlayAudioClip checks it on each call.
		PlayerPrefs.SetInt("mute_sound", (mute) ? 1 : 0);
	}

	//BGMの音量を指定
	public static void VolumeBGM( float volume )
	{
		GameObject objBGM = GameObject.Find("BGM");
		if ( objBGM == null ) {
			return;
		}
		AudioSource audioSource = objBGM.GetComponent<AudioSource>();
		// Music plays at half the stored value (1.0 gives 0.5), and the unscaled value is saved so
		// reloading does not halve it again.
		audioSource.volume = volume * 0.5f;
		PlayerPrefs.SetFloat("bgm_volume", volume);
	}

	//Soundの音量を指定
	public static void VolumeSound( float volume )
	{
		_SoundVolume = volume;
		PlayerPrefs.SetFloat("sound_volume", volume);
	}


	//保存データからBGMのミュート可否を取得
	public static bool GetMuteBGM()
	{
		// Defaults when nothing is saved: not muted, volume 1.0.
		return ( PlayerPrefs.GetInt("mute_bgm", 0) == 1 );
	}

	//保存データからSEのミュート可否を取得
	public static bool GetMuteSound()
	{
		return ( PlayerPrefs.GetInt("mute_sound", 0) == 1 );
	}

	//保存データからBGMの音量を取得
	public static float GetVolumeBGM()
	{
		return PlayerPrefs.GetFloat("bgm_volume", 1.0f);
	}

	//保存データからSEの音量を取得
	public static float GetVolumeSound()
	{
		return PlayerPrefs.GetFloat("sound_volume", 1.0f);
	}
}
