/*
 * Drives the screen where a title sprite and item sprites are chosen. Lock state is kept in
 * PlayerPrefs under ProductsidLockTittle{i} and ProductsidItems{i}, where 1 means unlocked. Start
 * loads the saved title and the lock overlays. BtnTittle and BtnItems either apply an unlocked
 * choice or open the ads or buy popup. BtnOkBuy spends 100 coins, writes the unlock key for
 * idItemChoose under the type in idTypeChoose, then refreshes the overlays. BtnBack hides the
 * banner, shows a loading screen and loads MainGame two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
public class Products : Singleton<Products>
{
    public bool isProducts;
    [SerializeField] GameObject loading;
    [SerializeField] GameObject[] listBtnType;
    public int idTittle;
    [SerializeField] GameObject tittle;
    [SerializeField] GameObject items;
    [SerializeField] Transform Dia;
    public Sprite[] listSpriteItems;
    public Sprite[] listSpriteTittle;
    public GameObject[] listItemShow;
    [SerializeField] GameObject popupAds;
    [SerializeField] GameObject popupBuy;
    [SerializeField] GameObject[] listLockItems;
    [SerializeField] GameObject[] listLockTittle;
    public int idTypeChoose;
    public int idItemChoose;
    private void Start()
    {
        StartCoroutine(delayShowBanner());
        if (isProducts)
        {
            LoadTittle();
            LoadLock();
        }
    }
    IEnumerator delayShowBanner()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.ShowBanner();
    }
    
    void LoadTittle()
    {
        idTittle = PlayerPrefs.GetInt("ProductsidTittle", 0);
        tittle.GetComponent<SpriteRenderer>().sprite = listSpriteTittle[idTittle];
    }
    
    public void LoadLock()
    {
        // Eight title slots are checked, and slots 0 and 4 are forced unlocked here whatever their
        // saved value.
        for (int i = 0; i < 8; i++)
        {
            int numberLock = PlayerPrefs.GetInt("ProductsidLockTittle" + i, 0);
            if (numberLock == 0)
            {
                listLockTittle[i].SetActive(true);
            }
            else
            {
                listLockTittle[i].SetActive(false);
            }
            if (i == 0 || i == 4)
            {
                listLockTittle[i].SetActive(false);
            }
        }
        
        // Items 1 to 12 are checked, so listLockItems[0] keeps whatever state the scene gave it.
        for (int i = 1; i < 13; i++)
        {
            int numberLock = PlayerPrefs.GetInt("ProductsidItems" + i, 0);
            if (numberLock == 0)
            {
                listLockItems[i].SetActive(true);
            }
            else
            {
                listLockItems[i].SetActive(false);
            }
        }
    }
    public void BtnType(int id)
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        // idTypeChoose is what BtnOkBuy reads to pick the unlock key: buttons 0 and 1 set it to 1
        // and button 2 sets it to 0. Only the matching entry of listBtnType stays active.
        switch (id)
        {
            case 0:
                idTypeChoose = 1;
                listBtnType[0].SetActive(true);
                listBtnType[1].SetActive(false);
                listBtnType[2].SetActive(false);
                break;
            case 1:
                idTypeChoose = 1;
                listBtnType[0].SetActive(false);
                listBtnType[1].SetActive(true);
                listBtnType[2].SetActive(false);
                break;
            case 2:
                idTypeChoose = 0;
                listBtnType[0].SetActive(false);
                listBtnType[1].SetActive(false);
                listBtnType[2].SetActive(true);
                break;
        }
    }
    
    public void BtnItems(int id)
    {
        idItemChoose = id;
        Singleton<ControllerSound>.Instance.Sound1(1);
        int numberLock = PlayerPrefs.GetInt("ProductsidItems" + id, 0);
        // Items 0 and 4 are always treated as unlocked.
        if (id == 0 || id == 4)
        {
            numberLock = 1;
        }
        if (numberLock == 1)
        {
            // Any slot already holding this id is emptied first: it gets marker 100, its child 0
            // is hidden and the change is saved under PosItems{i}idItems. The item is then handed
            // out for placing again, so it sits in at most one slot.
            for (int i = 0; i < listItemShow.Length; i++)
            {
                if (listItemShow[i].GetComponent<PosItems>().idItems == id)
                {
                    listItemShow[i].GetComponent<PosItems>().idItems = 100;
                    listItemShow[i].transform.GetChild(0).gameObject.SetActive(false);
                    PlayerPrefs.SetInt("PosItems" + i + "idItems", 100);
                }
            }
            items.SetActive(true);
            items.GetComponent<SpriteRenderer>().sprite = listSpriteItems[id];
            items.GetComponent<ProductItems>().idItems = id;
        }
        else
        {
            // Locked items 1 and 5 to 8 offer an ad, while 2, 3 and 9 and above go to the buy
            // popup. For example, id 6 passes 6 > 4 and 6 < 9, so it gets ads.
            if (id < 2 || (id > 4 && id < 9))
            {
                ShowPopupAds();
            }
            else
            {
                ShowPopupBuy();
            }
        }
    }
    public void BtnTittle(int id)
    {
        // Only idItemChoose is set here. BtnOkBuy writes the title key only when idTypeChoose is
        // 0.
        idItemChoose = id;
        int numberLock = PlayerPrefs.GetInt("ProductsidLockTittle" + id, 0);
        if (id == 0)
        {
            numberLock = 1;
        }
        if (numberLock == 1)
        {
            Singleton<ControllerSound>.Instance.Sound1(13);
            idTittle = id;
            tittle.GetComponent<SpriteRenderer>().sprite = listSpriteTittle[idTittle];
            PlayerPrefs.SetInt("ProductsidTittle", idTittle);
        }
        else
        {
            // Locked titles 1 to 3 offer an ad, and 4 and above open the buy popup.
            if (id < 4)
            {
                ShowPopupAds();
            }
            else
            {
                ShowPopupBuy();
            }
        }
    }

    public void BtnBack()
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        StartCoroutine(delayPlay());
    }

    IEnumerator delayPlay()
    {
        GameManager.HideBanner();
        loading.SetActive(true);
        // Moves a saved main-game step counter from 5 to 6 on leaving this screen, leaving any
        // other value as it is.
        if (PlayerPrefs.GetInt("MainGameidFinishStep", 0) == 5)
        {
            PlayerPrefs.SetInt("MainGameidFinishStep", 6);
        }
        yield return new WaitForSeconds(2f);
        GameManager.ShowBanner();
        GameManager.ShowInterStitial();
        SceneManager.LoadScene("MainGame");
    }
    
    public void ShowPopupAds()
    {
        // The activeSelf check keeps repeated taps from restarting the pop-in tween.
        if (!popupAds.activeSelf)
        {
            popupAds.SetActive(true);
            popupAds.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
        }
    }

    public void BtnOkAds()
    {
        UnityAds.unityAds.ShowRewardedAd();
        Singleton<ControllerSound>.Instance.Sound1(1);
        // The zero-length scale tween still completes, so the popup is hidden on completion with
        // its scale already 0 for the next pop-in.
        popupAds.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(() =>
        {
            popupAds.SetActive(false);
        });
    }

    public void BtnNoAds()
    {
        popupAds.SetActive(false);
        // Resetting the scale to 0 lets the next ShowPopupAds grow the popup from nothing.
        popupAds.transform.DOScale(new Vector3(0, 0, 0), 0);
    }
    
    
    public void ShowPopupBuy()
    {
        if (!popupBuy.activeSelf)
        {
            // Opening the buy popup closes the ads popup, so only one of them shows at a time.
            popupAds.SetActive(false);
            popupBuy.SetActive(true);
            popupBuy.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.OutBack);
        }
    }

    public void BtnOkBuy()
    {
        // With fewer than 100 coins nothing happens and the popup stays open.
        if (Singleton<CoinManager>.Instance.numberCoin >= 100)
        {
            Singleton<CoinManager>.Instance.MinusCoin(100);
            Singleton<ControllerSound>.Instance.Sound1(1);
            popupBuy.transform.DOScale(new Vector3(0, 0, 0), 0).OnComplete(() =>
            {
                popupBuy.SetActive(false);
            });
            // Type 0 unlocks a title and type 1 an item, under the keys LoadLock reads.
            switch (Products.Instance.idTypeChoose)
            {
                case 0:
                    PlayerPrefs.SetInt("ProductsidLockTittle" + Products.Instance.idItemChoose, 1);
                    break;
                case 1:
                    PlayerPrefs.SetInt("ProductsidItems" + Products.Instance.idItemChoose, 1);
                    break;
            }
            Products.Instance.LoadLock();
        }
    }

    public void BtnNoBuy()
    {
        popupBuy.SetActive(false);
        popupBuy.transform.DOScale(new Vector3(0, 0, 0), 0);
    }
}
