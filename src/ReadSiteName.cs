/*
 * Asks the hosting page for a site name through Application.ExternalCall and retries every two
 * seconds while txt still holds the txt0 placeholder, giving up with "nosite" on the fourth try.
 * ReadSite then copies txt to txtDir with / and . changed to -, so a.b/c becomes a-b-c.
 */
using UnityEngine;
using System.Collections;

public class ReadSiteName : MonoBehaviour
{
	public static string txt0="ReadFromWWW3";
	public static string txt=" ";
	public static string txtDir=" ";
	
	private int n;
	
	private bool busy;
	
	
	private void MyFunction(string param)
	{
		txt=param;
	print(param);
	}
	
	// Use this for initialization
	private void Start ()
	{
		txt=txt0;
	}
	
	// Update is called once per frame
	private void Update ()
	{
		if(txt==txt0 && !busy)
		{
			busy=true;
			n++;
			Main.fSiteReadData=true;
			StartCoroutine(ReadSite());	
		  if(n>3) txt="nosite";	
		}
		
	}

	
	IEnumerator ReadSite()
	{
	Application.ExternalCall("siteName", "Привет ReadSiteName"); 	
	yield return (new WaitForSeconds(2));
	txtDir=txt;
	txtDir=txtDir.Replace("/", "-");
	txtDir=txtDir.Replace(".", "-");
	busy=false;

	}
	
	private void OnGUI()
	{
	}
}
