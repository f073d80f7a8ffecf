/*
 * Runs the scene that holds the robot, teddy and panda. It shows a banner shortly after start and
 * opens the done popup once every toy reports finished. Its OK and Back buttons hide the banner
 * and show loading for two seconds. They then show the banner and an interstitial before loading
 * MainGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class ToysBothManager : Singleton<ToysBothManager>  {

	[SerializeField]
	GameObject robot;

	[SerializeField]
	GameObject teddy;

	[SerializeField]
	GameObject panda;

	[SerializeField]
	GameObject shadowUI;

	[SerializeField]
	GameObject popupDone;

	[SerializeField]
	GameObject loading;

	// Use this for initialization
	void Start () {
		StartCoroutine(delayShowBanner());
	}

	IEnumerator delayShowBanner(){
		yield return new WaitForSeconds(0.5f);
		GameManager.ShowBanner();
	}

	public void CheckFinish(){
		// Teddy calls this when it finishes, and the popup opens only when all three isFinish
		// flags are true.
		if(robot.GetComponent<Robot>().isFinish && teddy.GetComponent<Teddy>().isFinish && panda.GetComponent<Panda>().isFinish){
			shadowUI.SetActive(true);
			popupDone.SetActive(true);
			popupDone.transform.DOScale(new Vector3(1f,1f,1f),1f).SetEase(Ease.OutBack);
			Singleton<ControllerSound>.Instance.Sound2(12);
		}
	}

	public void BtnOK(){
		Singleton<ControllerSound>.Instance.Sound1(1);
		StartCoroutine(delayPlay());
	}

	IEnumerator delayPlay(){
		GameManager.HideBanner();
		loading.SetActive(true);
		// Only a stored step of 1 advances to 2; any other value is left as it is.
		if(PlayerPrefs.GetInt("MainGameidFinishStep",0) == 1){
			PlayerPrefs.SetInt("MainGameidFinishStep",2);
		}
		yield return new WaitForSeconds(2f);
		GameManager.ShowBanner();
		GameManager.ShowInterStitial();
		SceneManager.LoadScene("MainGame");
	}

	public void BtnBack(){
		Singleton<ControllerSound>.Instance.Sound1(1);
		StartCoroutine(delayBack());
	}

	IEnumerator delayBack(){
		GameManager.HideBanner();
		loading.SetActive(true);
		yield return new WaitForSeconds(2f);
		GameManager.ShowBanner();
		GameManager.ShowInterStitial();
		SceneManager.LoadScene("MainGame");
	}
}
