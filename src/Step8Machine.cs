/*
 * Counts calls to AddNumber and plays a sound for each one; the seventh call reports step 8 to
 * MakeCake and plays two more sounds.
 */
using UnityEngine;
public class Step8Machine : Singleton<Step8Machine>
{
 public int idMoney;
    public int numberMOney;
    public void AddNumber()
    {
        Singleton<ControllerSound>.Instance.Sound3(8);
        numberMOney++;
        // The test is equality, not >=, so step 8 is reported once even if more calls follow,
        // since the count is never reset.
        if (numberMOney == 7)
        {
            Singleton<MakeCake>.Instance.AddStep8();
            Singleton<ControllerSound>.Instance.Sound3(14);
            Singleton<ControllerSound>.Instance.Sound2(12);
        }
    }
}
