/*
 * Drives the editor camera and turns the mouse into picking and drag state for the building
 * editor. Each frame Update fits the viewport beside the menus, then either holds a top-down
 * orthographic view over the pivot (cameraX0, cameraZ0) or orbits that pivot in perspective, pans
 * the pivot with the middle button, and picks the layer mask for the current floor and element
 * type. Depending on Main.operation and Main.numFloor it casts the mouse ray at blocks or at the
 * background, and each hit feeds mouseStat, which sets and clears the left-button flags kept in
 * Main. Most results are left in static fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Camera1 : MonoBehaviour
{
    public Vector3 temp;
    public float q;
    public float cameraDAnglX = 0;
    public float cameraDAnglY = 0;
    public float deg2radX;
    /// <summary>
    /// Set on a left press in modify mode; the next background hit consumes it to reset the drag
    /// origin, so deltaFon starts at zero.
    /// </summary>
    private bool fRaycastFonBegin = false;
    // Текущая маска объектов с которыми можно взаимодействовать
    private int maskBlock;
	// Положение курсора
    public static Vector2 mousePos;
    /// <summary>
    /// Name of the block under the cursor, or "-" when the last block raycast missed; the roof and
    /// modify branches test for "-".
    /// </summary>
    public static string nameBlock;
    private Vector3 projection;   
    private Ray rayMouse;
    public float rBall;

    public float rotationDamp;
    public Vector3 vecLookAt;

    #region Переменные
    public static float cameraAngleX = 3;
    public static float cameraAngleY = 0;
    public static float cameraAngleZ = 0;
    public static float cameraX = 0;
    public static float cameraY = 1.5f;
    public static float cameraZ = 0;
    /// <summary>
    /// The pivot the camera orbits and the top-down view centres on, starting at half of
    /// Main.houseWidth and Main.houseLenght; the middle-button pan moves it.
    /// </summary>
    public static float cameraX0 = Main.houseWidth / 2;
    public static float cameraY0 = 1.5f;
    public static float cameraZ0 = Main.houseLenght / 2;
    public static bool fDelayBusy = false;
    // Отображение параметров блоков
    public static bool fHitBlock = false;
    public static bool fModMoveEnable = false;
    public static bool fModMarkerEnable = false;
    public static bool fModMarkerMove = false;
    public static int mouseBorderLeft = Menu.menuLeftWidth;
    public static int mouseBorderUp = 80;
    public static Vector3 vecNorm = new Vector3();
    /// <summary>
    /// Holds the camera's forward direction each frame until a raycast hit replaces it with the hit
    /// point.
    /// </summary>
    public static Vector3 vecPoint = new Vector3();
    public static Vector3 vecPointPrev = new Vector3();
    /// <summary>
    /// Fractions of the screen size outside which a right-button drag rotates; both are 0.5, so
    /// there is no dead zone and rotation speed grows with the cursor's distance from the centre.
    /// </summary>
    float boardMax = 0.5f;
    float boardMin = 0.5f;
    public float dAngle = 0.3f;
	/// <summary>
	/// Orbit radius in world units; each unit of scroll changes it by cameraRK, and it is clamped
	/// to cameraRMin..cameraRMax.
	/// </summary>
	public float cameraR = 13;
    float cameraRK = 10;
    float cameraRMax = 45;
    float cameraRMin = 0.5f;


    public float deg2radY = 54;
	float h;
    Vector3 prevFon;   //-------------------  изменение положения блока мышью -----
	Vector3 currFon;
	/// <summary>
	/// Half the background-plane offset from the drag's start point to the cursor, updated while
	/// the left button is held.
	/// </summary>
	public static Vector3 deltaFon;
	Vector3 prev;
	Vector3 curr;
	Vector3 delta;


	float tDelayMoveEnable = 0.1f; //Время ожидания перемещения элемента при помощи мыши

	Vector3 v0 = new Vector3();
    #endregion
    /// <summary>
    /// Sets the starting orbit angles and zoom once; mouseBorderUp is derived from the screen
    /// height at that moment.
    /// </summary>
    void Start()
    {
        rotationDamp = 1.1f;
        mouseBorderUp = Screen.height - Menu.menuTopHeight;
		cameraAngleX = 13;
		cameraAngleY = 320;
		cameraAngleZ = -4.38f;

        GetComponent<Camera>().orthographicSize = 10;
    }

    void Update()
	{
        float wMenu = 0;
        float heighMenu = 0;
        float xMenu = 0;
        float yMenu = 0;
        
        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        
        // The viewport rect is normalized: on a 1000-pixel-wide screen with a 200-pixel left menu,
        // wMenu is 0.8 and the view starts at x 0.2, filling the area right of the left menu and
        // below the top menu.
        if (Menu.sMenutype == "menuMaster")
        {
            xMenu = Menu.menuMasterLeftWidth;
            yMenu = Menu.menuMasterTopHeight;
            wMenu = (screenWidth - xMenu) / screenWidth;
            heighMenu = (screenHeight - yMenu) / screenHeight;
            GetComponent<Camera>().rect = new Rect(1-wMenu,0,wMenu,heighMenu);
        }
        else
        {
            xMenu = Menu.menuLeftWidth;
            yMenu = Menu.menuTopHeight;
            wMenu = (screenWidth - xMenu) / screenWidth;
            heighMenu = (screenHeight - yMenu) / screenHeight;
            GetComponent<Camera>().rect = new Rect(1 - wMenu, 0, wMenu, heighMenu);
        }
        
        // Top-down mode moves the camera over the pivot at height cameraY; the fixed downward
        // rotation is set in the branch that places it exactly.
        if (Main.f3D == false)
        {
            float dx = transform.position.x - cameraX0;
            float dz = transform.position.z - cameraZ0;
            print("x:" + transform.position.x + " dx: " + dx + " dz:" + dz);
            if (Mathf.Abs(transform.position.x - cameraX0) > 0.1f && Mathf.Abs(transform.position.z - cameraZ0) > 0.1f)
            {
                transform.position = Vector3.Slerp(transform.position, new Vector3(cameraX0, cameraY, cameraZ0), 40);
            }
            else
            {
                transform.position = new Vector3(cameraX0, cameraY, cameraZ0);
                transform.eulerAngles = new Vector3(90, -90, 0);
            }
            // Изменение высоты обзора на ортогональной проекции
            GetComponent<Camera>().orthographicSize = GetComponent<Camera>().orthographicSize - cameraRK / 5 * GetComponent<Camera>().orthographicSize * Input.GetAxis("Mouse ScrollWheel");
            // Scroll changes the orthographic size by cameraRK / 5 = 2 times itself per scroll
            // unit, so a scroll of 0.1 shrinks it by 20%; it is then clamped to 2..48.
            if (GetComponent<Camera>().orthographicSize > 48) GetComponent<Camera>().orthographicSize = 48;
            if (GetComponent<Camera>().orthographicSize < 2) GetComponent<Camera>().orthographicSize = 2;
            GetComponent<Camera>().orthographic = true;
        }
        else
        {
            // Perspective mode: in the work menu the pivot height follows the current floor before
            // Orbit places the camera around it.
            GetComponent<Camera>().orthographic = false;
            if (Menu.sMenutype == "menuWork")
            {
                ChangeXYZ0();
            }
            Orbit();
        }


        // Расчет луча проходящего через обьект под мышью
        rayMouse = Camera.main.ScreenPointToRay(Input.mousePosition);

        // Перемещение обзора на горизонтальной плоскости 
        MoveView();

        // вычисление вектора направления
        vecPoint = transform.TransformDirection(Vector3.forward);		
		
		// выбор маски слоя обьекта
        RaycastChoice();
        
        // поиск обьекта в режиме работы с блоком блоков
        if (Main.numFloor < 10) 
        {
            // While neither a drag nor a pending end is active, the block under the cursor is
            // picked; with a pending end in 3D, for slabs (typeWall 300) and in the top-down view,
            // the background plane is hit instead or as well.
            if (Main.operation == "add") 
            {
                // Poisk obekta v rejime ustanovka
                if (Menu.typeWall != 300)
                {
                    if ((Main.fLMB == false) && (Main.fLMBEnd == false))
                    {
                        RaycastBlock();
                    }
                    else if (Main.fLMBEnd == true && Main.f3D == true)
                    {
                        RaycastFon(Main.maskFon);
                    }
                }
                else
                {
                    RaycastFon(Main.maskFon);
                }

                if (Main.f3D == false)
                {
                    RaycastFon(Main.maskFon);
                }
            }

            if (Main.operation == "mod") // Поиск обьекта в режиме модификация
            {
                // A held press on a block turns on fModMoveEnable after DelayMove's wait,
                // switching picking from blocks to the background plane so the block can be
                // dragged.
                if (fModMoveEnable) RaycastFon(Main.maskFon);
                else                RaycastBlock();
            }
            if (Main.operation == "del") // Пойск обьекта в режиме удаление
            {
                RaycastBlock();
            }
        }


        // Roof level: adding uses the roof background; in modify mode blocks are picked only while
        // the button is up, the release clears the roof drag flags, and a held press on a picked
        // point drags it over the roof background.
        if (Main.numFloor ==10)
        {
            if (Main.operation == "add") RaycastFon(Main.maskRoofFon);
            
            if (Main.operation == "mod")
            {
                if ( Input.GetKey(KeyCode.Mouse0) == false ) RaycastBlock();
                if ( Input.GetKeyUp(KeyCode.Mouse0) == true )
                { 
                    Roof.fMoveKonek = false;
                    Roof.fMoveKraj = false;
                    Roof.fMovePoint = false;
                }
                if ( Input.GetKey(KeyCode.Mouse0) == true && nameBlock != "-" )
                {
                    Roof.fMovePoint = true;
                    RaycastFon(Main.maskRoofFon);
                }
            }
        }
    }

    /// <summary>
    /// Picks maskBlock from the floor number: floors 0 to 4 use their floor mask, switch to the
    /// slab mask for typeWall 300 (the minus-one mask on the foundation), and to the door and
    /// window mask for typeWall 100..299 when modifying or deleting; floor 10 uses the roof block
    /// mask. Any other floor keeps the previous mask.
    /// </summary>
    void RaycastChoice() {
          switch (Main.numFloor)
          {
            // Графическое управление Фундамент
            case 0:
                maskBlock = Main.maskFundament;
                if (Menu.typeWall == 300)
                    maskBlock = Main.maskMinus1;
                if (Main.operation == "mod" || Main.operation == "del")
                    if (Menu.typeWall >= 100 && Menu.typeWall < 300)
                        maskBlock = Main.maskDoorWindow0;
              break;
            case 1:
                maskBlock = Main.maskFloor1;
                if (Menu.typeWall == 300)
                    maskBlock = Main.maskPlate1;
                if (Main.operation == "mod" || Main.operation == "del")
                    if (Menu.typeWall >= 100 && Menu.typeWall < 300)
                        maskBlock = Main.maskDoorWindow1;
              break;
            case 2:
                maskBlock = Main.maskFloor2;
                if (Menu.typeWall == 300)
                    maskBlock = Main.maskPlate2;
                if (Main.operation == "mod" || Main.operation == "del")
                    if (Menu.typeWall >= 100 && Menu.typeWall < 300)
                        maskBlock = Main.maskDoorWindow2;
              break;
            case 3:
                maskBlock = Main.maskFloor3;
                if (Menu.typeWall == 300)
                    maskBlock = Main.maskPlate3;
                if (Main.operation == "mod" || Main.operation == "del")
                    if (Menu.typeWall >= 100 && Menu.typeWall < 300)
                        maskBlock = Main.maskDoorWindow3;
              break;
            case 4:
                maskBlock = Main.maskFloor4;
                if (Menu.typeWall == 300)
                    maskBlock = Main.maskPlate4;
                if (Main.operation == "mod" || Main.operation == "del")
                    if (Menu.typeWall >= 100 && Menu.typeWall < 300)
                        maskBlock = Main.maskDoorWindow4;
              break;
            case 10:
                maskBlock = Main.maskRoofBlock;
              break;

          }
    }
    #region Functions
    /// <summary>
    /// Casts the mouse ray up to 100 units against maskBlock; a hit publishes point, name and
    /// normal and then runs mouseStat, while a miss sets the "-" name and calls nothing else.
    /// </summary>
    void RaycastBlock() {
        RaycastHit hit = new RaycastHit();

        // Пятая координата определяет имя объекта с которым взаимодействует курсор 
        if (Physics.Raycast(rayMouse, out hit, 100, maskBlock))
        {
            fHitBlock = true;
            vecPoint = hit.point;
            nameBlock = hit.transform.name;

            // The block rotation is looked up by the current block index on every hit, not taken
            // from the hit object.
            Main.vecBlockRotate = Main.aVecBlockRotate[Main.numBlockCurr];
            if (Main.operation == "add") Main.parentPrev = nameBlock;
            vecNorm = hit.normal;
            // коэффициент выравнивания нормали
            vecNorm = new Vector3(Mathf.Abs(vecNorm.x), Mathf.Abs(vecNorm.y), Mathf.Abs(vecNorm.z));
            mouseStat();
        }
		else
		{
			fHitBlock = false;
			nameBlock = "-";
		}
    }

    /// <summary>
    /// Casts the mouse ray at the given background mask so a drag can follow the cursor across
    /// empty ground.
    /// </summary>
    void RaycastFon(int MaskLayerFon) {

		RaycastHit hit = new RaycastHit();
		// Пятая координата определяет имя объекта с которым взаимодействует курсор 
		if (Physics.Raycast(rayMouse, out hit, 100, MaskLayerFon))
		{
			vecPoint = hit.point;
			
			if (fRaycastFonBegin)
			{
				fRaycastFonBegin = false;
				currFon = hit.point;
				prevFon = hit.point;
				
			}
			// prevFon is not advanced, so deltaFon is cumulative: a drag from (1, 0, 1) to (3, 0,
			// 1) gives (1, 0, 0).
			if (Input.GetKey(KeyCode.Mouse0))
			{
				currFon = hit.point;
				deltaFon = (currFon - prevFon)*0.5f;
				
			}
			
			// Snapping runs only while adding in the top-down view.
			if (Main.operation == "add" && Main.f3D == false ) Snap();
			mouseStat();
		}
		else if (Input.GetKeyUp(KeyCode.Mouse0)) mouseStat();
    }  //  RaycastFon

    /// <summary>
    /// Pans the pivot with the middle button: the press records the background point, and each held
    /// frame moves the pivot by minus half the cursor's ground movement, then makes the current
    /// point the new start.
    /// </summary>
    void MoveView()
    {
		// Расчет луча проходящего через обьект под мышью
		RaycastHit hit = new RaycastHit();
		
	    if (Input.GetKeyDown (KeyCode.Mouse2) == true){
				if (Physics.Raycast (rayMouse, out hit, 100, Main.maskFon)) {
					curr = hit.point;
					prev = hit.point;
				}
	    }
			
		if (Input.GetKey (KeyCode.Mouse2) == true) {
			if (Physics.Raycast (rayMouse, out hit, 100, Main.maskFon)) {
				curr = hit.point;
				// The sign makes the view follow the cursor: a ground point moving 2 units along x
				// moves the pivot 1 unit the other way. The camera is placed from the pivot
				// earlier in Update, so the move shows on the next frame.
				delta = -(curr - prev)*0.5f;
				cameraX0 = cameraX0 + delta.x;
				cameraZ0 = cameraZ0 + delta.z;
				prev = curr;
			}
		} 
  
	}

    /// <summary>
    /// Sets the pivot height for the current floor: floor 0 gives 0, floor 1 gives 3, and higher
    /// floors add the heights of the floors below to 3, so height[1] = 2.8 gives 5.8 for floor 2.
    /// The roof uses the floor 2 value, and other floors keep the last value.
    /// </summary>
    void ChangeXYZ0() {
      switch (Main.numFloor)
      {
        case 0:
          cameraY0 = 0;
          break;
        case 1:
          cameraY0 = 3;
          break;
        case 2:
          cameraY0 = Main.height[1] + 3;
          break;
        case 3:
          cameraY0 = Main.height[1] + Main.height[2] + 3;
          break;
        case 10:
          cameraY0 = Main.height[1] + 3;
          break;
      }

    }

    /// <summary>
    /// Places the camera on a sphere of radius cameraR around the pivot from pitch cameraAngleX and
    /// yaw cameraAngleY, then aims it at the pivot.
    /// </summary>
    void Orbit()
    {
      // Изменение дистанции обзора по клику колесика мыши
      cameraR = cameraR - cameraRK * Input.GetAxis ("Mouse ScrollWheel");
      // Scroll shortens the radius by cameraRK per unit, so a scroll of 0.1 brings the camera 1
      // unit closer; the result stays within 0.5..45.
      if (cameraR > cameraRMax) cameraR = cameraRMax;
      if (cameraR < cameraRMin) cameraR = cameraRMin;
      cameraDAnglX = 0;
      cameraDAnglY = 0;
      // Camera look at house center
      vecLookAt = new Vector3(cameraX0, cameraY0, cameraZ0);
      // Вычисление положения курсора в пикселях
      mousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

      // Holding the right button rotates at a rate set by the cursor's offset from the screen
      // centre: on a 1000-pixel-wide screen, a cursor at x 700 with a 0.02 s frame gives 200 *
      // 0.02 = 4, times dAngle 0.3, so 1.2 degrees of yaw that frame.
      if (Input.GetKey(KeyCode.Mouse1))
      {
        if(mousePos.x < boardMin * Screen.width)
        {
          cameraDAnglY = (mousePos.x - boardMin * Screen.width) * Time.deltaTime;
        }
        if (mousePos.x > boardMax * Screen.width)
        {
          cameraDAnglY = (mousePos.x - boardMax * Screen.width) * Time.deltaTime;
        }
        // Pitch changes only while it is above 3 when moving down or below 86 when moving up,
        // which keeps it near that range, though one step can pass the bound.
        if(mousePos.y < boardMin * Screen.height && cameraAngleX > 3)
        {
          cameraDAnglX = (mousePos.y - boardMin * Screen.height) * Time.deltaTime;
        }
        if (mousePos.y > boardMax * Screen.height && cameraAngleX < 86)
        {
          cameraDAnglX = (mousePos.y - boardMax * Screen.height) * Time.deltaTime;
        }
      }

      // Поворот в горизонтальной плоскости
      cameraAngleX = cameraAngleX + cameraDAnglX * dAngle;
      cameraAngleY = cameraAngleY + cameraDAnglY * dAngle;
      // Angles are wrapped back by one turn only after they pass ±360.
      if (cameraAngleX < -360) cameraAngleX = cameraAngleX + 360;
      if (cameraAngleY < -360) cameraAngleY = cameraAngleY + 360;
      if (cameraAngleX > 360) cameraAngleX = cameraAngleX - 360;
      if (cameraAngleY > 360) cameraAngleY = cameraAngleY - 360;
      transform.eulerAngles = new Vector3(cameraAngleX, cameraAngleY, cameraAngleZ);
      // --------------  Камера на сфере -------------------
      // преобразование угла в радианы
      deg2radX = transform.eulerAngles.x * Mathf.Deg2Rad;
      deg2radY = transform.eulerAngles.y * Mathf.Deg2Rad;
      
      // Установка положения камеры в пространстве
      // Функция на сфере с переменным радиусом
      cameraX = cameraX0 + cameraR * Mathf.Cos(deg2radX) * Mathf.Cos(deg2radY);
      cameraY = cameraY0 + cameraR * Mathf.Sin(deg2radX);
      cameraZ = cameraZ0 + cameraR * Mathf.Cos(deg2radX) * Mathf.Sin(deg2radY);

      transform.position = new Vector3(cameraX, cameraY, cameraZ);
      transform.LookAt(vecLookAt);

        // Расчет инерционности поворота
        if (Mathf.Abs(cameraDAnglY) > 0.1)
        { 
          cameraDAnglY = cameraDAnglY / rotationDamp;
        }
        else
        { 
          cameraDAnglY = 0;
        }
        
        if (cameraAngleX > 5 && cameraAngleX < 80)
        {
          cameraDAnglX = cameraDAnglX / rotationDamp;
        }
        else
        {
          cameraDAnglX = 0;
        }
    }

    #endregion

    #region Mouse status
    /// <summary>
    /// Handles left-button release and press for the current operation; it runs from a raycast that
    /// hit something, and for a release also from a background raycast that hit nothing, so a drag
    /// released over the menu or empty space ends.
    /// </summary>
    void mouseStat()
    {
      // отпущена левая кнопка мыши
      if (Input.GetKeyUp(KeyCode.Mouse0))
      {
        // On release while adding, a wall (typeWall below 100) is created only if the pointer was
        // stretched over 0.1 along x; otherwise the pending end is dropped. Doors and windows
        // (100..299) just clear the pending end.
        if (Main.operation == "add" && Main.fPlate == false)
        {
            if (Menu.typeWall < 100)
            {
              if (Pointer.vecScale.x > 0.1)
              {
                  Main.fBlockCreate = true;
              }
              else
              {
                  Main.fLMBEnd = false;
              }
              // закончить добавление блоков на крыше
              if (Main.numFloor == 10)
              {
                Main.fLMB = false;
                Main.fLMBBegin = false;
              }
            }
            if (Menu.typeWall >= 100 && Menu.typeWall < 300)
            {
              Main.fLMBEnd = false;
              print("--------fLMBEnd=false----------");
            }
        }

        if (Main.operation == "mod") // Контекст Модификация
        {
          // With no property window open, the selection names return to "-"; DelayMove sets
          // fProperty on a press over a block, so those names survive that release.
          if (Menu.fProperty == false)
          {
            Main.nameModify = "-"; // Убираем параметры для окна и двери
            Main.parentPrev = "-";
            Main.parentNext = "-";
            Main.parent = "-";
          }
          Main.fMouseDoorWindows = false;
        }
        else // Для всех остальных происходит убираем якорь отвечающий за перестановку
        {
          fModMarkerEnable = false;
        }
        // Начало дома
        Main.fLMB = false;
        // Whatever the operation, a release ends every left-button drag state, including a move
        // started by DelayMove.
        Main.fLMBMod = false;
        Main.fLMBElement = false;
        Main.fLMBBegin = false;
        fModMarkerMove = false;
        fModMoveEnable = false;
        Main.fMouseClickOnBlock = false;
      }
      // нажата левая кнопка мыши
      if (Input.GetKeyDown(KeyCode.Mouse0))
      {
        // A new add starts only in the work menu when no drag, slab, help or wall-choice menu is active
        // and the cursor is inside the 3D view, below the top menu and right of the left border.
        if (Menu.sMenutype == "menuWork" && Main.operation == "add" && Main.fLMB == false && Main.fLMBEnd == false &&
            Main.fPlate == false && Main.fHelp == false && Menu.mWallBrickChoice == 0 && Menu.mWallChoice == 0) // Контекст добавления
        {
          if (Input.mousePosition.x > mouseBorderLeft)
          {
            if (Input.mousePosition.y < Screen.height - Menu.menuTopHeight && Main.numFloor < 10)
            {
              // Roof additions do not start here because floor 10 is excluded above. Walls start a
              // stretched drag (fLMB), doors and windows an element placement (fLMBElement), and
              // both set fLMBBegin.
              if (Menu.typeWall < 100)
              {
                  Main.fLMB = true;
                  Main.fLMBBegin = true;
                  Main.fLMBElement = false;
                  Main.fLMBMod = false;
              }
              if (Menu.typeWall >= 100 && Menu.typeWall < 300)
              {
                  Main.fLMBElement = true;
                  Main.fLMB = false;
                  Main.fLMBBegin = true;
                  Main.fLMBMod = false;
              }
                
            }
          }
        }
        // In modify mode any press arms the background drag origin and the modify flag; DelayMove
        // starts only over a picked block.
        if (Main.operation == "mod")
        {
          if (nameBlock != "-")
          {
            StartCoroutine(DelayMove());
          }
		  fRaycastFonBegin = true; //Необходимо  перемещении блоков
          Main.fLMBMod = true;
          Main.fLMB = false;
          Main.fLMBBegin = false;
        }
      }
    } // mouseStat

    #endregion

    #region DelayMove

    /// <summary>
    /// After tDelayMoveEnable seconds it tells a hold from a click: a held button enables moving,
    /// with the marker only when the cursor type is "Kraj", and a released button enables the
    /// marker without moving.
    /// </summary>
    IEnumerator DelayMove()
    {
        Menu.fProperty = true;
      yield return new WaitForSeconds (tDelayMoveEnable);
      // Сработает, когда не будет перетащить мышь а только если нажата клавиша для передвижения
      if (Input.GetKey(KeyCode.Mouse0))
      {
          if ( Main.typeCursor  == "Kraj")  
          {
							fModMoveEnable = true;
            	fModMarkerEnable = true;
          }
          else
          {
            fModMoveEnable = true;
            fModMarkerEnable = false;
          }
      }
      else
      {
          fModMoveEnable = false;
          // A quick click reaches this after mouseStat's release reset; in modify mode that reset
          // leaves the marker alone, so it stays enabled.
          fModMarkerEnable = true;
      }

	  fDelayBusy = false;
    }

    #endregion
    
    #region Snap
    /// <summary>
    /// Snaps the pointer to nearby blocks: from the cursor point raised to the middle of the
    /// current floor, four level rays of 10 units look for blocks, and for each hit a 3-unit ray is
    /// cast back toward the hit face along its horizontal normal; a hit there marks the pointer as
    /// near.
    /// </summary>
    void Snap()
    {
      Vector3 vecSnap = new Vector3(vecPoint.x, Height(), vecPoint.z);
      Vector3 vecDir = new Vector3();
      Vector3 vecDirT = new Vector3();
      Vector3 vecPointT = new Vector3();
      Vector3 vecNormT = new Vector3();
      string vecNameT;
      RaycastHit hit = new RaycastHit();
      Pointer.fNear = false;
	  Ray rayTester;
      for (int i = 0; i < 4; i++)
      { 
        // The four rays are level, along +x, +z, -x and -z.
        vecDir = new Vector3(Mathf.Cos(i * 90 * Mathf.Deg2Rad), 0, Mathf.Sin(i * 90 * Mathf.Deg2Rad));
        if (Physics.Raycast(vecSnap, vecDir, out hit, 10f, maskBlock))
        {
			vecPointT = hit.point;
			vecNormT = hit.normal;
			vecNameT = hit.transform.name;
          vecDirT = new Vector3(Mathf.Cos((Pointer.vecRotation.y + 90) * Mathf.Deg2Rad), vecSnap.y, Mathf.Sin((Pointer.vecRotation.y + 90) * Mathf.Deg2Rad));
          Debug.DrawLine(vecDirT, vecSnap, new Color(1f, 0.7f, 0.8f));
          // -------------------------- Snap 5м -------------------
		  rayTester= new Ray(vecSnap, new Vector3(vecNormT.x, 0, vecNormT.z));
          // A face 2 units away along +x with normal (-1, 0, 0) is caught, while one 5 units away
          // is not. Later directions overwrite earlier ones, so among close faces the last one
          // found wins.
          if (Physics.Raycast(vecSnap, new Vector3(-vecNormT.x, 0, -vecNormT.z), out hit, 3f, maskBlock))
          {
            Pointer.fNear = true;
			
            print("GetKeyDown+90fLMB:" + Main.fLMB + " fLMBEnd:" + Main.fLMBEnd + " fPlate:" + Main.fPlate + " fHelp:" + 
				Main.fHelp + " P.vecSc:" + Pointer.vecScale);
            vecPointT = hit.point;
            // перелючали размер элемента стены
            if (Main.fLMBEnd == false)
            {
              // While a finished drag awaits its end (fLMBEnd true), the pointer keeps its
              // position and rotation; otherwise it takes the block's rotation and the face point.
              Pointer.vecRotation = hit.transform.eulerAngles;
              Pointer.vecPosition = hit.point;
            }
            vecNormT = hit.normal;
            vecNameT = hit.transform.name;
            Debug.DrawLine(vecDirT, vecSnap, new Color(0.8f, 0.7f, 1f));
          }
        }
      }

    }
    /// <summary>
    /// Mid-height of the current floor: the heights of floors 1 to numFloor are summed, minus half
    /// the current one. With height[1] = height[2] = 3 on floor 2 this is 6 - 1.5 = 4.5; on floor 0
    /// the loop adds nothing and the result is -height[0] / 2.
    /// </summary>
    float Height()
    { 
      float height = 0;
      for (int i = 1; i <= Main.numFloor; i++)
      {
        height = height + Main.height[i];
      }
      height = height - Main.height[Main.numFloor] / 2;
      return height;
    }
    #endregion

  void OnTriggerEnter(Collider other)
  {
  }
}
