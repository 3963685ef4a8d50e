/*
 * Reads Unity's keyboard state whenever update is called and turns it into game actions. Arrow and
 * numpad presses become walk directions for the movement object, Escape pauses the game and shows
 * the menu, and Tab shows the inventory. The three checks run in a fixed order and don't depend on
 * each other, so one frame can trigger several of them.
 */
using UnityEngine;

public class InputKeyboard {
	#region Variables

	MovementKeyboard	m_kMovementKeyboard;
	GameManager			m_kGameManager;

	#endregion

	#region Functions

	// Constructor
	public InputKeyboard(MovementKeyboard kMovementKeyboard, GameManager kGameManager) {
		m_kMovementKeyboard = kMovementKeyboard;
		m_kGameManager = kGameManager;
	}

	// Destructor
	~InputKeyboard() { }

	// Update
	public void update() {
		movementInput();
		menuInput();
		inventoryInput();
	}

	// Movement input
	void movementInput() {
		// GetKeyDown is true only on the frame the key goes down. The else-if chain sends at most
		// one direction per frame, and Up wins when several keys are pressed together.
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.Keypad8)) {
			changeDirection(WalkDirection.Up);
		} else if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.Keypad6)) {
			changeDirection(WalkDirection.Right);
		} else if(Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.Keypad2)) {
			changeDirection(WalkDirection.Down);
		} else if(Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.Keypad4)) {
			changeDirection(WalkDirection.Left);
		} else if(Input.GetKeyDown(KeyCode.Keypad9)) {
			changeDirection(WalkDirection.UpRight);
		} else if(Input.GetKeyDown(KeyCode.Keypad3)) {
			changeDirection(WalkDirection.DownRight);
		} else if(Input.GetKeyDown(KeyCode.Keypad1)) {
			changeDirection(WalkDirection.DownLeft);
		} else if(Input.GetKeyDown(KeyCode.Keypad7)) {
			changeDirection(WalkDirection.UpLeft);
		}
	}

	// Change direction
	void changeDirection(WalkDirection eWalkDirection) {
		m_kMovementKeyboard.changeDirection(eWalkDirection);
	}

	// Menu input
	public void menuInput() {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			m_kGameManager.pause();
			m_kGameManager.Menu.show();
			// Finds the object named Mouse on every Escape press and sets its cursor to index 0.
			Tools.findGameObject<Mouse>("Mouse").setCursor(0u);
		}
	}

	// Inventory input
	void inventoryInput() {
		if(Input.GetKeyDown(KeyCode.Tab)) {
			m_kGameManager.AgiInventory.show();
		}
	}

	#endregion
}
