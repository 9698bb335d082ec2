/*
 * A component whose only member is an empty Awake.
 */
using UnityEngine;

public class IGameOverChecker : MonoBehaviour {

	void Awake () {

	}
	
}
