/*
 * Makes an item draggable while isMove is set, and lights child 1 of each empty slot while the
 * item is held. On release the item's child 0 is shown for 0.1 s. After that, isFinish decides the
 * outcome; a PosItems slot sets it on a successful drop. Placed items jump back to their start and
 * are hidden, and others glide back over one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class ProductItems : Singleton<ProductItems>
{

    private Vector3 posStart;
    public int idItems;
    public bool isMove;
    public bool isFinish;
    private bool isRun;
    void Start()
    {
        posStart = gameObject.transform.position;
    }
    private void Update()
    {
        if (isRun)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Lerp clamps its factor to 1, so a factor of 50 puts the item right on the pointer
            // every frame.
            transform.position = Vector3.Lerp(transform.position, new Vector2(pos.x, pos.y), 50);
        }



    }
    void OnMouseDown()
    {
        if (isMove)
        {
            Singleton<ControllerSound>.Instance.Sound2(6);
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
            for (int i = 0; i < Singleton<Products>.Instance.listItemShow.Length; i++)
            {
                if (Singleton<Products>.Instance.listItemShow[i].GetComponent<PosItems>().idItems == 100)
                {
                    Singleton<Products>.Instance.listItemShow[i].transform.GetChild(1).gameObject.SetActive(true);
                }
            }
        }

    }
    void OnMouseDrag()
    {
        if (isMove)
        {
            isRun = true;
        }
        else
        {
            isRun = false;
        }
    }
    void OnMouseUp()
    {
        isRun = false;
        if (isMove)
        {
            StartCoroutine(delayMouseUp());
            for (int i = 0; i < Singleton<Products>.Instance.listItemShow.Length; i++)
            {
                Singleton<Products>.Instance.listItemShow[i].transform.GetChild(1).gameObject.SetActive(false);
            }
        }




    }

    IEnumerator delayMouseUp()
    {
        isRun = false;
        transform.GetChild(0).gameObject.SetActive(true);
        // The wait gives a slot's OnTriggerEnter2D the chance to set or clear isFinish before it
        // is read.
        yield return new WaitForSeconds(0.1f);
        transform.GetChild(0).gameObject.SetActive(false);
        if (isFinish)
        {
            // A zero-length tween moves the item back at once, so it is at its start if it is
            // shown again.
            gameObject.transform.DOMove(posStart, 0f);
            gameObject.SetActive(false);
            isFinish = false;
        }
        else
        {
            StartCoroutine(Undo());
        }
    }
    IEnumerator Undo()
    {
        Singleton<ControllerSound>.Instance.Sound2(5);
        gameObject.transform.DOMove(posStart, 1f);
        yield return new WaitForSeconds(1);

        isMove = true;
    }
}
