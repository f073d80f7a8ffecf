using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Drives the frying step as a state machine on MakeCake.idStep4. 0 means oil needed, 1 means pick
/// a patty, 2 means patty in pan, 3 means first fry done, 4 means salt needed, 5 means ready for
/// the second fry, 6 means second fry done, and 7 means ready to stack.
/// </summary>
public class Step4 : Singleton<Step4>
{
    //Variable
    private int numberMeat; //Số lượng thịt
    /// <summary>
    /// Blocks the switch and patty swaps while a 5 s fry coroutine runs.
    /// </summary>
    private bool isCooking; //Check isCooking

    //Public id
    public int idMeat; //Loại miếng mà burger yêu cầu
    public int idMeatCooking; //Loại miếng thịt đang làm

    /// <summary>
    /// These counts of stacked patties per kind persist in PlayerPrefs under the keys "Step4" + 0
    /// through 5, and their sum sets the stack height.
    /// </summary>
    public int numberItem0; //Số lượng item0
    public int numberItem1; //Số lượng item1
    public int numberItem2; //Số lượng item2
    public int numberItem3; //Số lượng item3
    public int numberItem4; //Số lượng item4
    public int numberItem5; //Số lượng item5

    //Array variable
    [SerializeField]
    private GameObject orderMeat; //Obj orderMeat
    [SerializeField]
    private Sprite[] listSpriteOrderMeat; //Sprite trạng thái thịt order
    [SerializeField]
    private GameObject bin; //Obj chứa thịt
    [SerializeField]
    private GameObject meat; //Icon thịt - Obj mẫu
    [SerializeField]
    private GameObject meatCooking; //Obj icon thịt đang chế biến
    [SerializeField]
    private Sprite[] listSpriteMeat0; //Mảng icon thịt chiên lần 1
    [SerializeField]
    private Sprite[] listSpriteMeat1; //Mảng icon thịt chiên lần 2
    [SerializeField]
    private Sprite[] listSpriteMeat2; //Mảng icon thịt chiên lần 3
    [SerializeField]
    private Sprite[] listSpriteMeat3; //Mảng icon thịt chiên lần 4
    [SerializeField]
    private Transform[] listPosMeat; //Mảng icon vị trí thịt
    [SerializeField]
    private GameObject btnSwitch; //Obj button switch
    [SerializeField]
    private Sprite[] listSpriteBtnSwitch; //Sprite trạng thái button switch
    [SerializeField]
    private GameObject arrow; //Arrow obj
    [SerializeField]
    private Transform[] listPosArrow; //List pos arrow
    [SerializeField]
    private GameObject oil; //Oil obj
    [SerializeField]
    private GameObject oilBottle; //OilBottle item
    [SerializeField]
    private GameObject saltBottle; //SaltBottle item
    [SerializeField]
    private bool isMoveList; //isMoveList
    [SerializeField]
    private GameObject listItemMeat;
    [SerializeField]
    private Transform[] poslistItemMeat;
    [SerializeField]
    private GameObject effectCooking;
    [SerializeField]
    private GameObject btnNext;
    [SerializeField]
    private GameObject btnPrevious;

    /// <summary>
    /// Load runs before the bin is cleared, which removes any patties parented under the bin from
    /// the scene.
    /// </summary>
    private void Start()
    {
        //Reset
        Load();

        //Xóa hết child trong bin
        for (int i = 0; i < bin.transform.childCount; i++)
        {
            Destroy(bin.transform.GetChild(i).gameObject);
        }
    }

    //Load
    public void Load()
    {
        // This resets the sorting base only; the stack counts are reloaded from PlayerPrefs.
        numberMeat = 3; //reset numberMeat

        //Run
        StartCoroutine(delayLoad());
    }

    //Delay Load
    private IEnumerator delayLoad()
    {
        //Take value
        numberItem0 = PlayerPrefs.GetInt("Step4" + 0, 0);
        numberItem1 = PlayerPrefs.GetInt("Step4" + 1, 0);
        numberItem2 = PlayerPrefs.GetInt("Step4" + 2, 0);
        numberItem3 = PlayerPrefs.GetInt("Step4" + 3, 0);
        numberItem4 = PlayerPrefs.GetInt("Step4" + 4, 0);
        numberItem5 = PlayerPrefs.GetInt("Step4" + 5, 0);
        // After this 0.5 s wait the order and the tools are reset. The pan tap that starts it has
        // already moved idStep4 past 7, so it cannot stack again during the wait.
        yield return new WaitForSeconds(0.5f);

        // The stored order id indexes listSpriteOrderMeat, so it must stay within that array.
        idMeat = PlayerPrefs.GetInt("OrderidMeat", 0); //Lấy idMeat           
        orderMeat.GetComponent<SpriteRenderer>().sprite = listSpriteOrderMeat[idMeat]; //Đổi sprite theo idMeat

        // A zero-duration DOMove acts as an immediate reposition that goes through DOTween.
        oilBottle.transform.DOMove(oilBottle.GetComponent<Step1Item>().posStart, 0);
        oilBottle.SetActive(true);
        oilBottle.GetComponent<Step1Item>().isMove = false;

        saltBottle.GetComponent<Step1Item>().isMove = false;
        saltBottle.transform.DOMove(saltBottle.GetComponent<Step1Item>().posStart, 0);
        saltBottle.SetActive(true);

        // The arrow returns to the start of its three-point timer track.
        arrow.transform.DOMove(listPosArrow[0].position, 0);

        // Restarts the state machine at 0, where oil is required.
        Singleton<MakeCake>.Instance.idStep4 = 0;
        // Child 0 is the matched-order mark, shown only after a correct patty is stacked.
        orderMeat.transform.GetChild(0).gameObject.SetActive(false);
    }

    /// <summary>
    /// Taps over UI are ignored so the patty buttons and the list buttons do not also hit the
    /// switch.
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
        RaycastHit2D hit2D = Physics2D.Raycast(screenPointToRay.origin,   //Dùng RaycastHit2D hit với thông số lấy giá trị từ Ray
            screenPointToRay.direction,
            float.PositiveInfinity);

        if (hit2D)  //Nếu RaycastHit2D hit = true
        {
            //Va chạm vs tag là btnswitch
            if (hit2D.collider.tag.Equals("ovenswitch") && !isCooking)
            {
                //Check Music
                if (Singleton<MakeCake>.Instance.idStep4 == 2)
                {
                    //Check Sound
                    Singleton<ControllerSound>.Instance.Sound2(15);    //SFX click tet

                    //Check Tutorial
                    if (Singleton<MakeCake>.Instance.idTutorial == 16)
                    {
                        //Hide cusor
                        Singleton<MakeCake>.Instance.cusor.SetActive(false);
                    }

                    StartCoroutine(delayCook1());
                }

                // These checks are separate ifs, not else-ifs, so each branch must leave idStep4
                // at a value that no later branch handles. That is why the state moves from 3 to
                // 4, from 6 to 7, and from 2 or 5 only through a coroutine.
                if (Singleton<MakeCake>.Instance.idStep4 == 3)
                {
                    //Check Sound
                    Singleton<ControllerSound>.Instance.Sound2(15);    //SFX click tet

                    //Check Tutorial
                    if (Singleton<MakeCake>.Instance.idTutorial == 16)
                    {
                        //Show cusor
                        Singleton<MakeCake>.Instance.ShowCusor();
                    }

                    //Switch - Off
                    btnSwitch.GetComponent<SpriteRenderer>().sprite = listSpriteBtnSwitch[0];
                    // Turning off after the first fry asks for salt next; Step4Pan moves 4 to 5.
                    Singleton<MakeCake>.Instance.idStep4 = 4;
                }

                if (Singleton<MakeCake>.Instance.idStep4 == 5)
                {
                    //Check Sound
                    Singleton<ControllerSound>.Instance.Sound2(15);    //SFX click tet

                    //Check Tutorial
                    if (Singleton<MakeCake>.Instance.idTutorial == 19)
                    {
                        //Hide cusor
                        Singleton<MakeCake>.Instance.cusor.SetActive(false);
                    }

                    StartCoroutine(delayCook2());
                }

                if (Singleton<MakeCake>.Instance.idStep4 == 6)
                {
                    //Check Sound
                    Singleton<ControllerSound>.Instance.Sound2(15);    //SFX click tet

                    //Check Tutorial
                    if (Singleton<MakeCake>.Instance.idTutorial == 20)
                    {
                        //Show cusor
                        Singleton<MakeCake>.Instance.ShowCusor();
                    }

                    //Switch - Off
                    btnSwitch.GetComponent<SpriteRenderer>().sprite = listSpriteBtnSwitch[0];
                    Singleton<MakeCake>.Instance.idStep4 = 7;
                }
            }

            //Va chạm vs tag là pan
            if (hit2D.collider.tag.Equals("pan") && Singleton<MakeCake>.Instance.idStep4 == 7)
            {
                //Check Tutorial
                if (Singleton<MakeCake>.Instance.idTutorial == 21)
                {
                    //Hide cusor
                    Singleton<MakeCake>.Instance.cusor.SetActive(false);
                }

                //Check Sound
                Singleton<ControllerSound>.Instance.Sound1(13);    //SFX 5 bao that

                // Incremented before use, so the first stacked patty gets sorting order 4.
                numberMeat++; //plus numberMeat

                // Raised to 20 while the patty travels, so it draws above the pan and the stack,
                // and lowered to numberMeat once the travel ends.
                meatCooking.transform.GetComponent<SpriteRenderer>().sortingOrder = 20;

                //Active spray
                meatCooking.transform.DOMove(new Vector3(listPosMeat[0].position.x, listPosMeat[0].position.y + 1, listPosMeat[0].position.z), 1f).OnComplete(() => {
                    // Each patty already stacked lifts the target by 0.1, so with 3 on the stack
                    // this patty lands 0.3 above listPosMeat[1]. The counts are read when the
                    // tween starts, after the increment below.
                    meatCooking.transform.DOMove(new Vector3(listPosMeat[1].position.x, listPosMeat[1].position.y + (numberItem0 + numberItem1 + numberItem2 + numberItem3 + numberItem4 + numberItem5)* 0.1f, listPosMeat[1].position.z), 1f).OnComplete(() => {
                        meatCooking.GetComponent<SpriteRenderer>().sortingOrder = numberMeat;
                    });
                });


                //Nếu meat pan cooking == burger yêu cầu
                if (idMeatCooking == idMeat)
                {
                    // Any patty kind can be stacked, but only a match with the order shows the
                    // mark and calls AddStep4.
                    orderMeat.transform.GetChild(0).gameObject.SetActive(true);
                    StartCoroutine(delayLoad());
                    Singleton<MakeCake>.Instance.AddStep4();
                }
                else
                {
                    // Either way the round reloads, which resets idStep4 to 0 so another patty can
                    // be fried. Until then the state leaves 7 at once, as AddStep4 makes it 8 for a
                    // match, so a second pan tap during the reload's wait stacks nothing.
                    Singleton<MakeCake>.Instance.idStep4 = 8;
                    StartCoroutine(delayLoad());
                }

                // The per-kind count and its PlayerPrefs key share the same index, so the stack
                // height survives a restart.
                switch (idMeatCooking)
                {
                    //Nếu Cook0
                    case 0:
                        numberItem0++;
                        PlayerPrefs.SetInt("Step4" + idMeatCooking, numberItem0);
                        break;
                    //Nếu Cook1
                    case 1:
                        numberItem1++;
                        PlayerPrefs.SetInt("Step4" + idMeatCooking, numberItem1);
                        break;
                    //Nếu Cook2
                    case 2:
                        numberItem2++;
                        PlayerPrefs.SetInt("Step4" + idMeatCooking, numberItem2);
                        break;
                    //Nếu Cook3
                    case 3:
                        numberItem3++;
                        PlayerPrefs.SetInt("Step4" + idMeatCooking, numberItem3);
                        break;
                    //Nếu Cook4
                    case 4:
                        numberItem4++;
                        PlayerPrefs.SetInt("Step4" + idMeatCooking, numberItem4);
                        break;
                    //Nếu Cook5
                    case 5:
                        numberItem5++;
                        PlayerPrefs.SetInt("Step4" + idMeatCooking, numberItem5);
                        break;
                }
            }
        }
    }

    //Delay Cook
    private IEnumerator delayCook1()
    {
        //Check Sound
        Singleton<ControllerSound>.Instance.Sound3(10);    //Music chien dau

        // Set before the 5 s wait so switch taps and patty swaps are ignored during frying.
        isCooking = true; //Check isCooking = true

        //Active time
        effectCooking.SetActive(true);

        //Switch - On
        btnSwitch.GetComponent<SpriteRenderer>().sprite = listSpriteBtnSwitch[1];

        // The arrow tween lasts as long as the fry wait, so it reaches listPosArrow[1] just as the
        // fry ends.
        arrow.transform.DOMove(listPosArrow[1].position, 5f); //Run arrow

        yield return new WaitForSeconds(5f); //Cook11

        //Check Sound
        Singleton<ControllerSound>.Instance.Sound3(16);    //Music hẹn giờ

        effectCooking.SetActive(false);

        //Check Tutorial
        if (Singleton<MakeCake>.Instance.idTutorial == 16)
        {
            //Show cusor
            Singleton<MakeCake>.Instance.cusor.SetActive(true);
        }

        // State 3 lets the next switch tap turn the switch off and ask for salt.
        Singleton<MakeCake>.Instance.idStep4 = 3; //Cho phép click switch

        isCooking = false; //Check isCooking = false

        // The sprite from the second table marks the first fry as done.
        meatCooking.GetComponent<SpriteRenderer>().sprite = listSpriteMeat1[idMeatCooking];
    }

    //Delay Cook
    private IEnumerator delayCook2()
    {
        //Check Sound
        Singleton<ControllerSound>.Instance.Sound3(10);    //Music chien dau

        isCooking = true; //Check isCooking = true

        //Active time
        effectCooking.SetActive(true);

        //Switch - On
        btnSwitch.GetComponent<SpriteRenderer>().sprite = listSpriteBtnSwitch[1];

        // The second fry carries the arrow on to the final point.
        arrow.transform.DOMove(listPosArrow[2].position, 5f); //Run arrow

        yield return new WaitForSeconds(5f); //Cook11

        //Check Sound
        Singleton<ControllerSound>.Instance.Sound3(16);    //Music hẹn giờ

        effectCooking.SetActive(false);

        //Check Tutorial
        if (Singleton<MakeCake>.Instance.idTutorial == 19)
        {
            //Show cusor
            Singleton<MakeCake>.Instance.ShowCusor();
        }

        // Hides the oil layer, the pan child shown by Step4Pan.delayOil.
        oil.SetActive(false);

        // State 6 lets the next switch tap turn off the pan, so the pan tap can then stack the
        // patty.
        Singleton<MakeCake>.Instance.idStep4 = 6; //Cho phép click switch

        isCooking = false; //Check isCooking = false

        // The sprite from the third table marks the patty as fully cooked.
        meatCooking.GetComponent<SpriteRenderer>().sprite = listSpriteMeat2[idMeatCooking];
    }

    //Click meat
    public void BtnMeat(int id)
    {
        //Pan không thịt
        if (Singleton<MakeCake>.Instance.idStep4 == 1)
        {
            //Check Sound
            Singleton<ControllerSound>.Instance.Sound1(3);

            //Check Tutorial
            if (Singleton<MakeCake>.Instance.idTutorial == 15)
            {
                //Show cusor
                Singleton<MakeCake>.Instance.ShowCusor();
            }
              
            // The id indexes the listSpriteMeat arrays and the count cases, which handle ids 0
            // through 5.
            idMeatCooking = id; //Lưu lại miếng thịt đang làm

            //Spawn obj mẫu vào pan
            meatCooking = Instantiate(meat, listPosMeat[0].position, Quaternion.identity);
            // Parented under the bin so Start's clearing loop can remove it.
            meatCooking.transform.SetParent(bin.transform);

            //Sửa hình ảnh đưa vào
            meatCooking.GetComponent<SpriteRenderer>().sprite = listSpriteMeat0[id];

            // The first pick instantiates the patty; later picks in state 2 only swap its kind and
            // sprite.
            Singleton<MakeCake>.Instance.idStep4 = 2;
        }
        //Pan có thịt
        else if (Singleton<MakeCake>.Instance.idStep4 == 2 && !isCooking)
        {
            //Check Sound
            Singleton<ControllerSound>.Instance.Sound1(3);

            // A swap is allowed only before frying starts; during a fry, isCooking blocks it.
            idMeatCooking = id; //Lưu lại miếng thịt đang làm

            //Sửa hình ảnh đang chiên
            meatCooking.GetComponent<SpriteRenderer>().sprite = listSpriteMeat0[id];
        }
    }

    //Button previous
    public void BtnPrevious()
    {
        // isMoveList tracks which of the two slots the item list occupies; Previous moves it to
        // slot 1, and Next moves it back to slot 0.
        if (!isMoveList)
        {
            //Check Sound
            Singleton<ControllerSound>.Instance.Sound1(1);

            // Only the button for the opposite direction stays visible.
            btnPrevious.SetActive(false);
            //Move
            listItemMeat.transform.DOMove(poslistItemMeat[1].position, 1f).SetEase(Ease.OutBack);
            btnNext.SetActive(true);

            isMoveList = true; //Check isMoveList = true
        }
    }

    //Button next
    public void BtnNext()
    {
        if (isMoveList)
        {
            //Check Sound
            Singleton<ControllerSound>.Instance.Sound1(1);

            btnPrevious.SetActive(true);
            listItemMeat.transform.DOMove(poslistItemMeat[0].position, 1f).SetEase(Ease.OutBack);
            btnNext.SetActive(false);


            isMoveList = false; //Check isMoveList = false
        }
    }
}
