/*
 * Runs the how-to-play scene. Awake measures the ground area the camera sees into Battle.width and
 * Battle.height. Start resets and initialises the fort and weapon helpers, puts Battle into
 * fort-building mode and places the joystick a moment later. Button listeners added in OnEnable
 * and removed in OnDisable step the player through the tutorial and end in a fade and a load of
 * the Battle scene.
 */
using UnityEngine;
using System.Collections;

public class HowToPlay : MonoBehaviour 
{
	public GameObject skipBt;
	
	private bool isSkip;
	
	public AddFortOnClick addFortOnClick;
	public SelectFort selectFort;
	
	public UILabel uiLabel;
	
	public GameObject lArrow;
	public GameObject rArrow;
	
	private bool isArrowClicked;
	
	public Collider colliderToEnable;
	
	public GameObject addFortBt;
	private bool isAddFortBtClicked;
	
	public Transform dpad;
	
	public GUITexture joyStickGuiTex;
	
	public Joystick joyStick;
	
	/// <summary>
	/// Static, so the player's position saved at skip time is still readable after the Battle scene
	/// loads.
	/// </summary>
	public static Vector3 howToPlayPos;
	
	public GameObject rootFortGUI;
	
	void Awake()
	{
		CalculateScreenSize();
	}
	
	// Use this for initialization
	void Start () 
	{
		addFortOnClick.Reset();
		ApplyUpgrades applyUpgrades = GameObject.FindGameObjectWithTag( "Player" ).GetComponent<ApplyUpgrades>();
		applyUpgrades.Init();
		SelectWeapon selectWeapon = GameObject.FindGameObjectWithTag( "Player" ).GetComponent<SelectWeapon>();
		selectWeapon.Init();
		selectFort.Init();
		// Runs AdjustJoyStickPos 0.1 seconds later rather than now; the joystick is only enabled
		// inside that call.
		Invoke("AdjustJoyStickPos", 0.1f);
		
		Battle.isInBuildFortsMode = true;
	}
	
	/// <summary>
	/// Scales the joystick from a 480x320 reference layout. On a 960x640 screen both ratios are 2,
	/// so the inset doubles in size, and it is then centred on the dpad's screen point.
	/// </summary>
	void AdjustJoyStickPos()
	{
		float baseWidth = 480;
		float baseHeight = 320;
		
		float widthRatio = Screen.width / baseWidth;
		float heightRatio = Screen.height / baseHeight;

		// The dpad's screen point comes from the camera that renders its layer, not from the main
		// camera.
		Camera cam = NGUITools.FindCameraForLayer(dpad.gameObject.layer);
		Vector3 screenPos = cam.WorldToScreenPoint(dpad.position);
		
		Rect inset = joyStickGuiTex.pixelInset;
		inset.width *= widthRatio;
		inset.height *= heightRatio;
		inset.center = screenPos;
		joyStickGuiTex.pixelInset = inset;
		
		joyStick.touchZone = joyStickGuiTex.pixelInset;
		joyStick.enabled = true;
	}
	
	void OnEnable()
	{
		if( skipBt != null )
		{
			UIEventListener.Get(skipBt).onClick += OnSkipBt;
		}
		
		if( lArrow != null )
		{
			UIEventListener.Get(lArrow).onPress += OnArrowBtClicked;
		}
		
		if( rArrow != null )
		{
			UIEventListener.Get(rArrow).onPress += OnArrowBtClicked;
		}
		
		if( addFortBt != null )
		{
			UIEventListener.Get(addFortBt).onPress += OnAddFortBtClicked;
		}
	}
	
	void OnDisable()
	{
		if( skipBt != null )
		{
			UIEventListener.Get(skipBt).onClick -= OnSkipBt;
		}
		
		if( lArrow != null )
		{
			UIEventListener.Get(lArrow).onPress -= OnArrowBtClicked;
		}
		
		if( rArrow != null )
		{
			UIEventListener.Get(rArrow).onPress -= OnArrowBtClicked;
		}
		
		if( addFortBt != null )
		{
			UIEventListener.Get(addFortBt).onPress -= OnAddFortBtClicked;
		}
	}
	
	
	
	
	/// <summary>
	/// Casts rays forward from the bottom-left and top-right viewport corners on the near plane and
	/// uses the hit points; a ray that misses keeps its near-plane point. Without a main camera,
	/// Battle's sizes are left unchanged.
	/// </summary>
	private void CalculateScreenSize()
	{
		Camera cam = Camera.main;
		
		if( cam != null )
		{
			Vector3 pointA = cam.ViewportToWorldPoint( new Vector3(0,0,cam.nearClipPlane));
			Vector3 pointB = cam.ViewportToWorldPoint( new Vector3(1,1,cam.nearClipPlane));
			
			RaycastHit hit;
			// Mask for layer 9 only: 1 << 9 is 512.
			int layers = (1 << 9);
			if(Physics.Raycast(pointA, cam.transform.forward, out hit, Mathf.Infinity, layers))
			{
				pointA = hit.point;
			}
			
			if(Physics.Raycast(pointB, cam.transform.forward, out hit, Mathf.Infinity, layers))
			{
				pointB = hit.point;
			}
			
			Battle.width = pointB.x - pointA.x;
			Battle.height = pointB.z - pointA.z;
		}		
	}
	
	/// <summary>
	/// isSkip lets the fade and load start once; go is never read, so the add-fort handler passes
	/// null.
	/// </summary>
	private void OnSkipBt( GameObject go )
	{
		if( isSkip == false )
		{
			if( rootFortGUI != null )
			{
				rootFortGUI.SetActive(false);
			}
			
			StartCoroutine("Skip");
			isSkip = true;
		}
	}
	
	IEnumerator Skip()
	{
		howToPlayPos = GameObject.FindGameObjectWithTag("Player").transform.position;
		SceneFade sceneFade = GetComponent<SceneFade>();
		// Yielding on the started coroutine holds the scene load until the fade has finished.
		yield return sceneFade.StartCoroutine("StartFadingScene");
		
		Application.LoadLevel( Level.Battle.ToString() );
	}
	
	
	
	/// <summary>
	/// Only the first press-down on either arrow acts: the hint turns white, its text changes and
	/// colliderToEnable is switched on.
	/// </summary>
	private void OnArrowBtClicked( GameObject go, bool isDown )
	{
		if( isDown == true && isArrowClicked == false )
		{
			uiLabel.color = Color.white;
			uiLabel.text = "TOUCH FORT TO SET IT";
			colliderToEnable.enabled = true;	
			isArrowClicked = true;
		}
	}
	
	private void OnAddFortBtClicked( GameObject go, bool isDown )
	{
		if(isDown == true && isAddFortBtClicked == false )
		{
			uiLabel.text = "Start Game";
			OnSkipBt(null);
			isAddFortBtClicked = true;
		}
	}
	
}
