/*
 * Runs the opening check-in. Until the player swipes down on this object, a popup and shadow cover
 * the scene and the first product's collider stays off. A swipe starts a timed sequence that
 * stamps the current time on a note, closes the popup, re-enables the collider, saves the result
 * and shows two arrows. The saved flag uses 1 for done and 2, the default, for not done. Broom and
 * MainGame read isCheckIn to gate their input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CheckInManager : Singleton<CheckInManager>
{
    float posMouseDown;
    float posMouseUp;
    public bool isCheckIn;
    [SerializeField] GameObject popup;
    [SerializeField] GameObject shadow;
    [SerializeField] GameObject noteTime;
    [SerializeField] Text txtTime;
    [SerializeField] Transform posNoteShow;
    [SerializeField] Transform posNoteHide;
    [SerializeField] GameObject products;
    [SerializeField] GameObject arrow0;
    [SerializeField] GameObject arrow1;
    // Start is called before the first frame update
    void Start()
    {
        int isCheck = PlayerPrefs.GetInt("isCheckIn", 2);
        if(isCheck == 1)
        {
            isCheckIn = true;
        }
        else if(isCheck == 2)
        {
            isCheckIn = false;
        }
        if (isCheckIn == false)
        {
            shadow.SetActive(true);
            popup.SetActive(true);
            popup.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBounce);
            products.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    private void OnMouseDown() {
        if (isCheckIn == false)
        {
            posMouseDown = Input.mousePosition.y;
        }
    }

    private void OnMouseUp() {
        if (isCheckIn == false)
        {
            posMouseUp = Input.mousePosition.y;
            // Screen y grows upward, so this checks for a downward swipe of over 50 pixels: down
            // at 400 and up at 320 gives 80 and starts check-in.
            if (posMouseDown - posMouseUp > 50)
            {
                StartCoroutine(delayCheckIn());
            }
        }
    }
    IEnumerator delayCheckIn()
    {
        ControllerSound.Instance.Sound2(7);
        // Set at once so later mouse events skip the swipe check while the coroutine runs.
        isCheckIn = true;
        noteTime.transform.DOMove(posNoteHide.position, 1);
        yield return new WaitForSeconds(0.5f);
        popup.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        txtTime.enabled = true;
        // Hour and minute are not zero-padded, so 9:05 shows as 9:5.
        txtTime.text = string.Empty + DateTime.Now.Hour + ":" + DateTime.Now.Minute;
        noteTime.transform.DOMove(posNoteShow.position, 1);
        yield return new WaitForSeconds(0.5f);
        ControllerSound.Instance.Sound2(8);
        yield return new WaitForSeconds(1);
        shadow.SetActive(false);
        popup.SetActive(false);
        popup.transform.DOScale(new Vector3(0, 0, 0), 0).SetEase(Ease.OutBack);
        products.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        PlayerPrefs.SetInt("isCheckIn", isCheckIn ? 1 : 2);
        arrow0.SetActive(true);
        arrow1.SetActive(true);
    }
}
