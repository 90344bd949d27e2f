/*
 * Runs a step-by-step guided tour using Unity's immediate-mode GUI. On each OnGUI call, while
 * Main.fHelp is on and Menu.cntBeginLogo has reached zero, the static step index numHelp picks a
 * panel position, the step text and a bobbing helper image. Panels are placed from layout values
 * read from Menu, and several steps also set Menu.sMenutype so the menu the step points at is
 * showing. DrawTemplate must run after rect is set for the step, since it draws into that shared
 * field. DrawOk then adds the toggle, step counter and back/next/close buttons that move numHelp
 * and write the help flag back to Main.fHelp.
 */
using UnityEngine;

public class Help : MonoBehaviour {
	#region Properites
	/// <summary>
	/// Local copy of the help switch, seeded from Main.fHelp in Start and changed by the toggle in
	/// DrawOk. It reaches Main.fHelp only when a button is pressed, so unticking the toggle alone
	/// does not hide the panel.
	/// </summary>
	private bool fHelp;
	/// <summary>
	/// Set by any back or next press and cleared only when step 3 or 4 is drawn, where it causes
	/// one reset of Main.numFloor to -1.
	/// </summary>
	private bool fPress;
	public GUIStyle gsHelp,gsNoBg;
	private int menuTextHeight;
	private int menuTextWidth;
	/// <summary>
	/// Snapshot of Menu.numButEdit, refreshed on every call except on step 6, so that step 6 can
	/// see an increase.
	/// </summary>
	private int numButEdit;
	public Texture2D texHelper;
	[SerializeField]
	private string[] aSHelp=new string[20];	
	private float timeAll;
	private Vector2[,] aVecPict=new Vector2[100,6];
	/// <summary>
	/// Current step, static so every instance shares it; it runs from 0 to numHelpMax+1, and
	/// reaching 11 ends the tour.
	/// </summary>
	public static int numHelp=0;
	private int numHelpMax=10;
	/// <summary>
	/// Size of the standard panel; step 1 uses the shorter menuHelpSmallHeight instead.
	/// </summary>
	private int menuHelpWidth=450;
	private int menuHelpHeight=200;
	private int menuHelpSmallHeight=150;
	/// <summary>
	/// Footer block in the panel's lower right: a toggle row with a button row 20 px below it,
	/// placed 10 px from the right edge.
	/// </summary>
	private int menuOKHeight=50;
	private int menuOKWidth=220;
	private int menuTextLeft=50;
	private int menuTextTop=50;
	private int menuParagraph=75;
	/// <summary>
	/// Panel rectangle for the current step, assigned in each case before DrawTemplate and DrawOk
	/// read it.
	/// </summary>
	private Rect rect=new Rect();
	private string sMenutypeHelp=string.Empty;
	#endregion
	// Use this for initialization
	void Start () {
		aSHelp[0]="Добро пожаловать в программу моделирования \nи расчета своего дома \n           CalcHome \n \nУправление мышкой:\nНажатая правая кнопка \n   - Вращение дома вокруг центральной точки\nКолесико - приближение, смещение";		                  
		aSHelp[1]="Задайте размеры дома\n  и количество этажей от 1 до 3";
		aSHelp[2]="Нажмите кнопку Фундамент\nЗадайте параметры фундамента: марку бетона,\n  Как будет выкопан котлован, \n  тип - ленточный или ростверковый\n  высоту и толщину фундамента\n  количество столбов \n";
		aSHelp[3]="Нажмите кнопку ЭТАЖ 1\nЗадайте параметры первого этажа:\n  Материал стен,высоту и толщину, \n  Количество окон и дверей с каждой стороны,\n  Размер окон и дверей\n";
		aSHelp[4]="Нажмите кнопку КРЫША\nЗадайте параметры крыши:\n  Материал крыши,высоту, \n  длину, ширину, обнижение\n";
		aSHelp[5]="Нажмите кнопку Расчет ,\nЧтобы узнать стоимость дома:\n  Стоимость материалов, \n  Стоимость строительных работ\n";
		aSHelp[6]="Нажмите кнопку Редактировать\nВ этом режиме вы сможете:\n  рисовать стены, окна, двери, \n  перемещать элементы,   удалять элементы.\n";
		aSHelp[7]="Нажмите кнопку Добавить\nВы сможете добавлять стены выбранного этажа.\n   \nПопробуйте сменить проекцию на 2D, \nи нарисовать в ней\n";
		aSHelp[8]="Нажмите кнопку Править.\nВы сможете менять размеры и положение элементов\n   \nДля удаления нажмите кнопку Удалить. \n\n";
		aSHelp[9]="Нажмите кнопку Общий вид , \nчтобы посмотреть, как будет выглядеть\nВаш дом  \n";
		aSHelp[10]="Чтобы сохранить свой проект -  \nЗарегистрируйтесь. \nВы сможете передавать Ваш проект в \nлюбую фирму-партнер программы и совместно \nсможете спроектировать дом своей мечты.";
		fHelp=Main.fHelp;

	}
	
	void OnGUI () {
		// Nothing is drawn until the intro logo counter reaches zero, but the end-of-tour check
		// after the switch runs on every call.
		if ((Main.fHelp) && (Menu.cntBeginLogo<=0)){
			if (numHelp!=6) numButEdit=Menu.numButEdit;
			switch (numHelp){
			case 0:
				// Step 0 centres the panel in the space right of and below the master menus: with
				// Screen.width 1024 and menuMasterLeftWidth 200, x = 612 - 225 = 387. It skips
				// DrawTemplate, so no helper image is shown.
				rect=new Rect((Screen.width+Menu.menuMasterLeftWidth)/2-menuHelpWidth/2,(Screen.height+Menu.menuMasterTopHeight)/2-menuHelpHeight/2,menuHelpWidth,menuHelpHeight);
				GUI.Box(rect,string.Empty,gsHelp);
				GUI.Label(new Rect(rect.x+5,rect.y+5,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				// Convert.ToInt16 rounds the float position to a whole pixel; the footer sits 220
				// px right of and 150 px below the panel corner.
				int left=System.Convert.ToInt16(rect.x+menuHelpWidth-menuOKWidth-10);
				int top=System.Convert.ToInt16(rect.y+menuHelpHeight-menuOKHeight);
				DrawOk(left,top);
				break;
			case 1:
				rect =new Rect(Menu.menuMasterLeftWidth+5,Menu.menuMasterTopHeight+15,menuHelpWidth,menuHelpSmallHeight);
				DrawTemplate(5,15);
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);
				break;
			case 2:
				// Steps 2 to 5 force the master menu so the buttons they describe are on screen.
				Menu.sMenutype="menuMaster";
				rect =new Rect(Menu.menuMasterLeftWidth+5,Menu.menuMasterTopHeight+60,menuHelpWidth,menuHelpHeight);
				DrawTemplate(5,19);
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);
				break;				
			case 3:
				Menu.sMenutype="menuMaster";
				// Arriving at this step through a button press clears Main.numFloor to -1 once;
				// later frames leave it alone.
				if (fPress) {
					fPress=false;
					Main.numFloor=-1;
				}
				// Each floor step drops the panel one more button height, so steps 2, 3 and 4 line
				// up with successive menu buttons.
				rect =new Rect(Menu.menuMasterLeftWidth+5,Menu.menuMasterTopHeight+60+Menu.bHeight,menuHelpWidth,menuHelpHeight);
				DrawTemplate(5,19);
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);					
				break;
			case 4:
				Menu.sMenutype="menuMaster";
				if (fPress) {
					fPress=false;
					Main.numFloor=-1;
				}
				rect =new Rect(Menu.menuMasterLeftWidth+5,Menu.menuMasterTopHeight+60+(Menu.bHeight*2),menuHelpWidth,menuHelpHeight);
				DrawTemplate(5,19);
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);					
				break;
			case 5:
				Menu.sMenutype="menuMaster";
				rect =new Rect(Menu.bCalcLeft-150,Menu.menuMasterTopHeight+5,menuHelpWidth,menuHelpHeight);
				DrawTemplate(245,6);
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);					
				break;
			case 6:
				// A rise in Menu.numButEdit means the user pressed Edit while this step was shown
				// (the other steps keep the counter level), so the tour moves on by itself.
				if (numButEdit<Menu.numButEdit) {
					numButEdit=Menu.numButEdit;
					numHelp++;
				}

				// Step 6 is drawn only while the master menu is active; otherwise it stays hidden
				// but still watches for the Edit press above.
				if ( Menu.sMenutype=="menuMaster") {
					rect =new Rect(Menu.bCalcLeft-150,Menu.menuMasterTopHeight+5,menuHelpWidth,menuHelpHeight);
					DrawTemplate(270,6);
					GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
					left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
					top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
					DrawOk(left,top);
				}
				break;
			case 7:
				// Step 7 does not switch menus itself and is drawn only while the work menu is
				// active.
				if ( Menu.sMenutype=="menuWork") {
					rect =new Rect(Menu.bAddLeft-10,Menu.menuMasterTopHeight+5,menuHelpWidth,menuHelpHeight);
					DrawTemplate(80,6);
					GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
					left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
					top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
					DrawOk(left,top);
				}					
				break;
			case 8:
				Menu.sMenutype="menuWork";
				rect =new Rect(Menu.bAddLeft-10+70,Menu.menuMasterTopHeight+5,menuHelpWidth,menuHelpHeight);
				DrawTemplate(100,6);
				// Step 8 draws the helper image a second time, 300 px in, so two images bob
				// together.
				GUI.DrawTexture(new Rect(rect.x+300+4*Mathf.Sin(5*timeAll),rect.y+6+3*Mathf.Sin(5*timeAll),40,33), texHelper);					
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);
				break;
			case 9:
				Menu.sMenutype="menuWork";
				rect =new Rect(Menu.bAddLeft-10+190,Menu.menuMasterTopHeight+5,menuHelpWidth,menuHelpHeight);
				DrawTemplate(340,6);
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);
				break;
			case 10:
				Menu.sMenutype="menuWork";
				rect =new Rect(Screen.width-menuHelpWidth-3,Menu.menuMasterTopHeight+(Menu.bHeight*2)+6+5,menuHelpWidth,menuHelpHeight);
				DrawTemplate(300,6);
				GUI.Label(new Rect(rect.x+5,rect.y+60,rect.width,rect.height),aSHelp[numHelp],gsNoBg);
				left=System.Convert.ToInt16(rect.x+rect.width-menuOKWidth-10);
				top=System.Convert.ToInt16(rect.y+rect.height-menuOKHeight);
				DrawOk(left,top);
				break;
			}
		}
		// Next can push numHelp to numHelpMax+1, for example from 10 to 11, which ends the tour
		// and clears both flags; numHelp is not reset.
		if (numHelp>numHelpMax) {
			fHelp=false;
			Main.fHelp=false;
		}
	}
	private void DrawTemplate(int posTexX,int posTexY){
		timeAll=timeAll+Time.deltaTime;
		GUI.Box(rect,string.Empty,gsHelp);
		// Both offsets use the same sine, so the image swings along a diagonal, up to 4 px
		// sideways and 3 px vertically, repeating about every 1.26 s of accumulated time.
		GUI.DrawTexture(new Rect(rect.x+posTexX+4*Mathf.Sin(5*timeAll),rect.y+posTexY+3*Mathf.Sin(5*timeAll),40,33), texHelper);		
	}
	private void DrawOk(int left,int top){
		// The button row splits the 220 px block into thirds: 73 px buttons at offsets 0, 73 and
		// 146.
		int wDelOk=menuOKWidth/3;
		int wDelCancel=menuOKWidth*2/3;			
		fHelp=GUI.Toggle(new Rect(left,top,menuOKWidth,Menu.bHeight),fHelp,"Помощь включена");
		// Step counter to the left of the buttons, for example 3/10.
		GUI.Label(new Rect(left-40,top+20,wDelOk,Menu.bHeight),numHelp+"/"+(numHelpMax));
		if (GUI.Button(new Rect(left	    ,	top+20,wDelOk,Menu.bHeight),"Назад")){	
			// Back stops at step 0.
			if (numHelp>0) numHelp=numHelp-1;	
			fPress=true;
			Main.fHelp=fHelp;}
		if (GUI.Button(new Rect(left+wDelOk	,	top+20,wDelOk,Menu.bHeight),"Далее")){
			// Next can go one past numHelpMax; the check at the end of OnGUI then closes the tour.
			if (numHelp<=numHelpMax) numHelp=numHelp+1;
			fPress=true;
			Main.fHelp=fHelp;}
		// Close hides help without changing numHelp, so the step index keeps its value.
		if (GUI.Button(new Rect(left+wDelCancel,top+20,wDelOk,Menu.bHeight),"Закрыть")){
			fHelp=false;
			Main.fHelp=fHelp;
		}
	}


}
