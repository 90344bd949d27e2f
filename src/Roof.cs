using UnityEngine;
using System.Collections;

/// <summary>
/// Кровля: двускатная крыша над верхним этажом. Точки свеса (Kraj) и конька (Konek) хранятся в
/// статических массивах (их пишет SaveLoad, читает RoofPoint); на уровне Крыша в режиме "mod"
/// точку под курсором тянут мышью, и roofArea пересчитывается.
/// </summary>
public class Roof : MonoBehaviour
{
	public static int numRoof = 1;
	public static int numRoofMax = 1;
	static int nPointMax = 10;
	// строки 0..numRoofMax: SaveLoad обходит 1..numRoofMax
	public static int[] numKonekPoint = new int[numRoofMax + 1];
	public static int[] numKrajPoint = new int[numRoofMax + 1];
	public static Vector3[,] vecKonek = new Vector3[numRoofMax + 1, nPointMax];
	public static Vector3[,] vecKraj = new Vector3[numRoofMax + 1, nPointMax];
	// соседи точки свеса: предыдущая, следующая точка свеса и ее точка конька
	public static int[] aPointNearLess = new int[nPointMax];
	public static int[] aPointNearMore = new int[nPointMax];
	public static int[] aPointNearKonek = new int[nPointMax];
	public static bool fMovePoint = false;
	public static bool fMoveKonek = false;
	public static bool fMoveKraj = false;
	public static Vector3 scalePointWork = new Vector3(0.3f, 0.3f, 0.3f);
	public static float roofArea = 0;

	private bool fBuild;
	private float houseLenght;
	private float houseWidth;
	private float roofHeight;
	private float roofDown;
	private int numFloorMax;
	private GameObject gFon;
	private GameObject[] aKraj = new GameObject[nPointMax];
	private GameObject[] aKonek = new GameObject[nPointMax];

	void Start()
	{
		// фон кровли: невидимая плоскость на высоте свеса, по ней курсор тянет точки
		gFon = GameObject.CreatePrimitive(PrimitiveType.Cube);
		gFon.name = "RoofFon";
		gFon.layer = Main.layerRoofFon;
		gFon.transform.localScale = new Vector3(200, 0.01f, 200);
		gFon.GetComponent<Renderer>().material.shader = Shader.Find("Transparent/Diffuse");
		gFon.GetComponent<Renderer>().material.SetColor("_Color", new Color(1, 1, 1, 0));
	}

	void Update()
	{
		// строится по сигналу Main.CreateHome и после загрузки проекта (ServerData), а в мастере -
		// заново при смене размеров дома
		if (!fBuild && (Main.fCreateRoof || Menu.sMenutype == "menuMaster" && numKonekPoint[numRoof] > 0 &&
			(houseLenght != Main.houseLenght || houseWidth != Main.houseWidth || numFloorMax != Main.numFloorMax ||
			 roofHeight != Main.aRoofHeight[numRoof] || roofDown != Main.roofDown)))
		{
			Main.fCreateRoof = false;
			StartCoroutine(CreateRoof());
		}

		// правка: точка, взятая мышью (Camera1.nameBlock), идет за курсором: точка свеса - по фону
		// кровли, точка конька - по плоскости на своей высоте
		if (fMovePoint && Main.numFloor == 10 && Main.operation == "mod")
		{
			string s = Camera1.nameBlock;
			Vector3 p = Camera1.vecPoint;
			fMoveKraj = s.StartsWith("Kraj");
			fMoveKonek = s.StartsWith("Konek");
			if (fMoveKraj)
			{
				int i = System.Convert.ToInt32(s.Substring(4));
				vecKraj[numRoof, i] = new Vector3(p.x, vecKraj[numRoof, i].y, p.z);
				aKraj[i].transform.position = vecKraj[numRoof, i];
			}
			if (fMoveKonek)
			{
				int i = System.Convert.ToInt32(s.Substring(5));
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				p = ray.GetPoint((vecKonek[numRoof, i].y - ray.origin.y) / ray.direction.y);
				vecKonek[numRoof, i] = new Vector3(p.x, vecKonek[numRoof, i].y, p.z);
				aKonek[i].transform.position = vecKonek[numRoof, i];
			}
			Area();
		}
	}

	/// <summary>
	/// Двускатная крыша: 4 точки свеса вокруг дома (вынос roofDown) на высоте верха стен, конек
	/// из 2 точек на aRoofHeight выше по середине ширины вдоль длины. Точки свеса 0,1 спереди
	/// (z меньше), 2,3 сзади; RoofPoint берет номер из numKrajPoint, поэтому по одной за кадр.
	/// </summary>
	IEnumerator CreateRoof()
	{
		fBuild = true;
		for (int i = 0; i < numKrajPoint[numRoof]; i++) Destroy(aKraj[i]);
		for (int i = 0; i < numKonekPoint[numRoof]; i++) Destroy(aKonek[i]);

		houseLenght = Main.houseLenght;
		houseWidth = Main.houseWidth;
		numFloorMax = Main.numFloorMax;
		roofHeight = Main.aRoofHeight[numRoof];
		roofDown = Main.roofDown;

		float h = 0;
		for (int i = 1; i <= numFloorMax; i++) h += Main.height[i];
		float d = roofDown;

		// при загрузке проекта точки уже прочитаны (ServerData.LoadHBData)
		if (!Main.fLoad)
		{
			vecKraj[numRoof, 0] = new Vector3(-d, h, -d);
			vecKraj[numRoof, 1] = new Vector3(houseWidth + d, h, -d);
			vecKraj[numRoof, 2] = new Vector3(houseWidth + d, h, houseLenght + d);
			vecKraj[numRoof, 3] = new Vector3(-d, h, houseLenght + d);
			vecKonek[numRoof, 0] = new Vector3(houseWidth / 2, h + roofHeight, -d);
			vecKonek[numRoof, 1] = new Vector3(houseWidth / 2, h + roofHeight, houseLenght + d);
		}
		for (int i = 0; i < 4; i++)
		{
			aPointNearLess[i] = (i + 3) % 4;
			aPointNearMore[i] = (i + 1) % 4;
			aPointNearKonek[i] = i / 2;
		}

		gFon.transform.position = new Vector3(houseWidth / 2, vecKraj[numRoof, 0].y - 0.005f, houseLenght / 2);
		numKonekPoint[numRoof] = 2;
		for (int i = 0; i < 2; i++)
			aKonek[i] = Point("Konek" + i, vecKonek[numRoof, i]);
		for (int i = 0; i < 4; i++)
		{
			numKrajPoint[numRoof] = i;
			aKraj[i] = Point("Kraj" + i, vecKraj[numRoof, i]);
			aKraj[i].AddComponent<RoofPoint>();
			yield return null;
		}
		numKrajPoint[numRoof] = 4;
		Area();
		fBuild = false;
	}

	GameObject Point(string s, Vector3 vec)
	{
		GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
		g.name = s;
		g.layer = Main.layerRoofBlock;
		g.transform.position = vec;
		g.transform.localScale = scalePointWork;
		return g;
	}

	/// <summary>
	/// Площадь кровли: у каждого ребра свеса i - следующая точка - треугольник до конька точки i и,
	/// если у следующей точки свой конек, треугольник между двумя точками конька. Вертикальные
	/// грани (фронтоны, нулевая площадь в плане) - стены, а не кровля.
	/// </summary>
	void Area()
	{
		roofArea = 0;
		for (int i = 0; i < numKrajPoint[numRoof]; i++)
		{
			int j = aPointNearMore[i];
			Vector3 a = vecKraj[numRoof, i];
			Vector3 b = vecKraj[numRoof, j];
			Vector3 ka = vecKonek[numRoof, aPointNearKonek[i]];
			Vector3 kb = vecKonek[numRoof, aPointNearKonek[j]];
			roofArea += Face(a, b, ka) + Face(b, kb, ka);
		}
	}

	float Face(Vector3 a, Vector3 b, Vector3 c)
	{
		if (Mathf.Abs(Vector3.Cross(b - a, c - a).y) < 0.001f) return 0;
		return new Calculate().AreaOfTriangle(a, b, c);
	}
}
