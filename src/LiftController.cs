/*
 * Drives a lift between the ground (0) and 1st (1) floors from text messages passed to Listen. A
 * request from the floor the lift is at replays the doors on this object's own Animation. Any
 * other handled message either closes open doors or moves the lift and opens its doors, using
 * clips on the Lift object's Animation. Busy marks doors left open after an arrival. Listen sets
 * Busy together with countdown, and Update clears Busy once countdown runs out.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class LiftController : MonoBehaviour {
	/// <summary>
	/// Floor index the lift stands at (0 ground, 1 the 1st floor). It also selects the matching
	/// LiftFloorDoorAnim entry.
	/// </summary>
	public int LiftCurrentFloorNum;
	public string[] LiftBodyAnim ;//Keyframe animations of the lift body moving between floors
	public string LiftBodyDoorAnim;	//Keyframe animation of door in lift body
	public string[] LiftFloorDoorAnim;	//Keyframe animation of door for lift floor doors
	public GameObject Lift;
	public bool Busy;	//Busy says whether the lift doors are open and waiting to close
	/// <summary>
	/// Seconds the doors stay open after an arrival before Busy clears by itself. It is copied into
	/// countdown each time Listen opens doors at a new floor.
	/// </summary>
	public float CountdownPeriod;
	
	/// <summary>
	/// Remaining seconds of that period; zero or less means no countdown is running.
	/// </summary>
	float countdown;
	public void Start() {
		LiftCurrentFloorNum = 0;
			}

	public void Update() {
		// With no countdown running, Update changes nothing, so Busy is then changed only by
		// Listen.
		if (countdown <= 0) {
			return;
		}
		countdown -= Time.deltaTime;
		print("countdown = " + countdown);

		// Busy clears only on the frame the countdown crosses zero. For example, with
		// CountdownPeriod 3 and 0.02 s frames, that happens after about 150 frames.
		if (countdown <= 0) {
			Busy = false;
		}
	}
	/// <summary>
	/// Returns an enumerator so it can wait out clip lengths with WaitForSeconds. Messages must
	/// match exactly, and while doors are open a message closes them without moving the lift.
	/// </summary>
	public IEnumerator Listen(string message) {
		print(message);
		if (message == "request from ground floor") {
			if (LiftCurrentFloorNum == 0) {
				if (animation.isPlaying == false) {
					// Lift already here: play this object's body-door and ground-door clips from
					// 0.5 s in at half speed. This is skipped while any clip on this object is
					// playing.
					animation[LiftBodyDoorAnim].time = 0.5f;
					animation[LiftFloorDoorAnim[0]].time = 0.5f;
					animation[LiftBodyDoorAnim].speed = 0.5f;
					animation[LiftFloorDoorAnim[0]].speed = 0.5f;
					animation.Play(LiftBodyDoorAnim);
					animation.Play(LiftFloorDoorAnim[0]);
				}
			}
			if (LiftCurrentFloorNum == 1) {
				if (Busy == true) {
					// Doors are open, so this message only closes them. Each door clip plays
					// backwards from its end, and Busy clears after one door-clip length. The lift
					// does not travel until another message arrives.
					Lift.animation[LiftBodyDoorAnim].time = Lift.animation[LiftBodyDoorAnim].length;
					Lift.animation[LiftFloorDoorAnim[1]].time = Lift.animation[LiftFloorDoorAnim[1]].length;
					Lift.animation[LiftBodyDoorAnim].speed = (-1);
					Lift.animation[LiftFloorDoorAnim[1]].speed = (-1);
					Lift.animation.Play(LiftBodyDoorAnim);
					Lift.animation.Play(LiftFloorDoorAnim[1]);
					yield return new WaitForSeconds(Lift.animation[LiftBodyDoorAnim].length);
					Busy = false;
				}
				else {								
					if(animation.isPlaying == false && (Busy == false)) {
						// Going down reuses the up clip LiftBodyAnim[0], played in reverse from
						// its end.
						Lift.animation[LiftBodyAnim[0]].time = Lift.animation[LiftBodyAnim[0]].length;
						Lift.animation[LiftBodyAnim[0]].speed = (-1);
						Lift.animation.Play(LiftBodyAnim[0]);
						yield return new WaitForSeconds(Lift.animation[LiftBodyAnim[0]].length);
				
						// Checked again after the trip, since either value may have changed during
						// the wait. Only then is the floor updated and the doors opened.
						if(animation.isPlaying == false && (Busy == false)) {
							LiftCurrentFloorNum = 0;
							Lift.animation[LiftBodyDoorAnim].speed = 1;
							Lift.animation[LiftFloorDoorAnim[0]].speed = 1;
							Lift.animation.Play(LiftBodyDoorAnim);
							Lift.animation.Play(LiftFloorDoorAnim[0]);
					
							// Doors are now open at the new floor: mark Busy and start the
							// countdown, so Update clears Busy after CountdownPeriod seconds.
							Busy = true;
							countdown = CountdownPeriod;
						}
					}
				}
			}
			if (LiftCurrentFloorNum == 2) {
			}
			if (LiftCurrentFloorNum == 3) {
			}
			if (LiftCurrentFloorNum == 4) {
			}
		};
		if (message == "request from 1st floor") {
			if (LiftCurrentFloorNum == 1) {
				if (animation.isPlaying == false) {
					animation[LiftBodyDoorAnim].time = 0.5f;
					animation[LiftFloorDoorAnim[1]].time = 0.5f;
					animation[LiftBodyDoorAnim].speed = 0.5f;
					animation[LiftFloorDoorAnim[1]].speed = 0.5f;
					animation.Play(LiftBodyDoorAnim);
					animation.Play(LiftFloorDoorAnim[1]);
				}
			}
			if (LiftCurrentFloorNum == 0) {
				if (Busy == true) {
					Lift.animation[LiftBodyDoorAnim].time = Lift.animation[LiftBodyDoorAnim].length;
					Lift.animation[LiftFloorDoorAnim[0]].time = Lift.animation[LiftFloorDoorAnim[0]].length;
					Lift.animation[LiftBodyDoorAnim].speed = (-1);
					Lift.animation[LiftFloorDoorAnim[0]].speed = (-1);
					Lift.animation.Play(LiftBodyDoorAnim);
					Lift.animation.Play(LiftFloorDoorAnim[0]);
					yield return new WaitForSeconds(Lift.animation[LiftBodyDoorAnim].length);
					Busy = false;
				}
				else {								
					if(animation.isPlaying == false && (Busy == false)) {
						// Going up plays LiftBodyAnim[0] forwards at normal speed.
						Lift.animation[LiftBodyAnim[0]].speed = 1;
						Lift.animation.Play(LiftBodyAnim[0]);
						yield return new WaitForSeconds(Lift.animation[LiftBodyAnim[0]].length);
				
						if(animation.isPlaying == false && (Busy == false)) {
							LiftCurrentFloorNum = 1;
							Lift.animation[LiftBodyDoorAnim].speed = 1;
							Lift.animation[LiftFloorDoorAnim[1]].speed = 1;
							Lift.animation.Play(LiftBodyDoorAnim);
							Lift.animation.Play(LiftFloorDoorAnim[1]);
					
							Busy = true;
							countdown = CountdownPeriod;
						}
					}
				}
			}
		};
		if (message == "request from 2nd floor") {
		};
		if (message == "request from 3rd floor") {
		};
		if (message == "request from top floor") {
		};
		// Orders act like a request from the other floor, but nothing happens when the lift is
		// already at the ordered floor.
		if (message == "ordered ground floor") {
			if (LiftCurrentFloorNum == 1) {
				if (Busy == true) {
					Lift.animation[LiftBodyDoorAnim].time = Lift.animation[LiftBodyDoorAnim].length;
					Lift.animation[LiftFloorDoorAnim[1]].time = Lift.animation[LiftFloorDoorAnim[1]].length;
					Lift.animation[LiftBodyDoorAnim].speed = (-1);
					Lift.animation[LiftFloorDoorAnim[1]].speed = (-1);
					Lift.animation.Play(LiftBodyDoorAnim);
					Lift.animation.Play(LiftFloorDoorAnim[1]);
					yield return new WaitForSeconds(Lift.animation[LiftBodyDoorAnim].length);
					Busy = false;
				}
				else {								
					if(animation.isPlaying == false && (Busy == false)) {
						Lift.animation[LiftBodyAnim[0]].time = Lift.animation[LiftBodyAnim[0]].length;
						Lift.animation[LiftBodyAnim[0]].speed = (-1);
						Lift.animation.Play(LiftBodyAnim[0]);
						yield return new WaitForSeconds(Lift.animation[LiftBodyAnim[0]].length);
				
						if(animation.isPlaying == false && (Busy == false)) {
							LiftCurrentFloorNum = 0;
							Lift.animation[LiftBodyDoorAnim].speed = 1;
							Lift.animation[LiftFloorDoorAnim[0]].speed = 1;
							Lift.animation.Play(LiftBodyDoorAnim);
							Lift.animation.Play(LiftFloorDoorAnim[0]);
					
							Busy = true;
							countdown = CountdownPeriod;
						}
					}
				}
			}
		};
		if (message == "ordered 1st floor") {
			if (LiftCurrentFloorNum == 0) {
				if (Busy == true) {
					Lift.animation[LiftBodyDoorAnim].time = Lift.animation[LiftBodyDoorAnim].length;
					Lift.animation[LiftFloorDoorAnim[0]].time = Lift.animation[LiftFloorDoorAnim[0]].length;
					Lift.animation[LiftBodyDoorAnim].speed = (-1);
					Lift.animation[LiftFloorDoorAnim[0]].speed = (-1);
					Lift.animation.Play(LiftBodyDoorAnim);
					Lift.animation.Play(LiftFloorDoorAnim[0]);
					yield return new WaitForSeconds(Lift.animation[LiftBodyDoorAnim].length);
					Busy = false;
				}
				else {								
					if(animation.isPlaying == false && (Busy == false)) {
						Lift.animation[LiftBodyAnim[0]].speed = 1;
						Lift.animation.Play(LiftBodyAnim[0]);
						yield return new WaitForSeconds(Lift.animation[LiftBodyAnim[0]].length);
				
						if(animation.isPlaying == false && (Busy == false)) {
							LiftCurrentFloorNum = 1;
							Lift.animation[LiftBodyDoorAnim].speed = 1;
							Lift.animation[LiftFloorDoorAnim[1]].speed = 1;
							Lift.animation.Play(LiftBodyDoorAnim);
							Lift.animation.Play(LiftFloorDoorAnim[1]);
					
							Busy = true;
							countdown = CountdownPeriod;
						}
					}
				}
			}
		};
		if (message == "ordered 2nd floor") {
		};
		if (message == "ordered 3rd floor") {
		};
		if (message == "ordered top floor") {
		};
	}
}
