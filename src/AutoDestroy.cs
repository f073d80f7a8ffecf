/*
 * After timeDestroy whole seconds from Start, removes its own object by destroying it, returning
 * it to SmartPool or deactivating it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	[SerializeField]
	bool isDestroy;

	[SerializeField]
	bool isDespawn;

	[SerializeField]
	bool isHide;

	[SerializeField]
	int timeDestroy;
	// Use this for initialization
	void Start () {
		// The flags are checked in this order, so only the first set one acts, and with none set
		// nothing happens.
		if(isDestroy){
			StartCoroutine(Destroy());
		}else if(isDespawn){
			StartCoroutine(Despawn());
		}else if(isHide){
			StartCoroutine(Hide());
		}
	}
	

	IEnumerator Destroy(){
		yield return new WaitForSeconds(timeDestroy);
		Destroy(gameObject);
	}

	IEnumerator Despawn(){
		yield return new WaitForSeconds(timeDestroy);
		SmartPool.Despawn(gameObject);
	}

	IEnumerator Hide(){
		yield return new WaitForSeconds(timeDestroy);
		gameObject.SetActive(false);
	}
}
