/*
 * Once the logo countdown has finished, draws one of four banners at x Menu.menuMasterLeftWidth,
 * 50 pixels above the bottom edge, under an invisible button that opens a link. ChangeBanner
 * cycles the banners, and posYmove later slides the banner off screen and removes this component.
 */
using UnityEngine;
using System.Collections;

public class Reklama : MonoBehaviour 
{
	
	public GUIStyle gsNone;
	public Texture2D texBannerAutomate;
	public Texture2D texBannerShkaf;
	public Texture2D texBannerRobot;
	public Texture2D texBannerTelefon;
	
	
	private int posY;
	
	private int numBanner=1;
	
	private int numCycle=1;
	void Start ()
	{
		posY=Screen.height-50;
		StartCoroutine(ChangeBanner());
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void OnGUI()
	{
	  if(Menu.cntBeginLogo<=0)
	  {
		if (GUI.Button(new Rect(Menu.menuMasterLeftWidth,posY,220,50), " ", gsNone))
				{
				  Application.OpenURL("http://banner-sponsor.example/");
				}
		
		switch(numBanner)
		{
		case 1: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth,posY,220,50),texBannerAutomate); break;
		case 2: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth,posY,220,50),texBannerShkaf); break;
		case 3: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth,posY,220,50),texBannerRobot); break;
		case 4: GUI.DrawTexture(new Rect(Menu.menuMasterLeftWidth,posY,220,50),texBannerTelefon); break;
		}
		
		// After more than six cycles it starts sliding once; setting numCycle to 10 keeps a second
		// coroutine from starting.
		if(numCycle>6 && numCycle<10)
		{
			numCycle=10;
			StartCoroutine(posYmove());
		}
	  }
	}
	
	/// <summary>
	/// Banner 4 stays up through the next 5-second wait, so it shows for 5 seconds and the others
	/// for 2; each pass adds one to numCycle.
	/// </summary>
	IEnumerator ChangeBanner()
	{
		while(true)
		{
			yield return (new WaitForSeconds(5));
			numBanner=1; yield return (new WaitForSeconds(2));
			numBanner=2; yield return (new WaitForSeconds(2));
			numBanner=3; yield return (new WaitForSeconds(2));
			numBanner=4;
			numCycle++;
		}
		
	}
	
	IEnumerator posYmove()
	{
		// Moves the banner down one pixel per physics step until it is below the screen.
		while(posY<Screen.height) {posY++;  yield return new WaitForFixedUpdate();}
		Destroy(this);
	}
}
