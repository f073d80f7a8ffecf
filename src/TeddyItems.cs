/*
 * Lets an item be dragged onto the toy. While dragged it follows the pointer, and a drop elsewhere
 * sends it straight back. Touching a collider tagged Hurt plays its animation, reports to the
 * Teddy on that collider's parent and returns the item after one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TeddyItems : MonoBehaviour {

	public Vector3 posStart;
	public bool isMove;
	public int idItem;
	bool isRun; 

	// Use this for initialization
	void Start () {	
		posStart = gameObject.transform.localPosition;
	}

	void Update () {
		if(isRun){
			Vector3 posMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// Lerp clamps 50 to 1, so the item jumps to the pointer every frame with z set to 0.
			transform.position = Vector3.Lerp(transform.position,new Vector2(posMouse.x,posMouse.y),50f);
		}
	}

	void OnMouseDown(){
		Singleton<ControllerSound>.Instance.Sound1(6);
		gameObject.GetComponent<PolygonCollider2D>().enabled = true;
	}

	void OnMouseDrag(){
		if(!isMove){
			isRun = true;
		}
		else{
			isRun = false;
		}
	}

	void OnMouseUp(){
		isRun = false;
		if(!isMove)
			StartCoroutine(Undo(0));
	}

	void OnTriggerEnter2D(Collider2D coll){
		if(coll.gameObject.tag.Equals("Hurt")){
			isMove = true;
			
			gameObject.GetComponent<Animator>().SetTrigger("show");
			StartCoroutine(Undo(1));
			coll.transform.parent.GetComponent<Teddy>().CheckFinish();
		}
	}

	IEnumerator Undo(int time){
		yield return new WaitForSeconds(time);
		Singleton<ControllerSound>.Instance.Sound2(13);
		Singleton<ControllerSound>.Instance.Sound1(5);
		// The collider stays off during the 0.7 s return so the item cannot hit the toy again, and
		// isMove stays true until then, which blocks new drags.
		gameObject.GetComponent<PolygonCollider2D>().enabled = false;
		gameObject.transform.DOMove(new Vector3(posStart.x-3,posStart.y-1,posStart.z),0.7f);
		yield return new WaitForSeconds(0.7f);
		gameObject.GetComponent<PolygonCollider2D>().enabled = true;
		isMove = false;
	}
}
