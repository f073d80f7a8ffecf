/*
 * Holds the coin balance, loaded from PlayerPrefs with 100 as the starting amount. After every add
 * or subtraction it writes the balance back and refreshes the on-screen text.
 */
using UnityEngine;
using UnityEngine.UI;
public class CoinManager : Singleton<CoinManager>
{
    public int numberCoin;
    [SerializeField] Text txtCoin;

    private void Start() {
        numberCoin = PlayerPrefs.GetInt("numberCoin", 100);
        LoadCoin();
    }
    void LoadCoin()
    {
        txtCoin.text = string.Empty + numberCoin;
    }
    public void AddCoin(int value)
    {
        numberCoin += value;
        PlayerPrefs.SetInt("numberCoin", numberCoin);
        LoadCoin();
    }
    public void MinusCoin(int value)
    {
        numberCoin -= value;
        PlayerPrefs.SetInt("numberCoin", numberCoin);
        LoadCoin();
    }
}
