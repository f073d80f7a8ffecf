/*
 * Keeps one slot that holds at most one item id, with 100 meaning empty, and saves that id under a
 * key built from idPos. Start reads the saved id and, if one is set, shows child 0 with that
 * item's sprite from Products. When a dragged item's collider enters an empty slot, the id moves
 * here from any slot that held it. The dragged object is then flagged finished, so its own release
 * handling hides it.
 */
using UnityEngine;
using DG.Tweening;

public class PosItems : MonoBehaviour
{
    public int idPos;
    public int idItems = 100;
    [SerializeField] private GameObject effectFinish;


    void Start()
    {
        idItems = PlayerPrefs.GetInt("PosItems" + idPos + "idItems", 100);
        Load();
    }
    private void Load()
    {
        // 100 is the empty marker and also the default when nothing was saved, so a fresh slot
        // stays hidden.
        if (idItems != 100)
        {
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
            gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Singleton<Products>.Instance.listSpriteItems[idItems];
            gameObject.transform.GetChild(0).GetComponent<ProductItems>().idItems = idItems;
        }
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("items"))
        {
            if (idItems == 100)
            {
                int idItemsDrop = coll.transform.parent.GetComponent<ProductItems>().idItems;
                // An item lives in one slot only, so any slot with the same id is emptied and
                // saved as empty; its key uses that slot's index in listItemShow.
                for (int i = 0; i < Singleton<Products>.Instance.listItemShow.Length; i++)
                {
                    if (Singleton<Products>.Instance.listItemShow[i].GetComponent<PosItems>().idItems == idItemsDrop)
                    {
                        Singleton<Products>.Instance.listItemShow[i].GetComponent<PosItems>().idItems = 100;
                        Singleton<Products>.Instance.listItemShow[i].transform.GetChild(0).gameObject.SetActive(false);
                        PlayerPrefs.SetInt("PosItems" + i + "idItems", 100);
                    }
                }
                idItems = idItemsDrop;
                gameObject.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Singleton<Products>.Instance.listSpriteItems[idItems];
                gameObject.transform.GetChild(0).GetComponent<ProductItems>().idItems = idItems;
                SmartPool.Spawn(effectFinish, gameObject.transform.position, Quaternion.identity);
                // Child 0 is placed at the drop point before it is shown.
                gameObject.transform.GetChild(0).transform.position = coll.gameObject.transform.position;
                gameObject.transform.GetChild(0).gameObject.SetActive(true);
                coll.transform.parent.GetComponent<ProductItems>().isFinish = true;
                PlayerPrefs.SetInt("PosItems" + idPos + "idItems", idItems);
                Singleton<ControllerSound>.Instance.Sound1(14);
            }
            else
            {
                // An occupied slot refuses the drop, and clearing isFinish sends the item back to
                // its start.
                coll.transform.parent.GetComponent<ProductItems>().isFinish = false;
            }

        }
    }
}
