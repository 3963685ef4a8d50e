/*
 * Empty class whose constructor and finalizer do nothing and hold no state.
 */
using UnityEngine;

public class GroceryDoor {
	#region Functions

	// Constructor
	public GroceryDoor() { }

	// Destructor
	~GroceryDoor() { }

	#endregion
}
