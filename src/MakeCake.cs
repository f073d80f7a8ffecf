/*
 * Drives a multi-step cake-making scene in which only one step's UI and scene object are shown at
 * a time. The per-step item scripts report progress through the AddStepN methods, which count
 * actions and, at each step's threshold, show the Next button with a sound and a pooled effect.
 * BtnNext and BtnBack swap steps behind a two-second loading screen, and Back also resets the step
 * being left and the one returned to. Going forward from step 8 or back from step 0 writes
 * PlayerPrefs for the current order and loads the MainGame scene. The tutorial cursor is shared
 * state: ShowCusor places it by idTutorial and then advances it, and both the step scripts and
 * this class call ShowCusor at fixed idTutorial values.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MakeCake : Singleton<MakeCake> {
    /// <summary>
    /// Read from the OrderidOrder PlayerPrefs key in Start and appended to every per-order key this
    /// class writes; for example, order 3 writes MakeCakeisFinishCake3.
    /// </summary>
    public int idOrder;
    /// <summary>
    /// Stays 0 while the cake is in progress; it is set to 1 and saved only when Next is pressed on
    /// step 8.
    /// </summary>
    public int isFinishCake;
    /// <summary>
    /// Index into listUI and listStep of the step on screen. Show is the only method that sets it,
    /// and Start shows whatever value the scene gives it.
    /// </summary>
    public int idStep;

    //step0
    public int idStep0;
    //step1
    public int idStep1;
    //step2
    public int idStep2;

    //step3
    public int idStep3;

    //step4
    public int idStep4;

    //step5
    public int idStep5;

    //step6
    public int idStep6;

    //step7
    public int idStep7;

    //step8
    public int idStep8;

    /// <summary>
    /// Per-step UI roots, indexed like listStep. Entries may be null, which Show skips. The first
    /// grandchild of entry 0 holds the Image that AddStep0 fills.
    /// </summary>
    [SerializeField]
    private GameObject[] listUI;

    /// <summary>
    /// Per-step scene roots. Unlike listUI, each entry Show touches is used without a null check.
    /// </summary>
    [SerializeField]
    private GameObject[] listStep;

    [SerializeField]
    private GameObject loading;

    [SerializeField]
    private GameObject effectFinish;

    public GameObject btnNext;

    //tutorial
    [SerializeField]
    private GameObject fridge;

    /// <summary>
    /// Door visuals: index 0 is shown before the fridge is clicked and index 2 after. Back from
    /// step 0 swaps them back.
    /// </summary>
    [SerializeField]
    private GameObject[] listDoorFridge;

    [SerializeField]
    private GameObject[] listItemsStep0;

    /// <summary>
    /// Tutorial stage that ShowCusor reads and then increments. Other scripts compare it to fixed
    /// values such as 2, 4, 5, 13 and 17 to decide when to advance or hide the cursor.
    /// </summary>
    public int idTutorial;

    public GameObject cusor;

    /// <summary>
    /// Target points for the cursor, chosen by ShowCusor. Several stages share an index, such as 12
    /// and 14.
    /// </summary>
    public Transform[] listPosCusor;

    /// <summary>
    /// Show runs before idOrder is read, and because it calls ShowCusor, the first tutorial stage
    /// is used up here. The finish flag for this order is reset to 0 every time the scene loads.
    /// </summary>
    void Start() {
        StartCoroutine(delayShowBanner());
        Show(idStep);
        isFinishCake = 0;
        idOrder = PlayerPrefs.GetInt("OrderidOrder", 0);
        PlayerPrefs.SetInt("MakeCakeisFinishCake" + idOrder, isFinishCake);
    }

    IEnumerator delayShowBanner() {
        yield return new WaitForSeconds(0.5f);
        GameManager.ShowBanner();
    }

    // Update is called once per frame
    void Update() {
        //Kiểm tra chạm màn hình
        if (!EventSystem.current.IsPointerOverGameObject(0)) {
            // Pointer id 0 checks the first touch, so presses over UI are not raycast into the
            // scene.
            if (Input.GetMouseButtonDown(0)) {
                CastRay();
            }
        }
    }

    /// <summary>
    /// Counts step-0 actions. The fridge click from CastRay is the first, and each item placed by
    /// Step0PosItems adds one, so six calls complete the step. At one the cursor advances to the
    /// next tutorial stage, and at two it is hidden.
    /// </summary>
    public void AddStep0() {
        idStep0++;
        //tutorial
        if (idStep0 == 1) {
            ShowCusor();
        }
        if (idStep0 == 2) {
            cusor.SetActive(false);
        }
        // The equality check means the finish sound and effect play once, even if more actions
        // arrive afterwards.
        if (idStep0 == 6) {
            btnNext.SetActive(true);
            SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
            ControllerSound.Instance.Sound3(14);
        }
        // The float divisor keeps the division from being an integer one. For example, 3 actions fill
        // 3/6 = 0.5.
        listUI[0].transform.GetChild(0).transform.GetChild(0).GetComponent<Image>().fillAmount = idStep0 / 6f;
    }

    /// <summary>
    /// Called by Step1Bowl once per ingredient drop. If the bowl's items carry ids 0 to 4, ids 0, 1
    /// and 4 each go in twice and ids 2 and 3 once, so 3 × 2 + 2 = 8 drops reach the count checked
    /// here.
    /// </summary>
    public void AddStep1() {
        idStep1++;
        //tutorial
        if (idTutorial == 5) {
            cusor.SetActive(false);
        }
        if (idStep1 == 8) {
            ControllerSound.Instance.Sound3(14);
            btnNext.SetActive(true);
            SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
        }
    }

    public void AddStep2() {
        idStep2++;
        if (idStep2 == 1) {
            ControllerSound.Instance.Sound3(14);
            btnNext.SetActive(true);
            SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
        }
    }

    public void AddStep3() {
        idStep3++;
        if (idStep3 == 1) {
            ControllerSound.Instance.Sound3(14);
            btnNext.SetActive(true);
            SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
        }
    }

    public void AddStep4() {
        idStep4++;
        if (idStep4 == 8) {
            ControllerSound.Instance.Sound3(14);
            btnNext.SetActive(true);
            SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// There is no counter, so one call completes step 5, and each repeated call replays the sound
    /// and the effect.
    /// </summary>
    public void AddStep5() {
        ControllerSound.Instance.Sound3(14);
        btnNext.SetActive(true);
        SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
    }

    public void AddStep6() {
        idStep6++;
        if (idStep6 == 1) {
            ControllerSound.Instance.Sound3(14);
            btnNext.SetActive(true);
            SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
        }
    }

    /// <summary>
    /// Like AddStep5, one call completes step 7.
    /// </summary>
    public void AddStep7() {
        ControllerSound.Instance.Sound3(14);
        btnNext.SetActive(true);
        SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
    }

    public void AddStep8() {
        idStep8++;
        if (idStep8 == 1) {
            ControllerSound.Instance.Sound3(14);
            btnNext.SetActive(true);
            SmartPool.Spawn(effectFinish, this.gameObject.transform.position, Quaternion.identity);
        }
    }

    #region click
    /// <summary>
    /// ShowCusor runs first, so every step change places the cursor for the current idTutorial and
    /// advances it. All UI and step roots are hidden before the chosen pair is shown, and id must
    /// be a valid index into both arrays.
    /// </summary>
    private void Show(int id) {
        ShowCusor();
        btnNext.SetActive(false);
        for (int i = 0; i < listUI.Length; i++) {
            if (listUI[i] != null) {
                listUI[i].SetActive(false);
            }
        }
        for (int i = 0; i < listStep.Length; i++) {
            listStep[i].SetActive(false);
        }
        if (listUI[id] != null) {
            listUI[id].SetActive(true);
        }
        listStep[id].SetActive(true);
        idStep = id;
    }

    public void BtnBack() {
        ControllerSound.Instance.Sound1(1);
        StartCoroutine(delayBack());
    }

    /// <summary>
    /// At step 0 the order is abandoned: CustomeridStatus for this order becomes 2, the finish flag
    /// is cleared and MainGame loads after a two-second loading screen.
    /// </summary>
    IEnumerator delayBack() {
        if (idStep == 0) {
            PlayerPrefs.SetInt("CustomeridStatus" + idOrder, 2);
            PlayerPrefs.SetInt("MakeCakeisFinishCake" + idOrder, 0);
            GameManager.HideBanner();
            loading.SetActive(true);
            yield return new WaitForSeconds(2);
            GameManager.ShowBanner();
            GameManager.ShowInterStitial();
            SceneManager.LoadScene("MainGame");
        } else {
            GameManager.HideBanner();
            loading.SetActive(true);

            // Show sets idStep to the previous step. The switch below runs for the step being left,
            // so Next finds it ready to play again, and then for the step being returned to, whose
            // idTutorial is the one kept. Show's own idTutorial increment is overwritten there.
            int stepLeft = idStep;
            Show(idStep - 1);

            btnNext.SetActive(false);

            // There is no case 8, so a step 8 that is left keeps its coins and its count.
            for (int step = stepLeft; step >= idStep; step--) switch (step) {
                // Undoes step 0. The fridge can be clicked again and its door visuals swap back.
                // Each item returns to posStart at once, because Undo(0) tweens over zero seconds,
                // and its isMove is cleared so it can be dragged and placed again.
                case 0:
                    fridge.GetComponent<BoxCollider2D>().enabled = true;
                    listDoorFridge[0].SetActive(true);
                    listDoorFridge[2].SetActive(false);

                    for (int i = 0; i < listItemsStep0.Length; i++) {
                        listItemsStep0[i].GetComponent<Step0Item>().isMove = false;
                        listItemsStep0[i].GetComponent<Step0Item>().Undo(0);
                    }
                    idStep0 = 0;

                    //tutorial Lấy nguyên liệu
                    idTutorial = 0;
                    break;
                case 1:
                    //tutorial đổ bột mì
                    idTutorial = 3;
                    Step1Bowl.Instance.LoadStep1();
                    idStep1 = 0;
                    break;
                case 2:
                    //tutorial đưa dĩa trứng
                    idTutorial = 5;
                    Step2.Instance.LoadStep2();
                    idStep2 = 0;
                    break;
                case 3:
                    //tutorial trộn bột
                    idTutorial = 10;
                    Step3Knife.Instance.LoadStep3();
                    idStep3 = 0;
                    break;
                case 4:
                    // Step 4 reloads itself after each stacked patty, so it is reset only when
                    // returned to; reset when left, it would ask again for the oil already poured.
                    if (step == stepLeft) break;
                    //tutorial chiên trứng
                    idTutorial = 12;
                    Step4.Instance.Load();
                    idStep4 = 0;
                    break;
                case 5:
                    //tutorial bét kem
                    idTutorial = 21;
                    Step5.Instance.Load();
                    idStep5 = 0;
                    break;
                case 6:
                    //tutorial phết kem
                    idTutorial = 22;
                    Step6.Instance.Load();
                    idStep6 = 0;
                    break;
                case 7:
                    //tutorial căt bánh
                    idTutorial = 24;
                    Step7.Instance.Load();
                    idStep7 = 0;
                    break;
            }
            
            // After the wait, ShowCusor places the cursor for the idTutorial the switch left and
            // advances it. For example, going back from step 3 to step 2 leaves idTutorial at 5,
            // so the cursor goes to listPosCusor[5] and idTutorial becomes 6.
            yield return new WaitForSeconds(2);
            GameManager.ShowBanner();
            GameManager.ShowInterStitial();
            ShowCusor();
            loading.SetActive(false);
        }
    }

    public void BtnNext() {
        ControllerSound.Instance.Sound1(1);
        StartCoroutine(delayNext());
    }

    /// <summary>
    /// Leaving step 8 marks this order's cake as finished and moves MainGameidFinishStep from 3 to
    /// 4. Any other value of that key is left as it is.
    /// </summary>
    IEnumerator delayNext() {
        if (idStep == 8) {
            GameManager.HideBanner();
            loading.SetActive(true);
            isFinishCake = 1;
            PlayerPrefs.SetInt("MakeCakeisFinishCake" + idOrder, isFinishCake);
            if (PlayerPrefs.GetInt("MainGameidFinishStep", 0) == 3) {
                PlayerPrefs.SetInt("MainGameidFinishStep", 4);
            }
            //apply decor
            PlayerPrefs.SetInt("Step4" + 0, PlayerPrefs.GetInt("Step4b" + 0, 0));
            PlayerPrefs.SetInt("Step4" + 1, PlayerPrefs.GetInt("Step4b" + 1, 0));
            PlayerPrefs.SetInt("Step4" + 2, PlayerPrefs.GetInt("Step4b" + 2, 0));
            PlayerPrefs.SetInt("Step4" + 3, PlayerPrefs.GetInt("Step4b" + 3, 0));
            PlayerPrefs.SetInt("Step4" + 4, PlayerPrefs.GetInt("Step4b" + 4, 0));
            PlayerPrefs.SetInt("Step4" + 5, PlayerPrefs.GetInt("Step4b" + 5, 0));
            yield return new WaitForSeconds(2);
            GameManager.ShowBanner();
            GameManager.ShowInterStitial();
            SceneManager.LoadScene("MainGame");
        } else {
            GameManager.HideBanner();
            loading.SetActive(true);
            yield return new WaitForSeconds(2);
            GameManager.ShowBanner();
            GameManager.ShowInterStitial();
            // The step is swapped only after the wait, so the change happens behind the loading
            // screen. Show also advances the tutorial cursor.
            Show(idStep + 1);
            loading.SetActive(false);
        }
    }


    #endregion

    #region Game Play
    /// <summary>
    /// Casts along the camera ray through the pointer with Physics2D.Raycast and acts only on the
    /// first 2D collider hit.
    /// </summary>
    void CastRay() {
        //Khoi tao Ray
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        //Phat tia Ray tu vi tri Ray den vi tri cham chuot
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        //Kiem tra vat the va cham
        if (hit) {
            // Only the first action of step 0 opens the fridge. Disabling its collider stops later
            // clicks from hitting it, and AddStep0 then raises idStep0 to 1.
            if (hit.collider.tag.Equals("fridge") && idStep == 0 && idStep0 == 0) {
                ControllerSound.Instance.Sound1(3);
                fridge.GetComponent<BoxCollider2D>().enabled = false;
                listDoorFridge[0].SetActive(false);
                listDoorFridge[2].SetActive(true);
                AddStep0();
            }
        }
    }
    /// <summary>
    /// Places the cursor for the current idTutorial, either at once or with a one-second DOTween
    /// move, or hides it at stages 21 and 23. It then increments idTutorial whatever the stage, so
    /// a caller that checks idTutorial == n before calling acts once per stage. Stages above 25
    /// only activate the cursor where it already is.
    /// </summary>
    public void ShowCusor() {
        cusor.SetActive(true);
        switch (idTutorial) {
            case 0:
                cusor.transform.position = listPosCusor[0].position;
                break;
            case 1:
                //move tay -> bowl change step2
                cusor.transform.position = listPosCusor[1].position;
                break;
            case 2:
                cusor.transform.DOMove(listPosCusor[2].position, 1);
                break;
            case 3:
                //move banh mi -> bowl change step3
                cusor.transform.position = listPosCusor[3].position;
                break;
            case 4:
                cusor.transform.DOMove(listPosCusor[4].position, 1);
                break;
            case 5:
                //move beater to bowl change step3
                cusor.transform.position = listPosCusor[5].position;
                break;
            case 6:
                //change step4
                cusor.transform.position = listPosCusor[6].position;
                break;
            case 7:
                //change step4
                cusor.transform.position = listPosCusor[7].position;
                break;
            case 8:
                //change step5
                cusor.transform.position = listPosCusor[8].position;
                break;
            case 9:
                //move key to oven
                cusor.transform.DOMove(listPosCusor[7].position, 1);
                break;
            case 10:
                //press button oven
                cusor.transform.position = listPosCusor[9].position;
                break;
            case 11:
                //wait
                cusor.transform.DOMove(listPosCusor[10].position, 1);
                break;
            case 12:
                //change step4
                cusor.transform.position = listPosCusor[11].position;
                break;
            case 13:
                //return bottle
                cusor.transform.DOMove(listPosCusor[12].position, 1);
                break;
            case 14:
                //change step5
                cusor.transform.position = listPosCusor[13].position;
                break;
            case 15:
                cusor.transform.position = listPosCusor[14].position;
                break;
            case 16:
                //move bowl to cusor
                cusor.transform.position = listPosCusor[15].position;
                break;
            case 17:
                //move ready to base
                cusor.transform.DOMove(listPosCusor[12].position, 1);
                break;
            case 18:
                cusor.transform.position = listPosCusor[14].position;
                break;
            case 19:
                cusor.transform.position = listPosCusor[14].position;
                break;
            case 20:
                cusor.transform.position = listPosCusor[12].position;
                break;
            case 21:
                // Back to step 5 sets stage 21, so the cursor stays hidden after that return.
                cusor.SetActive(false);
                break;
            case 22:
                cusor.transform.position = listPosCusor[16].position;
                break;
            case 23:
                cusor.SetActive(false);
                break;
            case 24:
                cusor.transform.position = listPosCusor[17].position;
                break;
            case 25:
                cusor.transform.DOMove(listPosCusor[18].position, 1);
                break;
        }
        idTutorial++;
    }
    #endregion
}
