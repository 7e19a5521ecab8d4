/*
 * Sends the camera controller toward the target's position on entry; leaving makes a paired
 * trigger skip its next entry.
 */
using UnityEngine;

public class OBREVIO_TriggerWalkToTarget : MonoBehaviour {
	public GameObject MainCameraController;
	public GameObject Target;
	public OBREVIO_TriggerWalkToTarget otherTrigger;
	public bool ignoreNextCollision = false;
	
	void OnTriggerEnter (Collider other) {
		if (!ignoreNextCollision)
		{
			MainCameraController.SendMessage("MoveToPosition", Target.transform.position, SendMessageOptions.DontRequireReceiver);
			// The next entry then skips the move and just clears this flag.
			ignoreNextCollision = true;
		}
		else
			ignoreNextCollision = false;

	}
	
	void OnTriggerExit (Collider other)
	{
		if (otherTrigger != null)
			otherTrigger.ignoreNextCollision = true;
	}
}
