using UnityEngine;

public class ReadFromWWW : MonoBehaviour
{
	
	private string txt="123";
	
	/// <summary>
	/// Called by name from the hosting page in reply to the external call.
	/// </summary>
	private void MyFunction(string param)
	{
		txt=param;
	Debug.Log(param);
	}
	
	// Use this for initialization
	private void Start ()
	{
		// Asks the hosting page's siteName function to reply; only works when the page provides
		// it.
		Application.ExternalCall("siteName", "Привет мир"); 
		
	}
	
	// Update is called once per frame
	private void Update ()
	{
		
	}
	
	private void OnGUI()
	{
	GUI.Label(new Rect(10,10,200,100),txt);
	}
}
