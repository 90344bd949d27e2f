using UnityEngine;

public class Begin : MonoBehaviour
{
	private float cnt;
	public Texture2D tex;

	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Time accumulates from the first frame; after 3 seconds the next scene loads.
		cnt += Time.deltaTime;
		if (cnt > 3.0f) {
			// Scene name must match a scene in the build settings or loading fails.
			Application.LoadLevel ("wwww");
		}
	}

	// Выполняется каждый кадр для отрисовки графики в интерфейсе
	void OnGUI() {
		// Мы можем поместить эту текстуру в любую область, которую захотим. 
		// Статические функции класса GUI дают возможность следить за камерой, 
		// в то время как графика или интерфейс перерисовываются.
		GUI.DrawTexture(new Rect(0,0, Screen.width,Screen.height), tex, ScaleMode.ScaleToFit, true);

	}

}
