/*
 * Builds a house model in a Unity scene from shared static state: positions, scales and rotations
 * for blocks, openings and plates, door and window counts per floor and wall, layer masks, sizes
 * and many mode flags. Start fills floor 1's opening counts and the layer masks, and in the work
 * menu it places one wall. Each frame, Update polls the flags and compares the counts with their
 * Prev copies, then starts CreateHome, LoadHouse, FundGen, AddElement or AddFloor, or calls
 * EraseFloor. Every coroutine here creates pieces one at a time: it sets fLoadPart, calls
 * Instantiate, and yields frame by frame until fLoadPart reads false. Globals such as numFloor,
 * sBlockPos, elementOnWall, nw, nd, np and Menu.typeWall are set just before each Instantiate and
 * stay unchanged during that wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// дата 04_07_2019
public class Main : MonoBehaviour
{
    /// <summary>
    /// Prefabs assigned in the Inspector and cloned with Instantiate. The foundation and all wall
    /// sides use the same BlockWall prefab. Only numFloor and sBlockPos, set just before the call,
    /// differ between them.
    /// </summary>
    public GameObject BlockDoor;				// назв блока ориентороваться на material BlockDoor 
    public GameObject BlockDurisol;
    public GameObject BlockFund;
    public GameObject BlockPlate;				//  назв блока ориентороваться на material Plate 
    public GameObject BlockWall;				//   назв блока ориентороваться на material BlockWall = wall
    public GameObject BlockWindow;				//  назв блока ориентороваться на material BlockWindow = window

    private Pointer[] p;

    public static bool fReadAddBuildingTex;
    public static bool fReadPrice;

    public static string parent;
    public static string parentNext;
    public static string parentPrev;
    /// <summary>
    /// Position used when Update handles fBlockCreate: one BlockWall is instantiated at this point
    /// with this object's rotation.
    /// </summary>
    public static Vector3 vecBlock;
    public static Vector3 vecBlockCorner;
    public static Vector3 vecBlockScale;
    public static Vector3 vecBlockLeft;
    public static Vector3 vecBlockRight;
    /// <summary>
    /// Copied into aVecElementRotate[numElement] when a click in add mode places a window or door.
    /// </summary>
    public static Vector3 vecBlockRotate;
    public static Vector3 vecElementScale;
    public static Vector3 vecElementRotate;
    public static Vector3 vecParentBegin;
    public static Vector3 vecParent;
    public static Vector3 vecParentDelta;

    /// <summary>
    /// Static initializers run in textual order, so blockMax has to be declared above the arrays it
    /// sizes. Changing it at run time does not resize arrays that already exist. Valid indices are
    /// 0..99, and a write at index 100 throws IndexOutOfRangeException.
    /// </summary>
    public static int blockMax = 100;
    public static int[] aBlockFloor = new int[blockMax];
    public static string[] aBlockName = new string[blockMax];
    /// <summary>
    /// Twice blockMax, so 200 entries, unlike the block arrays next to it.
    /// </summary>
    public static int[] aBlockType = new int[blockMax + blockMax];
    public static int[] aBlockTypePoly = new int[blockMax + blockMax];
    /// <summary>
    /// Element arrays are indexed by element slot, the same index as aVecElement, aVecElementScale
    /// and aVecElementRotate.
    /// </summary>
    public static int[] aElementFloor = new int[blockMax];   // на каком этаже располож element
    public static int[] aElementParent = new int[blockMax];
    /// <summary>
    /// The code tests ranges, not exact values. A type from 100 to 199 loads a window and one from
    /// 200 to 299 loads a door. LoadHouse creates no object for any other value.
    /// </summary>
    public static int[] aElementType = new int[blockMax];      // тип элемента 100-window 200-door 300-stair
    public static int[] aElementWall = new int[blockMax];     // на какой стене располож element   
    public static System.Collections.ArrayList aFileName = new System.Collections.ArrayList();
    public static System.Collections.ArrayList aDirName = new System.Collections.ArrayList();
    public static System.Collections.ArrayList aFirmName = new System.Collections.ArrayList();
    public static System.Collections.ArrayList aMaterialName = new System.Collections.ArrayList();
    
    public static System.Collections.ArrayList aTownName = new System.Collections.ArrayList();
    //  на каждом этаже на каждой стене количеству дверей 
    public static int[,] aNumDoor = new int[11, 5];
    /// <summary>
    /// Prev arrays hold the counts already placed. Update and AddElement treat any current count
    /// above its Prev as openings still to place. The first index is the floor (0..10) and the
    /// second is the wall (0..4), and the loops here only use walls 1..4.
    /// </summary>
    public static int[,] aNumDoorPrev = new int[11, 5];
    public static int[,] aNumWindow = new int[11, 5];
    public static int[,] aNumWindowPrev = new int[11, 5];
    
    /// <summary>
    /// Records the floor for each plate slot; AddElement fills it for plates laid above ground.
    /// </summary>
    public static int[] aPlateFloor = new int[blockMax];      //  на каком этаже располож плита перекр
    /// <summary>
    /// Block data is kept in parallel arrays indexed by block slot. LoadHouse, FundGen and
    /// CreateHome read positions from aVecBlock.
    /// </summary>
    public static Vector3[] aVecBlock = new Vector3[blockMax];
    public static Vector3[] aVecBlockRotate = new Vector3[blockMax];
    public static Vector3[] aVecBlockScale = new Vector3[blockMax];
    public static Vector3[] aVecBuilding0 = new Vector3[20];
    public static Vector3[] aVecElement = new Vector3[blockMax];
    public static Vector3[] aVecElementRotate = new Vector3[blockMax];
    public static Vector3[] aVecElementScale = new Vector3[blockMax];
    /// <summary>
    /// Plate data is kept in parallel arrays indexed by numPlate. LoadHouse rebuilds plates by
    /// instantiating BlockPlate at each aVecPlate entry.
    /// </summary>
    public static Vector3[] aVecPlate = new Vector3[blockMax];
    public static Vector3[] aVecPlateRotate = new Vector3[blockMax];
    public static Vector3[] aVecPlateScale = new Vector3[blockMax];

    public GameObject grid;

    public static float blockFundWidth = 0.4f;				// размеры фундамента м
    public static float blockFundDiam = 0.4f;				// размеры фундамента м
    public static float blockFundPillarHeight = 2.0f;		// размеры фундамента м

    public static string dirName = "1234";      //  имя проекта 


    /// <summary>
    /// Door and window sizes are in millimetres. Update divides them by 1000 to get a scale in
    /// metres: 900 and 2000 become 0.9 and 2.0.
    /// </summary>
    public static float doorHeight = 2000.0f;   //  высота двери в мм
    public static float doorWidth = 900.0f;     //  ширина двери в мм

    public static int elementOver = 0;
    public static int elementOnWall = 0;

    public static bool f3D = true;              // позволяет переключать 2D 3D
                                                //  для расчетов 
    public static bool fAddElement = false;             // позволяет добавить door window
    public static bool fAddBuilding = false;            //  вкл режим add
    public static bool fAddBuildingMove = false;        //  вкл режим addmove   
    public static bool fAdmin = false;             //  если вход под админом = true
    /// <summary>
    /// Update consumes this flag: it clears it first and then instantiates one wall at vecBlock, so
    /// each request makes one block.
    /// </summary>
    public static bool fBlockCreate = false;            //  строит блок
    public static bool fBlockEdge = false;              //  отображает угол блок false скрывает угол блок true
    public static bool fBorder = false;                 //  в режиме planet позволяет curPlaneta перейти на Altair если true
    public static bool fCalc = false;
    public static bool fCreateHouse = false;            //	создает дом belowRoof
    public static bool fCreateWall = false;
    public static bool fCreateRoof = false;
    public static bool fFloorFirstChange = false;       //	изменене первого этажа в інфоМ
    public static bool fFundGen = false;
    /// <summary>
    /// FundGen raises fFundGenDelete across two end-of-frame waits, then clears it and raises
    /// fFundGenBegin for the copying phase, which lowers it when done.
    /// </summary>
    public static bool fFundGenBegin = false;           //  запуск coroutine FundGen 
    public static bool fFundGenDelete = false;          //  рестарт Main из-за запуска coroutine FundGen 
    public static bool fHelp = true;                    //  подсказки
    public static string fileName = " ";                //  имя проекта 
    public static bool fLMB = false;
    public static bool fLMBBegin = false;           //  запуск coroutine LMBProcess	
    public static bool fLMBEnd = false;
    public static bool fLMBElement = false;
    public static bool fLMBWrite = false;           //  сигнал на запись файла после LMB случае конца процесса
    /// <summary>
    /// Set by Update whenever a plate is placed by mouse click.
    /// </summary>
    public static bool fLMBMod = false;             //  сигнал на запись файла после f3D true

    /// <summary>
    /// LoadHouse raises it at its start and clears it only after blocks, openings and plates have
    /// all been instantiated.
    /// </summary>
    public static bool fLoad = false;                   //  сигнал на восстановление данных      	
    /// <summary>
    /// Handshake for one-at-a-time creation. Each coroutine sets it true right before Instantiate
    /// and yields until it reads false again, so no two pieces are created inside the same wait.
    /// </summary>
    public static bool fLoadPart = false;               //  сигнал блоком на восстановление данных      	
    /// <summary>
    /// Update clears this flag and fLoadData, then starts the server read and LoadHouse in the same
    /// frame.
    /// </summary>
    public static bool fLoadBegin = false;              //  запуск coroutine LoadHome 	
    /// <summary>
    /// LoadHouse yields every frame until this is true, and only then reads num, numElement and
    /// numPlate as the load bounds.
    /// </summary>
    public static bool fLoadData = false;               //	сигнал при загрузке файла	
    /// <summary>
    /// LoadHouse holds this true for two end-of-frame waits before it starts waiting on fLoadData.
    /// </summary>
    public static bool fLoadDelete = false;             //  рестарт Main из-за запуска coroutine LoadHome 	
    /// <summary>
    /// Update turns each request into a new ServerData instance whose LoadFileList runs as a
    /// coroutine on this MonoBehaviour.
    /// </summary>
    public static bool fLoadFileList = false;           //  запуск coroutine LoadFileList 
    public static bool fLoadFileListComplete = false;
    public static bool fLoadSiteName = false;           //  сигнал на восстановление данных наименовпния сайта     

    public static bool fModifyBegin = false;            //  в slider2.cs установить значение относительно mainScript.height[numFloor];
    public static bool fMouseDoorWindows = false;       //  на MouseLeft down для двери/окна 
    public static bool fMouseClickOnBlock = false;       //  MouseLeft down  
    public static bool fNextFloor = false;              //  переход на следующий этаж 
    public static bool fNewBlock = false;
    public static bool fPlate = false;                  //  mainScript.fPlate реализован в initDoorWindowFloor 
    public static bool fPlateCreate = false;            // в	Menu.cs	создает plate

    public static bool fPriceReadComplete = false;      //  прочитан прайс-лист
    public static bool fProfy = false;
    public static bool fRegisterDelay = false;		    //  защита от двойного Регистр
    public static bool fResize = false;                 //  изменине размера house - выполняется через slider1.cs без создания блоков
    public static bool fSaveData = false;
    /// <summary>
    /// Gates both the CreateHome start in Update and the one-time choice of starting floor.
    /// </summary>
    public static bool fSiteReadDataComplete = false;
    public static bool fSiteReadData = false;
    /// <summary>
    /// The fSite part flags choose what CreateHome builds, in this order: foundation, walls,
    /// windows, doors, roof flag, plates.
    /// </summary>
    public static bool fSite1Town = false;
    public static bool fSite2Material = false;
    public static bool fSite3Firm  = false;
    public static bool fSiteFundament = false;
    public static bool fSiteWall = false;
    public static bool fSiteWindow = false;
    public static bool fSiteDoor = false;
    public static bool fSitePlate = false;
    public static bool fSiteRoof = false;

    public static bool fStatistic = false;
    /// <summary>
    /// Storey heights in metres, indexed by floor 0..10. height[1] (2.7) is the y of every plate
    /// laid above ground, in CreateHome and in all upper floors filled by AddElement.
    /// </summary>
    public static float[] height = new float[11] { 2.1f, 2.7f, 2.7f, 2.7f, 2.5f, 2.4f, 2.3f, 2.2f, 2.1f, 0.0f, 0.0f };
    /// <summary>
    /// houseWidth also sets the plate count per floor. With plateWidth 1, a width of 6 gives six
    /// plates side by side. houseLenght sets each plate's length and the z of its centre (10 / 2 =
    /// 5).
    /// </summary>
    public static float houseLenght = 10f;		// длина дома м 		
    public static float houseWidth = 6f;			// ширина дома м 		

    /// <summary>
    /// Unity layer indices, each from 0 to 31. Start builds every mask below by shifting 1 left by
    /// one of these numbers.
    /// </summary>
    public static int layerDefault = 1;
    public static int layerPointer = 8;
    public static int layerFon = 9;
    public static int layerFundament = 10;
    public static int layerFloor1 = 11;
    public static int layerFloor2 = 12;
    public static int layerFloor3 = 13;
    public static int layerFloor4 = 14;
    public static int layerFloor5 = 15;
    public static int layerRoofFon = 20;
    public static int layerRoofBlock = 21;
    public static int layerRoofLine = 22;

    /// <summary>
    /// Door and window layers 23 to 27 give masks 1 &lt;&lt; 23 (8388608) up to 1 &lt;&lt; 27.
    /// </summary>
    public static int layerDoorWindow0 = 23;
    public static int layerDoorWindow1 = 24;
    public static int layerDoorWindow2 = 25;
    public static int layerDoorWindow3 = 26;
    public static int layerDoorWindow4 = 27;
    public static int layerPlateM1 = 5;
    /// <summary>
    /// layerRoofFon is declared higher up, so its 20 is already set when this initializer runs.
    /// </summary>
    public static int layerPlateRoof = layerRoofFon;
    /// <summary>
    /// These masks stay zero until Start runs. maskPlateRoof is the only one computed at class
    /// initialization.
    /// </summary>
    public static int maskDefault;
    public static int maskDoorWindow0;
    public static int maskDoorWindow1;
    public static int maskDoorWindow2;
    public static int maskDoorWindow3;
    public static int maskDoorWindow4;
    public static int maskFon;
    public static int maskMinus1;
    public static int maskPlate1;
    public static int maskPlate2;
    public static int maskPlate3;
    public static int maskPlate4;
    public static int maskFundament;
    public static int maskFloor1;
    public static int maskFloor2;
    public static int maskFloor3;
    public static int maskFloor4;
    public static int maskRoofFon;
    public static int maskRoofBlock;
    /// <summary>
    /// 1 &lt;&lt; 20 = 1048576, set when the class initializes rather than in Start.
    /// </summary>
    public static int maskPlateRoof = 1 << layerRoofFon;
    public static string nameModify = "-";
    /// <summary>
    /// Block slot counter. Start, FundGen and LoadHouse move it. CreateHome and AddFloor write
    /// aBlockFloor[num] before each wall and do not change num themselves.
    /// </summary>
    public static int num = 0;              //  количество блоков  
    /// <summary>
    /// LoadHouse in add-building mode restarts num here and rebuilds only slots from this index on.
    /// </summary>
    public static int numPrev = 1;
    public static int numAddBuilding = 0;					        //  count addBuilding	
    public static int numAddBuildingMax = 1;				        //  count addBuilding	
    public static int numBlockCurr = 0;                             //	количество текущих Block 
    public static int numBlockCurrSelect = 0;                       //	количество текущих Block 
    public static int numFund = 1;			                        //  начинается с 1 - для nPrefab		
    public static int numFundPillarMax = 10;				        //     users	
    /// <summary>
    /// Starts at 1. Update writes the clicked window or door's scale, rotation and type into this
    /// slot. LoadHouse resets it to 1, or to numElementPrev in add-building mode.
    /// </summary>
    public static int numElement = 1;                               //	количество элементов(door window)  
    public static int numElementCurr = 0;                           //	количество текущих элементов(door window) с сигналом type
    public static int numElementPrev = 1;
    /// <summary>
    /// The current floor. CreateHome, AddElement, AddFloor and LoadHouse overwrite it. Floor 0 is
    /// used for the foundation and ground plates, and the start-floor check in Update can set 10.
    /// </summary>
    public static int numFloor = 1;                                 // текущий этаж  
    /// <summary>
    /// Initialized from numFloor in textual order, so all three start at 1. Update compares
    /// numFloorMax with numFloorMaxPrev to add or erase floors. numFloorPlateMax is the top floor
    /// that already has plates.
    /// </summary>
    public static int numFloorMax = numFloor;                       // count floor - начальн значение = 1, but for building = 10	
    public static int numFloorMaxPrev = numFloorMax;                // count floorPrev - начальн значение = 1, but for building = 10	
    public static int numFloorPlateMax = numFloorMax;               // count floorPrev - начальн значение = 1, but for building = 10	
    public static int numGrid = 0;			                        //  висота сітки вверх		
    public static int numMaterialMax = 1000;				        // кол-во материалов	
    public static int numMaterial = 0;				                // material wall	
    public static int numMaterialInsulate = 10;
    public static int numMaterialBrus = 70;
    public static int numMaterialBrick = 20;
    public static int numMaterialDoor = 70;
    public static int numMaterialKarkas = 70;
    public static int numMaterialPlate = 100;
    public static int numMaterialRoof = 0;
    public static int numMaterialShlakoblock = 10;
    public static int numMaterialWindow = 30;
    public static int numMaterialWall = 0;
    public static int numMaterialWallCurr = 0;
    /// <summary>
    /// Next plate slot. CreateHome restarts it at 1, and each plate created in AddElement and
    /// CreateHome advances it by one.
    /// </summary>
    public static int numPlate = 1;                                 // счетчик текущих plate		
    public static int numPlatePrev = 1;                             // счетчик прошлых plate		
    public static int numPlateOnFloorPrev = 1;                      // счетчик прошлых plate		
    /// <summary>
    /// Convert.ToInt16 rounds a float to the nearest integer, and halves go to the even neighbour:
    /// 6f gives 6, 6.5f gives 6, 7.5f gives 8.
    /// </summary>
    public static int numPlateOnFloor = System.Convert.ToInt16(houseWidth);
    public static int numRoof = 1;
    public static int numRoofMax = 1;
    /// <summary>
    /// Shared counters left set while an Instantiate waits: nd and nw are the door and window being
    /// placed on the current wall, counted from 1, and np is the plate column.
    /// </summary>
    public static int nd = 0;
    public static int np = 0;
    public static int nw = 0;
    /// <summary>
    /// Update places openings and plates by click only while this equals "add".
    /// </summary>
    public static string operation = "add";				            // add/modify/none		
    /// <summary>
    /// plateLenght is set to houseLenght by CreateHome and AddElement. plateThickness (0.22)
    /// becomes the y scale of every plate, and plateWidth (1) both the z scale and the x step
    /// between plates.
    /// </summary>
    public static int plateLenghtNum = 4;
    public static float plateLenght;                                // длина плиты   
    public static float plateThickness = 0.22f;                     // толщина плиты м		
    public static float plateWidth = 1f;                            // ширина плиты   
    public static int plateWidthNum = 0;                            // 0-100mm 1-120mm 2-150mm
    public static bool regAdmin = false;                            //  даем права админа если true 
    public static string regLgn = "1234";                           //   логин
    public static string regLgn0 = "1234";                          //   логин
    public static string regmail = "1@mail.example";                //   регистрационные данные
    public static string regNm = "User";
    public static string regPss = "password";
    public static int regStts = 0;
    public static string regTlf = "80000000000";
    /// <summary>
    /// Roof tables hold ten entries each. aRoofWidth starts with all zeros.
    /// </summary>
    public static float[] aRoofLength = new float[] { 9, 9, 9, 9, 9, 9, 9, 9, 9, 9 };  //  длина кровли
    public static float[] aRoofUpTab = new float[] { 2, 2, 2.5f, 2.4f, 1.8f, 2f, 2f, 2f, 2f, 2f };  //  высота стен
    public static float[] aRoofWidth = new float[10];  //  ширина крыши
    public static float[] aRoofHeight = new float[] { 3, 3f, 2.5f, 3f, 3f, 3f, 3f, 3f, 3f, 3f };  //  высота конька кровли
    public static float[] aRoofHeight0 = new float[] { 0, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };  //  высота конька кровли
    public static float roofDown = 0.2f;      //  спуск кровли
    /// <summary>
    /// Side label set just before each wall Instantiate, always in the order front, rear, right,
    /// left.
    /// </summary>
    public static string sBlockPos = string.Empty;    //  сторона блока 
    public static string sSiteAbout = string.Empty;    //  перед записью в data style-класс для Table b td-class для таблицы sAbout 
    public static int snap = 20;      //   привязка
    /// <summary>
    /// The label arrays line up entry by entry with the numeric arrays below. sWallBrickWidth has
    /// six entries, like wallBrickWidthBrick and wallBrickWidth.
    /// </summary>
    public static string[] sPlateWidth = new string[] { "100", "120", "150" };  //   ширина плиты	
    public static string[] sWallBrickWidth = new string[] { "0,5к", "1к", "1,5к", "2к", "2,5к", "3к" };  //  ширина стены	
    public static string[] sWallKarkasHeightPlank = new string[] { "80мм", "100мм", "150мм", "200мм", "250мм" };  //  ширина стены	
    public static string[] sWallKarkasWidthPlank = new string[] { "25мм", "35мм", "50мм" };  //  ширина стены	
    public static string[] sWallShlakoblockWidth = new string[] { "0,5шб", "1шб", "1,5шб" };  //  ширина стены	
    public static float transparent = 0.15f;    //  прозрачность - для всех materials
    public static int typeBlock = 1;    //   block building
    public static string typeCursor = "-";    //  cursor modify
    /// <summary>
    /// Index wallBrickWidthNum picks a width: the default 2 selects 0.4 from wallBrickWidth and 1.5
    /// from wallBrickWidthBrick.
    /// </summary>
    public static float[] wallBrickWidthBrick = new float[] { 0.5f, 1.0f, 1.5f, 2.0f, 2.5f, 3.0f };
    public static float[] wallBrickWidth = new float[] { 0.1f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f };
    public static int wallBrickWidthNum = 2;				// ширина стены кирпичной	
    public static float wallBrickWidthRashivka = 0.01f;				// ширина стены кирпичной	
    public static int wallBrickInnerWidthNum = 1;           //назначается внутренняя и внешняя в initWallWidthBrick() нумерация 0-2
    public static int wallBrickOuterWidthNum = 0;
    /// <summary>
    /// At the default indices, wallKarkasHeightPlankNum 1 selects 0.100 and wallKarkasWidthPlankNum
    /// 0 selects 0.025.
    /// </summary>
    public static float[] wallKarkasHeightPlank = new float[] { 0.080f, 0.100f, 0.150f, 0.200f, 0.250f };
    public static float[] wallKarkasWidthPlank = new float[] { 0.025f, 0.035f, 0.050f };
    public static int wallKarkasHeightPlankNum = 1;				// ширина стены каркасной	12 cm
    public static int wallKarkasWidthPlankNum = 0;				// ширина стены каркасной	30 cm
    public static float[] wallPenobetonBlock = new float[] { 0.5f, 0.2f, 0.25f };
    public static float[] wallShlakoblockWidthShlakoblock = new float[] { 0.5f, 1.0f, 1.5f };
    /// <summary>
    /// The default wallShlakoblockWidthNum 2 selects 0.6 here and 1.5 from
    /// wallShlakoblockWidthShlakoblock.
    /// </summary>
    public static float[] wallShlakoblockWidth = new float[] { 0.2f, 0.4f, 0.6f };
    public static int wallShlakoblockWidthNum = 2;				// ширина стены шлакоблочной	
    /// <summary>
    /// At these defaults this equals wallInnerWidth + wallOuterWidth (0.25 + 0.125). Update adds
    /// 0.1 to it for the depth of a window or door, giving 0.475.
    /// </summary>
    public static float wallWidth = 0.375f;  // ширина стены принята 370mm=0.37 м
    public static float wallInnerWidth = 0.25f;  // ширина стены внутренней черновой
    public static float wallOuterWidth = 0.125f;  // ширина стены внешней отделочной
    /// <summary>
    /// Divided by 1000 in Update, these give a window scale of 1.1 by 1.2 m.
    /// </summary>
    public static float windowHeight = 1200.0f;  //  высота окна в мм
    public static float windowWidth = 1100.0f;  //  ширина окна в мм



    // Use this for initialization
    void Start()
    {
        # region Menu Стартовая комплектация 1 этажа Home		
        // Default first floor: one door, on wall 3, and windows 1, 1, 1 and 2 on walls 1 to 4.
        // Only floor 1 is filled here, and AddFloor copies these counts to each floor it adds.
        aNumDoor[1, 1] = 0;
        aNumDoor[1, 2] = 0;
        aNumDoor[1, 3] = 1;
        aNumDoor[1, 4] = 0;
        aNumWindow[1, 1] = 1;
        aNumWindow[1, 2] = 1;
        aNumWindow[1, 3] = 1;
        aNumWindow[1, 4] = 2;
        # endregion

        # region layerMask = интерф информ об обьекте Camera2  

        // ~((1 << 8) | (1 << 9)) = ~768, a mask with every layer set except the pointer and
        // background layers.
        maskDefault = ~((1 << layerPointer) | (1 << layerFon));
        maskFon = 1 << layerFon;

        //  1<<layerPlateM1 - маска-цифра нижнего этажа  
        maskMinus1 = 1 << layerPlateM1;

        //  1<<layerPlateF1 - маска-цифра верхнего этажа  
        maskPlate1 = 1 << layerFloor2;
        // Each maskPlateN points one floor up: maskPlate2 = 1 << layerFloor3 = 1 << 13 = 8192, the
        // same value as maskFloor3.
        maskPlate2 = 1 << layerFloor3;
        maskPlate3 = 1 << layerFloor4;
        maskPlate4 = 1 << layerFloor5;

        //  1<<layerPlateF1 - маска-цифра этого этажа  
        maskFundament = 1 << layerFundament;
        // 1 << 11 = 2048 for floor 1, doubling with each floor up to 1 << 14 for floor 4.
        maskFloor1 = 1 << layerFloor1;
        maskFloor2 = 1 << layerFloor2;
        maskFloor3 = 1 << layerFloor3;
        maskFloor4 = 1 << layerFloor4;

        //  для info window/door 
        maskDoorWindow0 = 1 << layerDoorWindow0;
        maskDoorWindow1 = 1 << layerDoorWindow1;
        maskDoorWindow2 = 1 << layerDoorWindow2;
        maskDoorWindow3 = 1 << layerDoorWindow3;
        maskDoorWindow4 = 1 << layerDoorWindow4;

        //  layerPlateRoof - зарезервировал под маски в кровле   
        maskRoofFon = 1 << layerRoofFon;
        // 1 << 21 = 2097152; maskRoofFon above is 1 << 20.
        maskRoofBlock = 1 << layerRoofBlock;

        # endregion    

        // Matching the Prev copies to the defaults means Update's master-menu check finds no
        // growth on floor 1. CreateHome places these first-floor openings instead.
        aNumDoorPrev[1, 1] = aNumDoor[1, 1];
        aNumDoorPrev[1, 2] = aNumDoor[1, 2];
        aNumDoorPrev[1, 3] = aNumDoor[1, 3];
        aNumDoorPrev[1, 4] = aNumDoor[1, 4];
        aNumWindowPrev[1, 1] = aNumWindow[1, 1];
        aNumWindowPrev[1, 2] = aNumWindow[1, 2];
        aNumWindowPrev[1, 3] = aNumWindow[1, 3];
        aNumWindowPrev[1, 4] = aNumWindow[1, 4];

        // Starts equal to the rounded width (6), so AddElement's plate branch stays idle until
        // houseWidth grows.
        numPlateOnFloorPrev = System.Convert.ToInt16(houseWidth);

        // создание дома    
        if (Menu.sMenutype == "menuWork")
        {
            // Work menu only: one wall at (1, 1.25, 1) with typeBlock 2, recorded on floor 1. On a
            // fresh run num goes from 0 to 1.
            Vector3 vecFirstBlock = new Vector3(1, 1.25f, 1);
            typeBlock = 2;
            Instantiate(BlockWall, vecFirstBlock, Quaternion.identity);
            aBlockFloor[1] = 1;
            num++;
        }

        //  сигнал Statistic
        fStatistic = true;
        ServerData.sStatistics = "start";
    }     // Start()

    // Update is called once per frame
    void Update()
    {

        // Starts CreateHome in the master menu once site data is read and no block exists.
        // fCreateHouse is raised first, so the price-read and start-floor checks further down wait
        // for it to finish.
        if (Menu.sMenutype == "menuMaster" && num == 0 && fSiteReadDataComplete)
        {
            fCreateHouse = true;
            StartCoroutine(CreateHome());
        }


        if (fBlockCreate)
        {
            fBlockCreate = false;
            // начальный блок  nBlock
            Instantiate(BlockWall, vecBlock, transform.rotation);
        }

        // The flag is cleared after the ServerData is built and before the coroutine starts, so
        // one request gives one file-list read.
        if (fLoadFileList)
        {
            ServerData serverData = new ServerData();
            fLoadFileList = false;
            StartCoroutine(serverData.LoadFileList());
        }

        //  чтение файла  
        if (fLoadBegin)
        {
            // fLoadData is cleared before LoadHouse starts, so LoadHouse's wait holds until
            // fLoadData becomes true again.
            ServerData serverData = new ServerData();
            fLoadBegin = false;
            fLoadData = false;
            StartCoroutine(serverData.LoadHBData());
            StartCoroutine(LoadHouse());
        }



        //  строит плиту перекрытия 
        if (Input.GetKeyDown(KeyCode.Mouse0) && Menu.sMenutype == "menuWork")
        {
            // Needs a ray hit on a block and add mode. Menu.typeWall from 100 to 199 places a
            // window scaled 1.1 × 1.2 × 0.475. From 200 to 299 it places a door scaled 0.9 × 2.0 ×
            // 0.475. Both go at Camera1.vecPoint.
            if (Menu.typeWall >= 100 && Menu.typeWall < 300 && Camera1.fHitBlock && operation == "add")
            {
                // Writes into slot numElement and does not advance it. This path neither sets
                // fLoadPart nor waits.
                aVecElementRotate[numElement] = vecBlockRotate;
                if (Menu.typeWall >= 100 && Menu.typeWall < 200)
                {
                    aVecElementScale[numElement] = new Vector3(windowWidth / 1000, windowHeight / 1000, wallWidth + 0.1f);
                    Instantiate(BlockWindow, Camera1.vecPoint, transform.rotation);
                }
                if (Menu.typeWall >= 200 && Menu.typeWall < 300)
                {
                    aVecElementScale[numElement] = new Vector3(doorWidth / 1000, doorHeight / 1000, wallWidth + 0.1f);
                    Instantiate(BlockDoor, Camera1.vecPoint, transform.rotation);
                }
                // The type is stored after Instantiate, in the same frame, for either opening
                // kind.
                aElementType[numElement] = Menu.typeWall;
            }
            // Menu.typeWall of 300 or more in add mode lays a plate, but only when the mouse is
            // right of Camera1.mouseBorderLeft and below Camera1.mouseBorderUp. The plate goes at
            // Camera1.vecPoint with scale (plateLenght, 0.22, 1) and no rotation.
            if (Menu.typeWall >= 300 && operation == "add")
            {
                if (Input.mousePosition.x > Camera1.mouseBorderLeft)
                {
                    if (Input.mousePosition.y < Camera1.mouseBorderUp)
                    {
                        fLMBMod = true;
                        aVecPlate[numPlate] = Camera1.vecPoint;
                        aVecPlateScale[numPlate] = new Vector3(plateLenght, plateThickness, plateWidth);
                        aVecPlateRotate[numPlate] = Vector3.zero;
                        print("AddnameBlock " + numPlate);
                        Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                    }
                }
            }
        }

        // Consumed once per request: the flag is cleared before FundGen starts.
        if (fFundGen)   //  из LMBProcess - done + for for FundGen 
        {
            fFundGen = false;
            StartCoroutine(FundGen());
        }

        if (Menu.sMenutype == "menuMaster")
        {
            if (!fAddElement)      //  если нет паралельного process
            {
                // Scans floors 1..numFloorMax and walls 1..4. Example: aNumWindow[2,4] = 3 while
                // aNumWindowPrev[2,4] = 2 starts AddElement, and fAddElement then blocks any
                // further start in this frame.
                for (int nf = 1; nf <= numFloorMax; nf++)
                {
                    for (int n = 1; n <= 4; n++)
                    {
                        // Only growth is acted on here; lower counts do not remove anything. fAddElement
                        // holds off another run until this one has laid the openings.
                        if (!fAddElement && ((aNumDoor[nf, n] > aNumDoorPrev[nf, n]) || (aNumWindow[nf, n] > aNumWindowPrev[nf, n])))
                        {
                            fAddElement = true;
                            StartCoroutine(AddElement());
                        }
                        if (!fAddElement && ((aNumDoor[nf, n] > aNumDoorPrev[nf, n]) || (aNumWindow[nf, n] > aNumWindowPrev[nf, n])))
                        {
                            aNumDoorPrev[nf, n] = aNumDoor[nf, n];
                            aNumWindowPrev[nf, n] = aNumWindow[nf, n];
                            StartCoroutine(AddElement());
                        }
                    }
                }
            }
            // add floor
            if (numFloorMax > numFloorMaxPrev)
            {
                // StartCoroutine runs AddFloor up to its first yield right away, and that part
                // already sets numFloorMaxPrev. So this branch fires once per increase, and the
                // erase test below sees equal values.
                fCreateHouse = true;
                StartCoroutine(AddFloor());
            }

            // erase floor
            if (numFloorMax < numFloorMaxPrev)
            {
                // Runs at once, not as a coroutine. It only resets counts of the floors above the
                // new top.
                EraseFloor();
            }

            // A narrower house sets both the current and the Prev plate count to the new rounded
            // width, so no plate is added and none is removed here.
            if (numPlateOnFloor > houseWidth)
            {
                numPlateOnFloor = System.Convert.ToInt16(houseWidth);
                numPlateOnFloorPrev = System.Convert.ToInt16(houseWidth);
            }
            // add house & FloorPlate
            if (numPlateOnFloor < System.Convert.ToInt16(houseWidth))
            {
                // Width grew. Example: houseWidth from 6 to 8 sets numPlateOnFloor to 8 and starts
                // AddElement, which lays plates 7 and 8 because numPlateOnFloorPrev is still 6.
                // This start neither checks nor sets fAddElement.
                print("numPlateOnFloor" + numPlateOnFloor);
                numPlateOnFloor = System.Convert.ToInt16(houseWidth);
                StartCoroutine(AddElement());
            }
        }

        // Raised once, after creation has ended and no price read is running. Nothing in this
        // class lowers it again.
        if (!fCreateHouse && !fReadPrice && !ServerData.fReadPriceBegin)
        {
            fReadPrice = true;
        }

        //  обеспечение 1 прохода для menuMaster
        if (!fFloorFirstChange && fSiteReadDataComplete && !fCreateHouse)
        {
            // Runs once, after site data is read and the build has finished, and picks the
            // starting floor. Walls give 1, otherwise foundation gives 0, otherwise roof gives 10.
            // With none of the three set, numFloor keeps its value.
            fFloorFirstChange = true;
            if (fSiteWall) numFloor = 1;
            else if (fSiteFundament) numFloor = 0;
            else if (fSiteRoof) numFloor = 10;
        }
    }       // Update 


    /// <summary>
    /// Copies every block recorded on floor 1 into new slots after num. n holds num as it was at
    /// the start, so copies added during the loop are not visited again. Example: num = 4 with
    /// slots 1..4 on floor 1 fills slots 5..8 with their scale, position and rotation, and the
    /// final num++ leaves num at 9.
    /// </summary>
    IEnumerator FundGen()    //  из LMBProcess - done + for for FundGen 
    {
        int n = num;
        fFundGenDelete = true;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        fFundGenDelete = false;
        fFundGenBegin = true;

        for (int i = 1; i <= n; i++)
        {
            print("num" + i + "aBlockF" + aBlockFloor[i] + " vB" + aVecBlock[i] + " Scale" + aVecBlockScale[i]);
            if (aBlockFloor[i] == 1)
            {
                num++;
                print("aBlockFloor " + i);
                // The new slot gets scale, position and rotation, but its aBlockFloor is not
                // written here. The new block is instantiated at the source position aVecBlock[i].
                aVecBlockScale[num] = aVecBlockScale[i];
                aVecBlock[num] = aVecBlock[i];
                aVecBlockRotate[num] = aVecBlockRotate[i];
                fLoadPart = true;
                Instantiate(BlockWall, aVecBlock[i], transform.rotation);
                // Holds the loop until this copy's fLoadPart is cleared, so copies are made one
                // per wait.
                while (fLoadPart){
                    yield return new WaitForEndOfFrame();
                }
            }   //  if (aBlockFloor[i]==1)
        }       //  for (num)
        num++;  //  следующий свободный слот после копий

        fFundGenBegin = false;
    }           //  IEnumerator FondGen


    /// <summary>
    /// Rebuilds the scene from the stored arrays once fLoadData is true: blocks first, then windows
    /// and doors, then plates. Restore mode starts each kind at slot 1, and add-building mode
    /// starts at the matching Prev counter. Each stored end count is an exclusive bound.
    /// </summary>
    IEnumerator LoadHouse()            //  запуск coroutine LoadHome 	
    {
        // variable for coroytine
        int nb = 1;
        int nbBegin = 1;
        int ne = 1;
        int neBegin = 1;
        // This local hides the static field np, so assignments to np in this coroutine leave
        // Main.np unchanged.
        int np = 1;             //  numPlateEnd  
        int npBegin = 1;        //  numPlateBegin  

        numFloor = 1;
        // fLoadDelete is up for two end-of-frame waits. fLoad stays up until every phase has
        // finished.
        fLoadDelete = true;
        fLoad = true;
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        fLoadDelete = false;

        while (!fLoadData)
        {
            yield return new WaitForEndOfFrame();
        }

        //  блоки 
        nb = num;
        // nb is the exclusive end: with num = 5 after the read, slots 1..4 are instantiated. num
        // itself is reset to the starting slot before the rebuild.
        if (!fAddBuilding)                      // режим восстановления блоков
        {
            nbBegin = 1;
            num = 1;
        }
        else                                    // режим доблоков
        {
            nbBegin = numPrev;
            num = numPrev;
        }

        // With nb at 1 or less there are no stored blocks, and the loop is skipped.
        if (nb > 1)
        {
            for (int i = nbBegin; i < nb; i++)
            {
                fLoadPart = true;
                Instantiate(BlockWall, aVecBlock[i], transform.rotation);
                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        //  door/window  
        ne = numElement;
        // Same bounds rule for windows and doors: with numElement = 4, slots 1..3 are rebuilt in
        // restore mode.
        if (!fAddBuilding)  //   режим добавления окон dveri 
        {
            neBegin = 1;
            numElement = 1;
        }
        else                                //   режим добавления новых окон 
        {
            neBegin = numElementPrev;
            numElement = numElementPrev;
        }
        if (ne > 1)
        {
            for (int i = neBegin; i < ne; i++)
            {
                // The type range picks the prefab. A slot whose type is outside 100..299 creates
                // nothing, and the loop moves on.
                if (aElementType[i] >= 100 && aElementType[i] < 200)
                {
                    fLoadPart = true;
                    Instantiate(BlockWindow,
                                            aVecElement[i], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
                if (aElementType[i] >= 200 && aElementType[i] < 300)
                {
                    fLoadPart = true;
                    Instantiate(BlockDoor,
                                            aVecElement[i], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
        }

        //  плиты  
        np = numPlate;           //  для coroutine numPlateEnd  - в цикле for
        // In restore mode npBegin stays at its initial 1. Only add-building mode moves it to
        // numPlatePrev.
        if (!fAddBuilding)  //   режим добавления плит перекрытия 
        {
            numPlate = 1;
        }
        else                                 //   режим добавления  плит перекрытия
        {
            npBegin = numPlatePrev;             //  для coroutine numPlateBegin
            numPlate = numPlatePrev;
        }
        if (np > 1)
        {
            for (int i = npBegin; i < np; i++)
            {
                // numPlate follows i, so after the loop it holds np - 1. With np = 7 it ends at 6.
                // If no plate loads, it stays at the reset value.
                numPlate = i;
                fLoadPart = true;
                Instantiate(BlockPlate, aVecPlate[i], transform.rotation);
                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        fLoad = false;

    }          //  IEnumerator LoadHome            //  запуск coroutine LoadHome 	


    IEnumerator CreateHome()
    {
        //  фундамент  
        if (fSiteFundament)
        {
            numFloor = 0;
            sBlockPos = "front";
            // num is read at each step and not advanced by this coroutine, so all four foundation
            // sides write aBlockFloor at the slot num holds at that moment.
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[1], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "rear";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[2], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "right";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[3], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "left";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[4], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        //  стены  
        if (fSiteWall)
        {
            // Floor 1 walls use the same side order as the foundation, with numFloor set to 1 for
            // each.
            numFloor = 1;
            sBlockPos = "front";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[1], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "rear";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[2], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "right";
            aBlockFloor[num] = numFloor;
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[2], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
            sBlockPos = "left";
            aBlockFloor[num] = numFloor;
            // fLoadPart is already false after the previous wait, so this loop passes without
            // yielding.
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[3], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        //  windows  

        if (fSiteWindow)
        {
            // Windows on floor 1, walls 1 to 4, with Menu.typeWall 100. Each wall gets
            // aNumWindow[1, wall] windows, all instantiated at aVecElement[1] while nw counts from
            // 1. The defaults 1, 1, 1, 2 give five windows.
            numFloor = 1;
            elementOnWall = 1;
            Menu.typeWall = 100;
            // The test on wall 1 uses nw as earlier code left it. Walls 2 to 4 reset nw to 0
            // before their own test, so any count of 1 or more runs.
            if (nw<aNumWindow[numFloor, elementOnWall])
            {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }

            nw = 0;
            elementOnWall = 2;
            if (nw < aNumWindow[numFloor, elementOnWall])
            {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }
            nw = 0;
            elementOnWall = 3;
            if (nw < aNumWindow[numFloor, elementOnWall])
            {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }
            nw = 0;
            elementOnWall = 4;
            if (nw < aNumWindow[numFloor, elementOnWall])
            {
                nw = 1;
                while (nw <= aNumWindow[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nw++;
                }
            }
        }

        //  doors  
        if (fSiteDoor)
        {
            //  1 - front ООО       2 - back ОНО    3 - left НОО  4 - right OOН

            numFloor = 1;
            // Doors follow the window pattern with Menu.typeWall 200 and nd as the counter. The
            // defaults place one door, on wall 3.
            elementOnWall = 1;
            Menu.typeWall = 200;
            if (nd < aNumDoor[numFloor, elementOnWall])
            {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }

            nd = 0;
            elementOnWall = 2;
            if (nd < aNumDoor[numFloor, elementOnWall])
            {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }

            nd = 0;
            elementOnWall = 3;
            if (nd < aNumDoor[numFloor, elementOnWall])
            {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }

            nd = 0;
            elementOnWall = 4;
            if (nd < aNumDoor[numFloor, elementOnWall])
            {
                nd = 1;
                while (nd <= aNumDoor[numFloor, elementOnWall])
                {
                    fLoadPart = true;
                    Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    nd++;
                }
            }
            // Menu.typeWall is cleared after the doors, so it no longer reads as a door type.
            Menu.typeWall = 0;
        }
        // Copies the roof choice whether or not any other part was built.
        fCreateRoof = fSiteRoof;
        
        //  plate  
        if (fSitePlate)
        {
            // Ground row: with houseWidth 6 and plateWidth 1, plates 1..6 get x = 0.5 + numPlate -
            // 1, which is 0.5 to 5.5, with y 0 and z 5. Each is scaled (10, 0.22, 1) and turned
            // 90° about y.
            numPlate = 1;
            plateLenght = houseLenght;            //  width

            numFloor = 0;
            np = 0;
            numPlate = 1;
            // The int numPlate is compared with the float houseWidth, so a width of 6.5 still lays
            // plates 1..6.
            while (numPlate <= (houseWidth))
            {
                np = numPlate;         //  для goFind
                aVecPlate[numPlate] = new Vector3(plateWidth / 2 + numPlate - 1, 0, houseLenght / 2);
                aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                fLoadPart = true;
                Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);

                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                numPlate++;
            }
            numFloor = 1;
            // Second row: after the ground row, num0 is 7, so slots 7..12 are filled. np runs 1..6
            // as the column, x repeats 0.5..5.5, and y is height[1], 2.7.
            int num0 = numPlate;           //  для GoFind
            np = 0;
            numPlate = num0;
            while (numPlate < (houseWidth + num0))
            {
                np = numPlate - num0 + 1;         //  для goFind
                aVecPlate[numPlate] = new Vector3(plateWidth / 2 + numPlate - num0, height[1], houseLenght / 2);
                aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                fLoadPart = true;
                Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                numPlate++;
            }
        }
        // Clearing this lets Update's price-read and start-floor checks run.
        fCreateHouse = false;
    }                   //  создает дом

    /// <summary>
    /// Places the windows and then the doors added since the last run on the current floor only,
    /// sets every floor's Prev counts, then lays any missing plates. It clears fAddElement at the
    /// end, which lets Update and AddFloor start the next run.
    /// </summary>
    IEnumerator AddElement()         //  запуск coroutine AddElement
    {
        Menu.typeWall = 100;
        // Debug text that lists, for each floor, every wall's door count next to its Prev value.
        string sPrint = "MF:" + System.Convert.ToString(numFloorMax) + " ";
        for (int  nf = 1; nf <= numFloorMax; nf++)
        {
            sPrint += "-- F:" + System.Convert.ToString(nf) + " -- ";
            for (int n = 1; n <= 4;n++)
            {
                sPrint += " d" + n + ":" + System.Convert.ToString(aNumDoor[nf, n]) +
                          " dP" + System.Convert.ToString(n) + ":" + System.Convert.ToString(aNumDoorPrev[nf, n]);
            }
        }
        print(sPrint);

        // Only numFloor's walls are served. Prev is updated before placing, so Update finds no
        // growth on this wall during the waits. nw starts one past the old count: a count of 3
        // with Prev 1 places windows 2 and 3.
        elementOnWall = 1;
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall])
        {
            int n = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = n + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall])
            {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);

                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
        }

        elementOnWall = 2;
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall])
        {
            int n = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = n + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall])
            {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);

                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
        }

        elementOnWall = 3;
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall])
        {
            int n = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = n + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall])
            {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);

                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
        }
        elementOnWall = 4;
        if (aNumWindow[numFloor, elementOnWall] > aNumWindowPrev[numFloor, elementOnWall])
        {
            int n = aNumWindowPrev[numFloor, elementOnWall];
            aNumWindowPrev[numFloor, elementOnWall] = aNumWindow[numFloor, elementOnWall];
            nw = n + 1;
            while (nw <= aNumWindow[numFloor, elementOnWall])
            {
                fLoadPart = true;
                Instantiate(BlockWindow, aVecElement[1], transform.rotation);
                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nw++;
            }
            // After wall 4 is done, nw is set to that wall's window count instead of one past it,
            // where the loop leaves it.
            nw = aNumWindow[numFloor, elementOnWall];
        }

        // Doors repeat the window steps with Menu.typeWall 200 and nd. A door count of 2 with Prev
        // 0 places doors 1 and 2.
        Menu.typeWall = 200;
        elementOnWall = 1;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall])
        {
            int n = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = n + 1;
            while (nd <= aNumDoor[numFloor, elementOnWall])
            {
                fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);

                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            } 
        }

        elementOnWall = 2;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall])
        {
            int n = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = n + 1;
            while (nd <= aNumDoor[numFloor, elementOnWall])
            {
                fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);

                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            }
        }

        elementOnWall = 3;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall])
        {
            int n = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = n + 1;
            while (nd <= aNumDoor[numFloor, elementOnWall])
            {
                fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);

                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            }
        }
        elementOnWall = 4;
        if (aNumDoor[numFloor, elementOnWall] > aNumDoorPrev[numFloor, elementOnWall])
        {
            int n = aNumDoorPrev[numFloor, elementOnWall];
            aNumDoorPrev[numFloor, elementOnWall] = aNumDoor[numFloor, elementOnWall];
            nd = n + 1;
            while (nd <= aNumDoor[numFloor, elementOnWall])
            {
                print("floor: "+numFloor+" nd: "+nd+" aNumD:"+aNumDoor[numFloor, elementOnWall]);
                fLoadPart = true;
                Instantiate(BlockDoor, aVecElement[1], transform.rotation);
                while (fLoadPart)
                {
                    yield return new WaitForEndOfFrame();
                }
                nd++;
            }
        }
        // Sets Prev to the current count on every floor from 1 to numFloorMax, including floors
        // other than numFloor, so Update sees no pending growth anywhere after this point.
        for (int nf = 1; nf <= numFloorMax; nf++)
        {
            for (int n = 1; n <= 4; n++)
            {
                aNumDoorPrev[nf, n] = aNumDoor[nf, n];
                aNumWindowPrev[nf, n] = aNumWindow[nf, n];
            }
        }
        // Plates are laid when the width has grown past numPlateOnFloorPrev or the floor count has
        // passed numFloorPlateMax.
        if (numPlateOnFloorPrev < houseWidth || numFloorPlateMax < numFloorMax)
        {
            if (numPlateOnFloorPrev < houseWidth)
            {
                // Ground plates fill columns prev+1 through the width with numFloor set to 0.
                // Width from 6 to 8 adds x = 6.5 and 7.5 at y 0, each in the next numPlate slot.
                numFloor = 0;
                np = numPlateOnFloor;         //  для goFind
                numPlateOnFloor = System.Convert.ToInt16(houseWidth);
                for (int n=numPlateOnFloorPrev+1;n <= (houseWidth);n++)
                {
                    print("numPlate0: " + numPlate + " numPlateOnFloorPrev" + numPlateOnFloorPrev + " houseWidth" + houseWidth);
                    aVecPlate[numPlate] = new Vector3(plateWidth / 2 + n - 1, 0, houseLenght / 2);
                    aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                    aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                    fLoadPart = true;
                    Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                    while (fLoadPart)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                    numPlate++;
                }
            }
            int  npStart = System.Convert.ToInt16(houseWidth);
            int fStart = numFloorMaxPrev;
            print("numFloorPlateMax: "+numFloorPlateMax+ " numFloorMax:"+numFloorMax+ " numPlateOnFloor"+numPlateOnFloor);
            // New floors get a full row: with numFloorPlateMax 1 and numFloorMax 3, floors 2 and 3
            // each get columns 1..houseWidth. Every such plate uses height[1] for y, and
            // aPlateFloor stores f. When the two values are equal the loop is empty, and only the
            // assignment runs.
            if (numFloorPlateMax <= numFloorMax)
            {
                npStart = 0;
                for (int f = numFloorPlateMax+1; f <= numFloorMax; f++)
                {
                    // The loop counter is the static field np, which keeps the column number
                    // during each wait.
                    for (np = npStart + 1; np <= houseWidth; np++)
                    {
                        aVecPlate[numPlate] = new Vector3(plateWidth / 2 + np - 1, height[1], houseLenght / 2);
                        aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                        aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                        aPlateFloor[numPlate] = f;
                        fLoadPart = true;
                        Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                        while (fLoadPart)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        numPlate++;
                    }
                }
                numFloorPlateMax = numFloorMax;
            }
            // Widening adds columns prev+1 through the width on floors 1..numFloorMax, at the same
            // height[1] level.
            if (numPlateOnFloorPrev < houseWidth)
            {
                npStart = numPlateOnFloorPrev;
                for (int f = 1; f <= numFloorMax; f++)
                {
                    for (np = npStart+1; np <= houseWidth; np++)
                    {
                        aVecPlate[numPlate] = new Vector3(plateWidth / 2 + np - 1, height[1], houseLenght / 2);
                        aVecPlateScale[numPlate] = new Vector3(houseLenght, plateThickness, plateWidth);
                        aVecPlateRotate[numPlate] = new Vector3(0, 90, 0);
                        aPlateFloor[numPlate] = f;
                        fLoadPart = true;
                        Instantiate(BlockPlate, aVecPlate[numPlate], transform.rotation);
                        while (fLoadPart)
                        {
                            yield return new WaitForEndOfFrame();
                        }
                        numPlate++;
                    }
                }
            }
            // Updated after all plates are laid, so the next check compares against the width just
            // built.
            plateLenght = houseLenght;            //  width
            numPlateOnFloorPrev = numPlateOnFloor;
        }
        // fCreateHouse is cleared only when the served floor is the top one, as when AddFloor's
        // last floor is done.
        if (numFloor == numFloorMax)
        {
            fCreateHouse = false;
        }
        fAddElement = false;
    }                   //  запуск coroutine AddElement

    /// <summary>
    /// Adds each floor between the old top and the new one. For every new floor it places four
    /// walls, copies floor 1's opening counts, and starts AddElement for that floor.
    /// </summary>
    IEnumerator AddFloor()           //  запуск coroutine AddFloor 
    {
        //  номер последннего Этажа из предыдущего schet - начинаем с этого Этажа
        int nfp = 0;
        int n = 0;
        nfp = numFloorMaxPrev;

        numFloorMaxPrev = numFloorMax;

        print(n+" AddFloor max: "+numFloorMax);

        // With numFloorMaxPrev 1 and numFloorMax 3, nfp is 1 and floors 2 and 3 are added. Prev is
        // already updated above, so Update does not start a second AddFloor for the same increase.
        for (n = nfp + 1;n <= numFloorMax; n++)
        {
            // Waits for any AddElement still running, including the one started for the previous
            // floor. AddElement reads numFloor, so it must not change while that run is working.
            while (fAddElement)     //  окончание ранее начавшегося AddElement
            {
                yield return new WaitForEndOfFrame();
            }

            numFloor = n;
            sBlockPos = "front";
            // The front wall is placed at aVecBlock[num], and the rear, right and left walls at
            // slots 2, 3 and 4.
            aBlockFloor[num] = numFloor;

            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[num], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "rear";
            aBlockFloor[num] = numFloor;

            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[2], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "right";
            aBlockFloor[num] = numFloor;

            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[3], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }

            sBlockPos = "left";
            aBlockFloor[num] = numFloor;

            fLoadPart = true;
            Instantiate(BlockWall, aVecBlock[4], transform.rotation);
            while (fLoadPart)
            {
                yield return new WaitForEndOfFrame();
            }

            print("no num " + num + " floor " + numFloor);

            //  door/window
            aNumDoor[n, 1] = aNumDoor[1, 1];
            // Floor n copies floor 1's door and window counts per wall. Its Prev counts are 0 for
            // a floor that was never built or was cleared by EraseFloor, so AddElement, which
            // serves numFloor = n, places all of them.
            aNumDoor[n, 2] = aNumDoor[1, 2];
            aNumDoor[n, 3] = aNumDoor[1, 3];
            aNumDoor[n, 4] = aNumDoor[1, 4];
            aNumWindow[n, 1] = aNumWindow[1, 1];
            aNumWindow[n, 2] = aNumWindow[1, 2];
            aNumWindow[n, 3] = aNumWindow[1, 3];
            aNumWindow[n, 4] = aNumWindow[1, 4];

            // Raised before the start so Update's check and the wait at the top of the next pass
            // both hold until this run ends.
            fAddElement = true;
            StartCoroutine(AddElement());
        }
    }

    /// <summary>
    /// Resets the counts for removed floors, both current and Prev, on walls 1 to 4. It creates and
    /// destroys no objects. Example: Prev 3 and Max 1 clear floors 2 and 3. numFloorPlateMax drops
    /// to the new top, so raising the floor count again lays plates for those floors.
    /// </summary>
    private void EraseFloor()
    {
        for (int n = numFloorMax+1; n <= numFloorMaxPrev; n++)
        {
            for (int m=1;m<=4;m++)
            {
                aNumDoor[n, m] = 0;
                aNumDoorPrev[n, m] = 0;
                aNumWindow[n, m] = 0;
                aNumWindowPrev[n, m] = 0;
            }
        }
        numFloorMaxPrev=numFloorMax;
        numFloorPlateMax = numFloorMax;
    }

}
