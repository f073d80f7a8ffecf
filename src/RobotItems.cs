/*
 * Makes a spare part draggable. Pressing it highlights the robot's missing parts through
 * Robot.ShowError. Releasing turns the highlight off and sends the part back near its start,
 * unless isMove holds it in place. When the part touches the collider whose tag matches its
 * idItem, it disappears, the target turns opaque and stops animating, and the robot's finish count
 * goes up.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
public class RobotItems : MonoBehaviour
{
    public Vector3 posStart;
    public bool isMove;
    bool isRun;
    public int idItem;
    [SerializeField] GameObject robot;
    [SerializeField] GameObject effectFinish;

    void Start()
    {
        posStart = gameObject.transform.localPosition;
    }

    void Update()
    {
        if (isRun)
        {
            Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A t of 50 is clamped to 1, so the part jumps onto the cursor with z set to 0.
            transform.position = Vector3.Lerp(transform.position, new Vector2(mousePos.x, mousePos.y), 50);
        }
    }
    private void OnMouseDown()
    {
        Singleton<ControllerSound>.Instance.Sound1(6);
        // isShowError must be set before calling ShowError, which branches on it.
        robot.GetComponent<Robot>().isShowError = true;
        robot.GetComponent<Robot>().ShowError();
    }
    private void OnMouseDrag()
    {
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
        robot.GetComponent<Robot>().isShowError = false;
        robot.GetComponent<Robot>().ShowError();
        if (isMove == false)
        {
            Undo();
        }
    }
    void OnTriggerEnter2D(Collider2D coll)
    {
        // idItem picks the target tag: 0 is Foot, 1 is ArmRight and 2 is ArmLeft. Any other value
        // matches nothing.
        switch (idItem)
        {
            case 0:
                if (coll.gameObject.tag == "Foot")
                {
                    Singleton<ControllerSound>.Instance.Sound2(13);
                    // Deactivating the item stops further trigger calls, so each item counts once
                    // toward the robot's three.
                    gameObject.SetActive(false);
                    // Alpha 1 marks the part as fitted, which ShowError relies on to leave it
                    // visible after release. The Animator is stopped so the part is no longer
                    // animated.
                    coll.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    coll.GetComponent<Animator>().enabled = false;
                    coll.transform.parent.GetComponent<Robot>().CheckFinish();
                    // The effect spawns at the item's last position, which can still be read after
                    // deactivation.
                    SmartPool.Spawn(effectFinish, gameObject.transform.position, Quaternion.identity);
                }
                break;
            case 1:
                if (coll.gameObject.tag == "ArmRight")
                {
                    Singleton<ControllerSound>.Instance.Sound2(13);
                    gameObject.SetActive(false);
                    coll.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    coll.GetComponent<Animator>().enabled = false;
                    coll.transform.parent.GetComponent<Robot>().CheckFinish();
                    SmartPool.Spawn(effectFinish, gameObject.transform.position, Quaternion.identity);
                }
                break;
            case 2:
                if (coll.gameObject.tag == "ArmLeft")
                {
                    Singleton<ControllerSound>.Instance.Sound2(13);
                    gameObject.SetActive(false);
                    coll.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
                    coll.GetComponent<Animator>().enabled = false;
                    coll.transform.parent.GetComponent<Robot>().CheckFinish();
                    SmartPool.Spawn(effectFinish, gameObject.transform.position, Quaternion.identity);
                }
                break;
        }
    }
    public void Undo()
    {
        Singleton<ControllerSound>.Instance.Sound1(5);
        // Tweens over 0.7 s to a point 3 units left of and 1 unit below posStart.
        gameObject.transform.DOMove(new Vector3(posStart.x - 3, posStart.y - 1, posStart.z), 0.7f);
        if (isMove)
        {
            this.gameObject.SetActive(false);
        }
    }
}
