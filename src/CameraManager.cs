/*
 * Fixes the camera's aspect and, on Android, opens an exit popup from the back or menu key; the
 * popup's buttons quit or close it.
 */
using UnityEngine;
using DG.Tweening;
public class CameraManager : MonoBehaviour {

	[SerializeField]
    GameObject popupExit;

	// Use this for initialization
	void Start () {
		// Forces a width-to-height ratio of 5/3, about 1.667, whatever the screen's shape.
		GetComponent<Camera>().aspect = 5.0f / 3.0f;	
	}
	
	// Update is called once per frame
	void Update () {
		if(Application.platform == RuntimePlatform.Android){
			if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Menu)) {
				popupExit.SetActive(true);
				popupExit.transform.DOScale(new Vector3(1,1,1),1f).SetEase(Ease.OutBack);
				
			}
		}
	}

	public void BtnYes(){
        Singleton<ControllerSound>.Instance.Sound1(1);
		Application.Quit();
	}

	public void BtnNo(){
        Singleton<ControllerSound>.Instance.Sound1(1);
		popupExit.SetActive(false);
		// Scale is set back to zero at once so the next opening grows from nothing.
		popupExit.transform.DOScale(new Vector3(0,0,0),0f).SetEase(Ease.OutBack);
	}
}
