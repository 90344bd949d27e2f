using UnityEngine;

/// <summary>
/// Empty behaviour; it adds nothing beyond being attachable.
/// </summary>
public class Armatura : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
