using UnityEngine;

public class Unity3dVC : MonoBehaviour
{
    private void Awake ()
    {
        // Awake runs before any Start, so the hosting page hears of the scene first.
        Application.ExternalCall("Initialization", string.Empty);
    }

    // Use this for initialization
    void Start ()
    {
    }

    // Update is called once per frame
    void Update ()
    {
    }
}
