using UnityEngine;
using System.Collections;

public class AnimCreate : MonoBehaviour
{
    static int	nLineMax = 20;
    static int	nDoorWindowMax = 7;
    private bool fCreate = true;
    public static bool fBlink = false;
    public static float[] aAngleGrad = new float[nLineMax];
    private float degToRad;
    private float delta;
    private float deltaAbs;
    public static float[] aAngleRad = new float[nLineMax];
    public static bool fDelete = false;
    public static bool fNext = true;
    public static bool fSmall = false;
    public static int n = 0;
    private float numRow;
    private float height1 = 1.3f;
    public static int numWall = 1;
    public static float shBlockLength;
    public static float y = 0.2f;
    private float yFloor1;
    public GameObject gShBlock;
    private bool fCreateBegin = true;
    /// <summary>
    /// Holds up to 3000 brick instances; nothing in the shown code writes to it, since bricks are
    /// created with Instantiate and not stored here.
    /// </summary>
    public GameObject[] gBlock = new GameObject[3000];
    private GameObject[] gDoorWindow = new GameObject[nDoorWindowMax];

    private int[] numWallForDoorWindow = new int[nDoorWindowMax];
    private Vector3[] veclineBegin = new Vector3[nLineMax];
    private Vector3[] veclineEnd = new Vector3[nLineMax];
    private Vector3[] veclineDiff = new Vector3[nLineMax];
    private Vector3 vecShBlock = new Vector3 (0.4f, 0.2f, 0.2f);
    private Vector3[] vecDoorWindow = new Vector3[nDoorWindowMax];
    private Vector4[] vecElementBorder = new Vector4[nDoorWindowMax];
    private Vector3[] vecDoorWindowScale = new Vector3[nDoorWindowMax];

    // Use this for initialization
    void Start()
    {
        //	Line 1
        veclineBegin [1] = new Vector3 (0f, yFloor1, 0f);
        veclineEnd [1] = new Vector3 (0f, yFloor1, 8f);

        //	Line 2
        veclineBegin [2] = new Vector3 (0f, yFloor1, 8f);
        veclineEnd [2] = new Vector3 (6f, yFloor1, 8f);

        //	Line 3
        veclineBegin [3] = new Vector3 (6f, yFloor1, 8f);
        veclineEnd [3] = new Vector3 (6f, yFloor1, 0f);

        //	Line 4
        veclineBegin [4] = new Vector3 (6f, yFloor1, 0f);
        veclineEnd [4] = new Vector3 (0f, yFloor1, 0f);

        //	Door/Window #0
        numWallForDoorWindow [1] = 1;
        vecDoorWindow [1] = new Vector3 (1.8f, 0.6f, 0f);
        vecDoorWindowScale [1] = new Vector3 (1.4f, 1.2f, 0.15f);

        //	Door/Window #1
        numWallForDoorWindow [2] = 1;
        vecDoorWindow [2] = new Vector3 (4f, 1.5f, 0f);
        vecDoorWindowScale [2] = new Vector3 (1.4f, 1.2f, 0.15f);

        //	Window #2
        numWallForDoorWindow [3] = 1;
        vecDoorWindow [3] = new Vector3 (6f, 1.5f, 0f);
        vecDoorWindowScale [3] = new Vector3 (1.4f, 1.2f, 0.15f);

        //	Window #0
        numWallForDoorWindow [4] = 2;
        vecDoorWindow [4] = new Vector3 (2f, 1.2f, 0f);
        vecDoorWindowScale [4] = new Vector3 (1.0f, 2.2f, 0.15f);

        //	Door/Window #3
        numWallForDoorWindow [5] = 3;
        vecDoorWindow [5] = new Vector3 (4f, 1.5f, 0f);
        vecDoorWindowScale [5] = new Vector3 (1.4f, 1.2f, 0.15f);

        //	Door/Window #4
        numWallForDoorWindow [6] = 4;
        vecDoorWindow [6] = new Vector3 (4f, 1.5f, 0f);
        vecDoorWindowScale [6] = new Vector3 (1.4f, 1.2f, 0.15f);

    }
    
    // Update is called once per frame
    void Update()
    {
        //	Если создание не "заморожено"
        if (fCreateBegin)
        {                               
            //	Запретить фиксировать создание
            fCreateBegin = false;

            //	Расчитать ВСЕ углы поворота линий
            for(int i=1; i<nLineMax; i++){						
                veclineDiff [i] = veclineEnd [i] - veclineBegin [i];
                aAngleGrad [i] = Vector3.Angle (Vector3.forward, new Vector3 (veclineDiff [i].x, 0f, veclineDiff [i].z));
            }
            numWall = 1;

            //	Создает ВСЕ блоки
            StartCoroutine (CreateBlock ());
        }
    }

    IEnumerator CreateBlock()
    {
        int nKolInLine = 1;
        n = 0;
        numWall = 1;
        numRow = 0;
        y = 0.2f;

        yield return new WaitForEndOfFrame ();

        //	Расчитать координаты дверей и окон
        float z;
        // Index 0 is never set in Start, so its width is zero and it is skipped; openings are
        // filled from index 1 up.
        for (int i = 0; i < nDoorWindowMax; i++) {
            if (vecDoorWindowScale [i].x > 0) {							// если дверь или окно имеют ненулевую ширину
                gDoorWindow [i] = GameObject.CreatePrimitive (PrimitiveType.Cube);		// создать 1 прототип окна или двери
                Angle (i);												// расчитать угол линии, на которой находиться дверь или окно
                gDoorWindow [i].transform.position = new Vector3 (
                    veclineBegin [numWallForDoorWindow [i]].x + vecDoorWindow [i].x * Mathf.Cos (aAngleRad [numWallForDoorWindow [i]]),
                    veclineBegin [numWallForDoorWindow [i]].y + vecDoorWindow [i].y,
                    veclineBegin [numWallForDoorWindow [i]].z + vecDoorWindow [i].x * Mathf.Sin (aAngleRad [numWallForDoorWindow [i]]));
                gDoorWindow [i].transform.eulerAngles = new Vector3 (0, aAngleGrad [numWallForDoorWindow [i]], 0);
                gDoorWindow [i].transform.localScale = vecDoorWindowScale [i];
                gDoorWindow [i].layer = 1;
                gDoorWindow [i].name = "DoorWindow" + i;

                // Wall length: the horizontal opening borders below are, like z in the rows, the
                // length left to the wall's end; x is the horizontal offset along the wall, y is height.
                z = Vector3.Distance (veclineBegin [numWallForDoorWindow [i]], veclineEnd [numWallForDoorWindow [i]]);
                // Border x and y are the far and near edges as length left on the wall, z is the top
                // and w the bottom. Example for opening 1 (wall 8): centre 1.8, width 1.4 gives 5.5
                // and 6.9; height 0.6 and 1.2 tall give top 1.2, bottom 0.0.
                vecElementBorder [i].x = z - vecDoorWindow [i].x - vecDoorWindowScale [i].x/2;
                vecElementBorder [i].y = z - vecDoorWindow [i].x + vecDoorWindowScale [i].x/2;
                vecElementBorder [i].z = vecDoorWindow [i].y + vecDoorWindowScale [i].y/2;
                vecElementBorder [i].w = vecDoorWindow [i].y - vecDoorWindowScale [i].y/2;
            }
        }

        //	Цикл создания строк кладки на высоту стены height1
        while (y <= height1)										
        {   
            numRow++;

            //	Цикл создания кирпичей в строках
            for (int i = 1; i < nLineMax; i++) {						
                nKolInLine = 0;

                numWall = i;

                //	Расчитать угол линии стены, на которой создается кладка
                Angle (i);											

                //	Расчитать координаты начала кладки
                Vector3 vecBegin = new Vector3 (
                                    veclineBegin [i].x + vecShBlock.z / 2f * Mathf.Cos (aAngleRad [i]),
                                    veclineBegin [i].y,
                                    veclineBegin [i].z + vecShBlock.z / 2f * Mathf.Sin (aAngleRad [i]));

                //	Расчитать длину линии стены, по которой будем выкладывать ряд
                z = Vector3.Distance (veclineBegin [i], veclineEnd [i]);

                //	Если до кладки слишком мало места - прекратить кладку
                if (z < vecShBlock.x)
                    z = -1;

                //	Цикл создания кирпичей в строке
                while (z > 0)									
                {
                    // fNext acts as a handshake: each brick waits until it is set true, and this
                    // coroutine only sets it itself when a brick is skipped, so placement
                    // otherwise stalls until other code sets it.
                    while (!fNext)
                        yield return new WaitForEndOfFrame ();
                    fNext = false;	

                    fCreate = true;							// разрешить создание
                    fSmall = false;                         // запретить укладывание усеченных кирпичей

                    //	Посчитать величину сдвига кладки в двложении от левого края стены (варианты рядния в 1 и 1,5 кирпича"
                    delta = 0;
                    // Odd rows shift by half a brick to stagger the joints; deltaAbs is that shift
                    // in world units (0.5 × 0.4 = 0.2).
                    if (numRow % 2 > 0)
                        delta = 0.5f;
                    else
                        delta = 0;
                    
                    deltaAbs = delta * vecShBlock.x;

                    //	Перебор всех дверных и оконных проемов и поиск данной линии
                    float avrg = 0;
                    float xBase = 0;
                    for (int j = 1; j < nDoorWindowMax; j++) {			
                        if (numWallForDoorWindow [j] == i) {			// Если нашли линию с дверью или окном, то ...

                            //	Проверка - можно ли на этой высоте укладывать кирпичи
                            if (z - vecShBlock.z/2 - deltaAbs > vecElementBorder [j].x  &&  z - vecShBlock.z/2 - deltaAbs < vecElementBorder [j].y  &&  y > vecElementBorder [j].w  &&  y < vecElementBorder [j].z) 
                            {
                                print ("R:" + z + " left:" + vecElementBorder [j].x + " right:" + vecElementBorder [j].y + "-----------------------------------------____----");
                                fCreate = false;				// запретить создание кладки
                            }
                            float xLeftBase = vecElementBorder [j].x - vecShBlock.x/2f;
                            float xRightBase = vecElementBorder [j].y + vecShBlock.x/2f;

                            print("1: "+xLeftBase+"2: "+xRightBase);
                            //	Если для данного блока в кладке отверстия достаточно, чтобы произвести операции - перейти
                            if (z - vecShBlock.z/2 - deltaAbs > vecElementBorder [j].x - vecShBlock.x/2f  
                            && z - vecShBlock.z/2 - deltaAbs < vecElementBorder [j].y + vecShBlock.x/2f  
                            &&  y > vecElementBorder [j].w  &&  y < vecElementBorder [j].z) 
                            {
                                float xm = vecElementBorder [j].x - vecShBlock.x/2f;
                                float ym = vecElementBorder [j].y + vecShBlock.x/2f;

                                print(" AllR:"+z + " -X"+xm +"+Y"+ ym+" a shBlockLength:"+shBlockLength);
                                float yBorderFrom = vecElementBorder [j].y - vecShBlock.x/2f;
                                float yBorderTo = vecElementBorder [j].y + vecShBlock.x/2f;

                                //	Если будем укладывать кирпич пограничный для dw с меньшим x, посчитать длину укладываемого усеченного кирпича 
                                if (z - vecShBlock.z/2 - deltaAbs > vecElementBorder [j].x - vecShBlock.x/2 && z - vecShBlock.z/2 - deltaAbs < vecElementBorder [j].x + vecShBlock.x/2) {
                                    xBase = vecElementBorder [j].x - vecShBlock.x/2;					// координата центра левого блока
                                avrg = (xBase + (z - vecShBlock.z/2 - deltaAbs)) / 2f;									// координата середины отрезка d - x 
                                    shBlockLength = (vecElementBorder [j].x - avrg) * 2f;				// длина укладываемого кирпича
                                    // Rounding to two decimals keeps trimmed lengths like 0.19999
                                    // as 0.2.
                                    shBlockLength = Mathf.Round (shBlockLength * 100f) / 100f;			// округлить длину кирпича до 2 знаков после запятой
                                    fCreate = true;													// разрешить создание
                                }

                                //	Если будем укладывать кирпич пограничный для dw с бОльшим x, посчитать длину укладываемого усеченного кирпича 
                                if (z - vecShBlock.z/2 - deltaAbs > vecElementBorder [j].y - vecShBlock.x/2 && z - vecShBlock.z/2 - deltaAbs < vecElementBorder [j].y + vecShBlock.x/2) {
                                    xBase = vecElementBorder [j].y + vecShBlock.x/2;					// координата центра правого блока
                                    avrg = (xBase + (z - vecShBlock.z/2 - deltaAbs)) / 2;									// координата середины отрезка
                                    shBlockLength = (avrg - vecElementBorder [j].y) * 2f;				// длина укладываемого кирпича
                                    shBlockLength = Mathf.Round (shBlockLength * 100f) / 100f;			// округлить длину кирпича до 2 знаков после запятой
                                    fCreate = true;														// разрешить создание

                                    print (z + " YR+d:" + delta+ " avrg:"+avrg+" shBlockLength:"+shBlockLength+"--yBorderFrom "+yBorderFrom+" ++Y "+yBorderTo);
                                }

                                fSmall = true;														// разрешить укладывание усеченных кирпичей
                            }
                        }
                    }

                    if (fCreate) {
                        // xSmall stays zero when no edge brick matched, because avrg and xBase
                        // both remain zero.
                        float xSmall = (avrg - xBase) / vecShBlock.x;									// В ближайшем окне или двери найден необходимый shBlockLength =  xSmall (delta - полублок сдвига налево)
                        if (xSmall != 0)
                            print ("xSmall:" + xSmall);
                        // Positions are in brick units (delta + index + xSmall) times brick length
                        // along the wall direction.
                        FindBorder (1000, vecBegin.x + (delta+nKolInLine + xSmall)* vecShBlock.x*Mathf.Cos(aAngleRad[i]), vecBegin.z + (delta+nKolInLine + xSmall)* vecShBlock.x*Mathf.Sin(aAngleRad[i]), aAngleRad[i]);
                        // Both branches instantiate the same block; at an opening's edge (fSmall) its
                        // script ShBlock trims it to shBlockLength.
                        if (z >= vecShBlock.x/2) {
                            // Bricks sit at the row height y that was checked.
                            Instantiate (gShBlock, 
                                new Vector3 (
                                vecBegin.x+(delta+nKolInLine+xSmall) * vecShBlock.x*Mathf.Cos(aAngleRad[i]), 
                                y, 
                                vecBegin.z+(delta+nKolInLine+xSmall) * vecShBlock.x*Mathf.Sin(aAngleRad[i])),
                                transform.rotation);	// создать полнфй shBlock и присвоить координаты начала
                        }
                        else {
                            Instantiate (gShBlock, 
                                new Vector3 (
                                vecBegin.x+(delta+nKolInLine+xSmall) * vecShBlock.x*Mathf.Cos(aAngleRad[i]), 
                                y, 
                                vecBegin.z+(delta+nKolInLine+xSmall) * vecShBlock.x*Mathf.Sin(aAngleRad[i])),
                                transform.rotation);	// создать усеченный shBlock и присвоить координаты начала
                        }

                        yield return new WaitForSeconds (0.01f);
                    } else
                        fNext = true;

                    // Rounding to one decimal stops float drift from leaving a tiny positive
                    // remainder that would add an extra brick.
                    z -= vecShBlock.x;
                    // With a wall of 8 and brick 0.4, z steps 8.0, 7.6, … 0.4, giving 20 bricks
                    // per row.
                    z = Mathf.Round (z*10f) / 10f;
                    n++;
                    nKolInLine++;
                }
            }
            // Rows continue while y ≤ 1.3; starting at 0.2 in steps of 0.2 this gives about six
            // rows, with float accumulation deciding the last one.
            y += vecShBlock.y;			// переход на новый ряд
        }
        print ("------While--------");
        yield return new WaitForSeconds (3f);
    }

    /// <summary>
    /// Computes the wall angle so cos/sin give the direction along the wall in x/z; the first
    /// Vector3.Angle result is overwritten below.
    /// </summary>
    void Angle(int i){
        veclineDiff [i] = veclineEnd [i] - veclineBegin [i];
        aAngleGrad [i] = Vector3.Angle (Vector3.forward, new Vector3 (veclineDiff [i].x, 0f, veclineDiff [i].z));

        Vector3 vecTemp = (veclineEnd [i] - veclineBegin [i]).normalized;
        // Vector3.Angle is unsigned (0–180), so walls with non-positive x direction are turned by
        // 180° to restore the side. A zero-length line normalizes to zero and lands in this branch
        // too.
        aAngleGrad [i] = Vector3.Angle (Vector3.forward, new Vector3 (vecTemp.x, 0f, vecTemp.z)) - 90f;
        if (vecTemp.x <= 0)
            aAngleGrad [i] +=180f;
        // Rounded to 0.1° so axis-aligned walls give exact angles such as 0, 90 or 180.
        aAngleGrad [i] = Mathf.Round (aAngleGrad [i] * 10f) / 10f;
        aAngleRad [i] = aAngleGrad [i] * Mathf.PI / 180f;
    }

    /// <summary>
    /// Casts a ray of length 1 along the wall from the next brick position; on a hit it records the
    /// hit name in Main when the operation is "add".
    /// </summary>
    void FindBorder(int i, float x0, float z0, float ang){
        RaycastHit hit = new RaycastHit();

        Ray ray = new Ray (new Vector3 (x0, y, z0),new Vector3 (Mathf.Cos(ang), 0, Mathf.Sin(ang)));

        Vector3 normal = new Vector3();

        // The parameter i is not used by this method.
        if (Physics.Raycast(ray, out hit, 1)) 
        {
            string nameBlock = hit.transform.name;
            print("nameBlock" + nameBlock);
            Main.vecBlockRotate=Main.aVecBlockRotate[Main.numBlockCurr];
            if (Main.operation == "add")
                Main.parentPrev = nameBlock;
            normal = hit.normal;								// Получить нормаль с какой грани блок был вставлен
            // Only the magnitude of the normal is kept, losing which side was hit; the result is
            // not used after this method.
            normal.x = Mathf.Abs (normal.x);					// Получить знаки нормали
            normal.y = Mathf.Abs (normal.y);
            normal.z = Mathf.Abs (normal.z);
        }
    }
}
