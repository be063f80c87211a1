using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp{
/// <summary>
/// Draws and drives the inventory window in IMGUI: a 4x9 item grid, a 4x3 crafting grid, a result
/// slot and a craft button. All drag state lives in fields that persist across OnGUI calls, because
/// one drag spans many events.
/// </summary>
public class Inventory_GUI : MonoBehaviour {
	
	//References
	private GameObject audioManager;
	private GameObject alien;

	public TouchControl inventory_btn;

	//Inventory Button
	private bool inventoryBtnPressed = false;

	//Inventory values
	//position and size of the whole inventory window
	private Rect inventoryWindow;
	private float windowSizeX;
	private float windowSizeY;

	//place and size of the slots
	private float slotSizeAndSpace;
	private float spaceFromTop;
	private float spaceFromLeftBorder;


	//Booleans Inventory
	private bool inventoryOn = false;
	private bool oneItemIsDragged = false;
	private bool dragAndDrop = false;
	//if craftingResult is dragged but inventory is not closed yet
	private bool craftedItemIsDragged = false;


	//Item Lists
	private List<Item> slotsItems = new List<Item>();
	private List<Item> slotsCrafting = new List<Item>();
	private List<Item> items = new List<Item>();
	private List<Item> craftingItems = new List<Item>();



	//Items for Drag And Drop
	private Item draggedItem = null;
	private Item craftingResult = null;


	//Attributes
	private static float closeAndInfoButtonScaleValue = 0.0125f;
	private static float slotScaleValue = 0.05f;

	//GameObjects in Scene
	public GUIStyle inventoryWindowBackground;
	public GUIStyle closeIcon;
	public GUIStyle infoIcon;
	public GUIStyle slotBackground;
	public GUIStyle slotContentStyle;


	//Private Variables
	private Rect draggedItemPosSize;
	/// <summary>
	/// Field initializers read Screen.width once, when the component is created, so slot and button
	/// sizes do not follow later resolution changes.
	/// </summary>
	private Vector2 closeButtonSize = new Vector2(Screen.width * closeAndInfoButtonScaleValue, Screen.width * closeAndInfoButtonScaleValue);
	private Vector2 infoButtonSize = new Vector2(Screen.width * closeAndInfoButtonScaleValue, Screen.width * closeAndInfoButtonScaleValue);
	private Vector2 slotSize = new Vector2(Screen.width * slotScaleValue, Screen.width * slotScaleValue);
	private float draggedItemTextureSize = 50;

	//inventory attributes
	private int rowCountItemSelection = 4;
	private int colCountItemSelection = 9;
	private int rowCountCraftingSelection = 4;
	private int colCountCraftingSelection = 3;
	private Texture buttonImage;

	//Ids for mouse over
	private int previousItemID = -1;
	private int previousCraftingID = -1;



	void Start () {
	 	//References
		audioManager = GameObject.FindGameObjectWithTag ("AudioManager");
		alien = GameObject.FindGameObjectWithTag ("Player");

		// if player does not use touch, disable inventory button
		if (!alien.GetComponent<PlayerControl> ().useTouch) {
			inventory_btn.guiTexture.enabled = false;
		}


		// Create Slot Content Styles
		slotContentStyle = new GUIStyle();
		slotContentStyle.imagePosition = ImagePosition.ImageAbove;
		// Font and padding scale with the slot width, e.g. a 1000 px wide screen gives 50 px
		// slots, a 12 pt font and 5 px top padding.
		slotContentStyle.fontSize = (int) (slotSize.x * 0.25f);
		slotContentStyle.padding.top = (int)(slotSize.x * 0.1f);
		slotContentStyle.alignment = TextAnchor.MiddleCenter;
		buttonImage = (Texture)Resources.Load("Textures/Inventory/CraftingHammer");


		//init inventory windows properties
		initInventoryWindow ();

		//Liste mit Slots itemSlot
		for (int i = 0; i < rowCountItemSelection * colCountItemSelection; i++) {
			// Both lists are padded with nulls to the full slot count so every slot index is valid
			// from the start; a null entry means an empty slot.
			slotsItems.Add(null);
			items.Add(null);
		}

		for (int i = 0; i < rowCountCraftingSelection * colCountCraftingSelection; i++) {
			slotsCrafting.Add(null);
			craftingItems.Add(null);
		}
	}

	private void initInventoryWindow(){

		// Each slot step is the slot width plus a 5 px gap, e.g. 50 px slots step by 55 px.
		slotSizeAndSpace = (slotSize.x + 5);
		spaceFromLeftBorder = slotSize.x / 2;

		//Fenstergröße
		windowSizeX = slotSizeAndSpace * colCountItemSelection + slotSizeAndSpace * colCountCraftingSelection + 3.25f * slotSizeAndSpace;
		// One extra row of height is left as margin, split evenly above and below the grid by
		// spaceFromTop.
		windowSizeY = slotSizeAndSpace * (rowCountItemSelection + 1);

		spaceFromTop = (windowSizeY - slotSizeAndSpace * rowCountItemSelection)/2;

		//Fensterposition
		inventoryWindow = new Rect ((Screen.width - windowSizeX)/2, (Screen.height - windowSizeY)/2, windowSizeX, windowSizeY);
	}
		
	void Update () {

		if (!alien.GetComponent<PlayerControl> ().useTouch) {
			if (Input.GetButtonDown ("Inventory")) {
				inventoryOn = !inventoryOn; 
				audioManager.GetComponent<AudioManager> ().PlayInventorySound();
			}
		} else {
			// if the button is pressed for the first time - set inventory on!
			// the next button press will set inventory off!
			if (inventory_btn.isPressed == true && inventoryBtnPressed == false) {
				inventoryBtnPressed = true;
				inventoryOn = !inventoryOn;
			}
			// if the user did not released the button so far, do not turn on the inventory
			if (inventory_btn.isPressed == false) {
				inventoryBtnPressed = false;
			}
		}
	}


	public void setGridRessources(List<Item> ressources) {
		// Replaces the grid list with the caller's list, so later edits here and there act on the
		// same list object.
		this.items = ressources;
	}

	//drawGUI
	void OnGUI() {
		if (inventoryOn) {
			//Inventory drawen
			drawGUI (); 
			// The dragged texture is drawn after the window group ends, so it is placed in screen
			// coordinates and appears over the slots.
			if (dragAndDrop && draggedItem != null) {
				GUI.DrawTexture (new Rect (Event.current.mousePosition.x, Event.current.mousePosition.y, draggedItemTextureSize, draggedItemTextureSize), draggedItem.getTexture ());
			}		
		}
	} 
		
	private void drawGUI() {
		GUI.BeginGroup (inventoryWindow, inventoryWindowBackground);

		//close button
		if (GUI.Button (new Rect(inventoryWindow.width - 10.0f - closeButtonSize.x, 10.0f, closeButtonSize.x, closeButtonSize.y),string.Empty, closeIcon)) {
			inventoryOn = false;
		}

		//info button
		if (GUI.Button (new Rect (inventoryWindow.width - 10.0f - closeButtonSize.x * 2.5f, 10.0f, infoButtonSize.x, infoButtonSize.y), 
			string.Empty, infoIcon)) {
			if (!Application.isWebPlayer) {
				Application.OpenURL ("http://www.game-site.example/#Game");
			} else {
				Application.ExternalEval ("window.open('http://www.game-site.example/#Game','_blank')");
			}
		}


		//Zeichnen Slots
		drawInventory ();
		GUI.EndGroup ();
	}

	private void drawInventory(){
		drawItemSlots ();
		drawCraftingSlots ();

	}


	private void drawSlotContent(Rect slot, Item slotContent) {

		var slotText = new GUIContent (slotContent.getAmountOfItems().ToString(), slotContent.getTexture());

		slotContentStyle.Draw (slot, slotText, true, true, true, false);

	}
		

	private void drawItemSlots() {

		// Reset on every pass because drawCraftingSlots adds an offset to this same field; without
		// the reset the crafting grid would drift right each frame.
		spaceFromLeftBorder = slotSizeAndSpace / 2;
		//draw all Slots
		int itemID = 0;
		float posSlotX = 0;
		float posSlotY = 0;
		//change row
		for (int row = 0; row < rowCountItemSelection; row++) {
			//change col
			for (int col = 0; col < colCountItemSelection; col++) {

				posSlotX = col * slotSizeAndSpace + spaceFromLeftBorder;
				posSlotY = row * slotSizeAndSpace + spaceFromTop;
				var slot = new Rect (posSlotX, posSlotY, slotSize.x, slotSize.y);
					
				GUI.Box (slot, string.Empty);
				GUI.BeginGroup (slot, slotBackground);
				GUI.EndGroup ();

				//Slot is empty and drag&drop happen, drop draggedItem into slot
				if (slot.Contains (Event.current.mousePosition) && Event.current.type == EventType.MouseUp && draggedItem != null && dragAndDrop && previousCraftingID != -1 && itemID < items.Capacity && previousItemID < craftingItems.Capacity) {

					//check if it is the same item type, increase amount of items if so
					if (items [itemID] != null && draggedItem.getItemType () == slotsItems [itemID].getItemType ()) {
						items [itemID].increaseAmountOfItemsAboutGivenValue (draggedItem.getAmountOfItems ());
						draggedItem = null;
						dragAndDrop = false;	
						//delete crafting item slot unless one item is dragged
						if (oneItemIsDragged == false) {
							// A single split item leaves the remainder in its source slot, so only
							// a full-stack drag clears it.
							craftingItems [previousCraftingID] = null;			
						}
						previousCraftingID = -1;
					} else {
						//check if inventory is full and insert item
						checkIfInventoryIsFullAndInsertItem (itemID);
					}
				}

				//items were updated and are not null
				if (itemID < slotsItems.Count && itemID >= 0) {
					
					//fill slotsItem with items, which can be modified and has Properties for amount of items
					slotsItems [itemID] = items[itemID];

					//draw items in slot only if they are not null
					if (Event.current.type == EventType.Repaint && slotsItems [itemID] != null) {
						drawSlotContent (slot, slotsItems [itemID]);
					}

					//react on mouse events in slot
					if (slot.Contains (Event.current.mousePosition)) {
						//drag & drop of Items - mouse drag
						if(Event.current.button == 0 && Event.current.type == EventType.MouseDrag && !dragAndDrop){
							previousCraftingID = -1;
							// Clearing previousCraftingID marks the item grid as the drag source
							// for the drop handlers.
							dragItem (items, slotsItems, itemID, ref previousItemID);
						}
						//drag only one of the items from this slot if this method is called
						if (Event.current.button == 1 && Event.current.type == EventType.MouseDrag && !dragAndDrop) {
							dragOneItem (items, ref previousItemID, ref itemID);
						}
						//drag & drop of Items - mouse up
						if (Event.current.type == EventType.MouseUp && dragAndDrop && slotsItems [itemID] != null && draggedItem != null) {
							switchItemsOrIncreaseAmount (items, slotsItems, itemID, ref previousItemID);
							//if player holds selected slot in his hand, update the item
							if(alien.GetComponent<Quick_Selection_Bar>().getSelectedItemIndex() == itemID){
								alien.GetComponent<Quick_Selection_Bar>().setSelectedItem (items [itemID]);
							}
						}
					}		

					//Slot is empty and drag&drop happen, drop draggedItem into slot
					if (slot.Contains (Event.current.mousePosition) && Event.current.type == EventType.MouseUp && dragAndDrop && slotsItems [itemID] == null) {

						if (previousItemID > -1) {
							moveDraggedItemToAnEmptySlot (items, itemID, ref previousItemID);
						}
							
						//if on empty slot dropCraftedItem will be dropped
						if(craftedItemIsDragged){
							dropCraftedItem(items, itemID);
						}
					}

					//drag & drop but mouse was released outside inventory - delete the draggedItem
					if (itemID == previousItemID && dragAndDrop) {
						if (Input.GetMouseButtonUp (0) || Input.GetMouseButtonUp (1)) {
							// Input.mousePosition has its origin at the bottom-left and the window
							// rect is in GUI coordinates, so the two are compared across different
							// axes.
							if (!inventoryWindow.Contains (Input.mousePosition)) {
								deleteDraggedItem (items, itemID, ref previousItemID);
							}
						}
					}
						
				}
				itemID++;
			}
		}
	}

		
	private void drawCraftingSlots() {

		// Moves the start point past the 9 item columns plus one slot width of gap; this works
		// because drawItemSlots ran first and set the base value.
		spaceFromLeftBorder = spaceFromLeftBorder + (slotSizeAndSpace * colCountItemSelection + slotSize.x);
		//draw all Slots
		int itemID = 0;
		float posSlotX = 0;
		float posSlotY = 0;
		//change row
		for (int row = 0; row < rowCountCraftingSelection; row++) {
			//change col
			for (int col = 0; col < colCountCraftingSelection; col++) {

				posSlotX = col * slotSizeAndSpace + spaceFromLeftBorder;
				posSlotY = row * slotSizeAndSpace + spaceFromTop;
				var slot = new Rect (posSlotX, posSlotY, slotSize.x, slotSize.y);

				GUI.Box (slot, " ");
				GUI.BeginGroup (slot, slotBackground);
				GUI.EndGroup ();

				//slotsCrafting has to be equally with items
				if (slot.Contains (Event.current.mousePosition) && Event.current.type == EventType.MouseUp && draggedItem != null && dragAndDrop && previousItemID != -1 && itemID < craftingItems.Count && previousItemID < items.Count) {
					//check if it is the same item type, increase amount of items if so
					if (craftingItems[itemID] == null) {
						craftingItems [itemID] = draggedItem;
						draggedItem = null;
						dragAndDrop = false;
						//delete item slot unless one item is dragged
						if (oneItemIsDragged == false) {
							items [previousItemID] = null;			
						}
						previousItemID = -1;
					} else if (slotsCrafting[itemID] != null && draggedItem.getItemType () == slotsCrafting [itemID].getItemType ()) {
						craftingItems [itemID].increaseAmountOfItemsAboutGivenValue (draggedItem.getAmountOfItems ());
						dragAndDrop = false;
						draggedItem = null;
						//delete item slot unless one item is dragged
						if (oneItemIsDragged == false) {
							items [previousItemID] = null;			
						}
						previousItemID = -1;
					} else {
						//switch items
						items [previousItemID] = craftingItems [itemID];
						craftingItems[itemID] = draggedItem;
						previousItemID = -1;
						draggedItem = null;
						dragAndDrop = false;
					}
				}



				//items were updated and are not null
				if (itemID < slotsCrafting.Count && itemID < craftingItems.Count && itemID >= 0) {

					//fill slotsItem with items, which can be modified and has Properties for amount of items
					slotsCrafting [itemID] = craftingItems[itemID];

					//draw items in slot only if they are not null
					if (Event.current.type == EventType.Repaint && slotsCrafting [itemID] != null) {
						drawSlotContent (slot, slotsCrafting [itemID]);
					}

					//react on mouse events in slot
					if (slot.Contains (Event.current.mousePosition)) {
						//drag & drop of Items - mouse drag
						if(Event.current.button == 0 && Event.current.type == EventType.MouseDrag && !dragAndDrop){
							dragItem (craftingItems, slotsCrafting, itemID, ref previousCraftingID);
						}
						//drag only one of the items from this slot if this method is called
						if (Event.current.button == 1 && Event.current.type == EventType.MouseDrag && !dragAndDrop) {
							dragOneItem (craftingItems, ref previousCraftingID, ref itemID);
						}
						//drag & drop of Items - mouse up
						if (Event.current.type == EventType.MouseUp && dragAndDrop && slotsCrafting [itemID] != null && draggedItem != null) {
							switchItemsOrIncreaseAmount (craftingItems, slotsCrafting, itemID, ref previousCraftingID);
						}
					}

					//Slot is empty and drag&drop happen, drop draggedItem into slot
					if (slot.Contains (Event.current.mousePosition) && dragAndDrop && Event.current.type == EventType.MouseUp && slotsCrafting [itemID] == null) {

						if (previousCraftingID > -1) {
							moveDraggedItemToAnEmptySlot (craftingItems, itemID, ref previousCraftingID);
						} else if(craftedItemIsDragged){
							dropCraftedItem(craftingItems, itemID);
						}
					}

					//drag & drop but mouse was released outside inventory - delete the draggedItem
					if (dragAndDrop) {
						if (Input.GetMouseButtonUp (0) || Input.GetMouseButtonUp (1)) {
							// Here the source index is checked inside the loop, so the delete runs
							// once, on the slot the drag began in.
							if (!inventoryWindow.Contains (Input.mousePosition) && itemID == previousCraftingID) {
								deleteDraggedItem (craftingItems, itemID, ref previousCraftingID);
							}
						}
					}

				}
				itemID++;
			}
		}

		//create Crafting slot
		float spaceFromLeftBorderForCraftingResultSlot = spaceFromLeftBorder + (slotSizeAndSpace * colCountCraftingSelection + slotSize.x/2);
		float spaceFromTopForCraftingResultSlot = spaceFromTop + slotSizeAndSpace * 1.5f;

		drawCraftingSlot (spaceFromLeftBorderForCraftingResultSlot,spaceFromTopForCraftingResultSlot);
		initCraftingButton (spaceFromLeftBorderForCraftingResultSlot, spaceFromTopForCraftingResultSlot);
	}

	private void dragOneItem(List<Item> itemList, ref int previousItemID, ref int itemID){
		if(itemList[itemID] != null){
			dragAndDrop = true;
			// Splits one unit off into a new Item; the source stack keeps the rest, or is emptied
			// if this was its last unit.
			draggedItem = Item.create(
				itemList[itemID].getItemType(),
				itemList[itemID].getTexture(),
				1);

			previousItemID = itemID;

			oneItemIsDragged = true;

			if(itemList[itemID].getAmountOfItems() > 1){
				itemList[itemID].reduceAmountOfItemsAboutOne();
			} else if (itemList[itemID].getAmountOfItems () <= 1){
				itemList [itemID] = null;
			}										
		}
	}

	private void switchItemsOrIncreaseAmount(
		List<Item> itemList, List<Item> slotContent,
		int itemID, ref int previousItemID){

		//same items, increase amount
		if (draggedItem.getItemType () == slotContent [itemID].getItemType ()) {
			itemList [itemID].increaseAmountOfItemsAboutGivenValue (draggedItem.getAmountOfItems ());
			dragAndDrop = false;
			draggedItem = null;

			//if drag one items, do not delete null
			if (craftedItemIsDragged == false && oneItemIsDragged == false) {
				itemList [previousItemID] = null;
			} else {
				craftedItemIsDragged = false;
			}			
			previousItemID = -1;
		} else if (craftedItemIsDragged == false && previousItemID > -1 && itemList[previousItemID] == null) {
			//different items and drag nothing from the crafting slots, switch
			itemList [previousItemID] = itemList [itemID];
			itemList [itemID] = draggedItem;
			previousItemID = -1;
			dragAndDrop = false;
			draggedItem = null;
		} else {
			//inventory is full, drop Item	
			checkIfInventoryIsFullAndInsertItem (itemID);
		}
	}
		
	/// <summary>
	/// Starts at itemID and wraps around with modulo to find the first empty grid slot; after one
	/// full loop the grid counts as full and the dragged item stays held.
	/// </summary>
	private void checkIfInventoryIsFullAndInsertItem(int itemID){

		int it = itemID;
		bool inventoryFull = false;

		//until inventory slot is empty
		while (items [it] != null) {

			// e.g. with 36 slots and itemID 35, the search goes on from 0.
			it = (it+1) % slotsItems.Count;
			//no space found, abort
			if (it == itemID) {
				inventoryFull = true;
				break;
			}
		}

		//if inventory is not full
		if (inventoryFull == false) {
			items [it] = draggedItem;
			draggedItem = null;
			dragAndDrop = false;

			//if crafting item was dragged, delete crafting item
			if (craftedItemIsDragged == false && oneItemIsDragged == false) {
				// Reached only for a crafting-grid source, so previousCraftingID is expected to be
				// a valid index here.
				craftingItems [previousCraftingID] = null;			
				previousCraftingID = -1;
			} else {
				craftedItemIsDragged = false;
			}
		}
	}
		
	private void dragItem(List<Item> itemList, List<Item> slotContent, int itemID, ref int previousItemID){
		//Item auf Maus attachen
		dragAndDrop = true;
		draggedItem = slotContent[itemID];
		previousItemID = itemID;
		// The slot is cleared at once; the item lives only in draggedItem until it is dropped or
		// deleted.
		itemList[itemID] = null;
	}

	private void moveDraggedItemToAnEmptySlot(List<Item> itemList, int itemID, ref int previousItemID){
		if (itemID != previousItemID) {
			itemList [itemID] = draggedItem;
			if (oneItemIsDragged == false) {
				itemList[previousItemID] = null;	
			}
		} else {
			// Dropping back onto the source slot just puts the item back.
			itemList [previousItemID] = draggedItem;
		}
		previousItemID = -1;
		draggedItem = null;
		dragAndDrop = false;
	}

	private void deleteDraggedItem(List<Item> itemList, int itemID, ref int previousItemID){
		//for dragging one item delete it
		if (oneItemIsDragged == false) {
			dragAndDrop = false;
			itemList [itemID] = null;
			draggedItem = null;
			previousItemID = -1;
		} else {
			dragAndDrop = false;
			draggedItem = null;
			previousItemID = -1;
		}

	}


	private void drawCraftingSlot(float spaceFromLeftBorderForCraftingResultSlot, float spaceFromTopForCraftingResultSlot) {
		//create slot for crafted item
		var slotForCraftedItem = new Rect(spaceFromLeftBorderForCraftingResultSlot, spaceFromTopForCraftingResultSlot, slotSize.x, slotSize.y);

		GUI.Box (slotForCraftedItem, string.Empty);
		GUI.BeginGroup (slotForCraftedItem, slotBackground);
		GUI.EndGroup ();

		//if craftingResult is not null..
		if (craftingResult != null) {
			//draw craftingResult in Slot Crafting Result
			if (Event.current.type == EventType.Repaint) {
				drawSlotContent (slotForCraftedItem, craftingResult);		
			}
		}

		//drag item from crafting slot if slot is not empty
		if (slotForCraftedItem.Contains (Event.current.mousePosition) && Event.current.button == 0 && Event.current.type == EventType.MouseDrag && dragAndDrop == false && craftingResult != null) {
			dragCraftedItem ();
		}

		//delete crafted Item if mouse was released and mouse is not over inventory again
		if (craftedItemIsDragged && Input.GetMouseButtonUp (0) && !inventoryWindow.Contains (Input.mousePosition)) {
			craftingResult = null;
			dragAndDrop = false;
			craftedItemIsDragged = false;
		}
	}

	private void dragCraftedItem(){
		//attach item to mouse - to be dragged
		draggedItem = craftingResult;
		dragAndDrop = true;
		// Taking the result empties the slot, so the next craft creates a new result.
		craftingResult = null;

		craftedItemIsDragged = true;
	}

	//only for craftingResult items
	//crafted item is only an item which was crafted with crafting slot
	private void dropCraftedItem(List<Item> itemList, int itemID) {
		itemList[itemID] = draggedItem;
		draggedItem = null;
		dragAndDrop = false;
		craftedItemIsDragged = false;
	}

	/// <summary>
	/// Crafting uses one unit from every filled crafting slot, no matter what the recipe is; slots
	/// that reach zero are emptied.
	/// </summary>
	private void handleSlotContentIfButtonWasClicked() {
		//reduce amount of items in Crafting Slot, disable if null
		if (craftingResult != null) {
			//Play crafting sound if player clicks on craft button
			audioManager.GetComponent<AudioManager> ().PlayCraftSound ();
			for (int i = 0; i < craftingItems.Count; i++) {
				if (craftingItems[i] != null) {
					craftingItems [i].reduceAmountOfItemsAboutOne ();
					if (craftingItems [i].getAmountOfItems() == 0) {
						craftingItems[i] = null;
					}
				}
			}
		}
	}

	private void createCraftedItem(string receptResult) {

		string pathToIcon = receptResult.ToLower();
		Texture2D tex = null;

		// The same recipe stacks onto a waiting result; a different recipe does nothing while the
		// result slot is taken.
		if (craftingResult != null && craftingResult.getItemType () == receptResult) {
			//Einen Wert zum craftedItem amount hinzufügen
			craftingResult.increaseAmountOfItemsAboutOne();
			handleSlotContentIfButtonWasClicked ();

		} else if (craftingResult == null) {
			//Load Texture for Icon
			if ((tex = (Texture2D)Resources.Load ("Textures/ControlsAndIcons/InventoryIcons/" + pathToIcon)) != null) {

				//Create Item and assign properties
				craftingResult = Item.create (receptResult, tex,1);

				handleSlotContentIfButtonWasClicked ();

			} else {
				Debug.LogError ("Inventory_GUI: createCraftedItem() - Texture does not exist!");
			}
		}

	}

	private void initCraftingButton(float spaceFromLeftBorderForCraftingResultSlot, float spaceFromTopForCraftingResultSlot){
		
		//create button to confirm crafting
		if (GUI.Button (new Rect (spaceFromLeftBorderForCraftingResultSlot, spaceFromTopForCraftingResultSlot*1.5f, slotSize.x, slotSize.y), buttonImage)) {

			Crafting crafting = new Crafting ();
			// A new Crafting is created on each click; an empty string from TestRecept means no
			// recipe matched.
			string receptResult = crafting.TestRecept (getCraftingSlotsContentAsStrings ());

			if(receptResult != string.Empty){
				createCraftedItem (receptResult);			
			} else {
				Debug.Log ("Recept does not exist");
			}
		} 
	}


	//creates string array which gets parameters from slotsCrafting
	//a string from an item has to be the same as in Item.ItemType!
	public string[] getCraftingSlotsContentAsStrings(){
		// Empty slots are sent as "NULL" so the array keeps one entry per slot in grid order.
		string[] slotTypes = new string[rowCountCraftingSelection * colCountCraftingSelection];

		for (int i = 0; i < slotsCrafting.Count; i++) {
			if (slotsCrafting [i] != null) {
				slotTypes [i] = slotsCrafting [i].getItemType ();
			} else {
				slotTypes [i] = "NULL";
			}
		}

		return slotTypes;
	}
}
}
