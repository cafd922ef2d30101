/*
 * Ebala copies Number into the Animator's "Number" integer, but only for the values 1 and 2; any
 * other value leaves the parameter unchanged.
 */
using UnityEngine;

public class TableNum : MonoBehaviour {

	public int Number;
	private Animator anim;

	void Start(){
		anim = gameObject.GetComponent<Animator>();
	}

	void Ebala(){
		if(Number == 1){
			anim.SetInteger("Number", 1);
		}else if(Number == 2){
			anim.SetInteger("Number", 2);
		}
	}
}
