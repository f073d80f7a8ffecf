/*
 * Fills a loading bar over loaddingTime seconds, then loads the named level, shows an interstitial
 * and bumps a static counter that persists across scenes.
 */
using UnityEngine;
using UnityEngine.UI;
public class Loadding : MonoBehaviour
{
    public float loaddingTime;
    public Image loaddingBar;
    public string NameLoadLevel;

    public static int index;
    void Start()
    {
        loaddingBar.fillAmount = 0;

    }

    // Update is called once per frame
    void Update()
    {
        if (loaddingBar.fillAmount <= 1)
        {
            // Adds 1/loaddingTime per second; with loaddingTime 2, the bar is full after about 2
            // seconds.
            loaddingBar.fillAmount += 1 / loaddingTime * Time.deltaTime;
        }
        if (loaddingBar.fillAmount == 1)
        {
            index++;
            Application.LoadLevel(NameLoadLevel);
            GameManager.ShowInterStitial();
        }
    }
}
