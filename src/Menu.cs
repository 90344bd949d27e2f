using UnityEngine;

/// <summary>
/// The main screen's menus. sMenutype picks the master menu (house sizes, floors, openings of
/// floor 1, foundation, wall and roof choices, the calculation) or the work menu (drawing by hand
/// on a level, projects on the server). The static choices and sizes are read by the other scripts.
/// </summary>
public class Menu : MonoBehaviour {
	#region Properites
	public static string sMenutype="menuMaster";	// "menuMaster" или "menuWork"
	// что ставится мышью: ниже 100 материал стены, 100-199 окно, 200-299 дверь, 300 плита
	public static int typeWall=1;
	public static int typeWallOnly=1;				// материал стен - код в прайсе (Price.wall, Price.sWall)
	public static int typeWallInnerOnly=1;
	public static int typeWallOuterOnly=1;
	public static int typeWallInsulate=1;
	public static string sTypeWall=string.Empty;	// название материала стен
	public static int typeFundament=0;				// 0 ленточный, 1 ростверковый
	public static int typeFundamentKotlovan=0;		// 0 вручную, 1 техникой
	public static int typeFundamentGidroizolyatsiya=1;	// 1 обмазочная, 2 оклеечная
	public static bool typeFundamentGidroizolyatsiyaIs=false;
	public static int typeMaterialRoof=1;			// код в прайсе (Price.roof, Price.sRoof)
	// The work menu's sizes match Camera1's borders (mouseBorderLeft 150, mouseBorderUp =
	// Screen.height - 80), so clicks on the menu do not reach the 3D view.
	public static int menuLeftWidth=150;
	public static int menuTopHeight=80;
	public static int menuMasterLeftWidth=200;
	public static int menuMasterTopHeight=40;
	public static int bHeight=30;
	public static int bCalcLeft=400;
	public static int bAddLeft=160;
	public static int cntBeginLogo=0;				// логотип уже показала сцена Begin
	public static int numButEdit=0;					// растет при каждом нажатии Редактировать
	public static bool fProperty=false;
	public static bool fRotate=false;
	public static int mWallChoice=0;				// не 0, пока открыт список материалов стен
	public static int mWallBrickChoice=0;
	private bool fCalcShow;
	private bool fFileList;
	private int numFile;
	private int rowY;
	private int rowWidth;
	private string[] aSWallSide=new string[]{"","спереди","сзади","слева","справа"};
	#endregion

	void Update () {
		sTypeWall=Price.sWall[typeWallOnly];
	}

	void OnGUI () {
		if (sMenutype=="menuMaster") MenuMaster();
		else MenuWork();
	}

	private void MenuMaster(){
		rowWidth=menuMasterLeftWidth;
		rowY=menuMasterTopHeight+5;
		Main.houseLenght=System.Math.Max(1f,Main.houseLenght+PlusMinus("Длина",Main.houseLenght+" м"));
		Main.houseWidth=System.Math.Max(1f,Main.houseWidth+PlusMinus("Ширина",Main.houseWidth+" м"));
		Main.numFloorMax=System.Math.Min(3,System.Math.Max(1,Main.numFloorMax+PlusMinus("Этажи",""+Main.numFloorMax)));
		if (GUI.Button(Row(),"Фундамент")) Main.numFloor=0;
		if (GUI.Button(Row(),"ЭТАЖ 1")) Main.numFloor=1;
		if (GUI.Button(Row(),"КРЫША")) Main.numFloor=10;
		rowY+=10;
		switch (Main.numFloor){
		case 0:
			if (Radio(Row(),typeFundament==0,"Ленточный")) typeFundament=0;
			if (Radio(Row(),typeFundament==1,"Ростверковый")) typeFundament=1;
			if (Radio(Row(),typeFundamentKotlovan==0,"Котлован вручную")) typeFundamentKotlovan=0;
			if (Radio(Row(),typeFundamentKotlovan==1,"Котлован техникой")) typeFundamentKotlovan=1;
			if (Radio(Row(),!typeFundamentGidroizolyatsiyaIs,"Без гидроизоляции")) typeFundamentGidroizolyatsiyaIs=false;
			if (Radio(Row(),typeFundamentGidroizolyatsiyaIs && typeFundamentGidroizolyatsiya==1,"Обмазочная")){
				typeFundamentGidroizolyatsiyaIs=true;
				typeFundamentGidroizolyatsiya=1;
			}
			if (Radio(Row(),typeFundamentGidroizolyatsiyaIs && typeFundamentGidroizolyatsiya==2,"Оклеечная")){
				typeFundamentGidroizolyatsiyaIs=true;
				typeFundamentGidroizolyatsiya=2;
			}
			break;
		case 1:
			// Список материалов стен - названия из прайса; пока он открыт, окна и двери скрыты.
			if (GUI.Button(Row(),"Материал: "+sTypeWall)) mWallChoice=1-mWallChoice;
			if (mWallChoice!=0){
				for (int i=0;i<Price.sWall.Length;i++)
					if (!string.IsNullOrEmpty(Price.sWall[i]) && GUI.Button(Row(),Price.sWall[i])){
						typeWallOnly=i;
						mWallChoice=0;
					}
			}
			else
				for (int w=1;w<=4;w++){
					Main.aNumWindow[1,w]=System.Math.Max(0,Main.aNumWindow[1,w]+PlusMinus("Окна "+aSWallSide[w],""+Main.aNumWindow[1,w]));
					Main.aNumDoor[1,w]=System.Math.Max(0,Main.aNumDoor[1,w]+PlusMinus("Двери "+aSWallSide[w],""+Main.aNumDoor[1,w]));
					// the built counts come down with the master's, so a later + lays the opening again
					Main.aNumWindowPrev[1,w]=System.Math.Min(Main.aNumWindowPrev[1,w],Main.aNumWindow[1,w]);
					Main.aNumDoorPrev[1,w]=System.Math.Min(Main.aNumDoorPrev[1,w],Main.aNumDoor[1,w]);
				}
			break;
		case 10:
			for (int i=0;i<Price.sRoof.Length;i++)
				if (!string.IsNullOrEmpty(Price.sRoof[i]) && Radio(Row(),typeMaterialRoof==i,Price.sRoof[i])) typeMaterialRoof=i;
			float h=Main.aRoofHeight[Main.numRoof];
			Main.aRoofHeight[Main.numRoof]=System.Math.Max(0.5f,h+0.5f*PlusMinus("Высота",h+" м"));
			break;
		}

		if (GUI.Button(new Rect(bCalcLeft,5,100,bHeight),"Расчет")){
			Main.fCalc=true;
			fCalcShow=true;
		}
		if (GUI.Button(new Rect(bCalcLeft+110,5,140,bHeight),"Редактировать")){
			numButEdit++;
			sMenutype="menuWork";
		}
		// Calculate clears Main.fCalc once it has rebuilt Result, so the report shows from then on.
		if (fCalcShow && !Main.fCalc && Calculate.Result!=null){
			Rect rect=new Rect(menuMasterLeftWidth+10,menuMasterTopHeight+10,500,580);
			GUI.Box(rect,string.Empty);
			GUI.Label(new Rect(rect.x+10,rect.y+5,rect.width-20,rect.height-bHeight-10),Calculate.Result);
			if (GUI.Button(new Rect(rect.x+rect.width-160,rect.y+rect.height-bHeight-5,150,bHeight),"Закрыть расчет")) fCalcShow=false;
		}
	}

	private void MenuWork(){
		if (GUI.Button(new Rect(5,5,menuLeftWidth-10,bHeight),"Мастер")) sMenutype="menuMaster";
		Operation(0,"Добавить","add");
		Operation(1,"Править","mod");
		Operation(2,"Удалить","del");
		Operation(3,"Общий вид","show");
		if (Radio(Top(1,0),typeWall<100,"Стена")) typeWall=typeWallOnly;
		if (Radio(Top(1,1),typeWall>=100 && typeWall<200,"Окно")) typeWall=100;
		if (Radio(Top(1,2),typeWall>=200 && typeWall<300,"Дверь")) typeWall=200;
		if (Radio(Top(1,3),typeWall==300,"Плита")) typeWall=300;
		fRotate=GUI.Toggle(Top(1,4),fRotate,"Поворот");

		rowWidth=menuLeftWidth;
		rowY=menuTopHeight+5;
		if (Radio(Row(),Main.numFloor==0,"Фундамент")) Main.numFloor=0;
		for (int n=1;n<=3;n++)
			if (Radio(Row(),Main.numFloor==n,""+n)) Main.numFloor=n;
		if (Radio(Row(),Main.numFloor==10,"Крыша")) Main.numFloor=10;
		if (GUI.Button(Row(),"Фундамент по стенам")) Main.fFundGen=true;
		if (GUI.Button(Row(),Main.f3D ? "2D" : "3D")) Main.f3D=!Main.f3D;

		// проект на сервере
		rowY+=10;
		Main.fileName=GUI.TextField(Row(),Main.fileName);
		if (GUI.Button(Row(),"Сохранить")) SaveLoad.SaveWWWData();
		if (GUI.Button(Row(),"Открыть")){
			Main.fLoadFileListComplete=false;
			Main.fLoadFileList=true;
			fFileList=true;
		}
		if (fFileList && Main.fLoadFileListComplete){
			GUILayout.BeginArea(new Rect(5,rowY,rowWidth-10,200));
			numFile=GUILayoutx.SelectionList(numFile,(string[])Main.aFileName.ToArray(typeof(string)),LoadFile);
			GUILayout.EndArea();
			rowY+=200;
			if (GUI.Button(Row(),"Загрузить") && numFile<Main.aFileName.Count) LoadFile(numFile);
		}
	}

	// Next row of the left panel.
	private Rect Row(){
		rowY+=bHeight;
		return new Rect(5,rowY-bHeight,rowWidth-10,bHeight);
	}

	// Button i of row 0 or 1 of the work menu's top bar.
	private Rect Top(int row,int i){
		return new Rect(bAddLeft+i*110,5+row*(bHeight+5),100,bHeight);
	}

	// A toggle used as one choice of a group: true only when the user turns it on.
	private bool Radio(Rect rect,bool on,string text){
		return GUI.Toggle(rect,on,text) && !on;
	}

	// The value between a minus and a plus button; gives -1, 0 or 1.
	private int PlusMinus(string name,string value){
		Rect rect=Row();
		int d=0;
		if (GUI.Button(new Rect(rect.x,rect.y,45,bHeight),"- "+name)) d=-1;
		GUI.Label(new Rect(rect.x+50,rect.y,rect.width-100,bHeight),name+": "+value);
		if (GUI.Button(new Rect(rect.x+rect.width-45,rect.y,45,bHeight),"+ "+name)) d=1;
		return d;
	}

	// Leaving "mod" drops the shown properties of the modified element.
	private void Operation(int i,string text,string op){
		if (Radio(Top(0,i),Main.operation==op,text)){
			if (Main.operation=="mod") fProperty=false;
			Main.operation=op;
		}
	}

	private void LoadFile(int index){
		Main.fileName=(string)Main.aFileName[index];
		Main.fLoadBegin=true;
		fFileList=false;
	}
}
