/*
 * Runs a car shop screen whose whole state lives in PlayerPrefs: Money, Car Type for the selected
 * car, one Car N flag per car where 1 means owned, and Premium. Every button handler only writes
 * those keys and then calls ReloadInterface. ReloadInterface reads all of them back, animates the
 * money text through CountMoneyUi when Money changed, and switches each car's used, take and buy
 * buttons on or off. Car types 0 to 7 use button slots 0 to 7, type 8 uses premiumButtons, and
 * types 9 to 17 shift down one slot to 8 to 16. Each price appears twice, in its Buy method and as
 * a threshold in ReloadInterface.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShopController : MonoBehaviour
{

    /// <summary>
    /// Set directly in Start, then frame by frame by CountMoneyUi whenever the balance changes.
    /// </summary>
    public Text moneyText;

    /// <summary>
    /// Selected car as read from Car Type on the last reload; 8 is the car handled by
    /// premiumButtons.
    /// </summary>
    private int carType;
    /// <summary>
    /// Ownership flags read from Car 0 to Car 17; PlayerPrefs.GetInt returns 0 for a missing key,
    /// so a car never written counts as not owned.
    /// </summary>
    private int car0, car1, car2, car3, car4, car5, car6, car7, car8, car9, car10, car11, car12, car13, car14, car15, car16, car17;


    /// <summary>
    /// Three entries: index 0 is shown when car 8 is the selected type, 1 when it is owned but not
    /// selected, 2 when it is not owned.
    /// </summary>
    public GameObject[] premiumButtons;
    /// <summary>
    /// ReloadInterface indexes this up to 16, so it needs at least 17 entries: one slot per car,
    /// with car 8 left out.
    /// </summary>
    public GameObject[] buyButtons;
    /// <summary>
    /// Same slot layout as buyButtons, at least 17 entries.
    /// </summary>
    public GameObject[] takeButtons;
    /// <summary>
    /// Same slot layout as buyButtons, at least 17 entries; all are hidden at the start of every
    /// reload.
    /// </summary>
    public GameObject[] usedButtons;
    /// <summary>
    /// Button components in the same slots as buyButtons; entries 1 to 16 are set, to grey out cars
    /// the player cannot afford.
    /// </summary>
    public Button[] buyButtonsBut;

    /// <summary>
    /// Balance as of the last ReloadInterface; the Buy methods and RewardPlayer compute the new
    /// balance from this field, not from a fresh read.
    /// </summary>
    private int money;
    /// <summary>
    /// Balance before the last reload, used as the starting value of the count animation.
    /// </summary>
    private int cachedMoney;

    /// <summary>
    /// Seconds CountMoneyUi keeps running; because the lerp factor is the raw timer, the number
    /// reaches its target after one second and holds for the rest.
    /// </summary>
    public float duration = 2f;

    void Start()
    {

        
        
        // A player with no Money key starts at 0, because GetInt falls back to 0.
        money = PlayerPrefs.GetInt("Money");
        cachedMoney = money;

        // The text is set directly because ReloadInterface below reads the same Money value, sees
        // no change and starts no animation.
        moneyText.text = money.ToString();
        // Car 0 is granted on every shop start, so after AllReset it becomes owned again the next
        // time this screen opens.
        PlayerPrefs.SetInt("Car 0", 1);


        ReloadInterface();


    }

    /// <summary>
    /// The selection is only stored and redrawn; which select buttons are visible, and so which
    /// SetNN a player can reach, is decided by ReloadInterface.
    /// </summary>
    public void Set00(){
        PlayerPrefs.SetInt("Car Type", 0);
        ReloadInterface();
    }

    public void Set01()
    {
        PlayerPrefs.SetInt("Car Type", 1);
        ReloadInterface();
    }

    public void Set02()
    {
        PlayerPrefs.SetInt("Car Type", 2);
        ReloadInterface();
    }

    public void Set03()
    {
        PlayerPrefs.SetInt("Car Type", 3);
        ReloadInterface();
    }

    public void Set04()
    {
        PlayerPrefs.SetInt("Car Type", 4);
        ReloadInterface();
    }

    public void Set05()
    {
        PlayerPrefs.SetInt("Car Type", 5);
        ReloadInterface();
    }

    public void Set06()
    {
        PlayerPrefs.SetInt("Car Type", 6);
        ReloadInterface();
    }

    public void Set07()
    {
        PlayerPrefs.SetInt("Car Type", 7);
        ReloadInterface();
    }

    /// <summary>
    /// Type 9 maps to button slot 8 in ReloadInterface, since type 8 uses premiumButtons.
    /// </summary>
    public void Set09()
    {
        PlayerPrefs.SetInt("Car Type", 9);
        ReloadInterface();
    }

    public void Set10()
    {
        PlayerPrefs.SetInt("Car Type", 10);
        ReloadInterface();
    }

    public void Set11()
    {
        PlayerPrefs.SetInt("Car Type", 11);
        ReloadInterface();
    }

    public void Set12()
    {
        PlayerPrefs.SetInt("Car Type", 12);
        ReloadInterface();
    }

    public void Set13()
    {
        PlayerPrefs.SetInt("Car Type", 13);
        ReloadInterface();
    }

    public void Set14()
    {
        PlayerPrefs.SetInt("Car Type", 14);
        ReloadInterface();
    }

    public void Set15()
    {
        PlayerPrefs.SetInt("Car Type", 15);
        ReloadInterface();
    }

    public void Set16()
    {
        PlayerPrefs.SetInt("Car Type", 16);
        ReloadInterface();
    }

    public void Set17()
    {
        PlayerPrefs.SetInt("Car Type", 17);
        ReloadInterface();
    }

    /// <summary>
    /// Selects car type 8, whose buttons live in premiumButtons rather than the shared slot arrays.
    /// </summary>
    public void SetGold(){
        PlayerPrefs.SetInt("Car Type", 8);
        ReloadInterface();
    }

    /// <summary>
    /// Every BuyNN writes the reduced balance, marks the car owned, then reloads. With money 5000,
    /// Buy01 writes 3000, and ReloadInterface sees 5000 to 3000 as a change and counts the text
    /// down. ReloadInterface makes this car's buy button interactable only at money of 2000 or
    /// more.
    /// </summary>
    public void Buy01()
    {
        
        PlayerPrefs.SetInt("Money", money - 2000);
        // The owned flag makes the next reload replace this car's buy button with its take button.
        PlayerPrefs.SetInt("Car 1", 1);
        
        ReloadInterface();

    }

    /// <summary>
    /// The 5000 here matches car2's threshold in ReloadInterface; change both together.
    /// </summary>
    public void Buy02()
    {

        PlayerPrefs.SetInt("Money", money - 5000);
        PlayerPrefs.SetInt("Car 2", 1);

        ReloadInterface();

    }

    public void Buy03()
    {

        PlayerPrefs.SetInt("Money", money - 8000);
        PlayerPrefs.SetInt("Car 3", 1);

        ReloadInterface();

    }

    public void Buy04()
    {

        PlayerPrefs.SetInt("Money", money - 12000);
        PlayerPrefs.SetInt("Car 4", 1);

        ReloadInterface();

    }

    public void Buy05()
    {

        PlayerPrefs.SetInt("Money", money - 13000);
        PlayerPrefs.SetInt("Car 5", 1);

        ReloadInterface();

    }

    /// <summary>
    /// From car 6 on, every regular car costs 14000, matching each of those thresholds in
    /// ReloadInterface.
    /// </summary>
    public void Buy06()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 6", 1);

        ReloadInterface();

    }

    public void Buy07()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 7", 1);

        ReloadInterface();

    }

    /// <summary>
    /// Car 9 uses button slot 8 in ReloadInterface.
    /// </summary>
    public void Buy09()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 9", 1);

        ReloadInterface();

    }

    public void Buy10()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 10", 1);

        ReloadInterface();

    }

    public void Buy11()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 11", 1);

        ReloadInterface();

    }

    public void Buy12()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 12", 1);

        ReloadInterface();

    }

    public void Buy13()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 13", 1);

        ReloadInterface();

    }

    public void Buy14()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 14", 1);

        ReloadInterface();

    }

    public void Buy15()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 15", 1);

        ReloadInterface();

    }

    public void Buy16()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 16", 1);

        ReloadInterface();

    }

    public void Buy17()
    {

        PlayerPrefs.SetInt("Money", money - 14000);
        PlayerPrefs.SetInt("Car 17", 1);

        ReloadInterface();

    }

    /// <summary>
    /// Changes no Money, so no count animation runs; owning car 8 switches premiumButtons to its
    /// select entry on the reload.
    /// </summary>
    public void BuyPremium8()
    {
        PlayerPrefs.SetInt("Premium", 1);
        PlayerPrefs.SetInt("Car 8", 1);
        ReloadInterface();
    }

    public void BackToMenu(){
        // Loading by name needs a scene called main in the build's scene list.
        SceneManager.LoadScene("main");

    }

    /// <summary>
    /// Clears every car flag including Car 0, selects type 0 and sets the balance to 155000, then
    /// redraws, so the text counts from the old balance to 155000.
    /// </summary>
    public void AllReset(){

        PlayerPrefs.SetInt("Car Type", 0);

        PlayerPrefs.SetInt("Car 0", 0);
        PlayerPrefs.SetInt("Car 1", 0);
        PlayerPrefs.SetInt("Car 2", 0);
        PlayerPrefs.SetInt("Car 3", 0);
        PlayerPrefs.SetInt("Car 4", 0);
        PlayerPrefs.SetInt("Car 5", 0);
        PlayerPrefs.SetInt("Car 6", 0);
        PlayerPrefs.SetInt("Car 7", 0);
        PlayerPrefs.SetInt("Car 8", 0);
        PlayerPrefs.SetInt("Car 9", 0);
        PlayerPrefs.SetInt("Car 10", 0);
        PlayerPrefs.SetInt("Car 11", 0);
        PlayerPrefs.SetInt("Car 12", 0);
        PlayerPrefs.SetInt("Car 13", 0);
        PlayerPrefs.SetInt("Car 14", 0);
        PlayerPrefs.SetInt("Car 15", 0);
        PlayerPrefs.SetInt("Car 16", 0);
        PlayerPrefs.SetInt("Car 17", 0);
        PlayerPrefs.SetInt("Premium", 0);

        PlayerPrefs.SetInt("Money", 155000);

        ReloadInterface();

    }

    /// <summary>
    /// Redraws the shop from PlayerPrefs in three passes: hide all used markers, mark the selected
    /// car and hide its take and buy buttons, then decide per car between a buy button when not
    /// owned and a take button when owned and not selected. An owned selected car matches neither
    /// per-car branch, so it keeps what the second pass gave it.
    /// </summary>
    public void ReloadInterface()
    {
        // The old balance must be kept before Money is re-read so the animation has both ends,
        // e.g. 14000 before and 0 after Buy06.
        cachedMoney = money;
        money = PlayerPrefs.GetInt("Money");
        carType = PlayerPrefs.GetInt("Car Type");

        // Only a balance change starts the coroutine, so selecting a car leaves the text alone.
        if(cachedMoney != money){
            StartCoroutine("CountMoneyUi");
        }

        car0 = PlayerPrefs.GetInt("Car 0");
        car1 = PlayerPrefs.GetInt("Car 1");
        car2 = PlayerPrefs.GetInt("Car 2");
        car3 = PlayerPrefs.GetInt("Car 3");
        car4 = PlayerPrefs.GetInt("Car 4");
        car5 = PlayerPrefs.GetInt("Car 5");
        car6 = PlayerPrefs.GetInt("Car 6");
        car7 = PlayerPrefs.GetInt("Car 7");
        car8 = PlayerPrefs.GetInt("Car 8");
        car9 = PlayerPrefs.GetInt("Car 9");
        car10 = PlayerPrefs.GetInt("Car 10");
        car11 = PlayerPrefs.GetInt("Car 11");
        car12 = PlayerPrefs.GetInt("Car 12");
        car13 = PlayerPrefs.GetInt("Car 13");
        car14 = PlayerPrefs.GetInt("Car 14");
        car15 = PlayerPrefs.GetInt("Car 15");
        car16 = PlayerPrefs.GetInt("Car 16");
        car17 = PlayerPrefs.GetInt("Car 17");


        // All used markers are hidden first so at most one is shown again below; otherwise the
        // previous selection's marker would stay on.
        usedButtons[0].SetActive(false);
        usedButtons[1].SetActive(false);
        usedButtons[2].SetActive(false);
        usedButtons[3].SetActive(false);
        usedButtons[4].SetActive(false);
        usedButtons[5].SetActive(false);
        usedButtons[6].SetActive(false);
        usedButtons[7].SetActive(false);
        usedButtons[8].SetActive(false);
        usedButtons[9].SetActive(false);
        usedButtons[10].SetActive(false);
        usedButtons[11].SetActive(false);
        usedButtons[12].SetActive(false);
        usedButtons[13].SetActive(false);
        usedButtons[14].SetActive(false);
        usedButtons[15].SetActive(false);
        usedButtons[16].SetActive(false);




        // The premium counterpart of the used markers is reset the same way.
        premiumButtons[0].SetActive(false);

        // This chain handles only the selected car; the blocks after it handle ownership.
        if (carType == 0)
        {
            usedButtons[0].SetActive(true);

            takeButtons[0].SetActive(false);
            buyButtons[0].SetActive(false);
        }

        else if (carType == 1)
        {
            usedButtons[1].SetActive(true);

            takeButtons[1].SetActive(false);
            buyButtons[1].SetActive(false);
        }


        else if (carType == 2)
        {
            usedButtons[2].SetActive(true);

            takeButtons[2].SetActive(false);
            buyButtons[2].SetActive(false);
        }


        else if (carType == 3)
        {
            usedButtons[3].SetActive(true);

            takeButtons[3].SetActive(false);
            buyButtons[3].SetActive(false);
        }


        else if (carType == 4)
        {
            usedButtons[4].SetActive(true);

            takeButtons[4].SetActive(false);
            buyButtons[4].SetActive(false);
        }


        else if (carType == 5)
        {
            usedButtons[5].SetActive(true);

            takeButtons[5].SetActive(false);
            buyButtons[5].SetActive(false);
        }


        else if (carType == 6)
        {
            usedButtons[6].SetActive(true);

            takeButtons[6].SetActive(false);
            buyButtons[6].SetActive(false);
        }

        else if (carType == 7)
        {
            usedButtons[7].SetActive(true);

            takeButtons[7].SetActive(false);
            buyButtons[7].SetActive(false);
        }

        else if (carType == 8)
        {
            // Type 8 has no slot in the shared arrays; it shows premium entry 0 and hides the
            // other two.
            premiumButtons[0].SetActive(true);

            premiumButtons[1].SetActive(false);
            premiumButtons[2].SetActive(false);

        }

        else if (carType == 9)
        {
            // From type 9 on, the slot is the type minus one, e.g. type 12 uses slot 11.
            usedButtons[8].SetActive(true);

            takeButtons[8].SetActive(false);
            buyButtons[8].SetActive(false);
        }

        else if (carType == 10)
        {
            usedButtons[9].SetActive(true);

            takeButtons[9].SetActive(false);
            buyButtons[9].SetActive(false);
        }

        else if (carType == 11)
        {
            usedButtons[10].SetActive(true);

            takeButtons[10].SetActive(false);
            buyButtons[10].SetActive(false);
        }

        else if (carType == 12)
        {
            usedButtons[11].SetActive(true);

            takeButtons[11].SetActive(false);
            buyButtons[11].SetActive(false);
        }

        else if (carType == 13)
        {
            usedButtons[12].SetActive(true);

            takeButtons[12].SetActive(false);
            buyButtons[12].SetActive(false);
        }

        else if (carType == 14)
        {
            usedButtons[13].SetActive(true);

            takeButtons[13].SetActive(false);
            buyButtons[13].SetActive(false);
        }

        else if (carType == 15)
        {
            usedButtons[14].SetActive(true);

            takeButtons[14].SetActive(false);
            buyButtons[14].SetActive(false);
        }

        else if (carType == 16)
        {
            usedButtons[15].SetActive(true);

            takeButtons[15].SetActive(false);
            buyButtons[15].SetActive(false);
        }

        else if (carType == 17)
        {
            usedButtons[16].SetActive(true);

            takeButtons[16].SetActive(false);
            buyButtons[16].SetActive(false);
        }




        // Car 0 can never be bought, so it always shows a select button unless it is the current
        // car.
        if (car0 == 0 && money >= 0 && carType != 0)
        {
            takeButtons[0].SetActive(true);
            buyButtons[0].SetActive(false);

        }


        else if (car0 == 1 && carType != 0)
        {
            // Start writes Car 0 as 1, so this is the usual branch; the branch above covers a zero
            // flag after AllReset while money is not negative.
            takeButtons[0].SetActive(true);
            buyButtons[0].SetActive(false);

        }



        // Regular cars follow one pattern: not owned shows the buy button, interactable only once
        // money reaches the price. With money 1999, car 1's buy button is shown but greyed; at
        // 2000 it is clickable.
        if (car1 == 0)
        {
            if (money >= 2000)
            {
                takeButtons[1].SetActive(false);
                buyButtons[1].SetActive(true);
                buyButtonsBut[1].interactable = true;
            }

            else if (money < 2000)
            {
                takeButtons[1].SetActive(false);
                buyButtons[1].SetActive(true);
                buyButtonsBut[1].interactable = false;
            }
        }

        else if (car1 == 1 && carType != 1)
        {
            // Owned and not selected: the take button replaces the buy button.
            takeButtons[1].SetActive(true);
            buyButtons[1].SetActive(false);
        }


       
        // Threshold 5000, the price in Buy02.
        if (car2 == 0)
        {
            if (money >= 5000)
            {
                takeButtons[2].SetActive(false);
                buyButtons[2].SetActive(true);
                buyButtonsBut[2].interactable = true;
            }

            else if (money < 5000)
            {
                takeButtons[2].SetActive(false);
                buyButtons[2].SetActive(true);
                buyButtonsBut[2].interactable = false;
            }
        }

        else if (car2 == 1 && carType != 2)
        {
            takeButtons[2].SetActive(true);
            buyButtons[2].SetActive(false);

        }


        // Threshold 8000, the price in Buy03.
        if (car3 == 0)
        {
            if (money >= 8000)
            {
                takeButtons[3].SetActive(false);
                buyButtons[3].SetActive(true);
                buyButtonsBut[3].interactable = true;
            }

            else if (money < 8000)
            {
                takeButtons[3].SetActive(false);
                buyButtons[3].SetActive(true);
                buyButtonsBut[3].interactable = false;
            }
        }

        else if (car3 == 1 && carType != 3)
        {
            takeButtons[3].SetActive(true);
            buyButtons[3].SetActive(false);

        }


        // Threshold 12000, the price in Buy04.
        if (car4 == 0)
        {
            if (money >= 12000)
            {
                takeButtons[4].SetActive(false);
                buyButtons[4].SetActive(true);
                buyButtonsBut[4].interactable = true;
            }

            else if (money < 12000)
            {
                takeButtons[4].SetActive(false);
                buyButtons[4].SetActive(true);
                buyButtonsBut[4].interactable = false;
            }
        }

        else if (car4 == 1 && carType != 4)
        {
            takeButtons[4].SetActive(true);
            buyButtons[4].SetActive(false);

        }


        // Threshold 13000, the price in Buy05.
        if (car5 == 0)
        {
            if (money >= 13000)
            {
                takeButtons[5].SetActive(false);
                buyButtons[5].SetActive(true);
                buyButtonsBut[5].interactable = true;
            }

            else if (money < 13000)
            {
                takeButtons[5].SetActive(false);
                buyButtons[5].SetActive(true);
                buyButtonsBut[5].interactable = false;
            }
        }

        else if (car5 == 1 && carType != 5)
        {
            takeButtons[5].SetActive(true);
            buyButtons[5].SetActive(false);

        }

        // Cars 6, 7 and 9 to 17 share the 14000 threshold.
        if (car6 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[6].SetActive(false);
                buyButtons[6].SetActive(true);
                buyButtonsBut[6].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[6].SetActive(false);
                buyButtons[6].SetActive(true);
                buyButtonsBut[6].interactable = false;
            }
        }

        else if (car6 == 1 && carType != 6)
        {
            takeButtons[6].SetActive(true);
            buyButtons[6].SetActive(false);

        }



        if (car7 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[7].SetActive(false);
                buyButtons[7].SetActive(true);
                buyButtonsBut[7].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[7].SetActive(false);
                buyButtons[7].SetActive(true);
                buyButtonsBut[7].interactable = false;
            }
        }

        else if (car7 == 1 && carType != 7)
        {
            takeButtons[7].SetActive(true);
            buyButtons[7].SetActive(false);

        }





        // Car 9 uses slot 8, matching the shift in the selected-car chain.
        if (car9 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[8].SetActive(false);
                buyButtons[8].SetActive(true);
                buyButtonsBut[8].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[8].SetActive(false);
                buyButtons[8].SetActive(true);
                buyButtonsBut[8].interactable = false;
            }
        }

        else if (car9 == 1 && carType != 9)
        {
            takeButtons[8].SetActive(true);
            buyButtons[8].SetActive(false);

        }



        if (car10 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[9].SetActive(false);
                buyButtons[9].SetActive(true);
                buyButtonsBut[9].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[9].SetActive(false);
                buyButtons[9].SetActive(true);
                buyButtonsBut[9].interactable = false;
            }
        }

        else if (car10 == 1 && carType != 10)
        {
            takeButtons[9].SetActive(true);
            buyButtons[9].SetActive(false);

        }




        if (car11 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[10].SetActive(false);
                buyButtons[10].SetActive(true);
                buyButtonsBut[10].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[10].SetActive(false);
                buyButtons[10].SetActive(true);
                buyButtonsBut[10].interactable = false;
            }
        }

        else if (car11 == 1 && carType != 11)
        {
            takeButtons[10].SetActive(true);
            buyButtons[10].SetActive(false);

        }





        if (car12 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[11].SetActive(false);
                buyButtons[11].SetActive(true);
                buyButtonsBut[11].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[11].SetActive(false);
                buyButtons[11].SetActive(true);
                buyButtonsBut[11].interactable = false;
            }
        }

        else if (car12 == 1 && carType != 12)
        {
            takeButtons[11].SetActive(true);
            buyButtons[11].SetActive(false);

        }




        if (car13 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[12].SetActive(false);
                buyButtons[12].SetActive(true);
                buyButtonsBut[12].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[12].SetActive(false);
                buyButtons[12].SetActive(true);
                buyButtonsBut[12].interactable = false;
            }
        }

        else if (car13 == 1 && carType != 13)
        {
            takeButtons[12].SetActive(true);
            buyButtons[12].SetActive(false);

        }


        if (car14 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[13].SetActive(false);
                buyButtons[13].SetActive(true);
                buyButtonsBut[13].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[13].SetActive(false);
                buyButtons[13].SetActive(true);
                buyButtonsBut[13].interactable = false;
            }
        }

        else if (car14 == 1 && carType != 14)
        {
            takeButtons[13].SetActive(true);
            buyButtons[13].SetActive(false);

        }


        if (car15 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[14].SetActive(false);
                buyButtons[14].SetActive(true);
                buyButtonsBut[14].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[14].SetActive(false);
                buyButtons[14].SetActive(true);
                buyButtonsBut[14].interactable = false;
            }
        }

        else if (car15 == 1 && carType != 15)
        {
            takeButtons[14].SetActive(true);
            buyButtons[14].SetActive(false);

        }

        if (car16 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[15].SetActive(false);
                buyButtons[15].SetActive(true);
                buyButtonsBut[15].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[15].SetActive(false);
                buyButtons[15].SetActive(true);
                buyButtonsBut[15].interactable = false;
            }
        }

        else if (car16 == 1 && carType != 16)
        {
            takeButtons[15].SetActive(true);
            buyButtons[15].SetActive(false);

        }



        // Car 17 uses the last slot, 16.
        if (car17 == 0)
        {
            if (money >= 14000)
            {
                takeButtons[16].SetActive(false);
                buyButtons[16].SetActive(true);
                buyButtonsBut[16].interactable = true;
            }

            else if (money < 14000)
            {
                takeButtons[16].SetActive(false);
                buyButtons[16].SetActive(true);
                buyButtonsBut[16].interactable = false;
            }
        }

        else if (car17 == 1 && carType != 17)
        {
            takeButtons[16].SetActive(true);
            buyButtons[16].SetActive(false);

        }




        


        // Runs after the selected-car chain, so when car 8 is not owned it shows purchase entry 2
        // and hides entry 0 even if type 8 is selected.
        if (car8 == 0){
            premiumButtons[0].SetActive(false);
            premiumButtons[1].SetActive(false);
            premiumButtons[2].SetActive(true);
        }
        else if(car8 == 1 && carType != 8){
            // Owned but not selected: only the select entry is shown.
            premiumButtons[0].SetActive(false);
            premiumButtons[1].SetActive(true);
            premiumButtons[2].SetActive(false);
        }




    }

    /// <summary>
    /// Adds 200 to the balance from the last reload and redraws, which animates the text and can
    /// unlock buy buttons: 1900 becomes 2100, enough for car 1.
    /// </summary>
    public void RewardPlayer(){
        PlayerPrefs.SetInt("Money", money + 200);
        ReloadInterface();
    }

    public void LinkToPlayMarket()
    {
        // Opens the store page through the platform; shop state is not touched.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.racinggame");
    }

     /// <summary>
     /// Counts the money text from cachedMoney to money. Mathf.Lerp clamps its factor to 0 to 1,
     /// and the factor is the timer in seconds. Going from 5000 to 3000, it shows 4000 at 0.5 s,
     /// and from 1 s on it shows 3000 until duration ends.
     /// </summary>
     IEnumerator CountMoneyUi()
    {
        float timer = 0;
 
        while (timer < duration)
        {
            // The value is computed before the yield and shown after it, so the first frame
            // displays cachedMoney and each display is one frame behind the timer. The int cast
            // drops the fraction so whole numbers are shown.
            float shownMoney = (int)Mathf.Lerp(cachedMoney, money, timer);
 
            yield return null;
 
            moneyText.text = shownMoney.ToString();
            // Time.deltaTime keeps the count to the same number of seconds at any frame rate.
            timer += Time.deltaTime;
        }
    }

}
