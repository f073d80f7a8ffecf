/*
 * Makes a step-0 ingredient draggable: pressing scales it up according to idItem, dragging snaps
 * it to the pointer, and releasing sends it back to posStart unless a Step0PosItems slot has set
 * isMove. MakeCake also calls Undo to return the items when step 0 is reset.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Step0Item : Singleton<Step0Item> {
    public Vector3 posStart;

    /// <summary>
    /// Set once the item sits in its slot. While it is true, the item cannot be picked up or
    /// dragged and is not sent back on release.
    /// </summary>
    public bool isMove;

    public int idItem;

    /// <summary>
    /// True only during a drag, and Update reads it.
    /// </summary>
    private bool isRun;

    // Start is called before the first frame update
    void Start() {
        posStart = this.gameObject.transform.position;
    }

    // Update is called once per frame
    void Update() {
        if (isRun) {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Vector3.Lerp clamps its factor to 1, so 50 puts the item right at the pointer every
            // frame. The Vector2 drops the camera's z, which leaves z at 0.
            transform.position = Vector3.Lerp(transform.position, new Vector2(mousePos.x, mousePos.y), 50);
        }
    }

    private void OnMouseDown() {
        ControllerSound.Instance.Sound1(6);
        if(isMove == false) {
            // At tutorial stage 2, the first pick-up advances the cursor to its next point.
            if(MakeCake.Instance.idTutorial == 2) {
                MakeCake.Instance.ShowCusor();
            }
            switch (idItem) {
                case 0:
                    //flour
                    this.gameObject.transform.DOScale(new Vector3(1.22f, 1.22f, 1.22f), 0.3f).SetEase(Ease.OutBack);
                    break;
                case 1:
                    //herb
                    this.gameObject.transform.DOScale(new Vector3(1.45f, 1.45f, 1.15f), 0.3f).SetEase(Ease.OutBack);
                    break;
                case 2:
                    //beater
                    this.gameObject.transform.DOScale(new Vector3(1.55f, 1.55f, 1.55f), 0.3f).SetEase(Ease.OutBack);
                    break;
                case 3:
                    //waterbottle
                    this.gameObject.transform.DOScale(new Vector3(1.85f, 1.85f, 1.85f), 0.3f).SetEase(Ease.OutBack);
                    break;
                case 4:
                    //egg
                    this.gameObject.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 0.3f).SetEase(Ease.OutBack);
                    break;
            }
        }
    }

    private void OnMouseDrag() {
        if (isMove == false) {
            isRun = true;
        } else {
            isRun = false;
        }
    }

    private void OnMouseUp() {
        isRun = false;
        if (isMove == false) {
            Undo(0.7f);
        }
    }

    /// <summary>
    /// A time of 0 makes the return instant, as MakeCake uses on reset. The scale resets over 0.3 s
    /// regardless of the time given.
    /// </summary>
    public void Undo(float time) {
        ControllerSound.Instance.Sound1(5);
        this.gameObject.transform.DOMove(posStart, time);
        this.gameObject.transform.DOScale(new Vector3(1f, 1f, 1f), 0.3f).SetEase(Ease.OutBack);
    }
}
