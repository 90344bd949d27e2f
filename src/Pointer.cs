/*
 * Drives the building cursor. In the work menu, while Main.fLMB is set, it stretches into a wall
 * box from the drag start vecBegin to the snapped cursor point and publishes the result in the
 * static vecScale, vecPosition and vecRotation. Without a drag it follows the snapped cursor
 * according to Main.typeCursor, and on storey 10 it follows the roof. Adding slabs overrides all
 * of this with the slab size, and the final position is written to Main.aVecBuilding0[1] each
 * frame.
 */
using UnityEngine;


public class Pointer : MonoBehaviour
{
	
	
	public static bool fNear=false;
	
	private float thickness=0.02f;
	
	public GUIStyle gsCalc;
	
	public static Vector3 vecPosition=new Vector3();
	public static Vector3 vecRotation;
	public static Vector3 vecScale=new Vector3();	
	public static Vector3 vecScaleBase=new Vector3();	
	
	public static Vector3 vecBegin=new Vector3();
	public static Vector3 vecBeginNorm=new Vector3();

	private Vector3 vecNorm=new Vector3();
	private Vector3 vecEnd=new Vector3();
	private float angle;
	private float scaleMin;
	
	private float snap;
	
	private Shader shTransparentDiffuse;
	void Awake()
	{
		shTransparentDiffuse=Shader.Find("Transparent/Diffuse");
	}
	
	void Start ()
	{
		snap=Main.snap;
		
		transform.eulerAngles=Vector3.zero;
		GetComponent<Renderer>().material.shader=shTransparentDiffuse;
	}

	
	void Update () 
	{
		if(Menu.sMenutype=="menuWork" || Main.fAddBuildingMove)
		{
			if(Menu.sMenutype=="menuWork")	
			{
			if(Main.numFloor<10)  Status();
			else
			StatusRoof();
			
		    if (Main.fLMB)
			{		
				// Main.fLMBBegin is handled only on the first frame of a drag: it is cleared here,
				// Main.fLMBEnd is raised, and the start point is fixed at the middle height of the
				// current storey.
				if(Main.fLMBBegin)
				{
					Main.fLMBBegin=false;
					Main.fLMBEnd=true;
					vecBegin=new Vector3(transform.position.x,Height(),transform.position.z);
					
				vecEnd=transform.position;
				vecScaleBase=new Vector3(scaleMin,Main.height[Main.numFloor],scaleMin);
				transform.position=new Vector3(transform.position.x,Height(),transform.position.z);
				
				Main.vecBlockScale=transform.localScale;
					
				vecPosition=transform.position;
				}
									
				vecEnd=new Vector3(Camera1.vecPoint.x,Height(),Camera1.vecPoint.z);
				// Rounds to a 1/snap grid: with snap 2, x 3.3 becomes 3.5.
				vecEnd=new Vector3(Mathf.Round(vecEnd.x*snap)/snap,vecEnd.y,Mathf.Round(vecEnd.z*snap)/snap);
				
				Vector3 dir=(vecEnd-vecBegin).normalized;
				// Vector3.Angle is unsigned and measured from +Z, so the x sign of the direction
				// supplies the sign: a drag toward (-2,0,2) gives -45. Adding 90 then lays the
				// box's local X along the drag.
				angle=Vector3.Angle(Vector3.forward,vecEnd-vecBegin);
			    if(dir.x<=0) angle=-angle;

				// The box length is the drag distance and its height the storey height; storey 0
				// uses the foundation width in place of the wall width.
				if(Main.numFloor>0) 
				vecScaleBase=new Vector3(Vector3.Distance(vecEnd,vecBegin),Main.height[Main.numFloor],Main.wallWidth);
				else 
					vecScaleBase=new Vector3(Vector3.Distance(vecEnd,vecBegin),Main.height[Main.numFloor],Main.blockFundWidth);
				
				transform.localScale =  vecScaleBase ;
			   	transform.eulerAngles=new Vector3(0,angle+90,0);
				
				// Centring the box on the midpoint makes it span exactly from the start point to
				// the end point.
				transform.position=(vecEnd+vecBegin)/2;

				
			   vecScale=transform.localScale;				
				vecPosition=transform.position;
				vecRotation=transform.eulerAngles;
			}	
			
			// Places an element against Main.vecBlock. It keeps the pointer's horizontal distance
			// d and turns it 90 degrees one way or the other from the stored wall rotation,
			// choosing by which side of the block the pointer is on.
			if(Main.fLMBElement)
			{
				print("Main.fLMBElement==true");
				
				if(Main.fLMBBegin)
				{
					Main.fLMBBegin=false;
					Main.fLMBEnd=true;
				}
				
				float d=Vector3.Distance(new Vector3(transform.position.x,0,transform.position.z),new Vector3(Main.vecBlock.x,0,Main.vecBlock.z));
				
				float x=transform.position.x-Main.vecBlock.x;
				float z=transform.position.z-Main.vecBlock.z;
				
				if(Mathf.Abs(x)>Main.wallWidth) 
				{ if(x<=0) angle=vecRotation.y+90;
				   else angle=vecRotation.y-90;}
				else 
				{
				    if(x>0 && z>0 || x<0 && z>0) angle=vecRotation.y-90;
					else angle=vecRotation.y+90;
				}
				
			  if(vecRotation.y<=90 || vecRotation.y>=270) angle-=180;
				
				// Sine for x and cosine for z measure the angle from +Z, as in the drag: d 2 at 90
				// degrees gives an offset of (2, 0, 0).
				vecPosition=new Vector3(Main.vecBlock.x+d*Mathf.Sin(angle*Mathf.Deg2Rad),
		                   Height(),
				Main.vecBlock.z+d*Mathf.Cos(angle*Mathf.Deg2Rad));		
			
				Main.vecElementRotate=vecRotation;
				transform.eulerAngles=new Vector3(0,angle+90,0);
			}
			}
			
			// && binds first, so this runs in the idle work menu or while an added building is
			// being moved.
			if(Menu.sMenutype=="menuWork" && !Main.fLMB || Main.fAddBuildingMove)
			{
				transform.eulerAngles=Main.vecBlockRotate;
				
				if(Main.numFloor!=10)
				{
					scaleMin=Main.wallWidth;
					vecScaleBase=new Vector3(scaleMin,Main.vecBlockScale.y,scaleMin);
					
					if(Main.typeCursor=="-")
					{
						transform.position=new Vector3(Mathf.Round(Camera1.vecPoint.x*snap)/snap,
			                    Main.vecBlock.y, Mathf.Round(Camera1.vecPoint.z*snap)/snap);
						
						transform.localScale=vecScaleBase;
						
						if(!Main.f3D)
						{
							// In the 2D view the cursor is hidden by a zero scale unless fNear is
							// set; then a small cube is shown at the last wall position.
							if(fNear)
							{
								transform.localScale=new Vector3(scaleMin,scaleMin,scaleMin);
						transform.position=vecPosition;
						transform.eulerAngles=vecRotation;
							}
						else
							transform.localScale=Vector3.zero;
						}
						
               }
				else if(Main.typeCursor=="Kraj")
				{
					transform.localScale=new Vector3(Main.wallWidth+Marker.dWidth+0.01f,
					              2*Height(),
				                  Main.wallWidth+Marker.dWidth+0.01f);
					
					transform.position=vecPosition;
				}
				
				else
					transform.position=new Vector3(Camera1.vecPoint.x,Camera1.vecPoint.y,Camera1.vecPoint.z);
				
				// When Camera1.vecNorm has a y component, raises the cursor by half the block
				// height and snaps it again.
				if(Camera1.vecNorm.y!=0 && Main.typeCursor!="Kraj")
					transform.position=new Vector3(Mathf.Round(transform.position.x*snap)/snap,
			                    transform.position.y+Main.vecBlockScale.y/2, Mathf.Round(transform.position.z*snap)/snap);
					
				if(!Main.fLMBMod)  Main.fBlockEdge=false;
			}
			
			if(Main.numFloor==10)
			{
				transform.position=Camera1.vecPoint;
				transform.localScale=new Vector3(Roof.scalePointWork.x+0.01f, 
					        Roof.scalePointWork.y+0.01f, Roof.scalePointWork.z+0.01f);
			}
			}
			
			// Runs after the branches above, so the slab size and its 0.1 or 0.25 grid win,
			// matching the snapping in Plate.
			if(Menu.typeWall==300 && Main.operation=="add")
			{
			transform.localScale=new Vector3(Main.plateLenght  ,Main.plateThickness,Main.plateWidth);
				if(Main.plateWidth==1 || Main.plateWidth==1.2f)
			transform.position=new Vector3(Mathf.Round(Camera1.vecPoint.x*10)/10,
			                    Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z*10)/10);				
				if(Main.plateWidth==1.5f)
			transform.position=new Vector3(Mathf.Round(Camera1.vecPoint.x*4)/4,
			                    Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z*4)/4);				
			}
		}
			
			
		Main.aVecBuilding0[1]=transform.position;
	}

	
	
	void Corner()
	{
		if(Main.fBorder)
			{
						
			}
	}


	/// <summary>
	/// Returns the middle height of the current storey: heights 3 and 2.8 at storey 2 give 5.8 -
	/// 1.4 = 4.4.
	/// </summary>
	float Height()
	{
		float height=0;
		for(int i=1; i<=Main.numFloor; i++)
		height+=Main.height[i];
		height-=Main.height[Main.numFloor]/2;
		
		return height;
	}
	void Status()
	{
		if(Main.operation=="add")
			GetComponent<Renderer>().material.SetColor("_Color", new Color (0.5f,1.0f,0.5f,0.5f));
			
			if(Main.operation=="del")
			GetComponent<Renderer>().material.SetColor("_Color", new Color (1.0f,0.6f,0.6f,0.5f));
			
			if(Main.operation=="mod")
			{
				GetComponent<Renderer>().material.SetColor("_Color", new Color (0.6f,0.6f,1.0f,0.5f));


				   // In modify mode the cursor is stretched three times along x for hor, three
				   // times along y for vert, and 1.5 times in both for move.
				   if(Main.typeCursor=="hor")   
					transform.localScale=new Vector3(vecScaleBase.x*3,vecScaleBase.x,vecScaleBase.z);				
				if(Main.typeCursor=="vert")   
					transform.localScale=new Vector3(vecScaleBase.x,vecScaleBase.x*3,vecScaleBase.z);				
				if(Main.typeCursor=="move")   
					transform.localScale=new Vector3(vecScaleBase.x*1.5f,vecScaleBase.x*1.5f,vecScaleBase.z);				
				
			}
		
		
	}
	void StatusRoof()
	{
		if(Main.operation=="add")
			GetComponent<Renderer>().material.SetColor("_Color", new Color (0.5f,1.0f,0.5f));
					
	}
	
	
	
	void OnGUI()
	{
		if(Main.fLMB)
		{
	    float dx=Mathf.Round(vecScale.x*100)/100;
		float dy=Mathf.Round(vecScale.y*100)/100;
		float dz=Mathf.Round(vecScale.z*100)/100;
	    // This is the signed drag angle, without the 90 degrees added to the transform.
	    float an=Mathf.Round(angle*100)/100;
		GUI.Box(new Rect(Menu.menuLeftWidth, Menu.menuTopHeight , 240, 30), " ", gsCalc);
		
		
		
		// The labels show length X, width (thickness) Z and height Y, each rounded to 0.01.
		GUI.Label(new Rect(Menu.menuLeftWidth+5, Menu.menuTopHeight+3, 150, 30), "Д:"+dx);
		GUI.Label(new Rect(Menu.menuLeftWidth+55, Menu.menuTopHeight+3, 150, 30), "Ш:"+dz);
		GUI.Label(new Rect(Menu.menuLeftWidth+105, Menu.menuTopHeight+3, 150, 30), "В:"+dy);
		GUI.Label(new Rect(Menu.menuLeftWidth+155, Menu.menuTopHeight+3, 150, 30), "Угол:"+an);
		}
	}
	
}
