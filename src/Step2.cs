using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Drives the oven step: tapping the door toggles it, and tapping the switch only bakes while the
/// door is closed and the oven is off. The salt step waits on isFinish.
/// </summary>
public class Step2 : Singleton<Step2>
{
    //Variabel
    public bool isCloseDoor; //Check isCloseDoor
    public bool isTurnOn;    //Check isTurnOn
    public bool isFinish;    //Check isFinish

    //Variable SerializeField
    [SerializeField]
    private GameObject light;           //Light Object
    [SerializeField]
    private GameObject salt;            //Salt Object
    [SerializeField]
    private GameObject uIOven;          //UIOven Object
    [SerializeField]
    private GameObject ovenSwitch;      //OvenSwitch Object
    public GameObject ovenBurger;       //OvenBurger Object
    [SerializeField]
    private GameObject[] listOvenDoor;  //Array OvenDoor
    [SerializeField]
    private Sprite[] listSpriteSwitch;  //Array SpriteSwitch
    public Sprite[] listSpriteBurger;   //Array SpriteBurger
    [SerializeField]
    private GameObject effectFinish;    //Effect finish

    //Load Step2
    public void LoadStep2()
    {
        // Reset all three flags so a replayed round starts with the door open, the oven off and
        // salt disallowed.
        isCloseDoor = false;    //Start isCloseDoor = false
        isTurnOn = false;       //Start isTurnOn = false
        isFinish = false;       //Start isFinish = false

        //Init UIOven
        uIOven.GetComponent<Animator>().enabled = false;
        // Child 0 is the fill image the oven animator drives; it is zeroed with the animator off
        // so the timer starts empty.
        uIOven.transform.GetChild(0).GetComponent<Image>().fillAmount = 0;

        //Init ovenBurger
        ovenBurger.GetComponent<SpriteRenderer>().sprite = listSpriteBurger[0];

        //Init salt
        salt.GetComponent<Step2Salt>().isMove = false;
        // The salt is re-enabled here because Step2Salt.Undo deactivates it after a successful
        // drop.
        salt.SetActive(true);
        salt.GetComponent<Animator>().enabled = false;

        //Init obj2 fire
        ovenBurger.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// IsPointerOverGameObject(0) filters out taps that land on UI, so a button press does not also
    /// hit the world objects behind it.
    /// </summary>
    private void Update()
    {
        //Nếu số lần chạm là 1 và chưa kéo
        if (!EventSystem.current.IsPointerOverGameObject(0) && Input.GetMouseButtonDown(0))
        {
            CastRay();
        }
    }

    //Dùng Ray check va chạm
    private void CastRay()
    {
        Ray screenPointToRay = Camera.main.ScreenPointToRay(Input.mousePosition);  //Take Ray
        // A 2D raycast from the screen point is used rather than OnMouseDown, so the door and the
        // switch share one handler keyed on tag.
        RaycastHit2D hit2D = Physics2D.Raycast(screenPointToRay.origin,   //Dùng RaycastHit2D hit với thông số lấy giá trị từ Ray
            screenPointToRay.direction,
            float.PositiveInfinity);

        // A miss returns a falsy hit through RaycastHit2D's implicit bool conversion, and its
        // collider would be null.
        if (hit2D)  //Nếu RaycastHit2D hit = true
        {
            //Va chạm vs tag là ovendoor
            if (hit2D.collider.tag.Equals("ovendoor"))
            {
                //Check Sound
                Singleton<ControllerSound>.Instance.Sound1(1);    //SFX ty lo say theo sound

                //Nếu OvenDoor không đang bật
                if (!isTurnOn)
                {
                    //Check OvenDoor chưa đóng
                    if (!isCloseDoor)   
                    {
                        //Check Tutorial
                        if (Singleton<MakeCake>.Instance.idTutorial == 6)
                        {
                            //Show cusor
                            Singleton<MakeCake>.Instance.ShowCusor();
                        }

                        //CloseDoor
                        isCloseDoor = true; //Check isCloseDoor = true
                        // Index 0 shows the open door and index 1 the closed door; exactly one of
                        // them is kept active.
                        listOvenDoor[0].SetActive(false);   //Tắt Obj0
                        listOvenDoor[1].SetActive(true);    //Bật Obj1
                    }
                    else
                    {
                        //Check Tutorial
                        if (Singleton<MakeCake>.Instance.idTutorial == 8)
                        {
                            //Show cusor
                            Singleton<MakeCake>.Instance.ShowCusor();
                        }

                        //Open door
                        isCloseDoor = false; //Check isCloseDoor = false
                        // Opening is the reverse swap, and it is blocked while isTurnOn is true,
                        // so the door cannot open during the bake.
                        listOvenDoor[0].SetActive(true);    //Bật Obj0
                        listOvenDoor[1].SetActive(false);   //Tắt Obj1
                    }
                }
            }

            //Va chạm vs tag là ovenswitch
            if (hit2D.collider.tag.Equals("ovenswitch"))
            {
                //Check Sound
                Singleton<ControllerSound>.Instance.Sound1(15);    //SFX click tet

                //Nếu isCloseDoor = true và isTurnOn = false
                if (isCloseDoor && !isTurnOn)
                {
                    //Check Tutorial
                    if (Singleton<MakeCake>.Instance.idTutorial == 7)
                    {
                        //Hide cusor
                        Singleton<MakeCake>.Instance.cusor.SetActive(false);
                    }

                    //TurnOn
                    light.SetActive(true);  //Bật Light
                    // Set before the coroutine starts, so a second tap on the switch during the 5
                    // s bake fails the !isTurnOn check and does not start a second bake.
                    isTurnOn = true;    //Check isTurnOn = true
                    ovenSwitch.GetComponent<SpriteRenderer>().sprite = listSpriteSwitch[1]; //Đổi sprite switch

                    //Chạy delay
                    StartCoroutine(delayRun());
                }
            }
        }
    }

    //Delay Race
    private IEnumerator delayRun()
    {
        //Check Sound
        Singleton<ControllerSound>.Instance.Sound3(8);    //Music lo lửa

        //Start Cooking
        uIOven.GetComponent<Animator>().enabled = true; //Chạy anim cho uIOven
        // Child 0 of ovenBurger is the fire object that LoadStep2 hides.
        ovenBurger.transform.GetChild(0).gameObject.SetActive(true);    //Bật lửa

        //Cooking >> 5s
        yield return new WaitForSeconds(5f);

        //Check Sound
        Singleton<ControllerSound>.Instance.Sound3(16);    //Music hẹn giờ

        //Check Tutorial
        if (Singleton<MakeCake>.Instance.idTutorial == 7)
        {
            //Show cusor
            Singleton<MakeCake>.Instance.ShowCusor();
        }

        //TurnOff        
        SmartPool.Spawn(effectFinish, ovenBurger.transform.position, Quaternion.identity);  //Spawn effectFinish len ovenBurger

        // Turning off restores the switch sprite and isTurnOn, so the door can be opened again for
        // tutorial step 8.
        light.SetActive(false); //Tắt Light
        isTurnOn = false;   //Check isTurnOn = false
        ovenSwitch.GetComponent<SpriteRenderer>().sprite = listSpriteSwitch[0]; //Đổi sprite switch

        //Cooking done
        ovenBurger.GetComponent<SpriteRenderer>().sprite = listSpriteBurger[1]; //Đổi sprite ovenBuger thành đã chiên chín

        // Set last, after the sprite becomes index 1, so the salt cannot land before the bun is
        // baked.
        isFinish = true; //Check isFinish = true
    }
}
