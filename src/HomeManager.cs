/*
 * Runs the title screen: it shows a banner, loops a decorative motor between two points, resets
 * saved progress and sets the music button's sprite. Play hides effects, shows a loading screen,
 * and after two seconds shows an interstitial and loads MainGame. The music sprite is chosen from
 * isMuteAll before MuteAll toggles it, so sprite 0 means sound on and sprite 1 sound off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class HomeManager : Singleton<HomeManager>
{
    bool isMusic;
    [SerializeField] GameObject loading;
    [SerializeField] GameObject btnMusic;
    [SerializeField] Sprite[] listSpriteMusic;
    [SerializeField] GameObject[] listEffect;

    [SerializeField] GameObject motor;
    [SerializeField] Transform[] listPosMotor;
    void Start()
    {
        StartCoroutine(delayShowBanner());
        MoveMotor();
        LoadGame();
        LoadBtnSound();
    }
    IEnumerator delayShowBanner()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.ShowBanner();
    }
    void LoadGame()
    {
        int numberCoin = PlayerPrefs.GetInt("numberCoin", 100);
        // Every visit to this scene wipes all saved progress; only the coin balance is read first
        // and written back.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("numberCoin", numberCoin);
    }
    void LoadBtnSound()
    {
        if (ControllerSound.Instance.isMuteAll == 0)
        {
            btnMusic.GetComponent<Image>().sprite = listSpriteMusic[0];
        }
        else
        {
            btnMusic.GetComponent<Image>().sprite = listSpriteMusic[1];
        }
    }
    public void BtnPlay()
    {
        ControllerSound.Instance.Sound1(1);
        StartCoroutine(delayPlay());
    }
    IEnumerator delayPlay()
    {
        for (int i = 0; i < listEffect.Length; i++)
        {
            listEffect[i].SetActive(false);
        }
        loading.SetActive(true);
        PlayerPrefs.SetInt("ToysBothManagerisFinish", 0);
        GameManager.HideBanner();
        // Two seconds of loading screen run before the interstitial and the scene switch.
        yield return new WaitForSeconds(2);
        GameManager.ShowInterStitial();
        SceneManager.LoadScene("MainGame");
        GameManager.ShowBanner();
    }
    public void BtnMusic()
    {
        if (ControllerSound.Instance.isMuteAll == 0)
        {
            print("Off");
            isMusic = true;
            btnMusic.GetComponent<Image>().sprite = listSpriteMusic[1];
        }
        else
        {
            print("On");
            isMusic = false;
            btnMusic.GetComponent<Image>().sprite = listSpriteMusic[0];
        }
        ControllerSound.Instance.MuteAll();
    }

    public void MoreGame()
    {
        ControllerSound.Instance.Sound1(1);
        Application.OpenURL("market://search?q=pub:Example_Games");
    }
    void MoveMotor()
    {
        motor.transform.localEulerAngles = new Vector3(0, 0, 0);
        // Faces right and moves to point 1 over 8 seconds, then turns 180 degrees and returns to
        // point 0 over 8 seconds. It then starts again from the completion callback, so the loop
        // repeats for as long as the tweens run.
        motor.transform.DOMove(listPosMotor[1].position, 8).OnComplete(
            delegate
            {
                motor.transform.localEulerAngles = new Vector3(0, 180, 0);
                motor.transform.DOMove(listPosMotor[0].position, 8).OnComplete(
                    delegate
                    {
                        MoveMotor();
                    }
                );
            }
        );
    }
}
