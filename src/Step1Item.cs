/*
 * A draggable step-1 ingredient that follows the pointer while dragged and returns to posStart on
 * release. If Step1Bowl has marked it as placed, Undo hides it instead.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Step1Item : Singleton<Step1Item> {
    public Vector3 posStart;

    public bool isMove;

    public int idItem;

    public bool isRun;

    // Start is called before the first frame update
    void Start() {
        posStart = this.gameObject.transform.position;
    }

    private void OnMouseDown() {
        ControllerSound.Instance.Sound1(6);
    }

    // Update is called once per frame
    void Update() {
        if (isRun) {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Lerp clamps 50 to 1, so the item sits exactly under the pointer.
            transform.position = Vector3.Lerp(transform.position, new Vector2(mousePos.x, mousePos.y), 50);
        }
    }

    private void OnMouseDrag() {
        if (isMove == false) {
            // Stages 4, 13 and 17 advance the tutorial cursor on drag. Because ShowCusor
            // increments idTutorial, this happens once per stage, not on every drag frame.
            if (MakeCake.Instance.idTutorial == 4 || MakeCake.Instance.idTutorial == 13 || MakeCake.Instance.idTutorial == 17) {
                MakeCake.Instance.ShowCusor();
            }
            isRun = true;
        } else {
            isRun = false;
        }
    }

    private void OnMouseUp() {
        isRun = false;
        if (isMove == false) {
            Undo();
        }
    }

    /// <summary>
    /// The tween starts in both cases. When isMove is set the object is deactivated at once;
    /// otherwise the return sound plays.
    /// </summary>
    public void Undo() {
        this.gameObject.transform.DOMove(posStart, 0.7f);
        if (isMove) {
            this.gameObject.SetActive(false);
        } else {
            ControllerSound.Instance.Sound1(5);
        }
    }
}
