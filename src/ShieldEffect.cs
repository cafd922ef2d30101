/*
 * While click is false, marks each object entering the trigger, skipping tags Untagged, shield,
 * kill1, startTrigger and DestTrigger. Each marked object is retagged dontDest and tinted.
 */
using UnityEngine;
using System.Collections.Generic;
public class ShieldEffect : MonoBehaviour {
	// Use this for initialization


	public bool click;
	public Animator Efect;
	public List<GameObject> Gocolls= new List<GameObject>();
	public List<string> GoTag= new List<string>();

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter2D(Collider2D coll){
		if (coll.gameObject.tag != "shield" && click==false && coll.gameObject.tag != "Untagged" && coll.tag != "kill1" && coll.tag != "startTrigger" && coll.tag != "DestTrigger") {

			Gocolls.Add (coll.gameObject);
			// GoTag[i] keeps the original tag of Gocolls[i], so the two lists stay index-aligned.
			GoTag.Add (coll.gameObject.tag);

			coll.gameObject.tag = "dontDest";
			coll.gameObject.GetComponent<SpriteRenderer>().color = new Color32(155,140,200,255);
		}
	}
}
