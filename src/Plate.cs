/*
 * Represents one floor slab whose state lives in shared Main arrays indexed by its number num.
 * Start claims that index, fixes the storey and applies the stored scale and rotation. Update then
 * handles work-menu clicks for deleting, selecting, moving on a snapped grid and rotating, and
 * writes each change back to the arrays. In the master menu the slab refits itself when the house
 * size or storey heights change, and removes itself when it no longer fits.
 */
using UnityEngine;

public class Plate : MonoBehaviour
{
	
	private string operation="add";
	
	private bool fCreate;
	private string modOperation;
	
	private int num;
	private int floor;
	
	private int numAddBuilding;
	
	private int numMaster;

	private float houseLenght;
	private float houseWidth;
	private float height;
	
	private void Start ()
	{
		// The index is read before the shared counter moves, and the counter advances only in the
		// work menu, so the next work-menu plate gets the following index.
		num=Main.numPlate;
		numAddBuilding=Main.numAddBuilding;
		if(Menu.sMenutype=="menuWork") Main.numPlate++;
		
		name="plate"+num;
		
		// While loading, the stored storey is used even if it is 0. Otherwise 0 counts as unset
		// and is replaced by the current storey, which is written back: a stored 0 with
		// Main.numFloor 2 gives floor 2 and aPlateFloor[num]=2.
		if(Main.fLoad)
			floor=Main.aPlateFloor[num];
		else
		if(Main.aPlateFloor[num]!=0)
			floor=Main.aPlateFloor[num];
		else
		{
			floor=Main.numFloor;
			Main.aPlateFloor[num]=floor;
		}
		
		// Storeys above 3 keep whatever layer the object already has.
		switch(floor)
		{
		case 0: gameObject.layer=Main.layerPlateM1;  break;
		case 1: gameObject.layer=Main.layerFloor2;   break;
		case 2: gameObject.layer=Main.layerFloor3;   break;
		case 3: gameObject.layer=Main.layerFloor4;   break;
		}
		
		// A slab more than 40 units from the world origin is destroyed, but Unity removes it only
		// at the end of the frame, so the rest of Start still runs.
		float lenght=Vector3.Distance(transform.position, Vector3.zero);
		if(lenght>40)
		{
			Destroy(gameObject);
		}
		
		fCreate=true;
		transform.localScale=Main.aVecPlateScale[num];
		transform.eulerAngles=Main.aVecPlateRotate[num];
		
		name="Plate"+System.Convert.ToString(num);
		
		// the house size and storey 1 height the slab stands for; a change in the master menu resizes it
		houseLenght=Main.houseLenght;
		houseWidth=Main.houseWidth;			
		height=Main.height[1];
		// Main.np is kept in numMaster and later compared with Main.houseWidth: numMaster 7 with
		// the width cut to 6 removes the slab.
		if(Menu.sMenutype=="menuMaster" )
		{
			numMaster=Main.np;
			ResizePlate();
		}
		
		if(numAddBuilding>0 && Main.fAddBuildingMove)
		{
			transform.position=Main.aVecBlock[num]+Main.aVecBuilding0[numAddBuilding];
		}
		
		Main.fLoadPart=false;
	}
	
	
	private void Update ()
	{
		if(Menu.sMenutype=="menuWork")
		{
			if(Input.GetKeyUp(KeyCode.Mouse0))
				fCreate=false;
			
			if(name==Camera1.nameBlock || fCreate)
			{
				
				if(Main.operation=="del")  
				if(Input.GetKeyDown(KeyCode.Mouse0))
				{
					Main.aVecPlateScale[num]=Vector3.zero;
					Destroy(gameObject);
				}
				
				if(Main.operation=="mod")
				if(Main.elementOver==0)
				{
					if(Menu.typeWall==300) 
					if(Input.GetKeyDown(KeyCode.Mouse0))
					{
						Main.nameModify=name;
					}
				}
				
				if(Main.fLMBMod)  modOperation="move";
			}
			
			if(modOperation=="move")
			{
				if(!Menu.fRotate)
				{
			   		if(Input.GetKey(KeyCode.Mouse0))
					{
						// Widths 1.0 and 1.2 snap x and z to a 0.1 grid and width 1.5 to a 0.25
						// grid, while y follows the cursor: x 3.437 becomes 3.4 or 3.5. Because
						// the widths are compared exactly, any other width leaves the slab where
						// it is.
						if(transform.localScale.z==1.0f || transform.localScale.z==1.2f)
			        	transform.position=new Vector3(Mathf.Round(Camera1.vecPoint.x*10)/10,
			                    Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z*10)/10);								
						if(transform.localScale.z==1.5f)
			        	transform.position=new Vector3(Mathf.Round(Camera1.vecPoint.x*4)/4,
			                    Camera1.vecPoint.y, Mathf.Round(Camera1.vecPoint.z*4)/4);								
						Main.aVecPlate[num]=transform.position;
					}
				}
				else
				{
					if(Input.GetKeyDown(KeyCode.Mouse0))
					{
						float angle=transform.eulerAngles.y;
						transform.eulerAngles=new Vector3(0,angle+90,0);
						Main.aVecPlateRotate[num]=transform.eulerAngles;
					}
				}
			  if(!Main.fLMBMod || !fCreate) modOperation="-";
			}
			

			// The slab is opaque when slab mode is on and this is the current storey, or when it
			// is a lower storey; otherwise its alpha comes from Main.transparent.
			// ColoringTexturing runs later in the frame and sets the colour again.
			if(Menu.typeWall==300 && floor==Main.numFloor)
			GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1,1.0f));
			else
			GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1,Main.transparent));
			
			if(floor<Main.numFloor)
			GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1,1.0f));
				
			if(Main.fLoad && Main.fLoadDelete && !Main.fAddBuilding)
			{
				print("fPlateLoadDelete "+num);
		      Main.aVecPlateScale[num]=Vector3.zero;
				Destroy(gameObject);
			}

		  
		}

		
		if(Menu.sMenutype=="menuMaster")
		{		
			GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1,1.0f));
			
			if(houseLenght!=Main.houseLenght || houseWidth!=Main.houseWidth)
			ResizePlate();

			if(floor==1)
			if(height!=Main.height[1])
			ResizePlate();
			
			needDestroy();
		}
		
		ColoringTexturing();
	}
	
	/// <summary>
	/// Removes slabs above Main.numFloorMax, and slabs on storeys 0 to 2 whose numMaster exceeds
	/// Main.houseWidth.
	/// </summary>
	void needDestroy()
	{
		if(floor>Main.numFloorMax)
		{
	      Main.aVecPlateScale[num]=Vector3.zero;
			Destroy(gameObject);
		}
		
		if(floor==0)
		if(numMaster>Main.houseWidth)
		{
	      Main.aVecPlateScale[num]=Vector3.zero;
			Destroy(gameObject);
		}
		
		if(floor==1)
		if(numMaster>Main.houseWidth)
		{
	      Main.aVecPlateScale[num]=Vector3.zero;
			Destroy(gameObject);
		}
		
		if(floor==2)
		if(numMaster>Main.houseWidth)
		{
	      Main.aVecPlateScale[num]=Vector3.zero;
			Destroy(gameObject);
		}
		
		if(floor==2)
		if(numMaster>Main.houseWidth)
		{
	      Main.aVecPlateScale[num]=Vector3.zero;
			Destroy(gameObject);
		}
		
	}
	
	void ResizePlate()
	{
		height=0;
		if(floor==0) height=0;
		// The slab sits on top of storeys 1 to floor: with storey heights 3 and 2.8, floor 2 gives
		// y 5.8, and floor 0 stays at 0.
		if(floor>0) 
				for(int i=1; i<=floor; i++) height+=Main.height[i];
		
		Main.aVecPlate[num]=new Vector3(transform.position.x,height,transform.position.z);
		transform.position=Main.aVecPlate[num];
		transform.localScale=Main.aVecPlateScale[num];
		
		// A length change centres the slab on z at half the length and stretches x to match:
		// length 10 gives z 5 and an x scale of 10.
		if(houseLenght!=Main.houseLenght)
		{
		Main.aVecPlate[num]=new Vector3(transform.position.x,transform.position.y,Main.houseLenght/2);
		transform.position=Main.aVecPlate[num];
		Main.aVecPlateScale[num]=new Vector3(Main.houseLenght,transform.localScale.y,transform.localScale.z);
		transform.localScale=Main.aVecPlateScale[num];
		}
		
		
		if(Main.houseWidth<houseWidth) 
		if(numMaster>Main.houseWidth)
		{
	      Main.aVecPlateScale[num]=Vector3.zero;
			Destroy(gameObject);
		}

		
		
		// Refreshes the cached values that Update compares against, so the next frame does not
		// refit the slab again.
		if(floor>0)
		height=Main.height[1];
		
		houseLenght=Main.houseLenght;
		houseWidth=Main.houseWidth;
	}
	
	void ColoringTexturing()
	{
		// && binds tighter than ||, so the test reads: current storey in slab mode, or any lower
		// storey. The selected slab is then tinted by the operation, and higher storeys fade to
		// alpha 0.3 outside the master menu.
		if(floor==Main.numFloor && Menu.typeWall==300 || floor<Main.numFloor)
		{
			GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1,1.0f));
		
		if(Camera1.nameBlock==name)
		{
			if(Main.operation=="add")
				GetComponent<Renderer>().material.SetColor("_Color", new Color (0.8f,1.0f,0.8f,1.0f));
			
			if(Main.operation=="mod")
				GetComponent<Renderer>().material.SetColor("_Color", new Color (0.8f,0.8f,1.0f,1.0f));
			
			if(Main.operation=="del")
				GetComponent<Renderer>().material.SetColor("_Color", new Color (1.0f,0.8f,0.8f,1.0f));
		}		
		}
		else
		if(Menu.sMenutype!="menuMaster")
		GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1,0.3f));
		
		
		if(Main.operation=="show")
		GetComponent<Renderer>().material.SetColor("_Color", new Color (1,1,1));
		
	}
	
	void OnMouseOver()
	{
	
	}
	
	
}
