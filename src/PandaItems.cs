/*
 * Makes a cleaning tool draggable with the mouse. While it overlaps a collider tagged Dirty, it
 * reports to the Panda on that collider's parent on every physics step, and the Panda throttles
 * the fading itself. Releasing the tool sends it back near its start.
 */
using UnityEngine;
using DG.Tweening;
public class PandaItems : MonoBehaviour
{
    public Vector3 posStart;
    public bool isMove;
    bool isRun;
    public int idItem;
    [SerializeField] GameObject effectFinish;
    int idStatusSound;
    void Start()
    {
        posStart = gameObject.transform.localPosition;
    }

    void Update()
    {
        if (isRun)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Lerp clamps t to 1, so a factor of 50 snaps the tool straight onto the cursor each
            // frame, with z set to 0 by the Vector2 conversion.
            transform.position = Vector3.Lerp(transform.position, new Vector2(mousePos.x, mousePos.y), 50);
        }
    }
    private void OnMouseDown()
    {
        // idStatusSound sequences the sound: 1 on press, 2 after the first contact sound, 0 after
        // release, so that sound plays once per drag.
        idStatusSound = 1;
        Singleton<ControllerSound>.Instance.Sound1(6);
    }
    private void OnMouseDrag()
    {
        // isMove locks the tool in place: while it is true, dragging does not make it follow the
        // cursor.
        if (isMove == false)
        {
            isRun = true;
        }
        else
        {
            isRun = false;
        }
    }
    private void OnMouseUp()
    {
        isRun = false;
        if (isMove == false)
        {
            Undo();
        }
    }
    void OnTriggerStay2D(Collider2D coll)
    {
        if (idStatusSound == 1)
        {
            idStatusSound = 2;
            Singleton<ControllerSound>.Instance.Sound2(9);
        }
        
        if (coll.gameObject.tag.Equals("Dirty"))
        {
            coll.transform.parent.GetComponent<Panda>().CheckFinish();
        }
    }
    public void Undo()
    {
        idStatusSound = 0;
        Singleton<ControllerSound>.Instance.Sound1(5);
        // Tweens over 0.7 s to a point 3 units left of and 1 unit below posStart.
        gameObject.transform.DOMove(new Vector3(posStart.x - 3, posStart.y - 1, posStart.z), 0.7f);
        if (isMove)
        {
            this.gameObject.SetActive(false);
        }
    }
}
