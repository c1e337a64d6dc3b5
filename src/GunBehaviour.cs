using UnityEngine;

/// <summary>
/// Drives the weapon each frame: firing only while zoomed, zoom level from a vertical slider,
/// crosshair or scope overlay, and walk and aim animation flags copied from the player's Movement.
/// </summary>
public class GunBehaviour : MonoBehaviour {
	private Animator anim;
	//*****************for crosshair*****************
	public Texture2D crosshairText;//cross hair image simple
	public Rect crosshairR;//its position for crosshair

	public Camera NormalCamera;//display to first person camera
	public Texture2D ZoomText;//crosshair1
	public Rect ZoomR;//its position for  crosshair

	public GameObject Projectile;//bullet

	/// <summary>
	/// Seconds since the last accepted press of Fire1; reset even when no shot is fired because
	/// zoom is off.
	/// </summary>
	float fireCounter;
	public float fireDelay;
	public GameObject Muzzle;//muzzle flash
	public GameObject GroundEffects;//hit sparks
	public Transform BulletSpawn;//bulletspawn is the position for bullet gameobject
	public Transform MuzzleSpawn;//its position for fire 
	public float Speed;//speed for bullet
	public GameObject shell;//shell casing
	public Transform ShellSpawn;//shellcasing spawn
	public AudioSource audio;//for bullet shouting sound
	public bool Zooming;//zooming toogle for gun
	public RaycastHit hit;//for Raycasting the gun
	public GameMaster Master;//game master script
	public static bool gunShoot = false;
	private Camera Camera1;//maincamera
	public Camera Camera2;//camera for gunview via Zoom
	//zoomin camerafield
	public int ZoomIn = 20;
	//zoomout camerafiled
	public int ZoomOut = 60;
	public int Smooth = 3;
	//reference witdh = 1280*800
	private float native_width = 1280;
	private float native_height = 800;
	//slider for camera zoom
	public Rect guiRect; // Where the slider will be located
	public GUIStyle slider; // GUIStyle
	public GUIStyle thumb;// GUIStyle
	/// <summary>
	/// Starts at 45, the slider maximum, which is outside the 5 to 40 zoom range, so the gun begins
	/// unzoomed.
	/// </summary>
	private float hSliderValue = 45.0f; // Set original value to the slider maximum
	
	void Start () {
		Speed = 5;
		Projectile = (GameObject) Resources.Load ("AS_Bullet", typeof(GameObject));
		Muzzle = (GameObject) Resources.Load ("SparkyMuzzleFire", typeof(GameObject));
		shell = (GameObject)Resources.Load("Shell", typeof(GameObject));
		GroundEffects = (GameObject) Resources.Load ("BulletHitGround", typeof(GameObject));
		// With 0.11 s between shots, a held trigger fires at most about 9 shots per second.
		fireDelay = 0.11f;
		anim = GetComponent<Animator> ();
		
		audio = GetComponent<AudioSource>();
		Zooming = false; //set the zooming to false at start.... 
		Camera1 = Camera.main; //camera1 stands for maincamera...
		}



	void Update () {
		//****************for fire*************************
		fireCounter += Time.deltaTime;

		// Ray through the screen centre, 1000 units long; the hit is only drawn as a debug line
		// here.
		Ray ray = NormalCamera.GetComponent<Camera> ().ViewportPointToRay (new Vector3 (0.5f, 0.5f, 0));
		if (Physics.Raycast (ray, out hit, 1000)) 
		{
			Debug.DrawLine (ray.origin, hit.point); //draw the debug line to the hit point
		}



		// The shoot animation and counter reset run even when not zoomed; only the projectile
		// depends on Zooming.
		if (CFInput.GetButton ("Fire1") && fireCounter > fireDelay) {
			if(Zooming == true)
			{Shoot (); //if fire is held while zooming then Instantiate the bullets 
			}
			// Resetting to zero rather than subtracting fireDelay drops leftover time, so the real
			// interval is slightly above fireDelay.
			fireCounter = 0;//setefirecounter to zero for each fire....
			anim.SetBool("shoot",true);//set shoot to true 
			}

		if (CFInput.GetButtonUp ("Fire1")) { //if fire is released then set shoot to false......
			
			anim.SetBool("shoot",false);
		}



		//********************for zoom*********************
		// If Fire3 was pressed or the slider is in the zoom range
		if (CFInput.GetButtonDown("Fire3") || (hSliderValue <= 40 && hSliderValue >= 5) )//then zooming is true 
			{ Zooming = true; }
		else//otherwise zooming false 
			{ Zooming = false; }
		
		// If Zooming is true
		if (Zooming) {
			if(NormalCamera.GetComponent<Camera>().enabled) {
				anim.SetBool("zoom",true);//set anime zoom to true 
				// Zoom in camera
				Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, hSliderValue, Time.deltaTime * Smooth);
				// Turning off the GunView camera hides the gun model so the scope overlay is seen
				// alone.
				GameObject.Find("GunView").GetComponent<Camera>().enabled = false;//gun camera disable 
			}
		}else if(!Zooming && NormalCamera.GetComponent<Camera>().enabled){ 
			anim.SetBool("zoom",false);//set anime zoom to false 
			// Zoom out camera
			Camera.main.fieldOfView = Mathf.Lerp(Camera.main.fieldOfView, ZoomOut, Time.deltaTime * Smooth);
			
			GameObject.Find("GunView").GetComponent<Camera>().enabled = true;//gunview camera enable
		}
		
		// Hold Fire2 to reload
		if (CFInput.GetButton("Fire2")) {
			Reload();
		}


		// Player lookup runs every frame and assumes an object tagged Player with a Movement
		// component exists.
		if (GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().Walk) { //if player.walk walk true 
			anim.SetBool ("walk", true);
		} else if (!GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().Walk) { //walk false 
			anim.SetBool ("walk", false);
		}

		if (GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().aim) //if xaxis aim then aim true
		{
			anim.SetBool ("aim", true);
		} else if (!GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().aim) { //xaxis aim false
			anim.SetBool ("aim", false);
		}
		if (GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().aimY) { //if yaxis aim then aimY true
			anim.SetBool ("aimY", true);
		} else if (!GameObject.FindGameObjectWithTag("Player").GetComponent<Movement>().aimY) { //yaxis aim false
			anim.SetBool ("aimY", false);
		}
	}

	 /// <summary>
	 /// Sets the static flags read by other scripts before spawning; the sound plays only when the
	 /// menu setting SoundOn is the string "True".
	 /// </summary>
	 void Shoot()		
	{
		gunShoot=true;
		ShellOut();
		AS_BulletHiter.isKilled = true;
		if(PlayerPrefs.GetString("SoundOn") == "True")
		{
			audio.Play();
		}  
		Object.Instantiate(Projectile, BulletSpawn.transform.position, BulletSpawn.transform.rotation);
		
		Object.Instantiate(Muzzle, MuzzleSpawn.position, MuzzleSpawn.rotation);//muzzle fire instantiate in spawn position 

	}

	
	void ShellOut () {
		GameObject shellCopy;
		shellCopy = Instantiate(shell, ShellSpawn.position, ShellSpawn.rotation) as GameObject;
		// Small forward force with a random spin so each casing tumbles differently.
		shellCopy.GetComponent<Rigidbody>().AddForce(ShellSpawn.transform.forward * 2); //forward side shell out
		shellCopy.GetComponent<Rigidbody>().AddTorque(UnityEngine.Random.rotation.eulerAngles * 10); //with angle 

		// Each casing lives 2 seconds, so at the fire rate about 18 exist at once at most.
		Destroy (shellCopy, 2.0f);//destroy the shell casing after 2 secs 
	}

	public void ShootFalse(){
		anim.SetBool("shoot",false);//set the shoot to false for animation....
	}

	void Zoom()
	{
	}

	void Reload ()
	{
	}

	void OnGUI()
	{
		// For example, on a 2560x1600 screen rx is 0.5, so the matrix scales GUI by 2.
		float rx = native_width / Screen.width;
		float ry = native_height / Screen.height;
		GUI.matrix = Matrix4x4.TRS (new Vector3(0,0, 0), Quaternion.identity, new Vector3(1/rx, 1/ry, 1));
		if (!Zooming)
		{
			
			if(NormalCamera.GetComponent<Camera>().enabled) 
			{
				
				//when the normal camera is enabled and not zooming then draw normal cross hair 
				GUI.DrawTexture(crosshairR, crosshairText);//draw the cross hair 

				
			}

		}
			
		else if(Zooming && NormalCamera.GetComponent<Camera>().enabled)
			
		{
			// Depth 0 draws the scope texture in front of GUI groups with higher depth.
			GUI.depth =0;
			
			GUI.DrawTexture(ZoomR, ZoomText); 
			//when the normal camera is enabled and is zooming then zoom texture is drawn 

			
		}

		// Gui Slider Start
		hSliderValue = GUI.VerticalSlider(guiRect, hSliderValue, 5f, 45.0f, slider, thumb);

	}
}
