/*
 * Dresses the character from outfit choices saved in PlayerPrefs when the object starts. The slots
 * in listCharacter are hat, T-shirt, short dress, long dress and fruit, in that order. Each saved
 * id indexes the matching sprite array.
 */
using UnityEngine;

public class MainCharacter : MonoBehaviour
{
    int idHat;
    int idTShirt;
    int idShortDress;
    int idLongDress;
    int idFruit;
    [SerializeField] GameObject[] listCharacter;
    [SerializeField] Sprite[] listSpriteHat;
    [SerializeField] Sprite[] listSpriteTShirt;
    [SerializeField] Sprite[] listSpriteShortDress;
    [SerializeField] Sprite[] listSpriteLongDress;
    [SerializeField] Sprite[] listSpriteFruit;
    // Start is called before the first frame update
    void Start()
    {
        Load();
    }
    void Load()
    {
        idHat = PlayerPrefs.GetInt("MainCharacteridHat", 0);
        idTShirt = PlayerPrefs.GetInt("MainCharacteridTShirt", 0);
        idShortDress = PlayerPrefs.GetInt("MainCharacteridShortDress", 0);
        // -1 is the default and means no long dress was chosen.
        idLongDress = PlayerPrefs.GetInt("MainCharacteridLongDress", -1);
        idFruit = PlayerPrefs.GetInt("MainCharacteridFruit", 0);
        // Without a long dress, the T-shirt and short dress show; with one, it replaces both,
        // while hat and fruit show in either case.
        if(idLongDress == -1)
        {
            listCharacter[0].SetActive(true);
            listCharacter[1].SetActive(true);
            listCharacter[2].SetActive(true);
            listCharacter[3].SetActive(false);
            listCharacter[4].SetActive(true);
            // Ids are used as array indexes unchecked, so each must be below its sprite array's
            // length.
            listCharacter[0].GetComponent<SpriteRenderer>().sprite = listSpriteHat[idHat];
            listCharacter[1].GetComponent<SpriteRenderer>().sprite = listSpriteTShirt[idTShirt];
            listCharacter[2].GetComponent<SpriteRenderer>().sprite = listSpriteShortDress[idShortDress];
            listCharacter[4].GetComponent<SpriteRenderer>().sprite = listSpriteFruit[idFruit];
        }
        else
        {
            listCharacter[0].SetActive(true);
            listCharacter[1].SetActive(false);
            listCharacter[2].SetActive(false);
            listCharacter[3].SetActive(true);
            listCharacter[4].SetActive(true);
            listCharacter[0].GetComponent<SpriteRenderer>().sprite = listSpriteHat[idHat];
            listCharacter[3].GetComponent<SpriteRenderer>().sprite = listSpriteLongDress[idLongDress];
            listCharacter[4].GetComponent<SpriteRenderer>().sprite = listSpriteFruit[idFruit];
        }
        
    }
}
