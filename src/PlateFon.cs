/*
 * Keeps a background plane at the top of storeys 1 to Main.numFloor, plus 0.001, while
 * Menu.typeWall is 300, and otherwise 1000 units below. Its position is published in vecFon every
 * frame.
 */
using UnityEngine;

public class PlateFon : MonoBehaviour
{
	void Start ()
	{
		gameObject.layer=Main.layerFon;
	}
	
	public static Vector3 vecFon;
	
	float dH=0.001f;
	
	void Update ()
	{
		if( Menu.typeWall==300 )
		{
			switch(Main.numFloor)
			{
			case 0: transform.position=new Vector3(0,0,0);  break;
			default:
				float h=0;
				for(int i=1; i<=Main.numFloor; i++) h+=Main.height[i];
				transform.position=new Vector3(0,h+dH,0);  break;
			}

		}
		else
		{
		transform.position=new Vector3(0,-1000,0);
		}
		
		vecFon=transform.position;
	}
}
