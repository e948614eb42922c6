/*
 * A clickable sprite button with three child objects, "normal", "hover" and "active", of which the
 * mouse handlers show one at a time. Add creates it from a Resources prefab and stores a callback
 * with its arguments. A completed click plays the optional clip and calls the callback. In
 * one-time mode the first click latches the button, so it ignores input and shows "active" until
 * DoReset.
 */
using UnityEngine;

public class UIObjectButton : MonoBehaviour {
	public enum State {
		NONE,
		NORMAL,
		HOVER,
		ACTIVE
	}

	public delegate void CallBack(object[] args);

	/// <summary>
	/// True from press to release, so re-entering while still holding shows the active look.
	/// </summary>
	bool _MouseClick = false;

	CallBack _CallBack;
	object[] _ARGS;

	/// <summary>
	/// Set on click only in one-time mode; cleared by DoReset.
	/// </summary>
	bool _AlreadyActive = false;
	bool _OneTimeActive = false;

	GameObject _ObjectNormal;
	GameObject _ObjectHover;
	GameObject _ObjectActive;

	public AudioClip _AudioClip;

	public static UIObjectButton Add( Vector3 pos, CallBack func, object[] args, string path, bool one_time_active )
	{
		// The prefab at path must carry this component, or GetComponent returns null.
		GameObject go = Instantiate( Resources.Load(path), pos, Quaternion.identity ) as GameObject;
		UIObjectButton uiobjBtn = go.GetComponent<UIObjectButton>();
		uiobjBtn.SetCallBack( func, args );
		uiobjBtn.SetOneTimeActive( one_time_active );
		return uiobjBtn;
	}

	/// <summary>
	/// The child must have a SpriteRenderer.
	/// </summary>
	public void UpdateNormalSprite( Sprite sprite )
	{
		_ObjectNormal.GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public void UpdateHoverSprite( Sprite sprite )
	{
		_ObjectHover.GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public void UpdateActiveSprite( Sprite sprite )
	{
		_ObjectActive.GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public void Remove()
	{
		Destroy( this.gameObject );
	}

	public void SetCallBack( CallBack func )
	{
		SetCallBack( func, null );
	}

	public void SetCallBack( CallBack func, object[] args )
	{
		print( func );
		_CallBack = func;
		_ARGS = args;
	}

	public void SetOneTimeActive( bool set )
	{
		SetOneTimeActive( set, true );
	}

	public void SetOneTimeActive( bool set, bool is_active_gray )
	{
		_OneTimeActive = set;
		// The gray tint goes on the active child's material, and turning the mode off does not
		// restore the color.
		if ( set && is_active_gray ) {
			_ObjectActive.GetComponent<Renderer>().material.color = new Color(0.7f,0.7f,0.7f);
		}
	}

	void Awake()
	{
		// Awake runs during Instantiate, before Add sets the callback, and the three children must
		// exist under exactly these names.
		_ObjectNormal = transform.Find("normal").gameObject;
		_ObjectHover = transform.Find("hover").gameObject;
		_ObjectActive = transform.Find("active").gameObject;
		if ( _ObjectNormal == null ) {
			print( "fu" );
		}
		_ObjectNormal.SetActive(true);
		_ObjectHover.SetActive(false);
		_ObjectActive.SetActive(false);
	}

	public void Hide( bool set )
	{
		// Hide(true) shows the button through DoReset, which also clears the one-time latch.
		if(set == false){
			gameObject.SetActive( false );
			_ObjectNormal.SetActive( false );
			_ObjectHover.SetActive( false );
			_ObjectActive.SetActive( false );
		}else{//エラッタ対応
			DoReset();
		}
	}

	void OnMouseEnter()
	{
		if ( _AlreadyActive ) {
			return;
		}

		if ( _MouseClick ) {//クリック中なら
			_ObjectNormal.SetActive(false);
			_ObjectHover.SetActive(false);
			_ObjectActive.SetActive(true);
		}else{
			_ObjectNormal.SetActive(false);
			_ObjectActive.SetActive(false);
			_ObjectHover.SetActive(true);
		}
	}

	void OnMouseExit()
	{
		if ( _AlreadyActive ) {
			return;
		}

		_ObjectNormal.SetActive(true);
		_ObjectActive.SetActive(false);
		_ObjectHover.SetActive(false);
	}

	void OnMouseUp()
	{
		if ( _AlreadyActive ) {
			_ObjectNormal.SetActive(false);
			_ObjectHover.SetActive(false);
			_ObjectActive.SetActive(true);
		}else{
			_ObjectNormal.SetActive(true);
			_ObjectHover.SetActive(false);
			_ObjectActive.SetActive(false);
		}

		_MouseClick = false;
	}

	void OnMouseDown()
	{
		_MouseClick = true;

		if ( _AlreadyActive ) {
			return;
		}

		_ObjectNormal.SetActive(false);
		_ObjectHover.SetActive(false);
		_ObjectActive.SetActive(true);
	}

	void OnMouseUpAsButton()
	{
		// Runs only when the release happens over the object that was pressed; the clip plays at
		// 0.2 times the global sound volume.
		_MouseClick = false;
		//音飛ばす
		if ( _AlreadyActive ) {
			return;
		}

		if ( _AudioClip != null ) {
			SoundManager.PlayAudioClip( _AudioClip, Camera.main.transform.position, 0.2f );
		}

		//ワンタイムアクティブ
		if ( _OneTimeActive ) {
			// The latch is set before the callback, so the callback can call DoReset to re-arm the
			// button.
			_AlreadyActive = true;
		}

		if ( _CallBack != null ) {
			_CallBack( _ARGS );
		}
	}

	public void DoReset()
	{
		this.gameObject.SetActive(true);
		_ObjectNormal.SetActive(true);
		_ObjectHover.SetActive(false);
		_ObjectActive.SetActive(false);
		if ( _OneTimeActive ) {
			_AlreadyActive = false;
		}
	}

	/// <summary>
	/// Acts like a real click, with sound and callback, but with no mouse-up the active look stays
	/// until pointer exit or reset.
	/// </summary>
	public void DoSelect()
	{
		OnMouseDown();
		OnMouseUpAsButton();
	}

	/// <summary>
	/// Shows the pressed look and latches without sound or callback.
	/// </summary>
	public void DoVisualSelect()
	{
		if ( _OneTimeActive ) {
			_AlreadyActive = true;
		}

		_ObjectNormal.SetActive(false);
		_ObjectHover.SetActive(false);
		_ObjectActive.SetActive(true);
	}

}
