/*
 * Drives the main menu scene with GUITextures: it sizes every element to the screen, slides the
 * menu, settings, store and level-select pages in and out with iTween, and polls mouse clicks each
 * frame to route them to pages, purchases, sign-in or level loading. Start lays out and animates
 * the page, then checks level locks, shows ads, starts the background sound and shows the sign-in
 * buttons. Level buttons that CheckLevelLock gave the lock texture are later ignored by
 * ButtonClick through a texture-name comparison. The signFrom field records where a sign-in began,
 * so CallBackSignInSucc knows whether to slide the menu sign-in button away.
 */
using UnityEngine;
using System.Collections;

public class Menu : MonoBehaviour
{
    public Texture lockTexture;
    public GUITexture bike, wheeling, sixteenGui, playGui, moreGui, settingsGui, storeGui, signIn, signOut_Setting;

    public static int adcount = 0;
    //declaring variables for the game
    //Setting Page Object
    public GUITexture settingTitle, logo, panelSett, sound, ratebtn;
    //Store Page Object
    public GUITexture storeTitle, panelStore, noads, unlockbikes, unlocklevels;
    public GUITexture buy1, buy2, buy3;
    //Level Select Page Object
    public GUITexture levelTitle, morelevelTitle, backGui;
    public GUITexture[] levels;
    /// <summary>
    /// Set to "Menu" when sign-in starts from the main menu button and cleared elsewhere; only the
    /// "Menu" value makes the sign-in callback hide that button.
    /// </summary>
    private string signFrom;

    //Other Objects
    public GameObject storeObj, settingObj, levelObj;
    public GUITexture signInRend_Setting;
    public Texture2D signIn_Image, signOut_Image;//total gui pixel 1280 x 800
    float buildTexPageWidth = 1280.0f, buildTexPageHeight = 800.0f;//calculate and change or use in other guitexture

    // Initialization
    void Start()
    {
        //GuiTextureSizer calling
        GuiTextureSizer(bike, 249f, 83f);
        // Sizes are in pixels of the 1280x800 layout and are scaled to the real screen by
        // GuiTextureSizer.
        GuiTextureSizer(wheeling, 502f, 83f);
        GuiTextureSizer(sixteenGui, 251f, 51f);
        GuiTextureSizer(playGui, 261f, 81f);
        GuiTextureSizer(moreGui, 261f, 81f);
        GuiTextureSizer(settingsGui, 261f, 81f);
        GuiTextureSizer(storeGui, 261f, 81f);
        GuiTextureSizer(signIn, 268.1f, 58.1f);
        GuiTextureSizer(signOut_Setting, 268.1f, 58.1f);
        // Page layouts are sized before TweenMenuPage runs, so elements already have their final
        // size when they start moving.
        SetSetttingPage();
        SetStorePage();
        SetLevelPage();
        TweenMenuPage();
        CheckLevelLock();
        ShowCBigAds();
        LoadBgSound();
        ShowGPlus();

    }
    void LoadBgSound()
    {
        // A clone created by Instantiate is named with the "(Clone)" suffix, so this lookup finds
        // an earlier copy and reuses it instead of creating a second sound object.
        if (GameObject.Find("BGSound(Clone)") == null)
        {
            GameObject sound = Instantiate(Resources.Load("BGSound")) as GameObject;
            // The sound object is placed at the main camera.
            sound.transform.position = Camera.main.transform.position;
        }
        else
            GameObject.Find("BGSound(Clone)").transform.position = Camera.main.transform.position;

    }
    void ShowCBigAds()
    {
        // Does nothing when no BigAdHandler exists in the scene.
        if ((FindObjectOfType<BigAdHandler>()))
            FindObjectOfType<BigAdHandler>().ShowAd();
    }

    void RequestFullAd()
    {

    }

    void LoadFullAd()
    {
        // Runs from TweenLevelSel through Invoke 1.5 s after it, then waits a further random 0 to
        // 0.8 s before asking for the "menu" ad.
        StartCoroutine(ShowAd("menu", 0, 0.8f));
    }

    IEnumerator ShowAd(string at, float xval, float yval)
    {
        // Random.Range with floats picks a delay between xval and yval.
        yield return new WaitForSeconds(Random.Range(xval, yval));
        if (FindObjectOfType<JAdController>())
            FindObjectOfType<JAdController>().ShowAd(at);
    }

    void CheckLevelLock()
    {
        // Levels 0 and 1 are never locked by this loop. A level stays unlocked only if its saved
        // string is exactly "false"; any other value, or a key never written, counts as locked.
        for (int i = 2; i < levels.Length; i++)
        {
            if (PlayerPrefs.GetString("isLevelLock" + i) != "false")
            {
                // Swapping to lockTexture is what marks the level locked; ButtonClick compares
                // texture names to refuse locked levels.
                levels[i].GetComponent<GUITexture>().texture = lockTexture;
            }

        }
    }

    //declaring paneling for setting
    void SetSetttingPage()
    {
        GuiTextureSizer(settingTitle, 535f, 51f);
        GuiTextureSizer(panelSett, 700f, 439f);
        GuiTextureSizer(logo, 338.8f, 161f);


        GuiTextureSizer(sound, 261f, 81f);

        GuiTextureSizer(ratebtn, 261f, 81f);
    }
    //declaring paneling for store
    void SetStorePage()
    {
        GuiTextureSizer(storeTitle, 365f, 51f);
        GuiTextureSizer(panelStore, 700f, 439f);
        GuiTextureSizer(noads, 200f, 219f);
        GuiTextureSizer(unlockbikes, 200f, 219f);
        GuiTextureSizer(unlocklevels, 200f, 219f);
        GuiTextureSizer(buy1, 167f, 73f);
        GuiTextureSizer(buy2, 167f, 73f);
        GuiTextureSizer(buy3, 167f, 73f);

    }
    //paneling for level select

    void SetLevelPage()
    {
        GuiTextureSizer(levelTitle, 820f, 51f);
        GuiTextureSizer(backGui, 261f, 81f);
        GuiTextureSizer(morelevelTitle, 261f, 81f);
        // Index 0 of levels is skipped here and in ButtonClick, so only entries from 1 up act as
        // level buttons.
        for (int i = 1; i < levels.Length; i++)
            GuiTextureSizer(levels[i], 200f, 219f);
    }

    void Update()
    {
        // Clicks are ignored while the login, more-games or exit overlays exist or the more-game
        // view is showing, so taps on those overlays do not also trigger menu buttons.
        if (GameObject.Find("LoginObj") == null && GameObject.Find("MoreGameP") == null && GameObject.Find("ExitPage") == null)
        {
            if (MoreGameAction.ismoreGameShowing == false)
                ButtonClick();
        }
    }

    //main menu tweening opening system
    void TweenMenuPage()
    {
        // GUITexture positions are in viewport units, so x 0.1 or 0.66 places elements on screen
        // while the closing tweens use -1.5 or 1.5 to push them fully off it.
        iTween.MoveTo(bike.gameObject, iTween.Hash("x", 0.1, "time", 2, "delay", 0.1, "easetype", "spring"));
        iTween.MoveTo(wheeling.gameObject, iTween.Hash("x", 0.33, "time", 2, "delay", 0.1, "easetype", "spring"));
        iTween.MoveTo(sixteenGui.gameObject, iTween.Hash("y", 0.65, "time", 2, "delay", 0.1, "easetype", "spring"));

        iTween.MoveTo(playGui.gameObject, iTween.Hash("x", 0.66, "time", 1, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(storeGui.gameObject, iTween.Hash("x", 0.66, "time", 1, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(settingsGui.gameObject, iTween.Hash("x", 0.66, "time", 1, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(moreGui.gameObject, iTween.Hash("x", 0.66, "time", 1, "delay", 0.1, "easetype", "linear"));
        // The sign-in button slides in only when the service instance exists and is not yet
        // connected; otherwise it stays where it is.
        if ((PeldaVioServices.instance && !(PeldaVioServices.instance.isAlreadyConnected())))
            iTween.MoveTo(signIn.gameObject, iTween.Hash("x", 0.01, "y", 0.01f, "time", 1, "delay", 0.1, "easetype", "linear"));
    }
    //main menu tweening closing system
    void DeTweenMenuPage()
    {
        iTween.MoveTo(bike.gameObject, iTween.Hash("x", -0.5, "time", 2, "delay", 0.1, "easetype", "spring"));
        iTween.MoveTo(wheeling.gameObject, iTween.Hash("x", 1.5, "time", 2, "delay", 0.1, "easetype", "spring"));
        iTween.MoveTo(sixteenGui.gameObject, iTween.Hash("y", -0.5, "time", 2, "delay", 0.1, "easetype", "spring"));

        iTween.MoveTo(playGui.gameObject, iTween.Hash("x", 1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(storeGui.gameObject, iTween.Hash("x", 1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(settingsGui.gameObject, iTween.Hash("x", 1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(moreGui.gameObject, iTween.Hash("x", 1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(signIn.gameObject, iTween.Hash("x", -1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
    }

    //setting tweening opening system
    void TweenSettingPage()
    {
        // Opening one side page moves it to x 0 and sends the other side page and the sign-in
        // button off-screen, so only one panel shows at a time.
        iTween.MoveTo(settingObj.gameObject, iTween.Hash("x", 0, "time", 0.5, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(storeObj.gameObject, iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(signIn.gameObject, iTween.Hash("x", -1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
    }
    //setting tweening closing system
    void DeTweenSettingPage()
    {
        iTween.MoveTo(settingObj.gameObject, iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.1, "easetype", "spring"));
        iTween.MoveTo(storeObj.gameObject, iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.1, "easetype", "spring"));

    }
    //Store tweening opening system
    void TweenStorePage()
    {
        iTween.MoveTo(settingObj.gameObject, iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(storeObj.gameObject, iTween.Hash("x", 0, "time", 0.5, "delay", 0.1, "easetype", "linear"));
        iTween.MoveTo(signIn.gameObject, iTween.Hash("x", -1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
    }
    //Store tweening closing system
    void DeTweenStorePage()
    {
        iTween.MoveTo(settingObj.gameObject, iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.1, "easetype", "spring"));
        iTween.MoveTo(storeObj.gameObject, iTween.Hash("x", -1.5, "time", 0.2, "delay", 0.1, "easetype", "spring"));
    }


    //Level Sel tweeing opening system
    void TweenLevelSel()
    {
        // Store and settings are closed too, so none of the pages is left on screen behind the
        // level list.
        iTween.MoveTo(levelObj.gameObject, iTween.Hash("x", 0, "time", 1, "delay", 0.1, "easetype", "spring"));
        DeTweenStorePage();
        DeTweenSettingPage();
        Invoke("LoadFullAd", 1.5f);

    }
    //Level Sel tweeing closing system
    void DeTweenLevelSel()
    {
        iTween.MoveTo(levelObj.gameObject, iTween.Hash("x", -1.5f, "time", 0.2, "delay", 0.1, "easetype", "linear"));

    }


    void ButtonClick()
    {

        // Each button is tested on its own, not with else-if, so one press fires every button
        // whose rectangle contains the pointer; GetMouseButtonDown is true only in the frame of
        // the press.
        if (playGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)) //Opens Level Selection page
        {
            DeTweenMenuPage();
            // The menu slides out first and the level page is brought in one second later, after
            // the menu is gone.
            Invoke("TweenLevelSel", 1f);
        }
        if (signIn.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            if ((PeldaVioServices.instance))
            {
                OnSignIn();
                signFrom = "Menu";
            }
        }
        if (signOut_Setting.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            ApplySpecificSignOption();
        }
        if (storeGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            Invoke("TweenStorePage", 1f);


        }
        if (settingsGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            Invoke("TweenSettingPage", 1f);
        }
        if (backGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            DeTweenLevelSel();
            // Reverses the play flow: the level page leaves now and the menu returns one second
            // later.
            Invoke("TweenMenuPage", 1f);
        }

        for (int i = 1; i < levels.Length; i++)
        {
            // Locked levels are skipped by comparing texture names with lockTexture, relying on
            // the swap done in CheckLevelLock.
            if (levels[i].GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0) && levels[i].texture.name != lockTexture.name)
            {
                // The chosen level index is stored in PlayerPrefs under "Level" before the vehicle
                // selection scene loads.
                PlayerPrefs.SetInt("Level", i);
                Application.LoadLevel("VehicleSelection");

            }
        }
        if (buy1.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            // The three buy buttons pass pack numbers 1, 2 and 3 to JInApp.PurchaseGemPack.
            PurchaseNoads();
        }
        if (buy2.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            PurchaseUnlockVehcile();
        }
        if (buy3.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            PurchaseUnlockLevels();
        }
        if (moreGui.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            OpenMoreGame();
        }
        if (morelevelTitle.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            OpenMoreGame();
        }
        if (ratebtn.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
        {
            RateTheApp();
        }
    }
    public void OnSignIn()
    {
        if ((PeldaVioServices.instance))
        {
            PeldaVioServices.instance.SignIn();
            signFrom = "Menu";
        }
        // Checked right after SignIn: if the service already reports a connection, the menu
        // sign-in button slides off-screen at once; otherwise CallBackSignInSucc handles it later.
        if ((PeldaVioServices.instance && PeldaVioServices.instance.isAlreadyConnected()))
            iTween.MoveTo(signIn.gameObject, iTween.Hash("x", -1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
    }
    public void ApplySpecificSignOption()
    {
        // Clearing signFrom means a sign-in started from settings never moves the menu sign-in
        // button in the callback.
        signFrom = string.Empty;
        if ((PeldaVioServices.instance))
        {
            // Acts as a toggle: a connected user is signed out and the button shows the sign-in
            // image, otherwise sign-in starts and the image is set later by CallBackSignInSucc.
            if ((PeldaVioServices.instance.isAlreadyConnected()))
            {
                PeldaVioServices.instance.SignOut();
                signInRend_Setting.texture = signIn_Image;
            }

            else
                PeldaVioServices.instance.SignIn();
        }
    }
    /// <summary>
    /// Called when sign-in finishes; it uses PeldaVioServices.instance before checking it for null, so
    /// it must only run while that instance exists.
    /// </summary>
    public void CallBackSignInSucc()
    {
        if ((PeldaVioServices.instance.isAlreadyConnected()))
        {
            signInRend_Setting.texture = signOut_Image;
            // The menu sign-in button is moved away only when the sign-in began from the menu.
            if (signFrom == "Menu" && (PeldaVioServices.instance && PeldaVioServices.instance.isAlreadyConnected()))
                iTween.MoveTo(signIn.gameObject, iTween.Hash("x", -1.5, "time", 1, "delay", 0.1, "easetype", "linear"));
        }
        else
            signInRend_Setting.texture = signIn_Image;
        // Reset after every callback so a later sign-in from settings is not treated as coming
        // from the menu.
        signFrom = string.Empty;
    }
    void RateTheApp()
    {
        Application.OpenURL("market://details?id=com.galrotor.bikewheeling2016");
    }
    void OpenFacebook()
    {
        // Each helper looks its component up at call time and does nothing when it is absent from
        // the scene.
        if (FindObjectOfType<JFacebook>())
        {
            FindObjectOfType<JFacebook>().PostMsg();
        }
    }
    void OpenAchievements()
    {
        if (FindObjectOfType<PeldaVioServices>())
        {
            FindObjectOfType<PeldaVioServices>().showAchievementsUI();
        }
    }
    void OpenMoreGame()
    {
        if (GameObject.Find("MoreGame"))
        {
            // SendMessage calls an OpenMoreGame method on the found object by name.
            GameObject.Find("MoreGame").SendMessage("OpenMoreGame");
        }
    }
    void PurchaseNoads()
    {
        if (FindObjectOfType<JInApp>())
        {
            FindObjectOfType<JInApp>().PurchaseGemPack(1);
        }
    }
    void HideGPlus()
    {
        if (FindObjectOfType<JGplusCaller>())
        {
            FindObjectOfType<JGplusCaller>().HideButtons();
        }
    }
    void ShowGPlus()
    {
        if (FindObjectOfType<JGplusCaller>())
        {
            FindObjectOfType<JGplusCaller>().ShoweButtons();
        }
    }
    void PurchaseUnlockVehcile()
    {
        Debug.Log("Unlock Vehicle");
        if (FindObjectOfType<JInApp>())
        {
            FindObjectOfType<JInApp>().PurchaseGemPack(2);
        }
    }
    void PurchaseUnlockLevels()
    {
        Debug.Log("Unlock LEvel");
        if (FindObjectOfType<JInApp>())
        {
            FindObjectOfType<JInApp>().PurchaseGemPack(3);
        }
    }
    void OpenLeaderBoard()
    {
        if (FindObjectOfType<PeldaVioServices>())
        {

            FindObjectOfType<PeldaVioServices>().showLeaderBoard();
        }
    }
    void GuiTextureSizer(GUITexture guitextureName, float textureWidth, float textureHeight)
    {
        // Scales the layout size by the screen ratio; on a 1920x1080 screen a 261x81 button gets
        // 1920*261/1280 = 391.5 by 1080*81/800 = 109.35 pixels, with the inset origin at 0,0.
        guitextureName.pixelInset = new Rect(0f, 0f, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight / buildTexPageHeight));
    }

}
