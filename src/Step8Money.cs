/*
 * Makes a draggable piece of money with a random denomination. It pays out when dropped on a
 * machine collider tagged money whose idMoney matches. A match adds its value to CoinManager,
 * slides the piece into the machine, hides it and tells Step8Machine to count it. A release
 * anywhere else sends it back to posStart. isMove turns true on the first match, which stops any
 * later drag or payout for this piece.
 */
using UnityEngine;
using DG.Tweening;
public class Step8Money : Singleton<Step8Money>
{
    public Vector3 posStart;
    public bool isMove;
    public int idItem;
    [SerializeField] private Sprite[] listSpriteMoney;
    [SerializeField] private GameObject effectFinish;
    private bool isRun;
    // Start is called before the first frame update
    void Start()
    {
        posStart = gameObject.transform.position;
        RandomValue();
    }
    private void RandomValue()
    {
        // The upper bound of the integer Random.Range is exclusive, so ids run from 0 to 5, one
        // per sprite and payout case.
        idItem = Random.Range(0, 6);
        gameObject.GetComponent<SpriteRenderer>().sprite = listSpriteMoney[idItem];
    }
    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag.Equals("money") && coll.gameObject.GetComponent<Step8Machine>().idMoney == idItem && !isMove)
        {
            if (Singleton<MakeCake>.Instance.idTutorial == 26)
            {
                Singleton<MakeCake>.Instance.cusor.SetActive(false);

            }
                    isMove = true;
            int value = 0;
            // Index to value: 0 pays 100, 1 pays 10, 2 pays 50, 3 pays 2, 4 pays 5 and 5 pays 1.
            switch (idItem)

            {
                case 0: value = 100;
                    break;
                case 1: value = 10;
                    break;
                case 2: value = 50;
                    break;
                case 3: value = 2;
                    break;
                case 4: value = 5;
                    break;
                case 5: value = 1;
                    break;
            }
            Singleton<CoinManager>.Instance.AddCoin(value);
            gameObject.transform.DOMove(coll.transform.position, 0.7f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                // This runs after the move, so the effect appears at the machine.
                SmartPool.Spawn(effectFinish, gameObject.transform.position, Quaternion.identity);
            });
            Singleton<Step8Machine>.Instance.AddNumber();
        }
    }
    private void Update()
    {
        if (isRun)
        {
            Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position = Vector3.Lerp(transform.position, new Vector2(pos.x, pos.y), 50);
        }


    }
    private void OnMouseDown()
    {
        Singleton<ControllerSound>.Instance.Sound1(6);

    }
    private void OnMouseDrag()
    {
        if (!isMove)
        {
              if (Singleton<MakeCake>.Instance.idTutorial == 25)
            {
                Singleton<MakeCake>.Instance.ShowCusor();
            }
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
        if (!isMove)
        {
            Undo();
        }
    }
    public void Undo()
    {
        gameObject.transform.DOMove(posStart, 0.7f);
        // A piece already paid out is hidden at once; otherwise it plays the return sound while
        // gliding back.
        if (isMove)
        {
            gameObject.SetActive(false);

        }
        else
        {
            Singleton<ControllerSound>.Instance.Sound1(5);

        }
    }

}
