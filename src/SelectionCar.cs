/*
 * One public count, set to 1 in the showroom and changed by the select command.
 */
using UnityEngine;

public class SelectionCar : MonoBehaviour {
	public int count;
}
