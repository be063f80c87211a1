using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp{
	/// <summary>
	/// Nine slots bound to number keys 1 to 9, showing the first nine entries of the list passed to
	/// setGridRessources.
	/// </summary>
	public class Quick_Selection_Bar : MonoBehaviour {

		/// <summary>
		/// Sizes are taken from the screen once, when the component is created.
		/// </summary>
		private Vector2 slotPosition = new Vector2(Screen.width * 0.05f, Screen.height * 0.05f);
		private Vector2 slotSize = new Vector2(Screen.width * 0.035f, Screen.width * 0.035f);
		private int slotDistance = 5;
		private int amountOfSlots = 9;

		//List for guis
		private List<Item> items;
		private List<Item> slotsItems;

		// Selected Item
		private Item selectedItem;

		//Area for all gui slots
		private Rect slot;

		public List<GUIStyle> slotContentStyles;

		// start in slot 0
		private int selectedSlot;

		void Start () {
			items  = new List<Item> ();
			slotsItems = new List<Item> ();

			for (int i = 0; i < amountOfSlots; i++) {
				items.Add (null);
				slotsItems.Add (null);

				// One style per slot, so only the selected slot's style shows the highlight
				// background.
				slotContentStyles.Add (new GUIStyle ());
				slotContentStyles [i].imagePosition = ImagePosition.ImageAbove;
				slotContentStyles [i].fontSize = (int) (slotSize.x * 0.25f);
				slotContentStyles [i].padding.top = (int)(slotSize.x * 0.1f);
				slotContentStyles [i].alignment = TextAnchor.MiddleCenter;
			}

		}

		void Update() {	
			selectItem ();
		}

		//Called by Inventory GUI
		public void setGridRessources(List<Item> resources) {
			// Replaces the list with the caller's list, so changes to the count show up here, and
			// zero-count entries are nulled in it.
			this.items = resources;
		}
			
		//Called by unity itself
		//Creates the quick selection bar
		void OnGUI() {
			drawQuickSelectionBar ();
		}

		//draw quick selection bar
		private void drawQuickSelectionBar() {

			//draw all Slots
			int itemID = 0;

			//change collumn
			for (int col = 0; col < amountOfSlots; col++) {

				float posSlotX = col * (slotSize.x + slotDistance) + slotPosition.x;
				slot = new Rect (posSlotX, slotPosition.y, slotSize.x, slotSize.y);
				GUI.Box (slot, " ");

				// items are not null, are equal or greater as zero and are less than the list
				if (items != null && itemID < items.Count && itemID >= 0 && items [itemID] != null) {

					//only draw items which are not null
					slotsItems [itemID] = items [itemID];

					//draw items in slot if they are not null
					if (Event.current.type == EventType.Repaint && slotsItems [itemID] != null) {
						drawSlotContent (slot, slotsItems [itemID], itemID);
					}
					//if count is 0 - delete item from list
					if (items [itemID].getAmountOfItems() == 0) {
						// Empty stacks are removed from the shared list after being drawn once
						// more.
						items [itemID] = null;
					}
				}

				itemID++;
			}
		}

		private void drawSlotContent(Rect slot, Item slotContent, int itemID) {

			var slotText = new GUIContent (slotContent.getAmountOfItems().ToString(), slotContent.getTexture());
			// The last argument sets the style's on state, so the onNormal background shows only
			// for the slot given one.
			slotContentStyles [itemID].Draw (slot, slotText, true, true, true, true);
		}


		//grants choosing one slot of the quick selection bar by accessing the numeric keys of the keyboard
		private void selectItem() {

			if (Input.GetKeyDown (KeyCode.Alpha1)) {
				selectedSlot = 0;
				// The selected item is taken from the list at the moment the key is pressed; later
				// changes to that slot are not reflected until setSelectedItem is called.
				selectedItem = items.Count > 0 ? items [0] : null;
				slotContentStyles [0].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha2)) {
				selectedSlot = 1;
				selectedItem = items.Count > 1 ? items [1] : null;
				slotContentStyles [1].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha3)) {
				selectedSlot = 2;
				selectedItem = items.Count > 2 ? items [2] : null;
				slotContentStyles [2].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha4)) {
				selectedSlot = 3;
				selectedItem = items.Count > 3 ? items [3] : null;
				slotContentStyles [3].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha5)) {
				selectedSlot = 4;
				selectedItem = items.Count > 4 ? items [4] : null;
				slotContentStyles [4].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha6)) {
				selectedSlot = 5;
				selectedItem = items.Count > 5 ? items [5] : null;
				slotContentStyles [5].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha7)) {
				selectedSlot = 6;
				selectedItem = items.Count > 6 ? items [6] : null;
				slotContentStyles [6].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha8)) {
				selectedSlot = 7;
				selectedItem = items.Count > 7 ? items [7] : null;
				slotContentStyles [7].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} else if (Input.GetKeyDown (KeyCode.Alpha9)) {
				selectedSlot = 8;
				selectedItem = items.Count > 8 ? items [8] : null;
				slotContentStyles [8].onNormal.background = (Texture2D)Resources.Load ("Textures/Inventory/gridWhite");
			} 

			// Clears the highlight on every other slot each frame, so only one slot is ever
			// marked.
			for (int i = 0; i < amountOfSlots; i++) {
				if(i != selectedSlot){
					slotContentStyles[i].onNormal.background = null;
				}
			}
		}

		//Gibt selektiertes Item für Player zurück
		public Item getSelectedItem() {
			return this.selectedItem;
		}

		public void setSelectedItem(Item item) {
			selectedItem = item;
		}

		//gibt ID vom selektierten Item zurück
		public int getSelectedItemIndex() {
			return selectedSlot;
		}

		public void reduceSelectedItem(){
		
			if (selectedItem != null) {
				// Lowers the shared Item object's count, which is also what the grid list holds.
				if (selectedItem.getAmountOfItems () >= 1) {
					selectedItem.reduceAmountOfItemsAboutOne ();
				} 
				if (selectedItem.getAmountOfItems () == 0) {
					// At zero the selection is cleared; the bar then nulls the list entry on its
					// next draw.
					selectedItem = null;
					slotContentStyles [selectedSlot].onNormal.background = null;
				}
			}
		}
	}
}
