/*
 * OnColliderEnter prints the name of the given collider to the console.
 */
using UnityEngine;

public class Wall : MonoBehaviour {

	void OnColliderEnter ( Collider col ) {
		print (col.name);
	}
}
