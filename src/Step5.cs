/*
 * Runs the burger-filling step, where the player picks a meat, a seasoning and a snack. Each pick
 * is laid on the burger and checked against the saved order. Meat is limited by stock counts read
 * from the Step4 keys, while seasonings and snacks past index 0 need an unlock flag, or else an ad
 * popup opens. Each match lights the tick child of the matching order icon. CheckFinish reads
 * those three ticks, and when all are lit it saves the stock to Step4b keys and tells MakeCake the
 * step is done.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Step5 : Singleton<Step5>
{
    /// <summary>
    /// Stock of each meat, shown in the matching text; LoadText reloads it from saved values, and
    /// it is written only to the Step4b keys in CheckFinish.
    /// </summary>
    private int numberItem0;
    private int numberItem1;
    private int numberItem2;
    private int numberItem3;
    private int numberItem4;
    private int numberItem5;
    [SerializeField] private Text txtNumberItem0;
    [SerializeField] private Text txtNumberItem1;
    [SerializeField] private Text txtNumberItem2;
    [SerializeField] private Text txtNumberItem3;
    [SerializeField] private Text txtNumberItem4;
    [SerializeField] private Text txtNumberItem5;


    //Order
    public int idMeat;
    public int idSeasoning;
    public int idSnack;
    /// <summary>
    /// The current pick of each kind, compared with the order ids above when it is made.
    /// </summary>
    public int idMeatNow;
    public int idSeasoningNow;
    public int idSnackNow;
    /// <summary>
    /// Three order icons for meat, seasoning and snack; child 0 of each is the tick that
    /// CheckFinish reads.
    /// </summary>
    [SerializeField] private GameObject[] iconOrder;
    [SerializeField] private Sprite[] listIconOrderMeat;
    [SerializeField] private Sprite[] listIconOrderSeasoning;
    [SerializeField] private Sprite[] listIconOrderSnack;



    //Items
    [SerializeField] private GameObject[] listIconItems;
    /// <summary>
    /// Burger layers: 1 is meat, 2 seasoning, 3 snack and 4 the finished burger; index 0 is never
    /// toggled here.
    /// </summary>
    [SerializeField] private GameObject[] listBurger;
    [SerializeField] private Sprite[] listSpriteMeat;
    [SerializeField] private Sprite[] listSpriteSeasoning;
    [SerializeField] private Sprite[] listSpriteSnack;


    [SerializeField] private GameObject effectFinish;

    //PopupAds
    [SerializeField] private GameObject popupAds;
    /// <summary>
    /// Lock overlays per item; index 0 is never used, as item 0 of each kind is always free.
    /// </summary>
    [SerializeField] private GameObject[] listLockSeasoning;
    [SerializeField] private GameObject[] listLockSnack;
    /// <summary>
    /// Records which locked item opened the ad popup, with type 0 for seasoning and 1 for snack,
    /// plus its id; both are set before the lock test.
    /// </summary>
    public int idTypeChoose;
    public int idItemChoose;

    void Start()
    {
        Load();
    }
    /// <summary>
    /// Order ids default to 0 when not saved and index the icon sprites, so each must be below its
    /// array's length.
    /// </summary>
    public void Load()
    {
        LoadLock();
        LoadText();
        idMeat = PlayerPrefs.GetInt("OrderidMeat");
        idSeasoning = PlayerPrefs.GetInt("OrderidSeasoning");
        idSnack = PlayerPrefs.GetInt("OrderidSnack");
        iconOrder[0].GetComponent<Image>().sprite = listIconOrderMeat[idMeat];
        iconOrder[1].GetComponent<Image>().sprite = listIconOrderSeasoning[idSeasoning];
        iconOrder[2].GetComponent<Image>().sprite = listIconOrderSnack[idSnack];
        // Hiding the layers and ticks resets the step, so CheckFinish cannot pass on picks from an
        // earlier visit.
        listBurger[1].SetActive(false);
        listBurger[2].SetActive(false);
        listBurger[3].SetActive(false);
        listBurger[4].SetActive(false);
        iconOrder[0].transform.GetChild(0).gameObject.SetActive(false);
        iconOrder[1].transform.GetChild(0).gameObject.SetActive(false);
        iconOrder[2].transform.GetChild(0).gameObject.SetActive(false);
    }
    public void LoadLock()
    {
        // Seasonings 1–4 and snacks 1–5 show their lock when the flag is 0 or was never saved; any
        // other value hides it.
        for (int i = 1; i < 5; i++)
        {
            int numberLock = PlayerPrefs.GetInt("MakeCakeidLockSeasoning" + i, 0);
            if (numberLock == 0)
            {
                listLockSeasoning[i].SetActive(true);
            }
            else
            {
                listLockSeasoning[i].SetActive(false);

            }

        }
        for (int i = 1; i < 6; i++)
        {
            int numberLock = PlayerPrefs.GetInt("MakeCakeidLockSnack" + i, 0);
            if (numberLock == 0)
            {
                listLockSnack[i].SetActive(true);
            }
            else
            {

                listLockSnack[i].SetActive(false);
            }

        }
        // The meat stock is not touched here, so a refresh from UnityAds after a rewarded ad keeps
        // the stock that LoadText loaded.

    }
    /// <summary>
    /// Reads each meat's stock, 0 if never saved, and shows it; every call drops any counts not yet
    /// saved.
    /// </summary>
    private void LoadText()
    {
        numberItem0 = PlayerPrefs.GetInt("Step4" + 0, 0);
        numberItem1 = PlayerPrefs.GetInt("Step4" + 1, 0);
        numberItem2 = PlayerPrefs.GetInt("Step4" + 2, 0);
        numberItem3 = PlayerPrefs.GetInt("Step4" + 3, 0);
        numberItem4 = PlayerPrefs.GetInt("Step4" + 4, 0);
        numberItem5 = PlayerPrefs.GetInt("Step4" + 5, 0);
        txtNumberItem0.text = "" + numberItem0;
        txtNumberItem1.text = "" + numberItem1;
        txtNumberItem2.text = "" + numberItem2;
        txtNumberItem3.text = "" + numberItem3;
        txtNumberItem4.text = "" + numberItem4;
        txtNumberItem5.text = "" + numberItem5;
    }
    /// <summary>
    /// Shows one of the three item panels; ids other than 0–2 only play the sound.
    /// </summary>
    public void BtnListItem(int id)
    {
        Singleton<ControllerSound>.Instance.Sound1(1);
        switch (id)
        {
            case 0:
                listIconItems[0].SetActive(true);
                listIconItems[1].SetActive(false);
                listIconItems[2].SetActive(false);
                break;
            case 1:
                listIconItems[0].SetActive(false);
                listIconItems[1].SetActive(true);
                listIconItems[2].SetActive(false);
                break;
            case 2:
                listIconItems[0].SetActive(false);
                listIconItems[1].SetActive(false);
                listIconItems[2].SetActive(true);
                break;
        }
    }
    /// <summary>
    /// A meat pick counts only when its stock is above 0. LoadText runs first, so the counts return
    /// to the saved stock and one is taken from the picked meat. With 3 of meat 0 saved, picking it
    /// twice leaves 2 both times, since a new pick replaces the old one.
    /// </summary>
    public void BtnMeat(int id)
    {
        Singleton<ControllerSound>.Instance.Sound1(2);
        bool check = false;
        switch (id)
        {
            case 0:
                // The test uses the count before reloading: with 1 of meat 0 saved, a second pick
                // of it fails until a pick of another meat reloads it to 1.
                if (numberItem0 > 0)
                {
                    LoadText();
                    check = true;
                    numberItem0--;
                    txtNumberItem0.text = "" + numberItem0;
                }
                else
                {
                    check = false;
                }
                break;
            case 1:
                if (numberItem1 > 0)
                {
                    LoadText();
                    check = true;
                    numberItem1--;
                    txtNumberItem1.text = "" + numberItem1;
                }
                else
                {
                    check = false;
                }
                break;
            case 2:
                if (numberItem2 > 0)
                {
                    LoadText();
                    check = true;
                    numberItem2--;
                    txtNumberItem2.text = "" + numberItem2;
                }
                else
                {
                    check = false;
                }
                break;
            case 3:
                if (numberItem3 > 0)
                {
                    LoadText();
                    check = true;
                    numberItem3--;
                    txtNumberItem3.text = "" + numberItem3;
                }
                else
                {
                    check = false;
                }
                break;
            case 4:
                if (numberItem4 > 0)
                {
                    LoadText();
                    check = true;
                    numberItem4--;
                    txtNumberItem4.text = "" + numberItem4;
                }
                else
                {
                    check = false;
                }
                break;
            case 5:
                if (numberItem5 > 0)
                {
                    LoadText();
                    check = true;
                    numberItem5--;
                    txtNumberItem5.text = "" + numberItem5;
                }
                else
                {
                    check = false;
                }
                break;

        }
        // Only a pick with stock changes the burger; an empty one leaves the layer and tick as
        // they were.
        if (check)
        {

            idMeatNow = id;
            listBurger[1].SetActive(true);
            listBurger[1].GetComponent<SpriteRenderer>().sprite = listSpriteMeat[id];
            if (idMeatNow == idMeat)
            {
                iconOrder[0].transform.GetChild(0).gameObject.SetActive(true);
                Singleton<ControllerSound>.Instance.Sound2(8);
            }
            else
            {
                iconOrder[0].transform.GetChild(0).gameObject.SetActive(false);
            }
            SmartPool.Spawn(effectFinish, listBurger[1].transform.position, Quaternion.identity);
            CheckFinish();
        }
    }
    public void BtnSeasoning(int id)
    {
        idTypeChoose = 0;
        idItemChoose = id;
        // Id 0 is always free, and any other id needs its saved flag to be exactly 1; otherwise
        // the ad popup opens and nothing is laid.
        int numberLock = PlayerPrefs.GetInt("MakeCakeidLockSeasoning" + id, 0);
        if (id == 0)
        {
            numberLock = 1;
        }
        if (numberLock == 1)
        {
            Singleton<ControllerSound>.Instance.Sound1(2);
            idSeasoningNow = id;
            listBurger[2].SetActive(true);
            listBurger[2].GetComponent<SpriteRenderer>().sprite = listSpriteSeasoning[id];
            if (idSeasoningNow == idSeasoning)
            {
                iconOrder[1].transform.GetChild(0).gameObject.SetActive(true);
                Singleton<ControllerSound>.Instance.Sound2(8);
            }
            else
            {
                iconOrder[1].transform.GetChild(0).gameObject.SetActive(false);
            }
            SmartPool.Spawn(effectFinish, listBurger[2].transform.position, Quaternion.identity);
            CheckFinish();
        }
        else
        {
            ShowPopupAds();
        }
    }
    public void BtnSnack(int id)
    {
        idTypeChoose = 1;
        idItemChoose = id;
        int numberLock = PlayerPrefs.GetInt("MakeCakeidLockSnack" + id, 0);
        if (id == 0)
        {
            numberLock = 1;
        }
        if (numberLock == 1)
        {
            Singleton<ControllerSound>.Instance.Sound1(2);
            idSnackNow = id;
            listBurger[3].SetActive(true);
            listBurger[3].GetComponent<SpriteRenderer>().sprite = listSpriteSnack[id];
            if (idSnackNow == idSnack)
            {
                Singleton<ControllerSound>.Instance.Sound2(8);
                iconOrder[2].transform.GetChild(0).gameObject.SetActive(true);
            }
            else
            {
                iconOrder[2].transform.GetChild(0).gameObject.SetActive(false);

            }
            SmartPool.Spawn(effectFinish, listBurger[3].transform.position, Quaternion.identity);
            CheckFinish();
        }
        else
        {
            ShowPopupAds();
        }
    }
    /// <summary>
    /// The three ticks are the only record of a correct burger, so a later wrong pick that clears
    /// one also hides MakeCake's next button.
    /// </summary>
    private void CheckFinish()
    {
        if (iconOrder[0].transform.GetChild(0).gameObject.activeSelf == true &&
          iconOrder[1].transform.GetChild(0).gameObject.activeSelf == true &&
          iconOrder[2].transform.GetChild(0).gameObject.activeSelf == true)
        {
            // The stock left after this step is saved under separate Step4b keys, and the Step4
            // keys this step reads stay unchanged.
            PlayerPrefs.SetInt("Step4b" + 0, numberItem0);
            PlayerPrefs.SetInt("Step4b" + 1, numberItem1);
            PlayerPrefs.SetInt("Step4b" + 2, numberItem2);
            PlayerPrefs.SetInt("Step4b" + 3, numberItem3);
            PlayerPrefs.SetInt("Step4b" + 4, numberItem4);
            PlayerPrefs.SetInt("Step4b" + 5, numberItem5);
            listBurger[4].SetActive(true);
            SmartPool.Spawn(effectFinish, listBurger[4].transform.position, Quaternion.identity);
            Singleton<MakeCake>.Instance.AddStep5();
            Singleton<ControllerSound>.Instance.Sound2(13);
        }
        else
        {
            Singleton<MakeCake>.Instance.btnNext.SetActive(false);
        }
    }
    public void ShowPopupAds()
    {
        // Opening is skipped while the popup is already up, so repeated taps on locked items start
        // no new tween. It grows to full size from the scale a close button left, which is zero
        // after either of them.
        if (!popupAds.activeSelf)
        {
            popupAds.SetActive(true);
            popupAds.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutBack);
        }
    }
    public void BtnOkAds()
    {
        UnityAds.unityAds.ShowRewardedAd();
        Singleton<ControllerSound>.Instance.Sound1(1);
        // A zero-length tween sets the scale to 0 so the next opening grows from nothing; the
        // popup is hidden once that tween completes.
        popupAds.transform.DOScale(new Vector3(0f, 0f, 0f), 0f).OnComplete(() =>
        {
            popupAds.SetActive(false);

        });
    }
    public void BtnNoAds()
    {
        popupAds.SetActive(false);
        popupAds.transform.DOScale(new Vector3(0f, 0f, 0f), 0f);
    }
}
