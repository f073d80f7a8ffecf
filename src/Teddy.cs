/*
 * Drives the repair of one toy. A click brings it enlarged to the centre above a shadow, raises
 * its sprites by 20 sorting places and slides the dish to the work position. Items dropped on it
 * call CheckFinish, and each accepted hit swaps the wound sprite after a second. The third hit
 * returns the toy and dish and then tells ToysBothManager to check whether every toy is done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Teddy : MonoBehaviour {

	Vector3 posStart;
	bool isShow;
	/// <summary>
	/// Counts accepted repairs from 0 to 3; values 1 to 3 index listSpriteHurt, so it needs at
	/// least four sprites.
	/// </summary>
	public int numberFinishItems;

	public bool isFinish;
	public bool isShowError;

	[SerializeField]
	GameObject dish;

	[SerializeField]
	Transform[] listPosDish;

	[SerializeField]
	GameObject shadow;

	[SerializeField]
	Sprite[] listSpriteHurt;

	[SerializeField]
	GameObject effectFinish;

	// Use this for initialization
	void Start () {
		posStart = gameObject.transform.localPosition;
	}

	void OnMouseUp(){
		// isShow stops a second click from restarting the opening while the toy is open, and
		// isFinish stops it from reopening after the repair.
		if(!isFinish && !isShow)
			StartCoroutine(Show());
	}

	IEnumerator Show(){
		Singleton<ControllerSound>.Instance.Sound1(3);
		isShow = true;
		shadow.SetActive(true);
		gameObject.transform.GetChild(2).gameObject.SetActive(false);
		// The last child is skipped, so its sorting order is never shifted.
		for(int i = 0; i < gameObject.transform.childCount -1 ; i++){
			SpriteRenderer sr = gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
			sr.sortingOrder += 20;
		}
		gameObject.transform.DOScale(new Vector3(1,1,1),1f).SetEase(Ease.OutBack);
		gameObject.transform.DOMove(new Vector3(0,0,0),1f);
		yield return new WaitForSeconds(1);
		dish.transform.DOMove(listPosDish[1].position,1);
		dish.transform.GetChild(2).gameObject.SetActive(true);
	}

	/// <summary>
	/// Reverses Show: the toy shrinks back to half size at posStart, then after the tween the
	/// sorting orders drop by 20 and the dish returns.
	/// </summary>
	IEnumerator Hide(){
		gameObject.transform.DOScale(new Vector3(0.5f,0.5f,0.5f),1f).SetEase(Ease.OutBack);
		gameObject.transform.DOMove(posStart,1f);
		yield return new WaitForSeconds(1f);
		shadow.SetActive(false);
		for(int i = 0; i < gameObject.transform.childCount -1 ; i++){
			SpriteRenderer sr = gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
			sr.sortingOrder -= 20;
		}
		dish.transform.DOMove(listPosDish[0].position,1);
		dish.transform.GetChild(2).gameObject.SetActive(false);
		isShow = false;
	}

	public void CheckFinish(){
		StartCoroutine(delayRepair());
	}

	IEnumerator delayRepair(){
		// Calls beyond the third are ignored; a fourth item hit, for example, leaves the count at
		// 3.
		if(numberFinishItems <= 2){
		numberFinishItems += 1;
		// Each call keeps its own count, so only the call that made it 3 finishes the toy.
		int numberFinish = numberFinishItems;
		yield return new WaitForSeconds(1);
		SmartPool.Spawn(effectFinish,gameObject.transform.GetChild(1).transform.position,Quaternion.identity);
		gameObject.transform.GetChild(1).GetComponent<SpriteRenderer>().sprite = listSpriteHurt[numberFinish];
		if(numberFinish == 3){
			isFinish = true;

			StartCoroutine(delayFinish());
		}
	}
	}

	IEnumerator delayFinish(){
		Singleton<ControllerSound>.Instance.Sound3(14);
		gameObject.transform.DOScale(new Vector3(0.5f,0.5f,0.5f),1f).SetEase(Ease.OutBack);
		gameObject.transform.DOMove(posStart,1f);
		yield return new WaitForSeconds(0.5f);
		dish.transform.DOMove(listPosDish[0].position,1f);
		dish.transform.GetChild(2).gameObject.SetActive(false);
		yield return new WaitForSeconds(0.5f);
		shadow.SetActive(false);
		for(int i = 0; i < gameObject.transform.childCount -1 ; i++){
			SpriteRenderer sr = gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
			sr.sortingOrder -= 20;
		}
			isShow = false;
		yield return new WaitForSeconds(0.5f);
		Singleton<ToysBothManager>.Instance.CheckFinish();
	}
}
