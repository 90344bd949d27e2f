/*
 * Holds the shared price list: unit prices for works and materials in static fields with fixed
 * starting values, and static arrays of prices and names that start empty at fixed sizes. Every
 * member is static, so all scripts read the same copy without needing an instance.
 */
using UnityEngine;

public class Price : MonoBehaviour
{
	
	public static int numWorkMax=40;
	public static int numMaterialMax=400;
	
	public static float brickwork=10000;
	public static float cementnayaStyazhka=10000;
	public static float gidroizolyatsiyaObmazochnaya=2999;
	public static float gidroizolyatsiyaOkleechnaya=1999;
	public static float kotlovanVykopatMashinoy=500;
	public static float kotlovanVykopatVruchnuu=900;
	public static float kotlovanVyvozZemli=2700;
	public static float krovelnyeRaboty=500;
	public static float oshtukaturivanie=10000;
	public static float montazhPlit=0;
	public static float montazhPlitKran=10000;
	public static float penobetonWork=3000;
	public static float zalivkaFundamenta=10000;
	public static float doska100x50=3200;
	public static float doska100x25=3600;
	
	public static float[] fundamentArmatura=new float[30];
	
	public static float[] fundamentBeton= new float[20];
	public static string[] fundamentBetonName = new string[20];
	public static string fundamentBetonNameChoice;
	public static float fundamentBetonChoice=0;
		
	/// <summary>
	/// sInsulate and sWall take their length from Main.numMaterialMax, while the other arrays use
	/// literal sizes.
	/// </summary>
	public static string[] sInsulate=new string[Main.numMaterialMax];
	public static float[] insulate= new float[400];
	public static int nFundamentBeton=0;
	
	public static string[] sRoof=new string[10];
	public static string[] sWall=new string[Main.numMaterialMax];
	public static string[] sWallPoly=new string[100];
	
	
	
	public static float[] roof= new float[10];
	public static float[] wall= new float[400];

	

	
	
	
	
		public static float[] aPriceWork=new float[200];
		public static float[] aSPriceWork=new float[200];

		public static float[] aPriceWorkPrev=new float[200];

		public static float[] aPriceMaterial=new float[500];
		public static float[] aSPriceMaterial=new float[500];
		public static float[] aPriceMaterialPrev=new float[500];
	
		public static float[] aPriceMaterialNumInsulator=new float[50];
		public static float[] aPriceMaterialNumWall=new float[500];
		public static float[] aPriceMaterialNumRoof=new float[50];
	
	

	
	/// <summary>
	/// Selects entry 1, not entry 0, of the concrete name and price arrays as the current choice;
	/// until those entries are set, this yields null and 0.
	/// </summary>
	public static void UpdatePrice()
	{
		fundamentBetonNameChoice=fundamentBetonName[1];
		fundamentBetonChoice=fundamentBeton[1];
	}
}
