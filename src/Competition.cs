using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Competition scene: leaving it counts as finishing step 4 and goes back to MainGame.
/// </summary>
public class Competition : MonoBehaviour
{
    [SerializeField] GameObject loading;

    void Start()
    {
        StartCoroutine(delayShowBanner());
    }

    IEnumerator delayShowBanner()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.ShowBanner();
    }

    public void BtnBack()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        StartCoroutine(delayPlay());
    }

    /// <summary>
    /// Moves a saved step of exactly 4 on to 5, so the shelf opens; other step values stay.
    /// </summary>
    IEnumerator delayPlay()
    {
        GameManager.HideBanner();
        loading.SetActive(true);
        if (PlayerPrefs.GetInt("MainGameidFinishStep", 0) == 4)
        {
            PlayerPrefs.SetInt("MainGameidFinishStep", 5);
        }
        yield return new WaitForSeconds(2f);
        GameManager.ShowBanner();
        GameManager.ShowInterStitial();
        SceneManager.LoadScene("MainGame");
    }
}
