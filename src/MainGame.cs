/*
 * Drives the shop hub: it reads the saved progress step, lights the arrow for it and turns taps on
 * world objects into scene loads or order popups. Taps count only once both cleaning and check-in
 * are done and the pointer is not over UI. Steps 1 to 5 each unlock one tagged target in turn (toy
 * booth, cashier, customer, competition, products), and step 6 allows all of them. CleanManager's
 * done button calls Load again after moving the step from 0 to 1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
public class MainGame : Singleton<MainGame>
{
    CleanManager cleanManager;
    CheckInManager checkInManager;
    [SerializeField] GameObject cashier;
    [SerializeField] GameObject competition;
    [SerializeField] GameObject tableCake;
    [SerializeField] GameObject toysBooth;
    [SerializeField] GameObject products;
    [SerializeField] GameObject loading;
    public int idFinishStep;
    bool isLoadScenes;
    [SerializeField] GameObject[] listArrow;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(delayShowBanner());
        // Cached here so CastRay can read their flags on each tap; both managers must exist in the
        // scene.
        cleanManager = CleanManager.Instance;
        checkInManager = CheckInManager.Instance;
        Load();
    }
    IEnumerator delayShowBanner()
    {
        yield return new WaitForSeconds(0.5f);
        GameManager.ShowBanner();
    }
    public void Load()
    {
        idFinishStep = PlayerPrefs.GetInt("MainGameidFinishStep", 0);
        for (int i = 0; i < listArrow.Length; i++)
        {
            listArrow[i].SetActive(false);
        }
        // Arrows map to steps 1 to 5 by index step minus 1, so step 3 lights arrow 2; steps 0 and
        // 6 show none.
        if (idFinishStep > 0 && idFinishStep <= 5)
        {
            listArrow[idFinishStep - 1].SetActive(true);
        }
    }
    private void Update()
    {
        // Taps on UI elements are ignored, so buttons and popups do not also hit the world behind
        // them.
        if (!EventSystem.current.IsPointerOverGameObject(0))
        {
            if (Input.GetMouseButtonDown(0))
            {
                CastRay();
            }
        }
    }
    void CastRay()
    {
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, Mathf.Infinity);
        // Without a hit, or before cleaning and check-in are both finished, taps do nothing.
        if (hit && cleanManager.isClean && checkInManager.isCheckIn)
        {
            switch(idFinishStep)
            {
                case 0:
                    break;
                case 1:
                    if(hit.collider.tag.Equals("toysBooth"))
                    {
                        StartCoroutine(delayLoadScenes(toysBooth, "ToysBooth"));
                    }
                    break;
                case 2:
                    if(hit.collider.tag.Equals("cashier"))
                    {
                        StartCoroutine(delayLoadScenes(cashier, "Cashier"));
                    }
                    break;
                case 3:
                    // A customer opens an order only while waiting (status 2), so walking
                    // customers ignore taps.
                    if(hit.collider.tag.Equals("customer") && hit.collider.gameObject.GetComponent<Customer>().idStatus == 2)
                    {
                        Order.Instance.ShowPopup(hit.collider.gameObject.GetComponent<Customer>().idCustomer);
                    }
                    break;
                case 4:
                    if(hit.collider.tag.Equals("competition"))
                    {
                        StartCoroutine(delayLoadScenes(competition, "Competition"));
                    }
                    break;
                case 5:
                    if(hit.collider.tag.Equals("products"))
                    {
                        StartCoroutine(delayLoadScenes(products, "Products"));
                    }
                    break;
                // After all steps every target responds; since a collider has one tag, at most one
                // branch runs.
                case 6:
                    if(hit.collider.tag.Equals("toysBooth"))
                    {
                        StartCoroutine(delayLoadScenes(toysBooth, "ToysBooth"));
                    }
                    if(hit.collider.tag.Equals("cashier"))
                    {
                        StartCoroutine(delayLoadScenes(cashier, "Cashier"));
                    }
                    if (hit.collider.tag.Equals("competition"))
                    {
                        StartCoroutine(delayLoadScenes(competition, "Competition"));
                    }
                    if (hit.collider.tag.Equals("customer") && hit.collider.gameObject.GetComponent<Customer>().idStatus == 2)
                    {
                        Order.Instance.ShowPopup(hit.collider.gameObject.GetComponent<Customer>().idCustomer);
                    }
                    if (hit.collider.tag.Equals("products"))
                    {
                        StartCoroutine(delayLoadScenes(products, "Products"));
                    }
                    break;
            }
        }
    }
    /// <summary>
    /// Plays the tapped object's animation and waits 1 second. It then shows loading with the
    /// banner hidden for 2 more seconds, shows the banner and interstitial, and loads the named
    /// scene. isLoadScenes is not reset anywhere in this class.
    /// </summary>
    public IEnumerator delayLoadScenes(GameObject obj, string nameScenes)
    {
        // Only the first tap loads; another during the wait starts no second load.
        if (isLoadScenes) yield break;
        isLoadScenes = true;
        ControllerSound.Instance.Sound2(2);
        obj.GetComponent<Animator>().enabled = true;
        yield return new WaitForSeconds(1);
        GameManager.HideBanner();
        loading.SetActive(true);
        yield return new WaitForSeconds(2);
        GameManager.ShowBanner();
        GameManager.ShowInterStitial();
        SceneManager.LoadScene(nameScenes);
    }
}
