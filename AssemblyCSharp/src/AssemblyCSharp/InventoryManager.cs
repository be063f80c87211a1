using UnityEngine;
using System.Collections.Generic;

namespace AssemblyCSharp {
/// <summary>
/// Holds the player's 36 inventory stacks. The same list is drawn by the Inventory_GUI grid, and
/// its first nine entries by the Quick_Selection_Bar; a null entry is an empty slot.
/// </summary>
public class InventoryManager : MonoBehaviour {

	private int amountOfSlots = 36;
	private List<Item> items = new List<Item>();

	void Start () {
		for (int i = 0; i < amountOfSlots; i++) {
			items.Add(null);
		}
	}

	/// <summary>
	/// Adds one item of the given type: to its stack if there is one, else as a new stack in the
	/// first empty slot. Returns false, adding nothing, when the type is unknown or no slot is free.
	/// </summary>
	public bool IncreaseRessources(string itemName, Texture2D icon) {
		string type = itemName.ToUpper();

		for (int i = 0; i < items.Count; i++) {
			if (items[i] != null && items[i].getItemType() == type) {
				items[i].increaseAmountOfItemsAboutOne();
				return true;
			}
		}

		for (int i = 0; i < items.Count; i++) {
			if (items[i] == null) {
				Item item = Item.create(itemName, icon, 1);
				if (item == null) {
					return false;
				}
				items[i] = item;
				return true;
			}
		}

		//inventory is full
		return false;
	}

	/// <summary>
	/// Hands this list to the quick selection bar and the inventory grid, so all three share it.
	/// </summary>
	public void provideGridRessources() {
		GetComponent<Quick_Selection_Bar>().setGridRessources(items);
		GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Inventory_GUI>().setGridRessources(items);
	}
}
}
