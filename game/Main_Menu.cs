/*
 * Runs the main menu as a chain of panels. The play button opens train choice. A train button
 * stores Train_No and opens region choice. A region button stores Map_No and opens that region's
 * level grid. A level button writes the level number into the shared Utilz.ins record and loads
 * that region's scene after a one-second loading screen. Which panel is active is the only
 * navigation state: each handler hides the panel it came from and shows the next, and each back
 * handler reverses one step. When Utilz.ins.isFromComp is set on scene start, the menu skips
 * straight to the level grid for the stored Map_No.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class Main_Menu : MonoBehaviour
{
    /// <summary>
    /// Panels and carousel views toggled by the handlers; jungle, desert and R_des are the region
    /// carousel views, and GreenTrain, BlackTrain and YellowT are the train carousel views.
    /// </summary>
    public GameObject QuitGameScr, MainScreen, BusMenu, Select_Map, LoadingScreen, GreenTrain, BlackTrain, YellowT,
        LEvelsScreen_Jungle, LEvelsScreen_Snow, LEvelsScreen_Des, desert, R_des, jungle;

    bool isNextLevelLoaded = false;
    /// <summary>
    /// trainIndex is the train carousel index and mapIndex the region carousel index, both kept
    /// within 1..3; the objects active at scene load must match index 1 of each.
    /// </summary>
    int trainIndex, mapIndex;
    /// <summary>
    /// Set when escape opens the quit panel. GetKey reports a held key every frame, so without this
    /// flag the panel would reopen and an ad would be requested on each frame. Only QuitGameNo
    /// clears it.
    /// </summary>
    bool escaped;

    private void removeAll_L_Ads()
    {

    }

    void Start()
    {
       
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // The WaitForSeconds calls in showmenu and the level loaders run on scaled time. A
        // timeScale of 0 left over from a paused scene would stall them, so normal speed is
        // restored first.
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1f;
        }
        // Only the loading screen is visible until showmenu chooses between the main screen and a
        // level grid.
        MainScreen.SetActive(false);
        BusMenu.SetActive(false);
        Select_Map.SetActive(false);
        LoadingScreen.SetActive(true);
        trainIndex = 1;
        mapIndex = 1;
        // Clearing all three current-level fields means no region's level is selected until a
        // level button sets exactly one of them.
        Utilz.ins.Jun_CurrLvl = 0;
        Utilz.ins.Desert_CurrLvl = 0;
        Utilz.ins.Snow_CurrLvl = 0;
        StartCoroutine(showmenu());
    }

    void Update()
    {
        if (Input.GetKey("escape") && !escaped)
        {
            MainScreen.SetActive(false);
            QuitGameScr.SetActive(true);

            // Unity Ads is tried first. The AdMob interstitial is used only when no Unity ad is
            // ready, and a new one is requested right after showing it, so a later escape can find
            // it ready.
            if (Advertisement.IsReady())
                Advertisement.Show();
            else if (admob.Admob.Instance().isInterstitialReady())
            {
                admob.Admob.Instance().showInterstitial();
                admob.Admob.Instance().loadInterstitial();
            }
            escaped = true;
        }
    }

    IEnumerator showmenu()
    {
        // This short wait lets at least one frame pass before the panels are switched.
        yield return new WaitForSeconds(0.01f);
        if (!Utilz.ins.isFromComp)
        {
            MainScreen.SetActive(true);
            LoadingScreen.SetActive(false);
        }
        else
        {
            // Map_No 1 reopens the jungle grid, 2 the snow grid and 3 the desert grid. Any other
            // value hides the loading screen and shows no panel at all.
            if (Utilz.ins.Map_No == 1)
            {
                LEvelsScreen_Jungle.SetActive(true);
            }
            if (Utilz.ins.Map_No == 2)
            {
                LEvelsScreen_Snow.SetActive(true);
            }

            if (Utilz.ins.Map_No == 3)
            {
                LEvelsScreen_Des.SetActive(true);
            }
            LoadingScreen.SetActive(false);
            // Clearing the flag and saving the record makes a later load of this scene open the
            // main screen again.
            Utilz.ins.isFromComp = false;
            Utilz.SerializeObject(Utilz.ins);

            // The banner named defaultBanner is removed and then requested again at the top
            // centre.
            admob.Admob.Instance().removeBanner("defaultBanner");
            admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
        }
    }

    //NextGameModeSetting
    public void NextMAp()
    {
        if (mapIndex < 3)
        {
            mapIndex++;
        }
        // After the increment mapIndex is 2 or 3, so only those views are handled; at the upper
        // bound the last view is shown again.
        if (mapIndex == 2)
        {
            desert.SetActive(true);
            jungle.SetActive(false);
            R_des.SetActive(false);
        }
        else if (mapIndex == 3)
        {
            jungle.SetActive(false);
            desert.SetActive(false);
            R_des.SetActive(true);
        }
    }

    //PrevGameModeSetting
    public void PrevMap()
    {
        // mapIndex stops at 1, so after the decrement it is 1 or 2 and only those views are
        // handled. For example, from 3 a press gives 2 and shows desert, and at 1 the jungle view
        // is shown again.
        if (mapIndex > 1)
        {
            mapIndex--;
        }
        if (mapIndex == 1)
        {
            desert.SetActive(false);
            jungle.SetActive(true);
            R_des.SetActive(false);
        }
        else if (mapIndex == 2)
        {
            desert.SetActive(true);
            jungle.SetActive(false);
            R_des.SetActive(false);
        }
    }

    //NextGameroom
    public void NextBus()
    {
        if (trainIndex < 3)
        {
            trainIndex++;
        }
        // Carousel order is trainIndex 1 black, 2 green, 3 yellow. This index is never stored;
        // Train_No is set only by the select buttons, which number green 1, yellow 2, black 3.
        if (trainIndex == 2)
        {
            GreenTrain.SetActive(true);
            BlackTrain.SetActive(false);
            YellowT.SetActive(false);
        }
        else if (trainIndex == 3)
        {
            GreenTrain.SetActive(false);
            BlackTrain.SetActive(false);
            YellowT.SetActive(true);
        }
    }

    //PrevGameroom
    public void PrevBus()
    {
        // Mirrors NextBus: from 3 a press gives 2 and shows the green train, and at 1 the black
        // train is shown again.
        if (trainIndex > 1)
        {
            trainIndex--;
        }
        if (trainIndex == 1)
        {
            GreenTrain.SetActive(false);
            BlackTrain.SetActive(true);
            YellowT.SetActive(false);
        }
        else if (trainIndex == 2)
        {
            GreenTrain.SetActive(true);
            BlackTrain.SetActive(false);
            YellowT.SetActive(false);
        }
    }

    //Main screen
    public void OnPlayGame()
    {
        // Moves from the main screen to train choice and requests the top banner.
        MainScreen.SetActive(false);
        BusMenu.SetActive(true);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
    }

    //SelBus enen Show Map

    public void Select_GreenTrain()
    {
        // Each train button records its Train_No in the shared record and moves on to region
        // choice. This class never reads the value back.
        Utilz.ins.Train_No = 1;
        BusMenu.SetActive(false);
        Select_Map.SetActive(true);
    }
    public void SEl_YellowTrain()
    {
        Utilz.ins.Train_No = 2;
        BusMenu.SetActive(false);
        Select_Map.SetActive(true);
    }
    public void SEl_BlackTrain()
    {
        Utilz.ins.Train_No = 3;
        BusMenu.SetActive(false);
        Select_Map.SetActive(true);
    }

    //Sel_Map Then Level
    public void Level_Jungle()
    {
        // Jungle has no lock check, while the other two regions are gated by isSnowLocked and
        // isDesertLocked.
        Utilz.ins.Map_No = 1;
        Select_Map.SetActive(false);
        LEvelsScreen_Jungle.SetActive(true);
    }
    public void Level_Desert()
    {
        // While isSnowLocked is set, this button does nothing. Otherwise it stores Map_No 2 and
        // opens the snow grid, matching the 2 → snow mapping in showmenu.
        if (!Utilz.ins.isSnowLocked)
        {
            Utilz.ins.Map_No = 2;
            Select_Map.SetActive(false);
            LEvelsScreen_Snow.SetActive(true);
        }
    }
    public void Level_Rdes()
    {
        // Gated by isDesertLocked. It stores Map_No 3, which showmenu maps back to the desert
        // grid.
        if (!Utilz.ins.isDesertLocked)
        {
            Utilz.ins.Map_No = 3;
            Select_Map.SetActive(false);
            LEvelsScreen_Des.SetActive(true);
        }
    }
    //Level Selection Jungle
     IEnumerator loadLevelJungleandShowAdmob()
    {
        // Jungle levels load build index 2. The interstitial is shown only if it is ready. A
        // medium-rectangle banner at bottom left is then requested under the defaultBanner name
        // while the scene loads.
        LEvelsScreen_Jungle.SetActive(false);
        LoadingScreen.SetActive(true);
        if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        admob.Admob.Instance().showBannerRelative(admob.AdSize.MediumRectangle, admob.AdPosition.BOTTOM_LEFT, 0, "defaultBanner");
        // The one-second wait lets the loading screen be drawn before the scene switch.
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(2);
    }
    public void Level_Selection_J1()
    {
        // Level 1 of each region is always open. Every level button zeroes the other two regions'
        // CurrLvl, so only one region's field is nonzero when the scene loads.
        Utilz.ins.Desert_CurrLvl = 0;
        Utilz.ins.Snow_CurrLvl = 0;
        Utilz.ins.Jun_CurrLvl = 1;
        StartCoroutine(loadLevelJungleandShowAdmob());
    }
    public void Level_Selection_J2()
    {
        // Jungle level n needs TotalJungle_Lvl_Unlocked above n − 2. With a count of 2, levels 1–3
        // start and the J4 button does nothing.
        if (Utilz.ins.TotalJungle_Lvl_Unlocked > 0)
        {
            Utilz.ins.Desert_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            Utilz.ins.Jun_CurrLvl = 2;
            StartCoroutine(loadLevelJungleandShowAdmob());
        }
    }
    public void Level_Selection_J3()
    {
        if (Utilz.ins.TotalJungle_Lvl_Unlocked > 1)
        {
            Utilz.ins.Jun_CurrLvl = 3;
            Utilz.ins.Desert_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            StartCoroutine(loadLevelJungleandShowAdmob());
        }
    }
    public void Level_Selection_J4()
    {
        if (Utilz.ins.TotalJungle_Lvl_Unlocked > 2)
        {
            Utilz.ins.Jun_CurrLvl = 4;
            Utilz.ins.Desert_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            StartCoroutine(loadLevelJungleandShowAdmob());
        }
    }
    public void Level_Selection_J5()
    {
        if (Utilz.ins.TotalJungle_Lvl_Unlocked > 3)
        {
            Utilz.ins.Jun_CurrLvl = 5;
            Utilz.ins.Desert_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            StartCoroutine(loadLevelJungleandShowAdmob());
        }
    }
    public void Level_Selection_J6()
    {
        if (Utilz.ins.TotalJungle_Lvl_Unlocked > 4)
        {
            Utilz.ins.Jun_CurrLvl = 6;
            Utilz.ins.Desert_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            StartCoroutine(loadLevelJungleandShowAdmob());
        }
    }
    //Level Selection Desert
    IEnumerator loadLevelDesert()
    {
        // Desert levels load build index 4. Unlike the jungle path, no ad is requested here.
        LEvelsScreen_Des.SetActive(false);
        LoadingScreen.SetActive(true);
        
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(4);
    }
    public void Level_Selection_d1()
    {
        Utilz.ins.Jun_CurrLvl = 0;
        Utilz.ins.Snow_CurrLvl = 0;
        Utilz.ins.Desert_CurrLvl = 1;
        StartCoroutine(loadLevelDesert());
    }
    public void Level_Selection_d2()
    {
        // Uses the same unlock rule against Total_Desert_Lvl_Unlocked, so a count of 0 leaves only
        // d1 playable.
        if (Utilz.ins.Total_Desert_Lvl_Unlocked > 0)
        {
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            Utilz.ins.Desert_CurrLvl = 2;
            StartCoroutine(loadLevelDesert());
        }
    }
    public void Level_Selection_d3()
    {
        if (Utilz.ins.Total_Desert_Lvl_Unlocked > 1)
        {
            Utilz.ins.Desert_CurrLvl = 3;
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            StartCoroutine(loadLevelDesert());
        }
    }
    public void Level_Selection_d4()
    {
        if (Utilz.ins.Total_Desert_Lvl_Unlocked > 2)
        {
            Utilz.ins.Desert_CurrLvl = 4;
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            StartCoroutine(loadLevelDesert());
        }
    }
    public void Level_Selection_d5()
    {
        if (Utilz.ins.Total_Desert_Lvl_Unlocked > 3)
        {
            Utilz.ins.Desert_CurrLvl = 5;
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            StartCoroutine(loadLevelDesert());
        }
    }
    public void Level_Selection_d6()
    {
        if (Utilz.ins.Total_Desert_Lvl_Unlocked > 4)
        {
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 0;
            Utilz.ins.Desert_CurrLvl = 6;
            StartCoroutine(loadLevelDesert());
        }
    }
    //Level Selection Snow
    IEnumerator loadLevelSnow()
    {
        // Snow levels load build index 3, also without an ad.
        LEvelsScreen_Snow.SetActive(false);
        LoadingScreen.SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(3);
    }
    public void Level_Selection_S1()
    {
        Utilz.ins.Jun_CurrLvl = 0;
        Utilz.ins.Desert_CurrLvl = 0;
        Utilz.ins.Snow_CurrLvl = 1;
        StartCoroutine(loadLevelSnow());
    }
    public void Level_Selection_S2()
    {
        // Total_Snow_Lvl_Unlocked gates snow levels the same way; a count of 5 opens all six.
        if (Utilz.ins.Total_Snow_Lvl_Unlocked > 0)
        {
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Desert_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 2;
            StartCoroutine(loadLevelSnow());
        }
    }
    public void Level_Selection_S3()
    {
        if (Utilz.ins.Total_Snow_Lvl_Unlocked > 1)
        {
            Utilz.ins.Snow_CurrLvl = 3;
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Desert_CurrLvl = 0;
            StartCoroutine(loadLevelSnow());
        }
    }
    public void Level_Selection_S4()
    {
        if (Utilz.ins.Total_Snow_Lvl_Unlocked > 2)
        {
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Desert_CurrLvl = 0;
            Utilz.ins.Snow_CurrLvl = 4;
            StartCoroutine(loadLevelSnow());
        }
    }
    public void Level_Selection_S5()
    {
        if (Utilz.ins.Total_Snow_Lvl_Unlocked > 3)
        {
            Utilz.ins.Snow_CurrLvl = 5;
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Desert_CurrLvl = 0;
            StartCoroutine(loadLevelSnow());
        }
    }
    public void Level_Selection_S6()
    {
        if (Utilz.ins.Total_Snow_Lvl_Unlocked > 4)
        {
            Utilz.ins.Snow_CurrLvl = 6;
            Utilz.ins.Jun_CurrLvl = 0;
            Utilz.ins.Desert_CurrLvl = 0;
            StartCoroutine(loadLevelSnow());
        }
    }

    //Back To 
    public void back_Frm_SelTrain()
    {
        // Each back handler reverses one forward step by swapping the same two panels.
        BusMenu.SetActive(false);
        MainScreen.SetActive(true);
    }
    public void back_Frm_SelMap()
    {
        BusMenu.SetActive(true);
        Select_Map.SetActive(false);
    }
    public void back_Frm_jun()
    {
        // Leaving a level grid requests the top banner again.
        Select_Map.SetActive(true);
        LEvelsScreen_Jungle.SetActive(false);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
    }
    public void back_Frm_Snow()
    {
        Select_Map.SetActive(true);
        LEvelsScreen_Snow.SetActive(false);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
    }
    public void back_Frm_Des()
    {
        Select_Map.SetActive(true);
        LEvelsScreen_Des.SetActive(false);
        admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
    }
   
    public void goto_Prado()
    {
        // These buttons open store pages by fixed package identifiers. The shared record is not
        // saved before leaving.
        Application.OpenURL("market://details?id=com.example.offroad.drive.extreme.race.free.apps");
    }
    public void goto_train()
    {
        Application.OpenURL("market://details?id=com.example.car.cargo.train.transporter.free");
    }
    public void goto_army()
    {
        Application.OpenURL("market://details?id=com.example.army.truck.driver.free.apps");
    }
    public void goto_counter()
    {
        Application.OpenURL("market://details?id=com.example.sniper.assassin.killer.action.free.apps");
    }
    public void goto_Fire()
    {
        Application.OpenURL("market://details?id=com.example.fire.rescue.operation.apps");
    }
    public void goto_Bus()
    {
        Application.OpenURL("market://details?id=com.example.bus.city.sim.free.apps");
    }
    public void MoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void PP()
    {
        Application.OpenURL("https://studio.example/privacy-policy/");
    }

    public void Rate_US()
    {
        Application.OpenURL("market://details?id=com.example.driver.trains.animals.free.apps");
    }
    public void QuitGame()
    {
        // The shared record is serialized before the app quits, so unlocks and selections made in
        // this session are written out.
        Utilz.SerializeObject(Utilz.ins);
        Application.Quit();
    }

    public void QuitGameNo()
    {
        // Cancels quitting by restoring the main screen and clearing escaped, so escape can open
        // the quit panel again.
        MainScreen.SetActive(true);
        QuitGameScr.SetActive(false);
         escaped = false;
    }
}
