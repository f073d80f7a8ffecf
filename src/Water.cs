/*
 * A spill cleared by the broom. When an object tagged broom touches it, it disables its collider
 * so it counts only once, animates, and after one second reports to CleanManager and deactivates.
 * With id 1 it also drifts toward the broom's second child during that second. Any other id only
 * has its collider disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Water : MonoBehaviour {
    public bool isFly;

    public int id;

    [SerializeField]
    private GameObject broom;

    // Update is called once per frame
    void Update() {
        if (isFly) {
            // Each frame it moves 3 × deltaTime of the remaining distance, about 5% at 60 fps, so
            // the approach slows as it nears the target.
            transform.position = Vector3.Lerp(transform.position, broom.transform.GetChild(1).transform.position, Time.deltaTime * 3);
        }
    }

    private void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag.Equals("broom")) {
            Hide();
        }
    }

    private void Hide() {
        this.transform.GetComponent<BoxCollider2D>().enabled = false;
        StartCoroutine(delayHide());
    }

    IEnumerator delayHide() {
        if (id == 0) {
            this.transform.GetComponent<Animator>().enabled = true;
            ControllerSound.Instance.Sound1(9);
            yield return new WaitForSeconds(1);
            CleanManager.Instance.AddNumberStepp();
            this.gameObject.SetActive(false);
        } else if (id == 1) {
            isFly = true;
            this.transform.GetComponent<Animator>().enabled = true;
            yield return new WaitForSeconds(1);
            ControllerSound.Instance.Sound1(9);
            CleanManager.Instance.AddNumberStepp();
            isFly = false;
            this.gameObject.SetActive(false);

        }
    }
}
