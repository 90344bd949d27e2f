using UnityEngine;
using System.Collections;

public class Init : MonoBehaviour {
	#region Properties
    public GameObject Block;
	private struct sBlock {
		private int x1;
		private int y1;
		private int x2;
		private int y2;
		private int num;// - номер блокаю если 2й тип, 1-2
		private int[] parent;// - в который блок вписан, 
                             //- или что этот элемент разделил 
		private void init() {
            parent = new int[4];
		}

	}

    #endregion

    // Use this for initialization
    void Start() {
		for (int ii=1;ii<=4;ii++)
		{
        }
        StartCoroutine(CreateFirstBlock());
    }
    IEnumerator CreateFirstBlock()
    {
        // Resumes only after the first frame has finished rendering, including its GUI.
        yield return new WaitForEndOfFrame();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
   
}
