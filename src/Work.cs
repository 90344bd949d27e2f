using UnityEngine;

public class Work : MonoBehaviour {
    public delegate int operation(int i, int j);
    private static int Sum(int i, int j) {
        return i + j;
    }
    // Use this for initialization
    void Start () {
        int j = 50;
        operation longOperation = Sum;
        // Prints 90, with the delegate forwarding 40 and j to Sum.
        int sum = longOperation(40, j);
        print(sum);
    }
	
	// Update is called once per frame
	void Update () {
	}
}
