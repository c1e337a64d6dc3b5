/*
 * Drives a main menu: it keeps sound and music on/off flags as the strings "True" or "False" in
 * PlayerPrefs, swaps paired on/off buttons by setting their alpha, and switches among the main
 * menu, help and quit panels by playing each panel's TweenScale forward to show it or in reverse
 * to hide it. Start normalises both flags, so later checks only meet those two values.
 */
using UnityEngine;

public class MenuNGUI : MonoBehaviour {
	public bool isEscapeClicked;
	bool togAdd;
	bool timeToggle;
	float timer = 10;
	
	/// <summary>
	/// Any stored value other than "False", including a missing key, is rewritten as "True", so
	/// sound defaults to on; music is normalised the same way below.
	/// </summary>
	public void Start()
	{
		if(PlayerPrefs.GetString("SoundOn") == "False")
		{
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
		}
		else{
			PlayerPrefs.SetString("SoundOn","True");
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.GetString("MusicOn") =="False")

		{
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
		}
		else{
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
		}
	}
	public void Awake(){
	}
	void Update(){
		
		// Escape shows the quit panel and hides both the help panel and the main menu.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			togAdd = true;
			GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
			GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayForward();
			GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayReverse();
			
			
		}
	}
	
	
	
	/// <summary>
	/// Matches this object's AudioSource mute to the stored music flag; a value other than "True"
	/// or "False" leaves mute as it was.
	/// </summary>
	public void music()
	{
		
		if(PlayerPrefs.GetString("MusicOn") =="True")
		{
			GetComponent<AudioSource>().mute = false;
		}
		if(PlayerPrefs.GetString("MusicOn") =="False" )
		{
			GetComponent<AudioSource>().mute = true;
		}
		
	}
	public void PlayGame()
	{
		Debug.Log("Aplicsation load nrxt");
		Application.LoadLevel(1);
	}

	/// <summary>
	/// Always hides this button and shows its counterpart; only when the flag reads "True" does it
	/// store "False" and re-apply mute through music().
	/// </summary>
	public void MusicOn()
	{
		
		GameObject.Find("Button-music-on").GetComponent<UIWidget>().alpha = 0.0f;
		GameObject.Find("Button-music-off").GetComponent<UIWidget>().alpha = 1.0f;
		
		if(PlayerPrefs.GetString("MusicOn") =="True")
		{ 
			Debug.Log("Music is on");
			PlayerPrefs.SetString("MusicOn","False");
			PlayerPrefs.Save();
			music ();
		}
	}
	
	public void MusicOff()
	{
		
		
		GameObject.Find("Button-music-off").GetComponent<UIWidget>().alpha = 0.0f;
		GameObject.Find("Button-music-on").GetComponent<UIWidget>().alpha = 1.0f;
		if(PlayerPrefs.GetString("MusicOn") =="False")
		{
			Debug.Log("Music off he");
			PlayerPrefs.SetString("MusicOn","True");
			PlayerPrefs.Save();
			music ();
		}
	}
	public void SoundOn()
	{
		
		GameObject.Find("Button-sound-on").GetComponent<UIWidget>().alpha = 0.0f;
		GameObject.Find("Button-sound-off").GetComponent<UIWidget>().alpha = 1.0f;
		if(PlayerPrefs.GetString("SoundOn") =="True")
		{ 
			Debug.Log("SoundOn");
			PlayerPrefs.SetString("SoundOn","False");
			PlayerPrefs.Save();
		}
	}
	/// <summary>
	/// Unlike SoundOn, this stores "True" without checking the current value and changes no audio
	/// here; GunBehaviour reads the flag when it fires.
	/// </summary>
	public void SoundOff()
	{
		
		GameObject.Find("Button-sound-off").GetComponent<UIWidget>().alpha = 0.0f;
		GameObject.Find("Button-sound-on").GetComponent<UIWidget>().alpha = 1.0f;
		Debug.Log("SoundOff");
		PlayerPrefs.SetString("SoundOn","True");
		PlayerPrefs.Save();
	}
	
	public void MoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=example-developer&hl=en");
	}
	public void HelpGame()
	{
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayForward();
		
	}
	
	/// <summary>
	/// Hides the quit and help panels and shows the main menu, the same panel state noQuit ends in.
	/// </summary>
	public void Back()
	{
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayForward();
		
	}
	
	public void QuitTheGame()
	{
		Application.Quit();
		Debug.Log("Quit");
	}
	
	public void noQuit()
	{
		// Applies the stored setting as music does.
		if(PlayerPrefs.GetString("MusicOn") =="True")
		{
			GetComponent<AudioSource>().mute = false;
		}
		if(PlayerPrefs.GetString("MusicOn") =="False")
		{
			GetComponent<AudioSource>().mute = true;
		}
		
		GameObject.Find("Panel-quit").GetComponent<TweenScale>().PlayReverse();
		
		GameObject.Find("Panel-Help").GetComponent<TweenScale>().PlayReverse();
		GameObject.Find("Main-Menu").GetComponent<TweenScale>().PlayForward();
	}

}
