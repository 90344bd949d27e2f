using UnityEngine;

/// <summary>
/// Метка конца стены: в режиме "mod" стоит на ближнем к курсору конце выбранной стены
/// (Main.nameModify = "Block" + слот) и включает курсор "Kraj" (растяжение стены за конец), когда
/// курсор на этой стене ближе dWidth к ее концу. Пока кнопка мыши держится, курсор не меняется.
/// </summary>
public class Marker : MonoBehaviour
{
	public static float dWidth = 0.3f;

	void Update()
	{
		if (Main.operation == "mod" && Camera1.fModMarkerEnable && Main.nameModify.StartsWith("Block"))
		{
			int n = System.Convert.ToInt32(Main.nameModify.Substring(5));
			// ось длины стены (локальная X) после поворота на угол Y
			float a = Main.aVecBlockRotate[n].y * Mathf.Deg2Rad;
			Vector3 half = new Vector3(Mathf.Cos(a), 0, -Mathf.Sin(a)) * Main.aVecBlockScale[n].x / 2;
			Vector3 p = new Vector3(Camera1.vecPoint.x, Main.aVecBlock[n].y, Camera1.vecPoint.z);
			Vector3 vecEnd = Main.aVecBlock[n] + half;
			if (Vector3.Distance(p, Main.aVecBlock[n] - half) < Vector3.Distance(p, vecEnd))
				vecEnd = Main.aVecBlock[n] - half;

			transform.position = vecEnd;
			Pointer.vecPosition = vecEnd;
			if (!Input.GetKey(KeyCode.Mouse0))
			{
				if (Camera1.nameBlock == Main.nameModify && Vector3.Distance(p, vecEnd) < dWidth)
					Main.typeCursor = "Kraj";
				else
					Main.typeCursor = "-";
			}
		}
		else if (Main.typeCursor == "Kraj")
			Main.typeCursor = "-";
	}
}
