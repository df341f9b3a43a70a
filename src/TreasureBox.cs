/*
 * When an object tagged Boat hits the box, it adds 10 treasure points and checks for game over.
 * The box then destroys itself; other collisions are ignored.
 */
using UnityEngine;

public class TreasureBox : MonoBehaviour {

	void OnCollisionEnter(Collision other){
		if (other.gameObject.tag == "Boat") {
			print ("Treasure Box");
			GameUI.instance.hitted = true;
			GameUI.instance.increaseScore (10, "Treasure");
			GameUI.instance.checkGameOver ();
			Destroy (gameObject);
		} 
	}
	void OnCollisionExit(Collision other){


	}
}
