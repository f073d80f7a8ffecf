using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A draggable salt shaker. Dropping it on the baked bun salts it once, and a drop anywhere else
/// snaps it back.
/// </summary>
public class Step2Salt : Singleton<Step2Salt>
{
    //Variabel
    private Vector3 posStart;   //Vị trí ban đầu của Obj
    /// <summary>
    /// Once true, the shaker cannot be dragged and Undo hides it; LoadStep2 clears it for a replay.
    /// </summary>
    public bool isMove;         //isMove
    public int idItem;          //idItem
    private bool isRun;         //Check có click và chưa move?

    //Cập nhật posStart 1 lần
    private void Start()
    {
        // Captured only once in Start, so every Undo returns the shaker to its scene position even
        // after LoadStep2 reactivates it.
        posStart = gameObject.transform.position;
    }

    //Check khi Salt là tag - First
    private void OnTriggerEnter2D(Collider2D coll)
    {
        //Check id của Obj vào
        if (coll.gameObject.tag.Equals("ovenburger") && Singleton<Step2>.Instance.isFinish)
        {
            //Check Tutorial
            if (Singleton<MakeCake>.Instance.idTutorial == 10)
            {
                //Hide cusor
                Singleton<MakeCake>.Instance.cusor.SetActive(false);
            }

            //Done
            isMove = true;  //Đánh dấu isMove

            //Chạy delayDointOK
            StartCoroutine(delayDoIt());
        }
    }

    //Làm phần còn lại
    private IEnumerator delayDoIt()
    {
        //Chạy animator
        gameObject.GetComponent<Animator>().enabled = true;

        //Delay 1f
        yield return new WaitForSeconds(1f);
        // Index 2 is the salted bun and replaces the baked sprite set by Step2.
        Singleton<Step2>.Instance.ovenBurger.GetComponent<SpriteRenderer>().sprite = Singleton<Step2>.Instance.listSpriteBurger[2];   //Add muối

        //Delay 1f
        yield return new WaitForSeconds(1f);
        // Progress is reported before Undo, and Undo deactivates this object; nothing may follow
        // in this coroutine.
        Singleton<MakeCake>.Instance.AddStep2();    //Add down done
        Undo(); //Undo
    }

    private void Update()
    {
        //Di chuyển
        if (isRun)
        {
            Vector3 newVec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A factor of 50 is clamped to 1 by Vector3.Lerp, so the object snaps straight to the
            // cursor. Z becomes 0 through the Vector2 conversion.
            transform.position = Vector3.Lerp(transform.position, new Vector2(newVec.x, newVec.y), 50f);
        }
    }

    //In mouse down
    private void OnMouseDown()
    {
        // Plays only a pick-up sound; dragging itself is driven by the OnMouseDrag and Update
        // pair.
        Singleton<ControllerSound>.Instance.Sound1(6);
    }

    //Khi vừa chọn vật vào Detect drag nếu Down
    private void OnMouseDrag()
    {
        // After a successful drop, further drags are ignored so the object stays in its drop
        // animation.
        if (!isMove)
        {
            //Check Tutorial
            if (Singleton<MakeCake>.Instance.idTutorial == 9)
            {
                Singleton<MakeCake>.Instance.ShowCusor();
            }

            //Đánh dấu isRun, cho obj di chuyển theo vị trí di chuyển của mouse
            isRun = true;
        }
        else
        {
            //Không cho di chuyển
            isRun = false;
        }
    }


    //In mouse up
    private void OnMouseUp()
    {
        //Cancel chạy
        isRun = false;

        //Nếu chưa vào obj2 hoặc obj3 thì undo
        if (!isMove)
        {
            // A release outside the target returns the item and plays the drop sound.
            Undo();
        }
    }

    //Undo
    public void Undo()
    {
        //DOMove posStart
        gameObject.transform.DOMove(posStart, 0.7f);

        //Nếu is Move thì tắt game object
        if (isMove)
        {
            // The tween to posStart was started first, so the hidden object is back at its start
            // position when it is reactivated.
            gameObject.SetActive(false);
        }
        else
        {
            //Check Sound
            Singleton<ControllerSound>.Instance.Sound1(5); //SFX roi kho
        }
    }
}
