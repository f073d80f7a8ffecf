/*
 * Runs a settings menu in which one toggle slides a row of buttons between hidden and shown
 * positions. The buttons mute sound or music, go home, or open a store page. The sound and music
 * buttons' sprites follow ControllerSound's mute flags. These flags are read a short time after
 * start, and each button press reads them again before calling the matching mute method.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SettingManager : MonoBehaviour {
    /// <summary>
    /// Whether the buttons are out. BtnSetting flips it when a tween starts, not when it ends.
    /// </summary>
    private bool isShowSetting;

    [SerializeField]
    private GameObject loading;

    /// <summary>
    /// Index 1 is the music button and index 2 the sound button. listPosHide and listPosShow each
    /// need an entry for every button.
    /// </summary>
    [SerializeField]
    private GameObject[] listBtn;

    [SerializeField]
    private Transform[] listPosHide;
    [SerializeField]
    private Transform[] listPosShow;

    /// <summary>
    /// Sprites 0 and 1 are the sound button's for a flag of 0 and non-zero; sprites 2 and 3 are the
    /// music button's.
    /// </summary>
    [SerializeField]
    private Sprite[] listSpriteSound;

    private void Start() {
        StartCoroutine(delayLoadSpriteBtn());
    }

    // Short delay so ControllerSound has read its flags before the buttons show them.
    IEnumerator delayLoadSpriteBtn() {
        yield return new WaitForSeconds(0.1f);
        LoadSpriteBtn();
    }

    private void LoadSpriteBtn() {
        if (ControllerSound.Instance.isMuteSound == 0) {
            listBtn[2].GetComponent<Image>().sprite = listSpriteSound[0];
        } else {
            listBtn[2].GetComponent<Image>().sprite = listSpriteSound[1];
        }
        if (ControllerSound.Instance.isMuteMusic == 0) {
            listBtn[1].GetComponent<Image>().sprite = listSpriteSound[2];
        } else {
            listBtn[1].GetComponent<Image>().sprite = listSpriteSound[3];
        }
    }

    public void BtnSetting() {
        ControllerSound.Instance.Sound1(1);
        if (isShowSetting == false) {
            isShowSetting = true;
            for (int i = 0; i < listBtn.Length; i++) {
                listBtn[i].SetActive(true);
                listBtn[i].transform.DOMove(listPosShow[i].position, 0.75f).SetEase(Ease.OutBounce);
            }
        } else {
            isShowSetting = false;
            for (int i = 0; i < listBtn.Length; i++) {
                // A for loop shares one variable across all iterations, so each callback needs its
                // own copy; with i, every callback would run after the loop and index past the
                // array.
                int j = i;
                listBtn[i].transform.DOMove(listPosHide[i].position, 0.3f).SetEase(Ease.Linear).OnComplete(() => {
                    listBtn[j].SetActive(false);
                });
            }
        }
    }

    public void BtnHome() {
        ControllerSound.Instance.Sound1(1);
        StartCoroutine(delayPlay());
    }

    /// <summary>
    /// Same loading pattern as the step scenes, with a one-second wait before Home loads.
    /// </summary>
    IEnumerator delayPlay() {
        GameManager.HideBanner();
        loading.SetActive(true);
        yield return new WaitForSeconds(1);
        GameManager.ShowBanner();
        GameManager.ShowInterStitial();
        SceneManager.LoadScene("Home");
    }

    /// <summary>
    /// The sprite is chosen from the flag as it is before MuteSound runs, using the opposite pair
    /// to LoadSpriteBtn's choice for the same value.
    /// </summary>
    public void BtnSound() {
        ControllerSound.Instance.Sound1(1);
        if (ControllerSound.Instance.isMuteSound == 0) {
            listBtn[2].GetComponent<Image>().sprite = listSpriteSound[1];
        } else {
            listBtn[2].GetComponent<Image>().sprite = listSpriteSound[0];
        }
        ControllerSound.Instance.MuteSound();
    }

    public void BtnMusic() {
        ControllerSound.Instance.Sound1(1);
        if (ControllerSound.Instance.isMuteMusic == 0) {
            listBtn[1].GetComponent<Image>().sprite = listSpriteSound[3];
        } else {
            listBtn[1].GetComponent<Image>().sprite = listSpriteSound[2];
        }
        ControllerSound.Instance.MuteMusic();
    }

    public void BtnMoreGame() {
        ControllerSound.Instance.Sound1(1);
        Application.OpenURL("market://search?q=pub:Ixrelin_Studio");
    }
}
