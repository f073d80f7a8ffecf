using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each coroutine waits timeDestroy whole seconds, then destroys, despawns or hides this object.
/// </summary>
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
