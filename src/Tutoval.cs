/*
 * Carries the track chosen by CheckTutorial: its prefab, name and tutorial index.
 */
using UnityEngine;


public class Tutoval{

	public int tutorialNumber;
	public GameObject goToInst;
	public string name;
	public Tutoval(){}
}
