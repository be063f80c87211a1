/*
 * Lets the player hold the PickUp button for timeToClick seconds while within maxPlayerDistance of
 * this object, then moves it into the player's inventory. Update tracks press and release, passes
 * a shared click flag to every child animator, and starts the pickup once the hold has lasted long
 * enough while the mouse hovers the object or the gamepad has selected it. A tree adds items for
 * its wood children, a cactus is only destroyed, and any other object adds one item. Start scales
 * the animator speeds so the click animation fits the hold time.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp {
/// <summary>
/// This script class implements the mechanism of picking up a game object
/// and storing it into inventory.
/// </summary>
public class PickUp : MonoBehaviour {
	public Texture2D inventoryItemIcon;
	public string itemName;
	public float timeToClick = 1f;
	public float maxPlayerDistance = 1f;
	/// <summary>
	/// Length in seconds of the click animation at speed 1, which CalcSpeed stretches over
	/// timeToClick.
	/// </summary>
	private float animationDuration = 0.27f;
	/// <summary>
	/// Extra seconds after a full hold before a gamepad selection is dropped.
	/// </summary>
	private float threshold = 0.1f;
	private const string TREE_TAG="Tree";
	private const string WOOD_NAME="treewood";
	private const string CACTUS_TAG="Cactus";
	private GameObject audioManager;
	
	private GameObject worldContainer;
	
	private GameObject alien;
	private float clickStart;
	private bool click;
	private bool mouseOverBlock;
	private bool gamepadOverBlock;
	
	private Vector2 blockPosition;
	private Vector2 playerPosition;
	private float distance;
	public bool isKinematic;
	
	private Animator[] anims;
	
	/// <summary>
	/// These two flags let the press path and the release path each send the click state to the
	/// animators once per press cycle.
	/// </summary>
	private bool mouseClicked = false;
	private bool mouseNotClicked = true;
	
	void Start () {
		SetupAnimators ();
		worldContainer = GameObject.FindGameObjectWithTag("WorldContainer");
		alien = GameObject.FindGameObjectWithTag("Player");
		audioManager = GameObject.FindGameObjectWithTag ("AudioManager");
	}

	void Update () {
		if (Input.GetButtonDown ("PickUp")) {
			clickStart = Time.time;
			// The timer restarts even when out of range, but click then stays false, so no pickup
			// can follow from this press.
			if (Vector2.Distance (alien.transform.position, transform.position) <= maxPlayerDistance) {
				click = true;
			}
			mouseClicked = true;
			if(mouseNotClicked) {
				foreach(Animator anim in anims) {
					if(anim!=null) {
						anim.SetBool("click", click);
						}
				}
				mouseNotClicked = false;
			}
		}
		
		if (Input.GetButtonUp ("PickUp")) {
			click = false;
			if (mouseClicked) {
				foreach(Animator anim in anims) {
						if(anim!=null) {
							anim.SetBool("click", click);
						}
				}
				mouseClicked = false;
			}
				mouseNotClicked = true;
			
		}
		
		if (alien!=null) {
			eventuallyDeselectBlock();
		}
			
		if (click) {
			// Time.time keeps growing while the button is held, so StartPickUp runs every frame
			// after the threshold until the object is destroyed or the button is released.
			if(Time.time - clickStart >= timeToClick) {
				if (mouseOverBlock || gamepadOverBlock) {
					StartPickUp();	
				}
			}
		}
	}
	
	void eventuallyDeselectBlock () {
		if (Vector2.Distance (transform.position, alien.transform.position) > maxPlayerDistance) {
			gamepadOverBlock = false;
		}
		// With timeToClick 1 and threshold 0.1, a selection whose clickStart is 10 is cleared once
		// Time.time passes 11.1.
		if (Time.time > clickStart + timeToClick + threshold) {
			gamepadOverBlock = false;
		}
	}
			
	void OnMouseEnter() {
		if (Vector2.Distance (alien.transform.position, transform.position) <= maxPlayerDistance) {
					mouseOverBlock = true;
		}

		foreach(Animator anim in anims) {
			if(anim!=null) {
				anim.SetBool("mouseOverBlock", mouseOverBlock);
			}
		}
			
		clickStart = Time.time;
		
	}

	void OnMouseExit() {
		mouseOverBlock = false;

		foreach(Animator anim in anims) {
			if(anim!=null) {
				anim.SetBool("mouseOverBlock", mouseOverBlock);
			}
		}
	}
	
	void DetectedBlock (float distance) {
		// clickStart is only reset when the selection is new, so holding the selection in range
		// does not restart the timer.
		if (distance <= maxPlayerDistance && gamepadOverBlock == false) {
			if (Vector2.Distance (alien.transform.position, transform.position) <= maxPlayerDistance) {
					gamepadOverBlock = true;
			}
			clickStart = Time.time;
		} else if (distance > maxPlayerDistance) {
			gamepadOverBlock = false;
		}
	}
	
	private void StartPickUp () {
		blockPosition = new Vector2 (transform.position.x, transform.position.y);
		playerPosition = new Vector2 (alien.transform.position.x, alien.transform.position.y);
		distance = Vector2.Distance(playerPosition, blockPosition);
		bool itemAdded = false;
		
		if (distance <= maxPlayerDistance) {
			if(gameObject.tag.Equals(TREE_TAG)) {
					// A tree adds an item for each child named treewood, and is removed when any
					// of them was added.
					AddChildRessources(ref itemAdded);
			} else if(gameObject.tag.Equals(CACTUS_TAG)) {
					Destroy(gameObject);
			} else {					
					itemAdded = alien.GetComponent<InventoryManager>().IncreaseRessources(itemName, inventoryItemIcon);
			}
			if(itemAdded) {
					alien.GetComponent<InventoryManager>().provideGridRessources();
					audioManager.GetComponent<AudioManager>().PlayPickupSound();
					if (worldContainer != null && isKinematic){
						worldContainer.GetComponent<GenerateWorld>().updateTiledGraphic(this.transform.position, this.name,false);
					}
					Destroy(gameObject);
			}				
		}
	}
		
	void AddChildRessources(ref bool itemAdded){
		GameObject[] children = SearchChildGameObjects();
		foreach(GameObject child in children)
		{
			if(child.name.Equals(WOOD_NAME)){
				// The || keeps itemAdded true once any wood child was added, even if later calls
				// return false.
				itemAdded = alien.GetComponent<InventoryManager>().IncreaseRessources(itemName, inventoryItemIcon) || itemAdded;
			}
		}
	}
	
	GameObject[] SearchChildGameObjects() {
		Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();
		// GetComponentsInChildren includes this object's own Transform, so the result also holds
		// this object itself.
		GameObject[] gos = new GameObject[transforms.Length];
		if (transforms == null) {
			return gos;
		}
		for (int i = 0; i < transforms.Length; i++) {
			if (transforms[i] != null && transforms[i].gameObject != null) {
				gos[i] = transforms[i].gameObject;
			}
		}
		return gos;
	}
	
	
	void SetupAnimators () {
		GameObject[] gos = SearchChildGameObjects();
		anims = new Animator[gos.Length];
		float speed = CalcSpeed ();
		for (int i = 0; i < gos.Length; i++) {
			try {
				// Objects without an Animator throw on the speed line, which leaves their slot
				// null; the loops in Update and the mouse handlers skip null slots.
				anims[i] = gos[i].GetComponent<Animator>();
				anims[i].speed = speed;
			} catch (Exception) {
				Debug.Log("Element has no animator. Continuing with next element...");
			}
		}
	}
	
	float CalcSpeed () {
		// With timeToClick 0.5, speed is 0.27 × 2 = 0.54, so a 0.27 s clip lasts 0.5 s and ends as
		// the hold completes.
		float frequency = 1f / timeToClick;
		float speed = animationDuration * frequency;
		return (float)Math.Round(speed, 3);
	}
}
}
