using UnityEngine;

/// <summary>
/// Окно или дверь (скрипт префабов BlockWindow и BlockDoor). Данные хранятся в массивах Main под
/// индексом num; стена, в которой проем, - в Main.aElementParent (Calculate.DoorWindowS вычитает
/// проем из нее).
/// </summary>
public class Element : MonoBehaviour
{
	private int num;
	private int floor;
	private int type;			// 100-199 окно, 200-299 дверь
	private int wall;			// 1 front, 2 back, 3 left, 4 right
	private int numOnWall;		// номер окна (nw) или двери (nd) на стене мастера, 0 - не мастер
	private int parent;			// слот стены
	
	private void Start ()
	{
		num=Main.numElement;
		Main.numElement++;
		type=Main.aElementType[num];
		if(type==0) type=Menu.typeWall;
		
		if(Main.fLoad)
		{
			floor=Main.aElementFloor[num];
			wall=Main.aElementWall[num];
			transform.position=Main.aVecElement[num];
			transform.localScale=Main.aVecElementScale[num];
			transform.eulerAngles=Main.aVecElementRotate[num];
			// стена не записана в проект: та стена этажа, в толще которой проем
			for(int i=1; i<Main.num; i++)
			{
				float a=Main.aVecBlockRotate[i].y*Mathf.Deg2Rad;
				Vector3 v=transform.position-Main.aVecBlock[i];
				if(Main.aBlockFloor[i]==floor && Mathf.Abs(v.x*Mathf.Sin(a)+v.z*Mathf.Cos(a))<Main.aVecBlockScale[i].z
				   && Mathf.Abs(v.x*Mathf.Cos(a)-v.z*Mathf.Sin(a))<Main.aVecBlockScale[i].x/2) parent=i;
			}
		}
		else if(Menu.sMenutype=="menuMaster")
		{
			floor=Main.numFloor;
			wall=Main.elementOnWall;
			numOnWall=Main.nw;
			if(type>=200) numOnWall=Main.nd;
			parent=Block.aSideBlock[floor,wall];
			Place();
		}
		else
		{
			// клик по стене (Main.Update): размер и поворот Main положил в слот, стена - parentPrev
			floor=Main.numFloor;
			parent=System.Convert.ToInt32(Main.parentPrev.Substring("Block".Length));
			transform.localScale=Main.aVecElementScale[num];
			transform.eulerAngles=Main.aVecElementRotate[num];
		}
		
		if(type<200) name="Window"+num;
		else name="Door"+num;
		gameObject.layer=Main.layerDoorWindow0+floor;
		
		Record();
		Main.fLoadPart=false;
	}
	
	private void Update ()
	{
		if(Menu.sMenutype=="menuMaster")
		{
			int count=Main.aNumWindow[floor,wall];
			if(type>=200) count=Main.aNumDoor[floor,wall];
			
			if(floor>Main.numFloorMax || numOnWall>count) Remove();
			else
			if(numOnWall>0)
			{
				// следует за размером дома и числом проемов своей стены
				Place();
				Record();
			}
		}
		
		if(Menu.sMenutype=="menuWork")
		if(Camera1.nameBlock==name && Main.operation=="del" && Input.GetKeyDown(KeyCode.Mouse0))
			Remove();
		
		// проем уходит со своей стеной
		if(Main.aVecBlockScale[parent]==Vector3.zero) Remove();
		if(Main.fLoad && Main.fLoadDelete && !Main.fAddBuilding) Remove();
	}
	
	/// <summary>
	/// Окна, затем двери стены делят ее длину поровну: k-й из n проемов на k/(n+1) длины.
	/// Окно стоит на подоконнике 0.9 м, дверь на полу этажа; поворот как у стены.
	/// </summary>
	void Place()
	{
		Vector3 pos=Main.aVecBlock[parent];
		Vector3 scale=Main.aVecBlockScale[parent];
		float angle=Main.aVecBlockRotate[parent].y*Mathf.Deg2Rad;
		
		int k=numOnWall;
		if(type>=200) k+=Main.aNumWindow[floor,wall];
		float d=scale.x*k/(Main.aNumWindow[floor,wall]+Main.aNumDoor[floor,wall]+1)-scale.x/2;
		
		Vector3 s=new Vector3(Main.doorWidth/1000,Main.doorHeight/1000,Main.wallWidth+0.1f);
		float y=pos.y-scale.y/2+s.y/2;
		if(type<200)
		{
			s=new Vector3(Main.windowWidth/1000,Main.windowHeight/1000,Main.wallWidth+0.1f);
			y=pos.y-scale.y/2+0.9f+s.y/2;
		}
		
		// ось X стены, повернутая на angle вокруг Y: (cos, 0, -sin)
		transform.position=new Vector3(pos.x+d*Mathf.Cos(angle),y,pos.z-d*Mathf.Sin(angle));
		transform.localScale=s;
		transform.eulerAngles=Main.aVecBlockRotate[parent];
	}
	
	void Record()
	{
		Main.aVecElement[num]=transform.position;
		Main.aVecElementScale[num]=transform.localScale;
		Main.aVecElementRotate[num]=transform.eulerAngles;
		Main.aElementType[num]=type;
		Main.aElementFloor[num]=floor;
		Main.aElementWall[num]=wall;
		Main.aElementParent[num]=parent;
	}
	
	// нулевой размер в слоте - проем удален
	void Remove()
	{
		Main.aVecElementScale[num]=Vector3.zero;
		Destroy(gameObject);
	}
}
