/*
 * Runs the robot repair station. Tapping the robot enlarges it to the world origin and brings its
 * dish in. RobotItems reports each fitted part through CheckFinish, and the third report marks the
 * robot finished and plays a sound. It then returns the robot to posStart, lowers the sorting
 * orders raised in Show and asks ToysBothManager to check overall completion. ShowError switches
 * the highlight on still-missing parts on and off while an item is being dragged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Robot : Singleton<Robot>
{
    Vector3 posStart;
    /// <summary>
    /// Guards against a second Show stacking another +20 on the sorting orders.
    /// </summary>
    bool isShow;
    public int numberFinishItems;
    public bool isFinish;
    public bool isShowError;
    [SerializeField] GameObject dish;
    [SerializeField] Transform[] listPosDish;
    [SerializeField] GameObject shadow;
    void Start()
    {
        posStart = gameObject.transform.localPosition;
    }

    private void OnMouseUp()
    {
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
        // Child 4 is hidden when the robot opens, and delayFinish does not turn it back on.
        gameObject.transform.GetChild(4).gameObject.SetActive(false);
        // Every child except the last gets +20 here, and delayFinish subtracts the same amount.
        for (int i = 0; i < gameObject.transform.childCount - 1; i++)
        {
            SpriteRenderer myRenderer = gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>();
            myRenderer.sortingOrder = myRenderer.sortingOrder + 20;
        }
        gameObject.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBack);
        gameObject.transform.DOMove(new Vector3(0, 0, 0), 1);
        yield return new WaitForSeconds(1);
        dish.transform.DOMove(listPosDish[1].position, 1);
        dish.transform.GetChild(1).gameObject.SetActive(true);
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
        dish.transform.GetChild(1).gameObject.SetActive(false);
        isShow = false;
    }

    public void ShowError()
    {
        if (isShowError == true)
        {
            // Children 1 to childCount-2 are checked, and those whose alpha is not exactly 1 are
            // shown with their Animator running. RobotItems sets a fitted part's alpha to 1, so
            // fitted parts are left alone.
            for (int i = 1; i < gameObject.transform.childCount - 1; i++)
            {
                print(gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color.a);
                if (gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color.a != 1)
                {
                    gameObject.transform.GetChild(i).gameObject.SetActive(true);
                    gameObject.transform.GetChild(i).gameObject.GetComponent<Animator>().enabled = true;
                }
            }
        }
        else
        {
            // On release, the same not-opaque children are hidden and their Animators stopped.
            for (int i = 1; i < gameObject.transform.childCount - 1; i++)
            {
                if (gameObject.transform.GetChild(i).GetComponent<SpriteRenderer>().color.a != 1)
                {
                    gameObject.transform.GetChild(i).gameObject.SetActive(false);
                    gameObject.transform.GetChild(i).gameObject.GetComponent<Animator>().enabled = false;
                }
            }
        }
    }


    public void CheckFinish()
    {
        numberFinishItems++;
        // The equality test means only the third call finishes the robot. A fourth or later call
        // just increments the count without effect.
        if (numberFinishItems == 3)
        {
            Singleton<ControllerSound>.Instance.Sound3(14);
            isFinish = true;
            StartCoroutine(delayFinish());
        }
    }

    IEnumerator delayFinish()
    {
        gameObject.transform.DOScale(new Vector3(0.435f, 0.435f, 0.435f), 1).SetEase(Ease.OutBack);
        gameObject.transform.DOMove(posStart, 1);
        yield return new WaitForSeconds(0.5f);
        dish.transform.DOMove(listPosDish[0].position, 1);
        dish.transform.GetChild(1).gameObject.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        shadow.SetActive(false);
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
