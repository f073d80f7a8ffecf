/*
 * Lets the player drag a cleaning tool that follows the pointer and springs back to its start when
 * released. Dragging only works while the shop is checked in and not yet clean, as read from
 * CheckInManager and CleanManager. CleanManager also calls Undo to send the tool home once
 * cleaning ends.
 */
using UnityEngine;
using DG.Tweening;
public class Broom : Singleton<Broom>
{
    public int id;
    public bool isMove;
    Vector3 posStart;
    [SerializeField] GameObject arrow;
    private void Start() {
        posStart = this.gameObject.transform.position;
    }
    void Update()
    {
        if (isMove)
        {
            Vector3 vector3 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Lerp clamps its factor to 1, so 50 makes the tool jump straight to the pointer each
            // frame, and the Vector2 drops z to 0.
            transform.position = Vector3.Lerp(transform.position, new Vector2(vector3.x, vector3.y), 50);
        }
    }

    private void OnMouseDown() {
        if(id == 1)
        {
            ControllerSound.Instance.Sound2(10);
        }
        else
        {
            ControllerSound.Instance.Sound1(6);
        }
    }

    private void OnMouseDrag() {
        if(!CleanManager.Instance.isClean && CheckInManager.Instance.isCheckIn)
        {
            arrow.SetActive(false);
            this.transform.GetChild(0).gameObject.SetActive(true);
            isMove = true;
        }
    }
    private void OnMouseUp() {
        isMove = false;
        Undo();
    }
    public void Undo()
    {
        ControllerSound.Instance.Sound2(5);
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.gameObject.transform.DOMove(posStart, 0.7f);
    }
}
