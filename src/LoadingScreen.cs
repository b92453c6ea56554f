/*
 * Covers and reveals the scene with an upper and a lower texture. Two seconds after Start,
 * FixedUpdate calls OpenClose(1) to reveal. OpenClose(2) covers the scene and then loads the one
 * chosen by the LoadSceneNumber pref. With NoMovement false the upper texture slides Speed units
 * per fixed step; with it true the texture fades its alpha instead. A flare camera, if one exists,
 * is turned off while covering and turned on when revealed, and the transition sound plays once
 * per OpenClose call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LoadingScreen : MonoBehaviour 
{
	public AudioClip TransitionSound;
	public AudioSource TransitionSoundSource;
	bool set0;
	bool setlightout;
	bool setlighton;
	public bool NoMovement;
	
	/// <summary>
	/// The new source on the main camera starts at volume 0, so this Play is silent. Audible
	/// playback happens later through PlayOneShot, after the volume is raised to 0.5.
	/// </summary>
	AudioSource SetUpEngineAudioSource(AudioClip clip, float vol = 0.5f)
	{
		AudioSource source = Camera.main.gameObject.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = 0f;
		source.loop = false;
		source.Play();
		source.playOnAwake = false;
		source.minDistance = 5;
		source.dopplerLevel = 0;
		return source;
	}
	
	private GameObject flareshow;
	
	public GameObject UpperScreen;
	public GameObject LowerScreen;
	
	bool Closing;
	bool Opening;
	bool PlayOneSound;
	AsyncOperation async;
	
	int LoadingPrecent;
	
	/// <summary>
	/// Units per fixed step: an opening slide from y 0 passes 1100 on step 69 (69 × 16 = 1104).
	/// </summary>
	float Speed = 16;
	int UpperScreenStoppingPosition = 1100;
	int LowerScreenStoppingPosition = 225;
	
	List<GameObject> LightUpList = new List<GameObject>();
	
	bool StartOpenBool;
	float StartOpenTimer;
	
	
	void Start () 
	{
		if ( GameObject.Find("FlareCamera") )
		{
			flareshow = GameObject.Find("FlareCamera");
			flareshow.camera.enabled = false;
		}
		TransitionSoundSource = SetUpEngineAudioSource(TransitionSound);
		LowerScreen.GetComponent<UITexture>().enabled = false;
		SetPositionAndSize ();
		StartOpenBool = true;
		
		// Names with no matching object add null entries, and OpenClose skips those.
		for (int i = 1; i <= 220; i++)
		{
			LightUpList.Add(GameObject.Find("Light_"+i));
		}
	}
	
	/// <summary>
	/// Sets the closing stop to y 0, replacing the field's initial 1100.
	/// </summary>
	public void SetPositionAndSize ()
	{
		UpperScreen.transform.localPosition = new Vector3(0,0,0);
		UpperScreen.GetComponent<UITexture>().height = 800;
		
		UpperScreenStoppingPosition = 0;
		LowerScreenStoppingPosition = -234;
	}
	
	/// <summary>
	/// 1 starts opening from full opacity and 2 starts closing from alpha 0. Any other value leaves
	/// both flags false, so nothing moves. Every call hides all lights, re-arms the sound and puts
	/// the upper texture at y 0.
	/// </summary>
	public void OpenClose (int num)
	{
		
		Closing = false;
		Opening = false;
		
		PlayOneSound = true;
		
		
		LoadingPrecent = 0;
		
		if ( LightUpList.Count > 0 )
		{
			for (int i = 0; i < LightUpList.Count; i++)
			{
				if ( LightUpList[i] != null )
				{
					LightUpList[i].GetComponent<UITexture>().enabled = false;
				}
			}
		}
		
		UpperScreen.GetComponent<UITexture>().enabled = true;
		UpperScreen.transform.localPosition = new Vector3(0,0,-1);
		
		if ( num == 1 )
		{
			UpperScreen.GetComponent<UITexture>().alpha = 1;
			Opening = true;
		}
		if ( num == 2 )
		{
			UpperScreen.GetComponent<UITexture>().alpha = 0;
			Closing = true;
		}
		
	}
	
	void FixedUpdate () 
	{	
		if ( StartOpenBool )
		{
			// Inside FixedUpdate, Time.deltaTime gives the fixed step, so this counts real
			// seconds.
			StartOpenTimer += Time.deltaTime;
			if ( StartOpenTimer > 2 )
			{
				StartOpenBool = false;
				StartOpenTimer = 0;
				OpenClose (1);
			}
		}
		
		if ( NoMovement == false )
		{
			if ( Opening )
			{
				if ( PlayOneSound )
				{
					PlayOneSound = false;
					TransitionSoundSource.volume = 0.5f;
					TransitionSoundSource.PlayOneShot(TransitionSound);
				}
				
				LowerScreen.GetComponent<UITexture>().enabled = true;
				UpperScreen.GetComponent<UITexture>().enabled = true;
				
				UpperScreen.transform.localPosition = new Vector3(0,UpperScreen.transform.localPosition.y+Speed,-1);
				// Opening stops at a fixed 1100, not at UpperScreenStoppingPosition, and then
				// hides the texture.
				if ( UpperScreen.transform.localPosition.y > 1100 )
				{
					UpperScreen.transform.localPosition = new Vector3(0,1100,-1);
					UpperScreen.GetComponent<UITexture>().enabled = false;
					// setlighton is never reset, so only the first reveal turns the flare camera
					// on. setlightout works the same way when closing.
					if ( !setlighton )
					{
						if ( flareshow != null )
						{
							flareshow.camera.enabled = true;
						}
						
						setlighton = true;
					}
					Opening = false;
				}
				
			}
			
			if ( Closing )
			{
				
				LowerScreen.GetComponent<UITexture>().enabled = true;
				UpperScreen.GetComponent<UITexture>().enabled = true;
				
				if ( !setlightout )
				{
					if ( flareshow != null )
					{
						flareshow.camera.enabled = false;
					}
					
					setlightout = true;
				}
				
				if ( PlayOneSound )
				{
					PlayOneSound = false;
					TransitionSoundSource.volume = 0.5f;
					TransitionSoundSource.PlayOneShot(TransitionSound);
				}
				
				UpperScreen.transform.localPosition = new Vector3(0,UpperScreen.transform.localPosition.y-Speed,-1);
				// OpenClose leaves y at 0, which equals the stop position, so the first closing
				// step (0 − 16 = −16) already passes it and loads the scene.
				if ( UpperScreen.transform.localPosition.y < UpperScreenStoppingPosition )
				{
					UpperScreen.transform.localPosition = new Vector3(0,UpperScreenStoppingPosition,-1);
					LoadSceneFunction();
				}
			}
		}
		else
		{
			if ( Opening )
			{
				// Fading at 0.5 per second takes about 2 seconds to go from 1 to 0. The black
				// screen that LoadMaster leaves up is closed only here.
				UpperScreen.GetComponent<UITexture>().alpha -= 0.5f*Time.deltaTime;
				if ( UpperScreen.GetComponent<UITexture>().alpha <= 0 )
				{
					LoadMaster.instance.CloseBlackScreen();
					UpperScreen.transform.localPosition = new Vector3(0,1100,-1);
					UpperScreen.GetComponent<UITexture>().enabled = false;
					if ( !setlighton )
					{
						if ( flareshow != null )
						{
							flareshow.camera.enabled = true;
						}
						
						setlighton = true;
					}
					Opening = false;
				}
			}
			if ( Closing ) 
			{
				// Closing stays true, so LoadSceneFunction is called on every step once alpha
				// reaches 1, until the scene changes.
				UpperScreen.GetComponent<UITexture>().alpha += 0.5f*Time.deltaTime;
				if ( UpperScreen.GetComponent<UITexture>().alpha >= 1f )
				{
					LoadSceneFunction();
				}
			}
		}
	}
	
	void LoadSceneFunction()
	{	
		// 4 loads the scene named in the PreviousScene string pref. Values outside 1–6 load
		// nothing, leaving the cover in place.
		if ( PlayerPrefs.GetInt("LoadSceneNumber") == 1 )
			{
				
				Application.LoadLevel("CustomizeMenu");
			}
			else if ( PlayerPrefs.GetInt("LoadSceneNumber") == 2 )
			{
				Application.LoadLevel("level_selection");
			}
			else if ( PlayerPrefs.GetInt("LoadSceneNumber") == 3 )
			{
				Application.LoadLevel("GameLevel");
			}
			else if ( PlayerPrefs.GetInt("LoadSceneNumber") == 4 )
			{
				Application.LoadLevel(PlayerPrefs.GetString("PreviousScene"));
			}
			else if ( PlayerPrefs.GetInt("LoadSceneNumber") == 5 )
			{
				Application.LoadLevel("menu");
			}
			else if ( PlayerPrefs.GetInt("LoadSceneNumber") == 6 )
			{
				Application.LoadLevel("Shop");
			}
	}
	
	/// <summary>
	/// Activation is held back until the computed percent passes 95. Percent is ceil((progress +
	/// 0.2) × 100), so a progress of about 0.9 gives about 110. Twice the percent lights are turned
	/// on, so all 220 lights need a percent of 110.
	/// </summary>
	IEnumerator LoadingLevel (string levelName) 
	{
		AsyncOperation operation = Application.LoadLevelAsync(levelName);
		
		Debug.Log(LoadingPrecent);
		
		operation.allowSceneActivation = false;
		
		while (! operation.isDone) 
		{
			// Yields once per frame, then recomputes progress.
			yield return operation.isDone;
			
			LoadingPrecent = Mathf.CeilToInt((operation.progress+0.2f)*100);
			
			if ( LoadingPrecent > 95 )
			{
				operation.allowSceneActivation = true;
			}
			
			int num = 2*LoadingPrecent;
			
			for (int i = 0; i < num; i++)
			{
				LightUpList[i].GetComponent<UITexture>().enabled = true;
			}
		}
	}
}
