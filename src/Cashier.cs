using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Wardrobe scene: picks a type (0 hat, 1 T-shirt, 2 short dress, 3 long dress, 4 fruit) and an
/// item of it for the character. Item 0 of each type is free; the others are unlocked by a
/// rewarded ad, saved as "MainCharacteridLock" + type + item = 1.
/// </summary>
public class Cashier : Singleton<Cashier>
{
    [SerializeField] GameObject loading;
    [SerializeField] GameObject[] listType;
    [SerializeField] GameObject[] listLockHat;
    [SerializeField] GameObject[] listLockTShirt;
    [SerializeField] GameObject[] listLockShortDress;
    [SerializeField] GameObject[] listLockLongDress;
    [SerializeField] GameObject[] listLockFruit;
    public int idTypeChoose;
    public int idItemChoose;
    // The key names of the types, in idTypeChoose order.
    readonly string[] listNameType = { "Hat", "TShirt", "ShortDress", "LongDress", "Fruit" };

    void Start()
    {
        StartCoroutine(delayShowBanner());
        LoadLock();
    }

    IEnumerator delayShowBanner()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.ShowBanner();
    }

    public void LoadLock()
    {
        GameObject[][] listLock = { listLockHat, listLockTShirt, listLockShortDress, listLockLongDress, listLockFruit };
        for (int type = 0; type < listLock.Length; type++)
        {
            for (int i = 1; i < listLock[type].Length; i++)
            {
                int numberLock = PlayerPrefs.GetInt("MainCharacteridLock" + listNameType[type] + i, 0);
                listLock[type][i].SetActive(numberLock == 0);
            }
        }
    }

    public void BtnType(int id)
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        idTypeChoose = id;
        for (int i = 0; i < listType.Length; i++)
        {
            listType[i].SetActive(i == id);
        }
    }

    /// <summary>
    /// A free or unlocked item dresses the character; a T-shirt or a short dress takes the long
    /// dress off (-1), so that MainCharacter shows them. A locked item asks for the rewarded ad.
    /// </summary>
    public void BtnItem(int id)
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        idItemChoose = id;
        int numberLock = PlayerPrefs.GetInt("MainCharacteridLock" + listNameType[idTypeChoose] + id, 0);
        if (id == 0 || numberLock == 1)
        {
            PlayerPrefs.SetInt("MainCharacterid" + listNameType[idTypeChoose], id);
            if (idTypeChoose == 1 || idTypeChoose == 2)
            {
                PlayerPrefs.SetInt("MainCharacteridLongDress", -1);
            }
        }
        else
        {
            UnityAds.unityAds.ShowRewardedAd();
        }
    }

    public void BtnBack()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        StartCoroutine(delayPlay());
    }

    /// <summary>
    /// Moves a saved step of exactly 2 on to 3, so customers start to come; other step values stay.
    /// </summary>
    IEnumerator delayPlay()
    {
        GameManager.HideBanner();
        loading.SetActive(true);
        if (PlayerPrefs.GetInt("MainGameidFinishStep", 0) == 2)
        {
            PlayerPrefs.SetInt("MainGameidFinishStep", 3);
        }
        yield return new WaitForSeconds(2f);
        GameManager.ShowBanner();
        GameManager.ShowInterStitial();
        SceneManager.LoadScene("MainGame");
    }
}
