/*
 * Drives the penguin's jump from taps and contacts, by a phase that main sets. While skiing, the
 * first tap jumps inside the jump zone and fails outside it. In flight, taps push while main
 * allows. Entering the jump trigger while skiing starts the jump motion, and touching land in
 * flight sets the time.
 */
using UnityEngine;

public class user : MonoBehaviour
{
	public float power = 20f;
	public float pushPower = 1f;
	
	// 0: waiting, 1: skiing, 2: in flight, 3: landed
	private int phase = 0;
	private bool isJumpZone = false;
	private bool isTouched = false;
	
	public void SkiStart(){
		phase = 1;
	}
	public void Jump_start(){
		phase = 2;
	}
	public void Landing(){
		phase = 3;
	}
	
	void Update () {
		if(!Input.GetMouseButtonDown(0)) return;
		
		main mn = GameManager.Instance.getMain();
		
		if(phase == 2 && mn.getIsAddForce()){
			mn.userAddForce(pushPower);
		}else if(phase == 1 && mn.getIsGamePlaying() && isTouched == false){
			// Nothing in this class clears isTouched, so one user object gets one jump attempt.
			isTouched = true;
			
			if(isJumpZone) mn.jumpPerfect(power);
			else mn.JumpFail();
		}
	}
	
	void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "jumpzone"){
			isJumpZone = true;
		}else if(phase == 1 && other.gameObject.tag == "jump"){
			GameManager.Instance.getMain().jumpMotion();
		}
	}
	void OnCollisionEnter (Collision collision) {
		if(phase == 2 && collision.gameObject.tag == "land"){
			GameManager.Instance.getMain().setTIme();
		}
	}
}
