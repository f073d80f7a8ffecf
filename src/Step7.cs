/*
 * Runs the drink step, showing the saved order drink as an icon and the box chosen in the previous
 * step as the box sprite. The player scrolls the item list between two positions and taps a drink.
 * A match with the order calls MakeCake.AddStep7, and any other drink hides MakeCake's next
 * button.
 */
using UnityEngine;
using DG.Tweening;

public class Step7 : Singleton<Step7>
{
    private int idDrink;
    private bool isMoveList;
    private int idBox;
    [SerializeField] private GameObject box;
    [SerializeField] private Sprite[] listSpriteBox;
    [SerializeField] private GameObject iconOrder;
    [SerializeField] private Sprite[] listOrder;
    [SerializeField] private GameObject listItem;
    [SerializeField] private Transform[] poslistItem;
    [SerializeField] private GameObject item;
    [SerializeField] private Sprite[] listSpriteItem;
    [SerializeField] private GameObject effectFinish;
    [SerializeField] private GameObject btnNext;
    [SerializeField] private  GameObject btnPrevious;

    // Start is called before the first frame update
    void Start()
    {
        Load();
    }
    public void Load()
    {
        // Both saved ids default to 0 and index sprite arrays, so each must stay below its array's
        // length.
        idDrink = PlayerPrefs.GetInt("OrderidDrink", 0);
        iconOrder.GetComponent<SpriteRenderer>().sprite = listOrder[idDrink];
        item.SetActive(false);
        idBox = PlayerPrefs.GetInt("Step6BoxidBox", 0);
        box.GetComponent<SpriteRenderer>().sprite = listSpriteBox[idBox];
    }
    public void BtnPrevious()
    {
        // isMoveList names the position the list is heading to and flips at once, so the guard
        // only stops a second tap in the same direction, even mid-tween.
        if (isMoveList == false)
        {
            btnPrevious.SetActive(false);
            btnNext.SetActive(true);
            Singleton<ControllerSound>.Instance.Sound1(1);
            isMoveList = true;
            listItem.transform.DOMove(poslistItem[1].position, 1f).SetEase(Ease.OutBack);
        }
    }
    public void BtnNext()
    {
        if (isMoveList == true)
        {
            btnPrevious.SetActive(true);
            btnNext.SetActive(false);
            Singleton<ControllerSound>.Instance.Sound1(1);
            isMoveList = false;
            listItem.transform.DOMove(poslistItem[0].position, 1f).SetEase(Ease.OutBack);
        }
    }
    public void BtnItem(int id)
    {
        Singleton<ControllerSound>.Instance.Sound1(2);

        // The drink stays visible after the first tap, and later taps only swap its sprite.
        if (item.activeSelf == false)
        {
            item.SetActive(true);
        }
        item.GetComponent<SpriteRenderer>().sprite = listSpriteItem[id];
        if (id == idDrink)
        {
            Singleton<MakeCake>.Instance.AddStep7();
            Singleton<ControllerSound>.Instance.Sound1(8);
        }
        else
        {
            Singleton<MakeCake>.Instance.btnNext.SetActive(false);

        }
        SmartPool.Spawn(effectFinish, item.transform.position, Quaternion.identity);
    }
}
