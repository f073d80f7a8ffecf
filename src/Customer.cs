/*
 * Moves one customer between a start and an end point and keeps its progress in PlayerPrefs keys
 * suffixed with idCustomer. idStatus 0 means away, 1 walking in and 2 waiting; a waiting customer
 * shows child 0, and MainGame only opens an order for status 2. On load, an away customer walks
 * in, one mid-walk or waiting snaps to the end point, and one whose cake is finished walks back
 * out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
public class Customer : Singleton<Customer>
{
    public int idCustomer;
    public int idStatus;
    public int timeSpeed;
    public int timeStart;
    public int isFinishCake;
    [SerializeField] Transform posStart;
    [SerializeField] Transform posEnd;
    void Start()
    {
        StartCoroutine(delayLoad());
    }
    IEnumerator delayLoad()
    {
        // The wait gives MainGame's Start time to read idFinishStep first; customers appear only
        // from step 3 on.
        yield return new WaitForSeconds(0.1f);
        if(MainGame.Instance.idFinishStep >= 3)
        {
            LoadCustomer();
        }
    }
    public void LoadCustomer()
    {
        idStatus = PlayerPrefs.GetInt("CustomeridStatus" + idCustomer, 0);
        isFinishCake = PlayerPrefs.GetInt("MakeCakeisFinishCake" + idCustomer, 0);
        if(idStatus == 0)
        {
            Go();
        }
        else if(idStatus == 2 || idStatus == 1)
        {
            if(isFinishCake == 0)
            {
                idStatus = 2;
                PlayerPrefs.SetInt("CustomeridStatus" + idCustomer, idStatus);
                this.gameObject.transform.DOMove(posEnd.position, 0);
                this.gameObject.GetComponent<SkeletonAnimation>().AnimationName = "idle";
                this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
            }
            else if(isFinishCake == 1)
            {
                Back();
            }
        }
    }
    public void Go()
    {
        StartCoroutine(delayGo());
    }
    IEnumerator delayGo()
    {
        idStatus = 1;
        PlayerPrefs.SetInt("CustomeridStatus" + idCustomer, idStatus);
        this.gameObject.transform.DOMove(posEnd.position, timeSpeed);
        // Status turns to 2 half a second before arrival: with timeSpeed 4, that is after 3.5
        // seconds of a 4-second move.
        yield return new WaitForSeconds(timeSpeed - 0.5f);
        idStatus = 2;
        PlayerPrefs.SetInt("CustomeridStatus" + idCustomer, idStatus);
        this.gameObject.GetComponent<SkeletonAnimation>().AnimationName = "idle";
        this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
    }
    public void Back()
    {
        StartCoroutine(delayBack());
    }
    IEnumerator delayBack()
    {
        // Both keys are cleared at once, so reloading mid-exit treats the customer as away and
        // sends it in again.
        PlayerPrefs.SetInt("CustomeridStatus" + idCustomer, 0);
        PlayerPrefs.SetInt("MakeCakeisFinishCake" + idCustomer, 0);
        this.gameObject.transform.position = posEnd.position;
        this.gameObject.transform.GetChild(0).gameObject.SetActive(false);
        // Turns the sprite around to face the way out.
        this.gameObject.transform.localEulerAngles = new Vector3(0, 180, 0);
        this.gameObject.transform.DOMove(posStart.position, timeSpeed);
        yield return new WaitForSeconds(timeSpeed - 0.5f);
        idStatus = 0;
        this.gameObject.GetComponent<SkeletonAnimation>().AnimationName = "idle";
    }
}
