using UnityEngine;

public class RoofPoint : MonoBehaviour
{
	int num;
	int nearLess;
	int nearMore;
	int nearKonek;

	// Use this for initialization
	void Start ()
	{
		// Index is read once, so this point keeps the slot Roof.numRoof held when it started.
		num = Roof.numKrajPoint[Roof.numRoof];
		print ("RoofPoint num" + num);

	}
	
	// Update is called once per frame
	void Update ()
	{
		// Neighbours are re-read every frame, so changes made in Roof show up here.
		nearLess = Roof.aPointNearLess[num];
		nearMore = Roof.aPointNearMore[num];
		nearKonek = Roof.aPointNearKonek[num];

	}

	void OnMouseOver(){
		print ("kraj"+num+"nearLess"+nearLess+"nearMore"+nearMore+" konek"+nearKonek);
	}
}
