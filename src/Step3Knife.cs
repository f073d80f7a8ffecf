using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A draggable knife. Dropping it on the bun plays three cuts, then slides the burger to its second
/// position.
/// </summary>
public class Step3Knife : Singleton<Step3Knife>
{
    //Variabel
    private Vector3 posStart;   //Vị trí ban đầu của Obj
    /// <summary>
    /// The knife tweens here first so the cutting animation plays in a fixed place, wherever the
    /// drop happened.
    /// </summary>
    [SerializeField]
    private Transform posStartAnim; //posStartAnim
    public bool isMove;         //isMove
    public int idItem;          //idItem
    [SerializeField]
    private GameObject burger;  //Burger
    [SerializeField]
    private Transform posBurger0; //posStartBurger
    [SerializeField]
    private Transform posBurger1; //posEndtBurger
    private bool isRun;         //Check có click và chưa move?

    //Load new Item
    public void LoadStep3()
    {
        //Active
        gameObject.SetActive(true);

        //Off anim
        gameObject.GetComponent<Animator>().enabled = false;

        //Check isMove
        isMove = false;

        // The burger is put back at its start position so a replay begins unsliced.
        burger.transform.position = posBurger0.transform.position;
    }

    //Cập nhật posStart 1 lần
    private void Start()
    {
        // Start runs once, so posStart stays at the scene position across LoadStep3 calls.
        posStart = gameObject.transform.position;
    }

    //Check khi Salt là tag - First
    private void OnTriggerEnter2D(Collider2D coll)
    {
        //Check id của Obj vào
        if (coll.gameObject.tag.Equals("ovenburger"))
        {
            //Check Tutorial
            if (Singleton<MakeCake>.Instance.idTutorial == 12)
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
        //DOMove
        gameObject.transform.DOMove(posStartAnim.position, 0.5f);

        //Start animator
        gameObject.GetComponent<Animator>().enabled = true;

        //Check Sound
        Singleton<ControllerSound>.Instance.Sound2(17);    //Sfx dao

        //Delay 0.7f
        yield return new WaitForSeconds(0.7f);

        //Check Sound
        Singleton<ControllerSound>.Instance.Sound2(17);    //Sfx dao

        //Delay 0.7f
        yield return new WaitForSeconds(0.7f);

        //Check Sound
        Singleton<ControllerSound>.Instance.Sound2(17);    //Sfx dao

        //Delay 0.7f
        yield return new WaitForSeconds(0.7f);

        // The burger moves only after the three 0.7 s cuts, about 2.1 s after the drop.
        burger.transform.DOMove(posBurger1.position, 0.5f);
        // Unlike the salt, there is no isFinish check, so any overlap with the "ovenburger" tag
        // triggers the slice.
        Singleton<MakeCake>.Instance.AddStep3();    //Add down done
        Undo(); //Undo
    }

    private void Update()
    {
        //Di chuyển
        if (isRun)
        {
            Vector3 newVec = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The factor of 50 is clamped to 1, so the knife snaps to the cursor.
            transform.position = Vector3.Lerp(transform.position, new Vector2(newVec.x, newVec.y), 50f);
        }
    }

    //In mouse down
    private void OnMouseDown()
    {
        // Only the pick-up sound; isRun is set from OnMouseDrag.
        Singleton<ControllerSound>.Instance.Sound1(6);
    }

    //Khi vừa chọn vật vào Detect drag nếu Down
    private void OnMouseDrag()
    {
        // After the drop, dragging is disabled until LoadStep3 clears isMove.
        if (!isMove)
        {
            //Check Tutorial
            if (Singleton<MakeCake>.Instance.idTutorial == 11)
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
            // A release without hitting the bun returns the knife.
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
            // Undo both tweens home and hides the knife after a successful slice; LoadStep3
            // reactivates it.
            gameObject.SetActive(false);
        }
        else
        {
            //Check Sound
            Singleton<ControllerSound>.Instance.Sound1(5); //SFX roi kho
        }
    }
}
