/*
 * Plays the level-up sound and logo animation and shows the player's level as one or two digit
 * sprites. It hides itself again 3.5 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BattleLvUpPanel : MonoBehaviour {

    public GameObject Logo;
    public GameObject Single_Num;
    public GameObject Mul_Num1;
    public GameObject Mul_Num2;
    /// <summary>
    /// Indexed by digit value, so it needs sprites for 0 through 9.
    /// </summary>
    public List<Sprite> DightSpriteList = new List<Sprite>();

    public void ShowLvUpPanel(int playerLevel)
    {
        SourceManager2.ins.PlayAudioSound("UI_Upgrade");
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }

        // `DisLvUpPanel` runs after 3.5 s and hides the panel and every digit.
        Invoke("DisLvUpPanel" , 3.5f);
        Logo.GetComponent<Animator>().Play("LvUp_User");
        // For a level of 0 or below, only the sound and logo play and no digit is shown.
        if (playerLevel > 0)
        {
            // Example: 37 gives ones 7 and tens 3. Only the last two digits are shown, so 123
            // appears as 23.
            int _onedight = playerLevel % 10;
            int _tendight = (playerLevel / 10 % 10);
            // A tens digit of 0 means one digit. Example: 7 shows the single sprite, and 10 uses
            // two sprites, 1 and 0.
            if (_tendight <= 0)
            {
                Mul_Num1.SetActive(false);
                Mul_Num2.SetActive(false);
                Single_Num.SetActive(true);
                Single_Num.GetComponent<Animator>().Play("LvUp_Number");
                Single_Num.GetComponent<Image>().sprite = DightSpriteList[_onedight];
            }
            else
            {
                Single_Num.SetActive(false);
                Mul_Num1.SetActive(true);
                Mul_Num1.GetComponent<Animator>().Play("LvUp_Number");
				Mul_Num1.GetComponent<Image>().sprite = DightSpriteList[_tendight];
				Mul_Num2.SetActive(true);
                Mul_Num2.GetComponent<Animator>().Play("LvUp_Number");
				Mul_Num2.GetComponent<Image>().sprite = DightSpriteList[_onedight];
            }

        }
    }

    //板子升级面板
    void DisLvUpPanel()
    {
        Single_Num.SetActive(false);
        Mul_Num1.SetActive(false);
        Mul_Num2.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
