using System.Collections;
using UnityEngine;

/// <summary>
/// The pan trigger consumes the oil bottle at state 0 and the salt item at state 4, advancing the
/// Step4 state machine.
/// </summary>
public class Step4Pan : MonoBehaviour
{
    /// <summary>
    /// Any other item or any other state is ignored, so a drop made early or twice does nothing.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D coll)
    {
        //Tag là items
        if (coll.gameObject.tag.Equals("items"))
        {
            //Nếu id đưa vào là oil
            if (coll.gameObject.GetComponent<Step1Item>().idItem == 0 && Singleton<MakeCake>.Instance.idStep4 == 0)
            {
                //Check Tutorial
                if (Singleton<MakeCake>.Instance.idTutorial == 14)
                {
                    //Hide cusor
                    Singleton<MakeCake>.Instance.cusor.SetActive(false);
                }

                // The bottle is passed in so the coroutine can animate it and then hide it.
                StartCoroutine(delayOil(coll.gameObject));
            }
            //Nếu id đưa vào là spray
            else if (coll.gameObject.GetComponent<Step1Item>().idItem == 1 && Singleton<MakeCake>.Instance.idStep4 == 4)
            {
                //Check Tutorial
                if (Singleton<MakeCake>.Instance.idTutorial == 18)
                {
                    //Hide cusor
                    Singleton<MakeCake>.Instance.cusor.SetActive(false);
                }

                StartCoroutine(delaySalt(coll.gameObject));
            }
        }
    }

    //Delay oil
    private IEnumerator delayOil(GameObject obj)
    {
        //Active anim
        obj.GetComponent<Animator>().enabled = true;

        //Set != move
        obj.GetComponent<Step1Item>().isMove = true;

        // The bottle's pour animation runs for 2 s before the oil appears.
        yield return new WaitForSeconds(2f);
        //Check Sound
        Singleton<ControllerSound>.Instance.Sound2(8);    //SFX chien rau cau

        //Reset
        obj.GetComponent<Step1Item>().isMove = false;
        // isMove and the animator are cleared before the bottle is hidden, so Step4.delayLoad can
        // reuse it cleanly.
        obj.GetComponent<Animator>().enabled = false;

        //Active oil
        gameObject.transform.GetChild(0).gameObject.SetActive(true);

        //Tắt item
        obj.SetActive(false);

        //Check
        if (Singleton<MakeCake>.Instance.idStep4 == 0)
        {
            // Guarded, because a reload during the 2 s wait may already have changed the state.
            Singleton<MakeCake>.Instance.idStep4 = 1;
        }

        //Check Tutorial
        if (Singleton<MakeCake>.Instance.idTutorial == 14)
        {
            //Show cusor
            Singleton<MakeCake>.Instance.ShowCusor();
        }
    }

    //Delay salt
    private IEnumerator delaySalt(GameObject obj)
    {
        //Active anim
        obj.GetComponent<Animator>().enabled = true;

        //Set != move
        obj.GetComponent<Step1Item>().isMove = true;

        // The same 2 s pour pattern as the oil.
        yield return new WaitForSeconds(2f);
        //Check Sound
        Singleton<ControllerSound>.Instance.Sound2(8);    //SFX chien rau cau

        //Reset
        obj.GetComponent<Step1Item>().isMove = false;
        // No pan child is shown for salt; only the state changes.
        obj.GetComponent<Animator>().enabled = false;
        //Tắt item
        obj.SetActive(false);

        //Check
        if (Singleton<MakeCake>.Instance.idStep4 == 4)
        {
            // State 5 makes the next switch tap start the second fry.
            Singleton<MakeCake>.Instance.idStep4 = 5;
        }

        //Check Tutorial
        if (Singleton<MakeCake>.Instance.idTutorial == 18)
        {
            //Show cusor
            Singleton<MakeCake>.Instance.ShowCusor();
        }
    }
}
