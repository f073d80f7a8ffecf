/*
 * A step-0 slot that accepts the ingredient whose idItem equals idPos. It tweens the item onto
 * itself, marks it as placed and reports to MakeCake.AddStep0.
 */
using DG.Tweening;
using UnityEngine;

public class Step0PosItems : MonoBehaviour {
    public int idPos;

    [SerializeField]
    private GameObject effectFinish;

    // Start is called before the first frame update
    void Start() {

    }

    private void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag.Equals("items") && coll.GetComponent<Step0Item>().idItem == idPos && coll.GetComponent<Step0Item>().isMove == false) {
            coll.transform.DOMove(this.gameObject.transform.position, 0.5f).OnComplete(() => {
                SmartPool.Spawn(effectFinish, coll.gameObject.transform.position, Quaternion.identity);
                ControllerSound.Instance.Sound2(13);
            });
            // isMove is set before the tween ends, so the item's OnMouseUp will not send it back
            // and any second trigger is ignored.
            coll.GetComponent<Step0Item>().isMove = true;
            MakeCake.Instance.AddStep0();
        }
    }
}
