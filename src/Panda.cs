/*
 * Runs one toy-cleaning station. Tapping the panda enlarges it to the world origin and slides its
 * dish into view. Each scrub reported through CheckFinish fades the dirt sprite on child 1 until
 * it is gone. Show and delayFinish raise and then lower the sorting order of every child except
 * the last by 20, so the two stay paired. Once the dirt is fully transparent, isFinish blocks
 * further taps, a finish effect spawns, the panda returns to posStart and ToysBothManager is asked
 * to check overall completion.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Panda : MonoBehaviour {
    Vector3 posStart;
    bool isShow;
    public bool isClean;
    public bool isFinish;
    [SerializeField] GameObject dish;
    [SerializeField] Transform[] listPosDish;
    [SerializeField] GameObject shadow;
    [SerializeField] GameObject effectFinish;
    void Start()
    {
        // Captured once so the return tweens can bring the panda back to where the scene placed
        // it.
        posStart = gameObject.transform.localPosition;
    }
    private void OnMouseUp()
    {
        // isFinish keeps a finished panda from reopening, and isShow keeps a second Show from
        // stacking another +20 on the sorting orders.
        if (!isFinish)
        {
            if (!isShow)
                StartCoroutine(Show());
        }
    }

    IEnumerator Show()
    {
        Singleton<ControllerSound>.Instance.Sound1(3);
        isShow = true;
        shadow.SetActive(true);
        gameObject.transform.GetChild(2).gameObject.SetActive(false);
        // The last child is excluded, so its sorting order never changes.
        for (int i = 0; i < gameObject.transform.childCount - 1; i++)
        {
            SpriteRenderer myRenderer = gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
            myRenderer.sortingOrder = myRenderer.sortingOrder + 20;
        }
        gameObject.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBack);
        gameObject.transform.DOMove(new Vector3(0, 0, 0), 1);
        // The dish moves only after the 1-second scale and move tweens have run.
        yield return new WaitForSeconds(1);
        dish.transform.DOMove(listPosDish[1].position, 1);
        dish.transform.GetChild(3).gameObject.SetActive(true);
    }

    IEnumerator Hide()
    {
        gameObject.transform.DOScale(new Vector3(0.435f, 0.435f, 0.435f), 1).SetEase(Ease.OutBack);
        gameObject.transform.DOMove(posStart, 1);
        yield return new WaitForSeconds(1);
        shadow.SetActive(false);
        for (int i = 0; i < gameObject.transform.childCount - 1; i++)
        {
            SpriteRenderer myRenderer = gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
            myRenderer.sortingOrder = myRenderer.sortingOrder - 20;
        }
        dish.transform.DOMove(listPosDish[0].position, 1);
        dish.transform.GetChild(3).gameObject.SetActive(false);
        isShow = false;
    }
    public void CheckFinish()
    {
        // isClean acts as a cooldown. It is true for the 0.5 s after a scrub, so the repeated
        // calls from a continuous trigger contact count at most once per half second.
        if (isClean == false)
        {
            StartCoroutine(delayRepair());
        }
    }

    IEnumerator delayRepair()
    {
        if (gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color.a > 0)
        {
            isClean = true;
            yield return new WaitForSeconds(0.5f);
            isClean = false;
            // Starting from alpha 1, each scrub removes 0.1. About ten scrubs, spaced at least 0.5
            // s apart, clear the dirt: roughly five seconds of scrubbing.
            gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color -= new Color(0, 0, 0, 0.1f);
            if (gameObject.transform.GetChild(1).gameObject.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                isFinish = true;
                // Once alpha is at or below zero the check at the top fails, so later CheckFinish
                // calls do nothing.
                SmartPool.Spawn(effectFinish, gameObject.transform.position, Quaternion.identity);
                yield return new WaitForSeconds(1);
                StartCoroutine(delayFinish());
            }
        }
    }
    IEnumerator delayFinish()
    {
        Singleton<ControllerSound>.Instance.Sound3(14);
        gameObject.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 1).SetEase(Ease.OutBack);
        gameObject.transform.DOMove(posStart, 1);
        yield return new WaitForSeconds(0.5f);
        dish.transform.DOMove(listPosDish[0].position, 1);
        dish.transform.GetChild(3).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        shadow.SetActive(false);
        // Undoes the +20 applied in Show, returning the sorting orders to their scene values.
        for (int i = 0; i < gameObject.transform.childCount - 1; i++)
        {
            SpriteRenderer myRenderer = gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
            myRenderer.sortingOrder = myRenderer.sortingOrder - 20;
        }
        isShow = false;
        yield return new WaitForSeconds(0.5f);
        ToysBothManager.Instance.CheckFinish();
    }
}
