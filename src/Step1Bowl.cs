/*
 * Takes ingredients dropped into the step-1 bowl. Each drop hides the item, plays the matching
 * animation for two seconds, shows the matching bowl contents, reports to MakeCake.AddStep1 and
 * may tick the item off. Items 0, 1 and 4 are given back once, so each goes in twice. LoadStep1
 * resets all of this when Back returns to step 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Step1Bowl : Singleton<Step1Bowl> {
    [SerializeField]
    private Transform posStop;

    [SerializeField]
    private GameObject[] listAnim;

    [SerializeField]
    private GameObject[] listItems;

    [SerializeField]
    private GameObject[] listItemsInBowl;

    [SerializeField]
    private GameObject effectFinish;

    [SerializeField]
    private GameObject[] listTick;

    /// <summary>
    /// Records whether items 0, 4 and 1 have already been given back; each goes from 0 to 1 at
    /// most.
    /// </summary>
    private int numberEgg;
    private int numberCheese;
    private int numberFlour;

    public void LoadStep1() {
        for (int i = 0; i < listItems.Length; i++) {
            listItems[i].SetActive(true);
            listItems[i].GetComponent<Step1Item>().isMove = false;
        }
        for (int i = 0; i < listItemsInBowl.Length; i++) {
            listItemsInBowl[i].SetActive(false);
        }
        for (int i = 0; i < listTick.Length; i++) {
            listTick[i].SetActive(false);
        }
        numberEgg = 0;
        numberCheese = 0;
        numberFlour = 0;
    }

    private void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag.Equals("items")) {
            // Any object tagged items that enters starts its own coroutine, and its idItem indexes
            // listAnim, listTick and the bowl's children.
            StartCoroutine(delayUndo(coll.gameObject, coll.gameObject.GetComponent<Step1Item>().idItem));
        }
    }

    IEnumerator delayUndo(GameObject obj, int id) {
        obj.GetComponent<Step1Item>().isMove = true;
        obj.GetComponent<Step1Item>().isRun = false;
        // isMove is set first, so Undo tweens the item toward posStart and deactivates it instead
        // of playing the return sound.
        obj.GetComponent<Step1Item>().Undo();
        obj.SetActive(false);
        listAnim[id].SetActive(true);
        yield return new WaitForSeconds(2);
        listAnim[id].SetActive(false);
        // The bowl's child number id holds the contents for item id, so the child order must
        // follow the item ids.
        this.gameObject.transform.GetChild(id).gameObject.SetActive(true);
        SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
        MakeCake.Instance.AddStep1();
        ControllerSound.Instance.Sound2(13);
        switch (id) {
            case 0:
                // For items 0, 1 and 4 the tick shows only on the second drop. On the first egg
                // drop numberEgg is 0, so there is no tick, and it becomes 1 below. On the second
                // drop the tick shows and the egg stays hidden.
                if (id == 0 && numberEgg == 1) {
                    listTick[0].SetActive(true);
                }
                break;
            case 1:
                if (id == 1 && numberFlour == 1) {
                    listTick[1].SetActive(true);
                }
                break;
            case 2:
                listTick[id].SetActive(true);
                break;
            case 3:
                listTick[id].SetActive(true);
                break;
            case 4:
                if (id == 4 && numberCheese == 1) {
                    listTick[4].SetActive(true);
                }
                break;
        }
        yield return new WaitForSeconds(1);
        // One second later, the first drop of item 0, 1 or 4 gives the item back, active again at
        // posStart and draggable.
        if (id == 0 && numberEgg == 0) {
            numberEgg++;
            obj.SetActive(true);
            obj.GetComponent<Step1Item>().isMove = false;
        }
        if (id == 1 && numberFlour == 0) {
            numberFlour++;
            obj.SetActive(true);
            obj.GetComponent<Step1Item>().isMove = false;
        }
        if (id == 4 && numberCheese == 0) {
            numberCheese++;
            obj.SetActive(true);
            obj.GetComponent<Step1Item>().isMove = false;
        }
    }
}
