using UnityEngine;

/// <summary>
/// Стена или блок фундамента (скрипт префаба BlockWall): единичный куб, x - длина вдоль стены,
/// y - высота, z - толщина. Положение, размер, поворот, этаж и материал хранятся в массивах Main
/// под индексом num, объем и площади - в массивах Calculate.
/// </summary>
public class Block : MonoBehaviour
{
	// слот стены стороны w (1 front, 2 rear, 3 left, 4 right) этажа f, для окон и дверей мастера
	public static int[,] aSideBlock=new int[11,5];
	private static string[] aSide={"-","front","rear","left","right"};
	
	private int num;
	private int floor;
	private int side;			// 0 - стена не мастера (нарисована, загружена, FundGen) или сдвинута рукой
	
	private void Start ()
	{
		num=Main.num;
		// копию FundGen ждет готовый слот, счетчик FundGen сдвинул сам
		if(!Main.fFundGenBegin) Main.num++;
		
		if(Main.fLoad)
		{
			floor=Main.aBlockFloor[num];
			Set(Main.aVecBlock[num],Main.aVecBlockScale[num],Main.aVecBlockRotate[num]);
		}
		else if(Main.fFundGenBegin)
		{
			// копия стены 1 этажа становится фундаментом: height[0] в землю, толщина blockFundWidth
			floor=0;
			Set(new Vector3(Main.aVecBlock[num].x,-Main.height[0]/2,Main.aVecBlock[num].z),
			    new Vector3(Main.aVecBlockScale[num].x,Main.height[0],Main.blockFundWidth),Main.aVecBlockRotate[num]);
		}
		else if(Menu.sMenutype=="menuMaster")
		{
			floor=Main.numFloor;
			side=System.Array.IndexOf(aSide,Main.sBlockPos);
			aSideBlock[floor,side]=num;
			Place();
		}
		else
		{
			floor=Main.numFloor;
			// стена указателя; первый блок из Main.Start (указатель еще пуст) остается где создан
			if(Pointer.vecScale!=Vector3.zero)
			Set(Pointer.vecPosition,Pointer.vecScale,Pointer.vecRotation);
			// рисование закрыто: следующее нажатие начинает новую стену, отпускание без нее - ничего
			Main.fLMBEnd=false;
			Pointer.vecScale=Vector3.zero;
		}
		if(!Main.fLoad) Main.aBlockType[num]=Menu.typeWallOnly;
		
		name="Block"+num;
		if(floor==0) gameObject.layer=Main.layerFundament;
		else gameObject.layer=Main.layerFloor1+floor-1;
		
		Record();
		Main.fLoadPart=false;
	}
	
	private void Update ()
	{
		if(Menu.sMenutype=="menuMaster")
		{
			// следует за размерами дома, высотами этажей и выбранным материалом
			if(side>0) Place();
			Main.aBlockType[num]=Menu.typeWallOnly;
			Record();
			if(floor>Main.numFloorMax) Remove();
		}
		
		if(Menu.sMenutype=="menuWork")
		{
			if(Camera1.nameBlock==name)
			{
				// блок под курсором: по нему Pointer и Main ставят окна и двери
				Main.numBlockCurr=num;
				Main.vecBlock=transform.position;
				Main.vecBlockRotate=transform.eulerAngles;
				Main.vecBlockScale=transform.localScale;
				
				if(Input.GetKeyDown(KeyCode.Mouse0))
				{
					if(Main.operation=="mod") Main.nameModify=name;
					if(Main.operation=="del") Remove();
				}
			}
			
			if(Main.nameModify==name && Camera1.fModMoveEnable)
			{
				side=0;
				Vector3 p=new Vector3(Camera1.vecPoint.x,transform.position.y,Camera1.vecPoint.z);
				if(Main.typeCursor=="Kraj")
				{
					// ближний к курсору конец идет за курсором, дальний стоит на месте
					Vector3 half=transform.TransformDirection(Vector3.right)*transform.localScale.x/2;
					if(Vector3.Distance(transform.position+half,p)>Vector3.Distance(transform.position-half,p)) half=-half;
					Vector3 far=transform.position-half;
					float lenght=Vector3.Distance(far,p);
					transform.localScale=new Vector3(lenght,transform.localScale.y,transform.localScale.z);
					transform.position=far+half.normalized*lenght/2;
				}
				else
					transform.position=p;
				Record();
			}
		}
		
		if(Main.fLoad && Main.fLoadDelete && !Main.fAddBuilding) Remove();
		if(Main.fFundGenDelete && floor==0) Remove();
	}
	
	/// <summary>
	/// Стена мастера на своей стороне: фундамент (этаж 0) на height[0] в земле, этаж f стоит на
	/// этажах ниже; front/rear вдоль X на ширину дома, left/right вдоль Z на длину дома.
	/// </summary>
	void Place()
	{
		float h=Main.height[floor];
		float y=-h/2;
		float thickness=Main.blockFundWidth;
		if(floor>0)
		{
			y=h/2;
			for(int i=1; i<floor; i++) y+=Main.height[i];
			thickness=Main.wallWidth;
		}
		
		float x=Main.houseWidth/2;
		float z=0;
		float lenght=Main.houseWidth;
		float angle=0;
		switch(side)
		{
		case 2: z=Main.houseLenght; break;
		case 3: x=0;               z=Main.houseLenght/2; lenght=Main.houseLenght; angle=90; break;
		case 4: x=Main.houseWidth; z=Main.houseLenght/2; lenght=Main.houseLenght; angle=90; break;
		}
		Set(new Vector3(x,y,z),new Vector3(lenght,h,thickness),new Vector3(0,angle,0));
	}
	
	void Set(Vector3 position, Vector3 scale, Vector3 rotate)
	{
		transform.position=position;
		transform.localScale=scale;
		transform.eulerAngles=rotate;
	}
	
	void Record()
	{
		Main.aVecBlock[num]=transform.position;
		Main.aVecBlockScale[num]=transform.localScale;
		Main.aVecBlockRotate[num]=transform.eulerAngles;
		Main.aBlockFloor[num]=floor;
		
		Vector3 s=transform.localScale;
		if(floor==0)
		{
			Calculate.aVFund[num]=s.x*s.y*s.z;
			Calculate.aS2Fund[num]=2*s.x*s.y;
		}
		else
		{
			Calculate.aVWall[num]=s.x*s.y*s.z;
			Calculate.aSWall[num]=s.x*s.y;
		}
	}
	
	// нулевой размер в слоте - блок удален; объемы для расчета тоже обнуляются
	void Remove()
	{
		Main.aVecBlockScale[num]=Vector3.zero;
		Calculate.aVFund[num]=0;
		Calculate.aS2Fund[num]=0;
		Calculate.aVWall[num]=0;
		Calculate.aSWall[num]=0;
		Destroy(gameObject);
	}
}
