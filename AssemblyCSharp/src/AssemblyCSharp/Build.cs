using UnityEngine;

namespace AssemblyCSharp
{
	public class Build : MonoBehaviour {
		public GameObject current_GameObject;
		private int objectShape = 2;

		private GameObject alien;
		private GameObject audioManager;
		
		private Vector3 mousePosition;
		private Vector2 mousePosition2D;
		private Vector2 playerPosition2D;
		private float distance;
		public float maxDistance;
		private float gridCorrection;
		private GameObject nearestObject;
		private GameObject worldContainer, liquidsContainer;
		private Item item;


		void Start(){
			worldContainer = GameObject.FindGameObjectWithTag ("WorldContainer");
			liquidsContainer = GameObject.FindGameObjectWithTag ("Liquids");
			alien = GameObject.FindGameObjectWithTag("Player");
			audioManager = GameObject.FindGameObjectWithTag("AudioManager");
			nearestObject = GameObject.Find ("Mouse");
		}

		/// <summary>
		/// checks for input to build
		/// </summary>
		void Update () {
			if(Input.GetButtonDown("Build")){
				item = alien.GetComponent<Quick_Selection_Bar>().getSelectedItem();
				if(item!=null){
					buildObject(item);
				}
			}	
		}

		void buildObject(Item item){
			string itemType = item.getItemType().ToLower();

			// Both torch items share the single "fire" prefab.
			if(itemType == "torch1" || itemType == "torch2"){
				itemType = "fire";
			}

			//first try to load a gameobject out of Resource prefabs Blocks_Kinematic
			GameObject clone = (GameObject) Resources.Load ("Prefabs/Blocks_Kinematic/" + itemType);
			
			if(clone == null){
				//if gameobject is not found in Blocks_Kinematic, try and load it from Blocks_Non_Kinematic
				clone = (GameObject) Resources.Load ("Prefabs/Blocks_Non_Kinematic/" + itemType);
			}
			
			if(clone == null){
				//if gameobject is not found in Blocks_Non_Kinematic, try and load it from Items folder
				clone = (GameObject) Resources.Load ("Prefabs/Items/" + itemType);
			}

			if(clone == null)
			{
				//if gameobject is not found in Items folder, try and load it from WaterSimulation folder
				clone = (GameObject) Resources.Load ("Prefabs/WaterSimulation/" + itemType);
			}
			
			//if a gameobject exists instantianet it under the mouse
			if(clone != null){
				current_GameObject = clone;
				mousePosition = camera.ScreenToWorldPoint(Input.mousePosition);
				// The depth is flattened to 0 so distance and overlap checks are purely 2D.
				mousePosition.z = 0;
				
				if(distanceCheck(mousePosition) && triggerCheck()){
					//if rigidbody of gameobject is set to kinematic, instantiate block on the raster points
					if(clone.rigidbody.isKinematic){
						Vector3 newMousePos = getNearestNeighbour(mousePosition);
						Vector3 newPlayerPos = getNearestNeighbour(alien.transform.position);

						// This refuses to place a block in the player's own grid column unless it
						// lies below the player by more than the block's height, so the block is
						// not built into the character.
						if(newMousePos.x != newPlayerPos.x || (alien.transform.position.y - newMousePos.y > clone.collider.bounds.size.y)){
							
							Instantiate(clone, newMousePos, Quaternion.identity );
							audioManager.GetComponent<AudioManager>().PlayBuildSound ();
							alien.GetComponent<Quick_Selection_Bar>().reduceSelectedItem();
							
							if(worldContainer != null){
								worldContainer.GetComponent<GenerateWorld> ().updateTiledGraphic(newMousePos,clone.name,true);
							}
						}
					}else{
						//if not instantiate object under mouse
						if(itemType.Equals("waterdrop")){
							GameObject waterdrop = (GameObject)Instantiate(clone, mousePosition, Quaternion.identity);
							// Water drops are placed at z 0.16 and grouped under the Liquids
							// container instead of z 0.
							waterdrop.transform.position = new Vector3(mousePosition.x,mousePosition.y,0.16f);
							waterdrop.transform.parent = liquidsContainer.transform;
						}else{
							Instantiate(clone, mousePosition, Quaternion.identity );
						}
						audioManager.GetComponent<AudioManager>().PlayBuildSound ();
						alien.GetComponent<Quick_Selection_Bar>().reduceSelectedItem();	
					}
				}			
			}
		}
		
		/// <summary>
		/// ckecks if mouse is close enough to the player to place an object
		/// </summary>
		bool distanceCheck (Vector2 mouse){
			playerPosition2D = new Vector2 (alien.transform.position.x, alien.transform.position.y);
			mousePosition2D = new Vector2 (mouse.x, mouse.y);
			
			distance =  Vector2.Distance (playerPosition2D, mousePosition2D);
			
			if(distance <= maxDistance){
				return true;
			}return false;
		}

		/// <summary>
		///	checks if there is already a collider under the mouse
		/// </summary>
		bool triggerCheck(){

			mousePosition = camera.ScreenToWorldPoint(Input.mousePosition);
			mousePosition.z = 0;
			Vector3 target = mousePosition;

			// The check area follows the name of current_GameObject, the prefab being built.
			if(current_GameObject.name == "MetalRod" || current_GameObject.name == "seesaw")
			{
				objectShape = 1;
			}
			else if(current_GameObject.name == "Windmill")
			{
				objectShape = 2;
			}
			else
			{
				objectShape = 3;
			}

			switch (objectShape){
				
			// Check areas are 1.0 by 0.2 for rods and seesaws, 0.4 by 0.8 for windmills, and 0.2
			// by 0.2 for everything else. Any 2D collider inside the area blocks placement.
			case 1:
				Collider2D flatOverlap = Physics2D.OverlapArea(new Vector2(target.x - 0.5f, target.y + 0.1f), new Vector2(target.x + 0.5f, target.y - 0.1f));
				if(flatOverlap){
					return false;	
				}
				else return true;
			case 2:
				Collider2D tallOverlap = Physics2D.OverlapArea(new Vector2(target.x - 0.2f, target.y + 0.4f), new Vector2(target.x + 0.2f, target.y - 0.4f));
				if(tallOverlap){
					return false;	
				}
				else return true;
			case 3:
				Collider2D smallOverlap = Physics2D.OverlapArea(new Vector2(target.x - 0.1f, target.y + 0.1f), new Vector2(target.x + 0.1f, target.y - 0.1f));
				if(smallOverlap){
					return false;	
				}else return true;
			default :
				return false;
			}
		}
		
		/// <summary>
		///if the placement of the object is prohibitied due to an already existing collider at that position, it returns the nearest neighbour position
		/// </summary>
		Vector3 getNearestNeighbour(Vector3 mouse){
			Vector3 gameObjectPos;

			// Only 3D colliders within 1 unit of the mouse are candidates. Trees, cacti, windmills
			// and non-kinematic bodies are skipped.
			float smallestDistance = 1f;
			nearestObject = GameObject.Find ("Mouse");
			
			Collider[] colliders = Physics.OverlapSphere(mouse,1);
			
			foreach (Collider c in colliders){
				if(Vector2.Distance(new Vector2(c.gameObject.transform.position.x, c.gameObject.transform.position.y), new Vector2(mouse.x, mouse.y))< smallestDistance){
					if(c.gameObject.rigidbody && c.tag != "Tree" && c.tag != "Cactus" && c.tag != "Windmill" && c.gameObject.rigidbody.isKinematic){
						smallestDistance = Vector2.Distance(new Vector2(c.gameObject.transform.position.x, c.gameObject.transform.position.y), new Vector2(mouse.x, mouse.y));
						nearestObject = c.gameObject;
					}
				}
			}

			// If the nearest object is still the "Mouse" placeholder, no block was close enough,
			// and the raw mouse point is used.
			if(nearestObject.name == "Mouse"){
				return mouse;
			}

			Vector2 posNearestObject = new Vector2(nearestObject.transform.position.x,nearestObject.transform.position.y);
			Vector2 posMouse = new Vector2 (mouse.x, mouse.y);
			Vector2 vectorBetweenPoints = posNearestObject - posMouse;
			gameObjectPos = nearestObject.transform.position;

			// The new block goes one grid step of 0.32 from the nearest block, along the axis
			// where the mouse is farther off. For example, a block at (1,1) and the mouse at
			// (1.2,1.05) give (-0.2,-0.05), so the result is (1.32,1).
			if (Mathf.Abs (vectorBetweenPoints.x) >= Mathf.Abs (vectorBetweenPoints.y)) {
				if(vectorBetweenPoints.x <= 0){
					gameObjectPos.x += 0.32f;
				}else{
					gameObjectPos.x -= 0.32f;
				}
			} else { //coordinates relative to mouse (distance between mouse and free neighbouring fields)
				if(vectorBetweenPoints.y <= 0){
					gameObjectPos.y += 0.32f;
				}else{
					gameObjectPos.y -= 0.32f;
				}			
			}

			return gameObjectPos;
		}
	}
}
