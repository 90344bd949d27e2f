using UnityEngine;

/// <summary>
/// Кирпич анимации кладки (префаб AnimCreate.gShBlock): встает по углу стены своего ряда,
/// усеченный берет длину shBlockLength, и разрешает AnimCreate класть следующий (fNext).
/// </summary>
public class ShBlock : MonoBehaviour
{
	void Start()
	{
		transform.eulerAngles = new Vector3(0, AnimCreate.aAngleGrad[AnimCreate.numWall], 0);
		if (AnimCreate.fSmall)
			transform.localScale = new Vector3(AnimCreate.shBlockLength, transform.localScale.y, transform.localScale.z);
		AnimCreate.fNext = true;
	}
}
