using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Box-choosing step. idBox holds the selected box, and 5 stands for "no box chosen yet".
/// </summary>
public class Step6 : Singleton<Step6>
{
    public int idBox;
    [SerializeField] private GameObject box;
    public GameObject[] listBox;



    void Start()
    {
        Load();
    }
    public void Load()
    {
        // No box is chosen again, so going back to this step can end it once more.
        idBox = 5;
        StartCoroutine(delayLoad());
    }
    /// <summary>
    /// The short wait lets each Step6Box run its Start and record posStart before Undo moves it
    /// there.
    /// </summary>
    IEnumerator delayLoad()
    {
        yield return new WaitForSeconds(0.1f);
        for (int i = 0; i < listBox.Length; i++)
        {
            listBox[i].GetComponent<Step6Box>().Undo();
        }
    }
}
