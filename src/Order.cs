/*
 * Shows an order popup for a tapped customer with a random meat, seasoning, snack and drink. On
 * confirmation it saves the customer id and the items to PlayerPrefs and loads the MakeCake scene
 * after a loading delay. MainGame calls ShowPopup only for waiting customers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Order : Singleton<Order>
{
    public int idOrder;
    public int idMeat;
    public int idSeasoning;
    public int idSnack;
    public int idDrink;
    [SerializeField] GameObject shadow;
    [SerializeField] GameObject popup;
    [SerializeField] GameObject loading;
    [SerializeField] GameObject[] listItem;
    [SerializeField] Sprite[] listSpriteMeat;
    [SerializeField] Sprite[] listSpriteSeasoning;
    [SerializeField] Sprite[] listSpriteSnack;
    [SerializeField] Sprite[] listSpriteDrink;
    int isFinishCake;
    int idFinishCustomer;
    public GameObject[] listCustomer;
    void Start()
    {

    }
    public void ShowPopup(int id)
    {
        shadow.SetActive(true);
        popup.SetActive(true);
        popup.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBack);
        idOrder = id;
        InforOrder();
    }
    public void HidePopup()
    {
        // Scale snaps to 0 so the next ShowPopup grows the popup from nothing again.
        popup.transform.DOScale(new Vector3(0, 0, 0), 0).SetEase(Ease.OutBack);
        popup.SetActive(false);
        shadow.SetActive(false);
    }
    public void BtnExit()
    {
        HidePopup();
    }
    public void BtnOK()
    {
        // Saves the customer id under its own key alongside the item ids already written by
        // InforOrder.
        PlayerPrefs.SetInt("OrderidOrder", idOrder);
        HidePopup();
        StartCoroutine(delayLoadScenes());
    }
    public IEnumerator delayLoadScenes()
    {
        yield return new WaitForSeconds(1);
        loading.SetActive(true);
        GameManager.HideBanner();
        yield return new WaitForSeconds(2);
        GameManager.ShowBanner();
        GameManager.ShowInterStitial();
        SceneManager.LoadScene("MakeCake");
    }
    /// <summary>
    /// Random.Range with ints excludes the max, so meat, snack and drink are 0 to 5 and seasoning
    /// is 0 to 4; each sprite array needs at least that many entries. The ids are saved at once, so
    /// even a cancelled popup leaves the last shown order stored.
    /// </summary>
    void InforOrder()
    {
        idMeat = Random.Range(0, 6);
        idSeasoning = Random.Range(0, 5);
        idSnack = Random.Range(0, 6);
        idDrink = Random.Range(0, 6);
        listItem[0].GetComponent<Image>().sprite = listSpriteMeat[idMeat];
        listItem[1].GetComponent<Image>().sprite = listSpriteSeasoning[idSeasoning];
        listItem[2].GetComponent<Image>().sprite = listSpriteSnack[idSnack];
        listItem[3].GetComponent<Image>().sprite = listSpriteDrink[idDrink];
        // SetNativeSize resizes each Image to its new sprite's own pixel size.
        listItem[0].GetComponent<Image>().SetNativeSize();
        listItem[1].GetComponent<Image>().SetNativeSize();
        listItem[2].GetComponent<Image>().SetNativeSize();
        listItem[3].GetComponent<Image>().SetNativeSize();
        PlayerPrefs.SetInt("OrderidMeat", idMeat);
        PlayerPrefs.SetInt("OrderidSeasoning", idSeasoning);
        PlayerPrefs.SetInt("OrderidSnack", idSnack);
        PlayerPrefs.SetInt("OrderidDrink", idDrink);
    }
}
