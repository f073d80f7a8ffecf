/*
 * Lets the player choose one box. Tapping a box other than the chosen one sends the old choice
 * back, raises this one to posShow, and records its idBox in Step6 and in saved prefs. Step6's
 * idBox of 5 means no box yet, and only the first choice after that calls MakeCake.AddStep6.
 */
using UnityEngine;
using DG.Tweening;
public class Step6Box : MonoBehaviour
{
    private bool isMove;
    private Vector3 posStart;
    public int idBox;
    [SerializeField] private Transform posShow;
    void Start()
    {
        posStart = gameObject.transform.position;
    }
    void OnMouseDown()
    {
        // Taps are ignored on the box already chosen and while this box is still moving to the
        // show spot.
        if (idBox != Singleton<Step6>.Instance.idBox && !isMove)
        {
            Singleton<ControllerSound>.Instance.Sound1(6);

            if (Singleton<MakeCake>.Instance.idTutorial == 23)
            {
                Singleton<MakeCake>.Instance.cusor.SetActive(false);

            }
            if (Singleton<Step6>.Instance.idBox != 5)
            {
                Singleton<Step6>.Instance.listBox[Singleton<Step6>.Instance.idBox].GetComponent<Step6Box>().Undo();
            }
            isMove = true;
            gameObject.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 1f).SetEase(Ease.OutBounce);
            gameObject.transform.DOMove(posShow.position, 1f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                isMove = false;
            });
            // Sort order 10 draws the chosen box above the others, and Undo puts it back to 1.
            gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
            if (Singleton<Step6>.Instance.idBox == 5)
            {
                Singleton<MakeCake>.Instance.AddStep6();
            }
            Singleton<Step6>.Instance.idBox = idBox;
            PlayerPrefs.SetInt("Step6BoxidBox", idBox);

        }
    }
    public void Undo()
    {
        Singleton<ControllerSound>.Instance.Sound2(5);
        // A show tween still running would outlast these and leave the box at the show spot.
        gameObject.transform.DOKill();
        isMove = false;
        gameObject.transform.DOMove(posStart, 0.7f);
        gameObject.transform.DOScale(new Vector3(1, 1, 1), 0.7f);
        gameObject.GetComponent<SpriteRenderer>().sortingOrder = 1;
    }

}
