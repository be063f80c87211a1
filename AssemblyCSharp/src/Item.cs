using UnityEngine;

	/// <summary>
	/// A typed stack: a type name that must be one of ItemType, its numeric id, an icon and a
	/// count.
	/// </summary>
	public class Item
	{
		//Item Properties
		private string itemType;
		private int itemID;
		private Texture2D itemTexture;
		private int amountOfItems;
		// Item type	enum
		// Call "Item.ItemType *name*" to get a string   (e.g. "Item.ItemType.NORMAL_WOOD")
		// or use *ItemTypeInstance*.ToString()
		// or use ((int)ItemTypes.NORMAL_WOOD).ToString()
		public enum ItemType
		{
			DIRT = 0,
			NORMAL_WOOD = 1,
			IRON = 2,
			STONE = 3,
			SAND = 4,
			COAL = 5,
			COPPER = 6,
			DIRT_NK = 7,
			WOOD_NK = 8,
			IRON_NK = 9,
			STONE_NK = 10,
			SAND_NK = 11,
			COAL_NK = 12,
			COPPER_NK = 13,
			CACTUS = 14,
			BALL = 15,
			BALLON_HE = 16,
			BALLON_CO2 = 17,
			BALLON_O2 = 18,
			WINDMILL = 19,
			SEESAW = 20,
			TORCH1 = 21,
			TORCH2 = 22,
			FIRE = 23,
			METALROD = 24,
			PENDULAR = 25,
			RESIN = 26,
			GLASS = 27,
			MAGNETBAR = 28,
			GUMTREE = 29,
			WATERDROP = 30,
			ICE_NK = 31,
		}

		//Constructor nicht notwendig, Instanzen werden durch create angelegt
		// Initializes a new instance if Item, which is only created be the façade
		// The Item Attributes will be set immediately

		//Constructor for Item acceptes a string as parameter
		//create checks String typ and assigns certain type to ItemType
		public static Item create (string itemType, Texture2D texture, int amount) {

			// Matching is done on the upper-cased name, so "normal_wood" and "NORMAL_WOOD" give
			// the same type.
			string type = itemType.ToUpper ();
			bool checkType = false;

			foreach (var itemTypeString in System.Enum.GetNames(typeof(Item.ItemType))) {
				if (itemTypeString == type) {
					checkType = true;
				}
			}

			// Returns null for an unknown type or a missing texture, so callers must handle a null
			// item.
			if(checkType && texture != null){
				return new Item{
						itemType = type,
						itemID = (int) System.Enum.Parse (typeof(Item.ItemType), type),
						itemTexture = texture,
						amountOfItems = amount,
					};
			} else {
				Debug.LogError ("Item Type does not exist or texture is null");
				return null;
			}
		}
	

		// Returns the item type as a string
		public string getItemType ()
		{
			return itemType;
		}

		//Returns the texture of the Item
		public Texture2D getTexture(){
			return itemTexture;
		}

		// Returns the material ID
		public int getItemID ()
		{
			return itemID;
		}

		//Returns the amount of Items
		public int getAmountOfItems(){
			return amountOfItems;
		}
			

		//Erhöht die Menge eines Items um 1
		public void increaseAmountOfItemsAboutOne() {
			amountOfItems ++;
		}

		public void increaseAmountOfItemsAboutGivenValue(int value) {
			// No bounds check; a negative value can lower the count below zero.
			amountOfItems += value;
		}

		//Verringert die Menge eines Items um 1
		public void reduceAmountOfItemsAboutOne() {
			// The count never goes below zero through this method.
			if (amountOfItems > 0) {
				amountOfItems--;
			}
		}

		/// <summary>
		/// Value equality on id, type and texture, not on count, so two stacks of the same kind
		/// compare equal; this also means the == null checks elsewhere go through this operator.
		/// </summary>
		public static bool operator ==(Item a, Item b) {
			if (System.Object.ReferenceEquals(a, b)) {
				return true;
			}

			// Casting to object makes the null checks use reference comparison instead of calling
			// this operator again.
			if (((object)a == null) || ((object)b == null)) {
				return false;
			}

			if (a.itemID == b.itemID && a.itemType == b.itemType && a.itemTexture == b.itemTexture) { 
				return true;
			}

			return false;
		}

		public static bool operator !=(Item a, Item b) {
			return !(a == b);
		}
	}
