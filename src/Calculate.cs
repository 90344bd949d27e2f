/*
 * Turns the building model held in Main's block, plate and element arrays, the choices made in
 * Menu and the rates in Price into material and labour costs, plus a text report. The work runs
 * inside Update as a two-step handshake. When Main.fCalc is raised, it first asks for prices by
 * setting Main.fReadPrice. Once Main.fPriceReadComplete is true, it zeroes the static
 * accumulators; totals foundation, reinforcement, per-floor walls, plates, screed and roof; writes
 * Result; and clears the flags. All results live in public static fields, so other classes read
 * them directly and each run overwrites the last. DoorWindowS supplies the opening area taken off
 * each wall block.
 */
using System;
using UnityEngine;

/// <summary>
/// Class calcullate.
/// </summary>
public class Calculate : MonoBehaviour {
  float numMat;
  /// <summary>
  /// Board section in millimetres. The code near the end of the floor loop divides each value by
  /// 1000, so 100 by 50 gives a 0.005 m2 section that turns running board length into cubic metres.
  /// </summary>
  float doskaHeigh = 100;
  float doskaWidth = 50;

  /// <summary>
  /// Brick size in metres. z and y form the face used to count bricks per square metre of wall, and
  /// x·y·z gives 0.00195 m3 per brick for pricing labour.
  /// </summary>
  Vector3 vecBrick = new Vector3 (0.25f, 0.12f, 0.065f);
  /// <summary>
  /// Block size in metres: x·y (0.08 m2) is the face used for counting, and x·y·z (0.016 m3) is the
  /// volume used for labour.
  /// </summary>
  Vector3 vecShlakoblock = new Vector3 (0.4f, 0.2f, 0.2f);
  /// <summary>
  /// x·y gives 1.2 m2 of wall face per beam, and x·y·z gives 0.24 m3 of volume per beam for labour.
  /// </summary>
  Vector3 vecBrus = new Vector3 (6f, 0.2f, 0.2f);//VECTOR FOR BRUS

  /// <summary>
  /// The three diameters below are used as indexes into totalArmatura, so each bar diameter gets
  /// its own slot and every value must stay below 40.
  /// </summary>
  public static int armDGor = 10; //диаметр продольной арматуры 1 сетка = 2 арзматуры
  public static int armDGorBond = 4;
  public static int armDVert = 8;// диаметр вертикальной арматуры 1 сетка = 1 арматура
  public static int armNumRow = 2;// количество в одном месте продольной арматуры
  public static int armNumInRow = 2;// количество вертикальной арматуры витков
  public static float armStep = 0.5f; // шаг вертикальной арматуры
  /// <summary>
  /// Per-level arrays of 11 cover levels 0 to 10, so Main.numFloorMax above 10 would index past
  /// them. aNPlate has 100 entries, but only its first 11 are cleared before each run.
  /// </summary>
  public static int[] aNPlate = new int[100];
  public static int[] aNWallMaterial = new int[11]; // общее количество камней для стен на каждом этаже
  public static int[] aNWallMaterialPenobeton = new int[11]; // общее количество камней для стен на каждом этаже
  public static int[] aNWallInnerMaterial = new int[11]; // общее количество камней для внутренней стены на каждом этаже
  public static int[] aNWallOuterMaterial = new int[11]; // общее количество камней для внешней стены на каждом этаже
  public static int[] aNWallInsulatorMaterial = new int[11];
  /// <summary>
  /// The per-block arrays aS2Fund, aVFund, aVWall and aSWall are only read in this class, indexed
  /// by block number.
  /// </summary>
  public static float[] aS2Wall = new float[100];
  public static float[] aS2Fund = new float[100];
  public static float[] aSDoorWindow = new float[11];//площадь окон и проемов на каждом этаже
  public static float[] aSFund = new float[100]; // площадь фунда
  public static float[] aSWall = new float[100];
  public static float[] aTotalPlateMaterial = new float[11];
  public static float[] aTotalPlateWork = new float[11];
  public static float[] aVDoorWindow = new float[11];
  public static float[] aVFund = new float[100]; // объем фунд
  public static float[] aVWall = new float[100];
  public static float karkasBrusBase = 0.0225f;//всегда ставим брус 150 на 150 в основание каркаса
  public static float karkasLagiStep = 0.7f;
  public static float karkasPlankWallStep = 0.7f;
  public static float karkasPlankRoofStep = 0.7f;
  public static int MatMax = 100;
  public static float sFund = 0; //площадь фундамента для гидроизоляции
  public static float vDoorWindow0 = 0; // объем вычетов для 1 этажа
  public static float vFund = 0; // Общий объем фунд
  public static float vFundPillar = 0; // общий объем столбов (ростверковый фундамент)
  public static float[] sCementnayaStyazhka = new float[11]; // Площадь пола под цементную стяжку на каждом этаже
  public static float sFundGidroizolyatsiya = 0; //общая площадь гидроизоляции основания
  public static float[] totalArmatura = new float[40]; // общее количество арматуры
  public static float totalArmHaywire = 0; //количество проволки U
  public static float[] totalCementnayaStyazhka = new float[11]; // Общая стоимость цемнятной стяжи
  public static float totalFund; // общая стоимость фундамента
  public static float totalFundBeton = 0; // итоговая стоимость бетона для фундаментов
  public static float totalFundGidroizolyatsiya = 0; //общая стоимость работ по монтажу гидроизоляции основания
  public static float totalFundWork = 0; //общая стоимость работ по монтажу фундамента
  public static float totalFundWorkKotlovan = 0; //общая стоимость работ по копке котлована
  public static float totalFundWorkPillar = 0; //общая стоимость работ по заливке столбов(роств.фун.)
  public static float totalFundWorkWall = 0; //общая стоимость работ по заливке фундамента(стен)
  public static float[] totalKarkasInsulation = new float[11]; // Площадь утеплителя каркаса на каждом этаже
  public static float totalKarkasInsulationAll = 0;
  public static float totalKarkasPlank; // общее количество досок на каркас стен
  public static float totalKarkasPlankCost; // общее количество денег   за доски 
  public static float[] totalKarkasPlankWall = new float[11]; // Количество досок на стену на каждом этаже
  public static float[] totalKarkasPlankWallCost = new float[11]; // Цена досок на стену на каждом этаже
  public static float totalKarkasPlankRoof; // общее количество досок на кровлю
  public static float[] totalKarkasWork = new float[11]; // Цена стоимость работ на каркас на каждом этаже
  public static float totalKarkasWorkAll = 0;
  public static float totalMaterial = 0;
  public static float[] totalPenobeton = new float[11];
  public static float[] totalPenobetonMaterial = new float[11];
  public static float totalPenobetonAll = 0;
  public static float totalPenobetonMaterialAll = 0;
  public static float totalPenobetonWorkAll = 0;
  public static float totalPenobetonVAll = 0;
  public static float[] totalPenobetonWork = new float[11];
  public static float[] totalPenobetonV = new float[11]; // общий объем по всем этажам для Пенобетона
  public static float totalRoof; // итоговая стоимость кровели
  public static float totalRoofMaterial; // стоимость материала на кровлю
  public static float totalRoofWork; // стоимость работ на кровлю
  public static float[] totalWallWork = new float[11];
  public static float[] totalWallMaterial = new float[11];
  public static float[] totalWallInnerWork = new float[11];
  public static float[] totalWallInnerMaterial = new float[11];
  public static float[] totalWallInnerV = new float[11];
  public static float[] totalWallOuterWork = new float[11];
  public static float[] totalWallOuterMaterial = new float[11];
  public static float[] totalWallOuterV = new float[11];
  public static float[] totalWallInsulatorWork = new float[11];
  public static float[] totalWallInsulatorMaterial = new float[11];
  public static float[] totalWallS = new float[11];
  public static float[] totalWallV = new float[11]; // общий объем по всем этажам
  public static float totalWork = 0;
  /// <summary>
  /// Report text, rebuilt from scratch on each completed run.
  /// </summary>
  public static string Result;

  /// <summary>
  /// Start.
  /// </summary>
  void Start() {
  }

  /// <summary>
  /// Update.
  /// </summary>
  void Update() {
    // First step of the handshake: the price read is requested once, and fReadPrice stays true
    // until the run finishes, so the request is not repeated every frame.
    if (Main.fCalc && !Main.fReadPrice && !Main.fPriceReadComplete) {
      Main.fReadPrice = true;
    }

    // Second step: runs once prices are loaded. Because fCalc is cleared at the end, it runs for a
    // single frame. fPriceReadComplete is not cleared here, so a later fCalc skips the request and
    // recalculates straight away with the prices already loaded.
    if (Main.fCalc && Main.fPriceReadComplete) {
      // Every accumulator is static and is added to below. Without this reset, a second run would
      // stack its sums on top of the first.
      sFundGidroizolyatsiya = 0; 
      sFund = 0;
      totalFundGidroizolyatsiya = 0;
      totalArmHaywire = 0;
      totalKarkasInsulationAll = 0;
      totalKarkasPlank = 0;
      totalKarkasPlankCost = 0;
      totalKarkasPlankRoof = 0;
      totalKarkasWorkAll = 0;
      totalPenobetonAll = 0;
      totalPenobetonMaterialAll = 0;
      totalPenobetonWorkAll = 0;
      totalPenobetonVAll = 0;
      totalMaterial = 0;
      totalWork = 0;

      for (int i = 0; i < 40; i++) {
        totalArmatura[i] = 0;
      }

      // Indexes 0 to 10 only, matching the 11-entry per-level arrays.
      for (int i = 0; i <= 10; i++) {
        aNPlate[i] = 0;
        aNWallMaterial[i] = 0;
        aNWallInnerMaterial[i] = 0;
        aNWallMaterialPenobeton[i] = 0;
        aNWallOuterMaterial[i] = 0;
        aNWallInsulatorMaterial[i] = 0;
        aSDoorWindow[i] = 0;
        aVDoorWindow[i] = 0;
        sCementnayaStyazhka[i] = 0;
        totalWallMaterial[i] = 0;
        totalWallV[i] = 0;
        totalWallS[i] = 0;
        totalWallWork[i] = 0;
        totalWallInnerWork[i] = 0;
        totalWallInnerMaterial[i] = 0;
        totalWallInnerV[i] = 0;
        totalWallOuterWork[i] = 0;
        totalWallOuterMaterial[i] = 0;
        totalWallOuterV[i] = 0;
        totalWallInsulatorWork[i] = 0;
        totalWallInsulatorMaterial[i] = 0;
        totalPenobeton[i] = 0;
        totalPenobetonMaterial[i] = 0;
        totalPenobetonWork[i] = 0;
        totalPenobetonV[i] = 0;
        totalKarkasInsulation[i] = 0;
        totalKarkasPlankWall[i] = 0;
        totalKarkasPlankWallCost[i] = 0;
        totalKarkasWork[i] = 0;
      }


      // ФУНДАМЕНТ
      vFund = 0;
      vFundPillar = 0;
      // Foundation blocks are read from index 0 to Main.num - 1, and every block's volume is added
      // whatever its level.
      for (int i = 0; i < Main.num; i++) {
        vFund = vFund + aVFund[i];
       
        // Only level-0 blocks get reinforcement. For z = 10, x = 0.4, y = 1.5: horizontal bars get
        // (10 + 0.4)·2·2 = 41.6 in slot 10; vertical bars get 21·2·1.5 = 63 in slot 8; bond bars
        // get 21·2·0.4 = 16.8 in slot 4.
        if (Main.aBlockFloor[i] == 0) {
          totalArmatura[armDGor] += (Main.aVecBlock[i].z + Main.aVecBlock[i].x) * armNumRow * armNumInRow;
          // Round(z / armStep + 1) counts the vertical positions along the block (10 / 0.5 + 1 =
          // 21). Math.Abs keeps the length non-negative if the y scale is negative.
          totalArmatura[armDVert] += Math.Abs(Mathf.Round(Main.aVecBlock[i].z / armStep + 1) * armNumInRow * Main.aVecBlock[i].y);
          totalArmatura[armDGorBond] += Mathf.Round(Main.aVecBlock[i].z / armStep + 1) * armNumRow * Main.aVecBlock[i].x;
          // Wire is 0.4 per tie point, with armNumInRow·armNumRow ties at each position. The 10 m
          // block above adds 21·2·2·0.4 = 33.6.
          totalArmHaywire = totalArmHaywire + Mathf.Round(Main.aVecBlock[i].z / armStep + 1) * armNumInRow * armNumRow * 0.4f;
        }

      }
      if (Menu.typeFundament == 1) {//Ростверковый
        // Pillar volume is count * pi * r^2 * pillar height; e.g. 10 pillars of 0.3 m diameter
        // and 2 m give about 1.41 m3.
        vFundPillar = vFundPillar + Main.numFundPillarMax * Mathf.PI * Main.blockFundDiam / 2 * Main.blockFundDiam / 2 * Main.blockFundPillarHeight; // подставляем ручной вариант;
      }
      // Pouring labour is priced per cubic metre, and wall and pillar volumes use the same rate
      // but are kept as separate totals.
      totalFundWorkWall = (vFund) * Price.zalivkaFundamenta;
      totalFundWorkPillar = vFundPillar * Price.zalivkaFundamenta;

      totalFundBeton = (vFund + vFundPillar) * Price.fundamentBetonChoice;

      // Excavation volume is taken equal to the concrete volume. Values other than 0 or 1 leave
      // totalFundWorkKotlovan as it was, since the reset block does not clear it.
      if (Menu.typeFundamentKotlovan == 0) {//ручной вариант
        totalFundWorkKotlovan = (vFund + vFundPillar) * Price.kotlovanVykopatVruchnuu;
      }
      if (Menu.typeFundamentKotlovan == 1) {//Техникой
        totalFundWorkKotlovan = (vFund + vFundPillar) * Price.kotlovanVykopatMashinoy;
      }
      // Waterproofing cost is only calculated when enabled and for types 1 or 2; otherwise it
      // stays 0.
      if (Menu.typeFundamentGidroizolyatsiyaIs) {
        // sFund is zeroed at the top of the run, so this sum starts fresh and is only built when
        // waterproofing is switched on.
        for (int i = 0; i < Main.num; i++) {
          sFund = sFund + aS2Fund[i];
        }

        if (Menu.typeFundamentGidroizolyatsiya == 1) {//Обмазочный вариант
          totalFundGidroizolyatsiya = sFund * Price.gidroizolyatsiyaObmazochnaya;
        }
        if (Menu.typeFundamentGidroizolyatsiya == 2) {//Оклеечный вариант
          totalFundGidroizolyatsiya = sFund * Price.gidroizolyatsiyaOkleechnaya;
        }
       

      }
      // Plate index 0 is skipped, and a plate whose scale is Vector3.zero is not counted. With 3
      // such plates on level 0, the work is montazhPlitKran + 3·montazhPlit; with none, it is 0.
      for (int i = 1; i < Main.numPlate; i++) {
        if (Main.aPlateFloor[i] == 0 && Main.aVecPlateScale[i] != Vector3.zero) {
          aNPlate[0]++;
        }
      }
      // The crane charge is added once per level that has plates.
      aTotalPlateWork[0] = (aNPlate[0] > 0 ? Price.montazhPlitKran : 0) + aNPlate[0] * Price.montazhPlit;


      // totalFundWork includes waterproofing, while totalFund includes concrete but not
      // waterproofing; the report shows totalFund, but only its concrete enters the total
      // materials, the work entering the total work.
      totalFundWork = totalFundWorkKotlovan + totalFundWorkWall + totalFundWorkPillar + totalFundGidroizolyatsiya;

      totalFund = totalFundBeton + totalFundWorkPillar + totalFundWorkWall + totalFundWorkKotlovan;

      // СТЕНЫ
      for (int i = 1; i <= Main.numFloorMax; i++) {
        // Wall blocks run from 1 to Main.num inclusive, unlike the foundation loop, so block 0
        // never adds to any floor. Index Main.num must still fit the 100-entry arrays.
        for (int j = 1; j <= Main.num; j++) {
          if (Main.aBlockFloor[j] == i) {
            totalWallV[i] = totalWallV[i] + aVWall[j];
            totalWallS[i] = totalWallS[i] + aSWall[j];
            aSDoorWindow[i] = aSDoorWindow[i] + DoorWindowS(j);
            // The opening area times the block's z scale gives the volume the openings take out of
            // the wall.
            aVDoorWindow[i] = aVDoorWindow[i] + DoorWindowS(j) * Main.aVecBlockScale[j].z;

            // Types below 20 are counted as bricks: thickness factor times net face area, divided
            // by the brick face widened by the joint. With factor 1, 10 m2 and a 0.01 joint: 10 /
            // (0.075·0.13) ≈ 1025.6, giving 1026 bricks.
            if (Main.aBlockType[j] < 20) {//дополнительные объемы для работ ЖБИ
              float brickwallArea = Main.wallBrickWidthBrick[Main.wallBrickWidthNum] * (Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y - DoorWindowS(j));
              // Convert.ToInt16 rounds to the nearest whole number, with ties to even, and throws
              // OverflowException if one block's count exceeds 32767.
              aNWallMaterial[i] = aNWallMaterial[i] + System.Convert.ToInt16(brickwallArea / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));
            }
            if (Main.aBlockType[j] == 35) {//penobeton
              // Despite its name, penobetonArea is a volume: block thickness z times net face
              // area. Dividing it by the block volume from wallPenobetonBlock gives the block
              // count.
              float penobetonArea = Main.aVecBlockScale[j].z * (Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y - DoorWindowS(j));
              int nPenobeton = System.Convert.ToInt16(penobetonArea / (Main.wallPenobetonBlock[0] * Main.wallPenobetonBlock[1] * Main.wallPenobetonBlock[2]));
              aNWallMaterialPenobeton[i] = aNWallMaterialPenobeton[i] + nPenobeton;
              // A non-zero Price.wall[36] prices the blocks by count. Otherwise, Price.wall[35] is
              // applied per cubic metre of wall.
              if (Price.wall[36] != 0) {
                totalPenobetonMaterial[i] = totalPenobetonMaterial[i] + nPenobeton * Price.wall[36];
              }
              else {
                totalPenobetonMaterial[i] = totalPenobetonMaterial[i] + penobetonArea * Price.wall[35];
              }
              totalPenobetonWork[i] = totalPenobetonWork[i] + penobetonArea * Price.penobetonWork;
              totalPenobetonV[i] = totalPenobetonV[i] + penobetonArea;
              // The floor total is the floor's running material plus work.
              totalPenobeton[i] = totalPenobetonMaterial[i] + totalPenobetonWork[i];
              print("aNWallMaterialPenobeton: " + aNWallMaterialPenobeton[i]);

            }
            if (Main.aBlockType[j] == 60) {//Посчитаем каркасные параметры
              // Insulation uses the gross face area; openings are not subtracted for frame walls.
              totalKarkasInsulation[i] = totalKarkasInsulation[i] + Main.aVecBlockScale[j].y * Main.aVecBlockScale[j].x; //м2 утеплителя в каждый слой
              // Wall width divided by the 0.7 step, times height, gives the running length of
              // boards. For example, 4 m by 2.7 m gives about 15.43 m.
              totalKarkasPlankWall[i] = totalKarkasPlankWall[i] + Main.aVecBlockScale[j].x * (1/ karkasPlankWallStep)*Main.aVecBlockScale[j].y; //м2 доски в 1 слой
            }
            // Type 50 has three layers. The inner and outer brick layers are each counted like the
            // main wall, using their own thickness factor, and the insulator is counted in whole
            // square metres of net area.
            if (Main.aBlockType[j] == 50) {// Кирпичные  дополнительные объемы Внутренняя и внешняя отделки
              float wallInnerBrickArea = Main.wallBrickWidthBrick[Main.wallBrickInnerWidthNum] * (Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y - DoorWindowS(j));
              aNWallInnerMaterial[i] = aNWallInnerMaterial[i] + System.Convert.ToInt16(wallInnerBrickArea / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));

              float wallOuterBrickArea = Main.wallBrickWidthBrick[Main.wallBrickOuterWidthNum] * (Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y - DoorWindowS(j));
              aNWallOuterMaterial[i] = aNWallOuterMaterial[i] + System.Convert.ToInt16(wallOuterBrickArea / ((vecBrick.z + Main.wallBrickWidthRashivka) * (vecBrick.y + Main.wallBrickWidthRashivka)));

              aNWallInsulatorMaterial[i] = aNWallInsulatorMaterial[i] + System.Convert.ToInt16(Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y - DoorWindowS(j));

              // The inner and outer volumes use the gross area, while the counts above use net
              // area. Only totalWallV gets openings taken off later.
              totalWallInnerV[i] = totalWallInnerV[i] + Main.wallBrickWidthBrick[Main.wallBrickInnerWidthNum] * (Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y);
              totalWallOuterV[i] = totalWallOuterV[i] + Main.wallBrickWidthBrick[Main.wallBrickOuterWidthNum] * (Main.aVecBlockScale[j].x * Main.aVecBlockScale[j].y);

              print("wallBrickWi: " + Main.wallBrickWidthBrick[Main.wallBrickWidthNum] + " aVecBlock: " + Main.aVecBlockScale[j] + " vecBrick: " + vecBrick);

              print("nWMI1: " + aNWallInnerMaterial[i] + " tWIMat: " + totalWallInnerV[i] + " aNWallOut: " + aNWallOuterMaterial[i] + " aNWallInsul: " + aNWallInsulatorMaterial[i]);

            }
          }
        }
        print ("FLOOR:" + i + " totalWallS: " + totalWallS[i] + " aSDoorWindow " + aSDoorWindow[i]);
        // Openings are subtracted once per floor, after every block on that floor has been summed.
        totalWallV [i] = totalWallV [i] - aVDoorWindow [i];
        totalWallS [i] = totalWallS [i] - aSDoorWindow [i];
        if (aNWallMaterial[i] != 0) {
          totalWallMaterial[i] = aNWallMaterial[i] * Price.wall[Menu.typeWallOnly];
          // Labour is bricks times brick volume times the per-cubic-metre rate, so 1026 bricks
          // count as about 2.0 m3.
          totalWallWork[i] = aNWallMaterial[i] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
        }
        // Outer layer costs are computed under the inner-count check, because type-50 blocks fill
        // both counts together.
        if (aNWallInnerMaterial[i] != 0) {
          totalWallInnerMaterial[i] = aNWallInnerMaterial[i] * Price.wall[Menu.typeWallInnerOnly];
          totalWallInnerWork[i] = aNWallInnerMaterial[i] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
          totalWallOuterMaterial[i] = aNWallOuterMaterial[i] * Price.wall[Menu.typeWallOuterOnly];
          totalWallOuterWork[i] = aNWallOuterMaterial[i] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
        }
        if (aNWallInsulatorMaterial[i] != 0) {
          // The insulator price is per unit, taken from Price.insulate at Menu.typeWallInsulate.
          // Its labour reuses the brick volume per unit.
          totalWallInsulatorMaterial[i] = aNWallInsulatorMaterial[i] * Price.insulate[Menu.typeWallInsulate];
          totalWallInsulatorWork[i] = aNWallInsulatorMaterial[i] * (vecBrick.x * vecBrick.y * vecBrick.z) * Price.brickwork;
        }
        print ("totalWallV " + totalWallV [i]);

        totalPenobetonAll = totalPenobetonAll + totalPenobeton[i];

        totalPenobetonMaterialAll = totalPenobetonMaterialAll + totalPenobetonMaterial[i];
        totalPenobetonWorkAll = totalPenobetonWorkAll + totalPenobetonWork[i];
        totalPenobetonVAll = totalPenobetonVAll + totalPenobetonV[i];
        // Converts running metres to cubic metres: 15.43 m · 0.1 · 0.05 ≈ 0.077 m3.
        totalKarkasPlankWall[i] = totalKarkasPlankWall[i]*doskaHeigh/1000*doskaWidth/1000; //переводим в кубометры общий расход досок на стены
        totalKarkasPlankWallCost[i] = totalKarkasPlankWall[i] * Price.doska100x50;// считаем общую стоимость каркасных досок
       
        // The floor's board volume is rounded to two decimals and its cost to whole units before
        // entering the grand totals.
        totalKarkasPlank = totalKarkasPlank + Mathf.Round( totalKarkasPlankWall[i]*100)/100;
        totalKarkasPlankCost = totalKarkasPlankCost + Mathf.Round(totalKarkasPlankWallCost[i]);
        // Wall types 20 to 29 replace any brick count with a block count: net area / 0.08, times
        // the rounded thickness factor. For example, 20 m2 gives 250 blocks with factor 1.
        if (Menu.typeWallOnly >= 20 && Menu.typeWallOnly < 30) {
          aNWallMaterial[i] = System.Convert.ToInt16 (Main.wallShlakoblockWidthShlakoblock [Main.wallShlakoblockWidthNum]) * System.Convert.ToInt16 (totalWallS [i] / (vecShlakoblock.x * vecShlakoblock.y));
          totalWallMaterial[i] = aNWallMaterial[i] * Price.wall[Menu.typeWallOnly];
          totalWallWork[i] = aNWallMaterial[i] * (vecShlakoblock.x * vecShlakoblock.y * vecShlakoblock.z) * Price.brickwork;
        }
        // Types 30 to 34 count beams as net area / 1.2, so 12 m2 gives 10 beams and 2.4 m3 of
        // labour volume.
        if (Menu.typeWallOnly >= 30 && Menu.typeWallOnly < 35) {
          aNWallMaterial [i] = System.Convert.ToInt16 (totalWallS [i] / (vecBrus.x * vecBrus.y));
          totalWallMaterial[i] = (aNWallMaterial[i] - aVDoorWindow[i]) * Price.wall[Menu.typeWallOnly];//убираем вычет т.к. считали всю стену. сейчас уберем дверь
          totalWallWork[i] = aNWallMaterial[i] * (vecBrus.x * vecBrus.y * vecBrus.z) * Price.brickwork;
        }

        if (Menu.typeWall == 60) {
          // Board volume is already in the rounded sum above.
          totalKarkasInsulationAll = totalKarkasInsulationAll + totalKarkasInsulation[i]; 
          totalKarkasWorkAll = totalKarkasWorkAll + totalKarkasWork[i];
        }
        // The same plate filter as on level 0, applied to the plates of floor i.
        for (int j = 1; j < Main.numPlate; j++) {
          if (Main.aPlateFloor[j] == i && Main.aVecPlateScale[j] != Vector3.zero)
            aNPlate[i]++;
        }
        print("aNWallMaterial" + i + ": " + aNWallMaterial[i] + " typeWall:" + Menu.typeWall);



        // Like level 0, each floor with at least one plate pays the crane charge once.
        aTotalPlateWork[i] = (aNPlate[i] > 0 ? Price.montazhPlitKran : 0) + aNPlate[i] * Price.montazhPlit;
        // Screed area of floor i adds every plate on levels i-1 and i.
        for (int j = 1; j < Main.numPlate; j++) {
          if (Main.aPlateFloor[j] == i - 1) {
            sCementnayaStyazhka[i] = sCementnayaStyazhka[i] + Main.aVecPlateScale[j].x * Main.aVecPlateScale[j].z;
          }
          if (Main.aPlateFloor[j] == i) {
            sCementnayaStyazhka[i] = sCementnayaStyazhka[i] + Main.aVecPlateScale[j].x * Main.aVecPlateScale[j].z;
          }
        }
        // Screed labour is the screed area times the per-unit rate.
        totalCementnayaStyazhka[i] = sCementnayaStyazhka[i] * Price.cementnayaStyazhka;


      }
      // The roof area comes from Roof. Menu.typeMaterialRoof selects both the price here and the
      // material name in the report.
      totalRoofMaterial = Roof.roofArea * Price.roof [Menu.typeMaterialRoof];
      totalRoofWork = Roof.roofArea * Price.krovelnyeRaboty;
      totalRoof = totalRoofMaterial + totalRoofWork;
      print("totalRoofMaterial " + totalRoofMaterial);
      // Floors 1..numFloorMax are summed; level 0 plate work is added with the foundation.
      for (int i = 1; i <= Main.numFloorMax; i++) {
        // aTotalPlateMaterial is only read in this class. Screed cost counts as work, not
        // material.
        totalMaterial = totalMaterial + totalWallMaterial[i] + totalPenobetonMaterial[i] + totalWallInnerMaterial[i] + totalWallInsulatorMaterial[i] + totalWallOuterMaterial[i] + aTotalPlateMaterial[i];
        totalWork = totalWork + totalWallWork[i] + totalPenobetonWork[i] + aTotalPlateWork[i]+totalCementnayaStyazhka[i] + totalWallInnerWork[i] + totalWallOuterWork[i] + totalWallInsulatorWork[i];
      }
      totalMaterial = totalMaterial + totalFundBeton + totalRoofMaterial + totalKarkasPlankCost;
      totalWork = totalWork + totalFundWork + totalRoofWork + aTotalPlateWork[0];

      // The report lists the foundation, walls and screed for floor 1 only, the roof and the grand
      // totals. A foundation or excavation type outside the switch cases adds no lines.
      Result = "-ФУНДАМЕНТ- Цена работы заливки 1м3:" + Price.zalivkaFundamenta;
      switch (Menu.typeFundament) {
      default:
        break;
      case 0:
        Result = Result + "\n Тип фундамента - Ленточный.";
        Result = Result + "\n Толщина * Высота: " + System.Convert.ToString(Main.blockFundWidth) + "м * " + Main.height[0] + "м";
        Result = Result + "\n Объем фундамента " + System.Convert.ToString(vFund);
        break;
      case 1:
        Result = Result + "\n Тип фундамента - Ростверковый.";
        Result = Result + "\n Толщина * Высота: " + System.Convert.ToString(Main.blockFundWidth) + "м * " + Main.height[0] + "м";
        Result = Result + "\n Столбы: Количество- " + Main.numFundPillarMax + "шт";
        Result = Result + "\n Диаметр * Высота столбов: " + Main.blockFundDiam + "м * " + Main.blockFundPillarHeight + "м";
        Result = Result + "\n Объем фундамента " + System.Convert.ToString(vFund);
        break;
      }
      switch (Menu.typeFundamentKotlovan) {
      default:
        break;
      case 0:
        Result = Result + "\n -- Котлован копается вручную";
        Result = Result + "\n Цена: " + Price.kotlovanVykopatVruchnuu + "руб/м3 ";
        break;
      case 1:
        Result = Result + "\n -- Котлован копается техникой";
        Result = Result + "\n Цена: " + Price.kotlovanVykopatMashinoy + "руб/м3 ";
        break;
      }
      Result = Result + "\n Стоимость копки фундамента " + totalFundWorkKotlovan + "руб ";
      // The line labelled as pour work shows totalFund, which also includes concrete and
      // excavation.
      Result = Result + "\n Всего работы по заливке фундамента: " + System.Convert.ToString(totalFund) + "руб";
      Result = Result + "\n ---Монтаж плит: " + System.Convert.ToString(aTotalPlateWork[0]) + "руб";
      Result = Result + "\n Количество плит: " + System.Convert.ToString(aNPlate[0]);
      //Результат
      Result = Result + "\n";
      Result = Result + "\n-1 ЭТАЖ- Материал:" + Menu.sTypeWall;
      Result = Result + "\n количество: " + System.Convert.ToString(aNWallMaterial[1]) + " Цена, шт:" + Price.wall[Menu.typeWallOnly];
      Result = Result + "\n Стоимость Материала: " + totalWallMaterial[1] + "руб";
      Result = Result + "\n объем стен: " + System.Convert.ToString(totalWallV[1]) + " Цена 1м3:" + Price.brickwork;
      Result = Result + "\n ---Монтаж стен:" + System.Convert.ToString(totalWallWork[1]) + "руб";
      Result = Result + "\n ---Монтаж плит: " + System.Convert.ToString(aTotalPlateWork[1]) + "руб";
      Result = Result + "\n Количество плит: " + System.Convert.ToString(aNPlate[1]);
      //Цемнтная стяжка
      Result = Result + "\n";
      Result = Result + "\n--Цементная стяжка пола: " + totalCementnayaStyazhka[1];
      Result = Result + "\n Площадь пола: " + System.Convert.ToString(sCementnayaStyazhka[1]) + " Цена 1м3:" + Price.cementnayaStyazhka;
      //Кровля
      Result = Result + "\n";
      Result = Result + "\n-КРЫША - Материал: " + Price.sRoof [Menu.typeMaterialRoof];
      Result = Result + "\n количество: " + System.Convert.ToString(Roof.roofArea) + " м2" + " Цена за м2:" + Price.roof [Menu.typeMaterialRoof] + "руб";
      Result = Result + "\n Цена кровельных работ: " + Price.krovelnyeRaboty + " руб/м2";
      Result = Result + "\n Стоимость Материала: " + totalRoofMaterial + "руб";
      Result = Result + "\n Стоимость Работ: " + totalRoofWork + "руб";
      Result = Result + "\n Общая Стоимость крыши: " + totalRoof + "руб";
      //ОБЩЕЕ
      Result = Result + "\n";

     
      Result = Result + "\n-Общая стоимость материалов: " + totalMaterial;
      Result = Result + "\n-Общая стоимость работ: " + totalWork;
      // Clearing both flags stops the calculation, so nothing runs again until fCalc is raised
      // anew.
      Main.fCalc = false;
      Main.fReadPrice = false;
    }
  }

  /// <summary>
  /// DoorWindowS the specified numberWall.
  /// </summary>
  /// <param name="numberWall">Number wall.</param>
  float DoorWindowS(int numberWall) {
    // Scans every element and adds x·y for those whose parent equals the given wall index. It
    // returns 0 when a wall has no openings, and it rescans on every call.
    float sum = 0;
    for (int i = 0; i < Main.numElement; i++) {
      if (Main.aElementParent[i] == numberWall) {
        sum = sum + Main.aVecElementScale[i].x * Main.aVecElementScale[i].y;
      }
    }
    return sum;
  }

  /// <summary>
  /// AreaOfTriangle the specified p1, p2 and p3.
  /// </summary>
  /// <param name="p1">P1.</param>
  /// <param name="p2">P2.</param>
  /// <param name="p3">P3.</param>
  public float AreaOfTriangle(Vector3 p1, Vector3 p2, Vector3 p3) {
    // Heron's formula: the half-perimeter p and the three side lengths give the area. For a 3-4-5
    // triangle, p = 6 and sqrt(6·3·2·1) = 6.
    float dis1 = Vector3.Distance(p1, p2);
    float dis2 = Vector3.Distance(p2, p3);
    float dis3 = Vector3.Distance(p3, p1);
    float p = 0.5f * (dis1 + dis2 + dis3);
    // Collinear points give zero, or NaN if float rounding makes the product slightly negative.
    float area = Mathf.Sqrt(p * (p - dis1) * (p - dis2) * (p - dis3));
    return area;
  }

  /// <summary>
  /// Area this instance.
  /// </summary>
  public float Area() {
    // Works on a fixed triangle, (1,0,0), (0,1,0) and the origin, so the result does not depend on
    // any model data.
    Vector3 result = Vector3.zero;
    Vector3[] points = new Vector3[3];
    points [0] = new Vector3 (1.0f, .0f, .0f);
    points [1] = new Vector3 (0.0f, 1.0f, 0.0f);
    points [2] = new Vector3 (0.0f, 0.0f, 0.0f);
    int i = points.Length - 1;
    for (int j = 0; j < points.Length; ++j) {
      // Adds the cross product of each point with the previous one, starting from the last. Here,
      // only (0,1,0) × (1,0,0) = (0,0,-1) is non-zero, so halving gives a magnitude of 0.5.
      result = result + Vector3.Cross(points[j], points[i]);
      i = j;
    }
    result = result * .5f;
    print (result);
    return result.magnitude;
  }
}
