/*
 * When the shop is not yet clean, picks one of two cleaning tasks, fills its items with distinct
 * random sprites and counts cleaned items until all are done. Task 0 uses the water list and the
 * broom; task 1 uses the trash list and the vacuum. On completion it saves the clean flag (1 done,
 * 2 not done), returns the tool and shows a done popup. That popup's button unlocks step 1 of
 * MainGame and reloads its arrows.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CleanManager : Singleton<CleanManager>
{
    [SerializeField] GameObject broom;
    [SerializeField] GameObject vacuum;
    [SerializeField] GameObject[] listClean;
    [SerializeField] GameObject[] listWater;
    [SerializeField] GameObject[] listTrash;
    [SerializeField] Sprite[] listSpriteWater;
    [SerializeField] Sprite[] listSpriteTrash;
    public int idClean;
    public int numberStep;
    public bool isClean;
    [SerializeField] GameObject shadownUI;
    [SerializeField] GameObject popupDone;
    [SerializeField] GameObject errorToys;
    // Start is called before the first frame update
    void Start()
    {
        int isClean = PlayerPrefs.GetInt("isClean", 2);
        if(isClean == 1)
        {
            this.isClean = true;
        }
        else if(isClean == 2)
        {
            this.isClean = false;
        }
        if(this.isClean == false)
        {
            LoadClean();
        }
    }

    void LoadClean()
    {
        // This is the integer overload with an exclusive max, so idClean is 0 or 1.
        idClean = Random.RandomRange(0, 2);
        listClean[idClean].SetActive(true);
        // listTemp collects the sprite indexes already used; each Dequy call appends one new
        // index, so after i+1 calls listTemp[i] is the latest one.
        List<int> listTemp = new List<int>();
        if (idClean == 0)
        {
            for (int i = 0; i < listWater.Length; i++)
            {
                Dequy(listTemp, listSpriteWater.Length);
                listWater[i].GetComponent<SpriteRenderer>().sprite = listSpriteWater[listTemp[i]];
            }
        }
        else
        {
            for (int i = 0; i < listTrash.Length; i++)
            {
                Dequy(listTemp, listSpriteTrash.Length);
                listTrash[i].GetComponent<SpriteRenderer>().sprite = listSpriteTrash[listTemp[i]];
            }
        }
    }
    /// <summary>
    /// Retries random picks until one is not already in listId, then appends it; this needs
    /// maxValue to exceed the list's count, or no unused value remains.
    /// </summary>
    void Dequy(List<int> listId, int maxValue)
    {
        int idTemp = Random.Range(0, maxValue);
        if (!listId.Contains(idTemp))
        {
            listId.Add(idTemp);
        }
        else
        {
            Dequy(listId, maxValue);
        }
    }
    /// <summary>
    /// Each call counts one cleaned item; finishing fires only when the count equals the chosen
    /// list's length exactly.
    /// </summary>
    public void AddNumberStepp()
    {
        numberStep++;
        if(idClean == 0)
        {
            if(numberStep == listWater.Length)
            {
                isClean = true;
                broom.GetComponent<Broom>().Undo();
                listClean[0].SetActive(false);
                PlayerPrefs.SetInt("isClean", isClean ? 1 : 2);
                shadownUI.SetActive(true);
                popupDone.SetActive(true);
                popupDone.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBack);
                ControllerSound.Instance.Sound2(12);
            }
        }
        else
        {
            if(numberStep == listTrash.Length)
            {
                isClean = true;
                vacuum.GetComponent<Broom>().Undo();
                listClean[1].SetActive(false);
                PlayerPrefs.SetInt("isClean", isClean ? 1 : 2);
                shadownUI.SetActive(true);
                popupDone.SetActive(true);
                popupDone.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBack);
                ControllerSound.Instance.Sound2(12);
            }
        }
    }
    public void BtnDone()
    {
        ControllerSound.Instance.Sound1(1);
        popupDone.transform.DOScale(new Vector3(0, 0, 0), 0).SetEase(Ease.OutBack);
        popupDone.SetActive(false);
        shadownUI.SetActive(false);
        // Only moves progress from 0 to 1, so a later step already reached is kept.
        if(PlayerPrefs.GetInt("MainGameidFinishStep", 0) == 0)
        {
            PlayerPrefs.SetInt("MainGameidFinishStep", 1);
        }
        MainGame.Instance.Load();
    }
}
