/*
 * Drives the main menu. On start it seeds default preferences and syncs the sound and music
 * sliders, labels and volumes with the stored values. It then opens and closes the help, bonus,
 * spin, store, ticket and quit overlays and the bottom bar. Bool flags record which overlay is
 * open, and backBtnFtn reads them in a fixed priority to decide what to close. Pressing play locks
 * most buttons through playBtnClicked, waits in a coroutine, then starts an asynchronous scene
 * load whose progress Update draws each frame. Banner calls to the ads manager are skipped
 * whenever the stored "bundlePurchase" string is "true".
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScript : MonoBehaviour
{
    /// <summary>
    /// Told to hide its cars when the spin panel opens and to show them again when it closes.
    /// </summary>
    public policeCarMenu hideCars;
    public menuSoundManager soundManager;
    public GameObject ticketBundlePanel;
    public GameObject insufficientTicketPanel;
    public GameObject helpPanel;
    /// <summary>
    /// Overlay flags read by backBtnFtn, so that the back key closes the open overlay before
    /// anything else happens.
    /// </summary>
    bool isTicketBundleActive;
    bool insufficientTicketActive;
    bool isHelpActive;

    public Text spinAmount;

    public Text soundText, musicText;
    public Transform soundPanel, musicPanel;
    public Transform spinBtn;
    public Transform spinAmountImage;
    public Slider soundSlider, musicSlider;

    /// <summary>
    /// isBarOpen flips on every open or close animation of the bottom bar. isBarActive is set true
    /// only when bottomBarFtn opens the bar and false on every close, and the panel openers test it
    /// to decide whether to close the bar first.
    /// </summary>
    bool isBarOpen;
    bool isBarActive;
    bool soundPanelActive, musicPanelActive;
    /// <summary>
    /// Set by playFtn and not cleared after Start. While it is true, spin, store, opening the bar
    /// and clickFtn sounds are all ignored.
    /// </summary>
    bool playBtnClicked;

    public Transform bottomBar;
    public AnimationClip openBar, closeBar;
    public AnimationClip dailyBonusAnim, spinAnim;
    public GameObject dailyBonusPanel;
    public GameObject spinPanel;
    public GameObject storePanel;
    public GameObject spinGameObject;
    public GameObject playPanel, loadingbarPanel, quitPanel;


    public AudioClip clickSound;

    bool soundBool, musicBool;

    /// <summary>
    /// QuitMenu is toggled by backBtnFtn when no other overlay is open, and cleared by NoQuit.
    /// </summary>
    bool QuitMenu, dailyBonus, spin, store;
    /// <summary>
    /// Set by startScene. While it is true, Update drives the progress UI, and Escape and
    /// backBtnFtn do nothing.
    /// </summary>
    bool loadingbar;

    public Text cashText;
    public Text progressPercent;
    public AudioSource bgMusic;
    public Image progressBar;
    public Image dailyBonusImage;

    float progressPercentText;
    /// <summary>
    /// Load operation whose progress Update reads while loadingbar is set.
    /// </summary>
    private AsyncOperation async;
    public Sprite bonusOn, bonusOff;
    string levelname;
    
    /// <summary>
    /// Chooses between the lit, animated bonus icon and the idle one in resetbonusImage.
    /// </summary>
    public bool turnBonusOn;



    AdsManager manager;
    public Image carImage;
    /// <summary>
    /// Starting x of the car image, captured in Start, from which Update offsets the car as loading
    /// progresses.
    /// </summary>
    float xPosition;

    /// <summary>
    /// Stopping an Animation leaves the transform wherever the clip had moved it, so the off branch
    /// puts rotation and scale back by hand.
    /// </summary>
    public void resetbonusImage()
    {
        if (turnBonusOn)
        {
            dailyBonusImage.sprite = bonusOn;
            dailyBonusImage.GetComponent<Animation>().Play(dailyBonusAnim.name, PlayMode.StopAll);
        }
        else
        {
            dailyBonusImage.sprite = bonusOff;
            dailyBonusImage.transform.GetComponent<Animation>().Stop();
            dailyBonusImage.transform.localEulerAngles = Vector3.zero;
            dailyBonusImage.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    /// <summary>
    /// Update calls this every frame, so the spin button and ticket count always follow the stored
    /// "tickets" value. With zero tickets the badge hides and the pulse stops with its scale reset.
    /// </summary>
    public void resetSpinImage()
    {
        if (PlayerPrefs.GetInt("tickets") > 0)
        {
            spinBtn.GetComponent<Animation>().Play(spinAnim.name, PlayMode.StopAll);
            spinAmountImage.gameObject.SetActive(true);
        }
        else
        {
            spinAmountImage.gameObject.SetActive(false);
            spinBtn.GetComponent<Animation>().Stop();
            spinBtn.localScale = new Vector3(1, 1, 1);

        }
        spinAmount.text = PlayerPrefs.GetInt("tickets").ToString();
    }

    void Start()
    {
        
        // Keeps the device screen awake while the menu is shown.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
      
        // Restores full listener volume, because showing the quit dialog sets it to 0.
        AudioListener.volume = 1;
        manager = AdsManager.Instance;
        xPosition = carImage.rectTransform.anchoredPosition.x;

        // GetString returns an empty string for a missing key, so the banner shows until
        // "bundlePurchase" is stored as exactly "true".
        if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
        {
            manager.showBanner();

        }

        isBarOpen = false;
        isHelpActive = false;
        isTicketBundleActive = false;
        insufficientTicketActive = false;
        soundPanelActive = musicPanelActive = false;
        playBtnClicked = false;
        dailyBonus = spin = store = false;
        loadingbar = false;

        // Defaults are written only on first run: 3 lives, 2 tickets, full sound and music volume,
        // and Gamepad 0.
        if (!PlayerPrefs.HasKey("Life"))
        {
            PlayerPrefs.SetInt("Life", 3);
        }
        

        if (!PlayerPrefs.HasKey("tickets"))
        {
            PlayerPrefs.SetInt("tickets", 2);
        }

        if (!PlayerPrefs.HasKey("soundValue"))
        {
            PlayerPrefs.SetFloat("soundValue", 1);
        }

        if (!PlayerPrefs.HasKey("musicValue"))
        {
            PlayerPrefs.SetFloat("musicValue", 1);
            PlayerPrefs.Save();
        }

        if (!PlayerPrefs.HasKey("Gamepad"))
        {
            PlayerPrefs.SetInt("Gamepad", 0);
            PlayerPrefs.Save();
        }

        // The 0–1 volume is shown as a truncated percent. For example, 0.456 becomes 45.6, which
        // the cast turns into "45%".
        soundText.text = (int)(PlayerPrefs.GetFloat("soundValue") * 100) + "%";
        // This object's own AudioSource plays the click sounds at the sound volume, while music
        // comes from bgMusic.
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundValue");
        soundSlider.value = PlayerPrefs.GetFloat("soundValue");

        musicText.text = (int)(PlayerPrefs.GetFloat("musicValue") * 100) + "%";
        bgMusic.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicValue");
        musicSlider.value = PlayerPrefs.GetFloat("musicValue");
        bgMusic.Play();
    }
    public void apartmentView()
    {
        Application.OpenURL("https://store.example/apps/apartment-view-vr");
    }

    public void spaceWalk()
    {
        Application.OpenURL("https://store.example/apps/space-walk-vr");
    }

    /// <summary>
    /// Slider callback. It saves the value, then reads it back, so the slider, the music volume and
    /// the label all come from the stored preference.
    /// </summary>
    public void manageMusicFtn()
    {
        PlayerPrefs.SetFloat("musicValue", musicSlider.value);
        PlayerPrefs.Save();
        musicSlider.value = PlayerPrefs.GetFloat("musicValue");
        bgMusic.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicValue");
        musicText.text = (int)(PlayerPrefs.GetFloat("musicValue") * 100) + "%";
    }

    /// <summary>
    /// Same flow as manageMusicFtn, and it also tells soundManager to reapply volumes to the other
    /// menu sounds.
    /// </summary>
    public void manageSoundFtn()
    {
        PlayerPrefs.SetFloat("soundValue", soundSlider.value);
        PlayerPrefs.Save();
        soundSlider.value = PlayerPrefs.GetFloat("soundValue");
        GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("soundValue");
        soundManager.resetSounds();
        soundText.text = (int)(PlayerPrefs.GetFloat("soundValue") * 100) + "%";
    }


    /// <summary>
    /// Toggles the sound panel. It first closes the music panel, so at most one of the two is ever
    /// open.
    /// </summary>
    public void soundPanelFtn()
    {
        if (musicPanelActive)
        {
            musicPanel.GetComponent<Animation>().Play("musicClose", PlayMode.StopAll);
        }
        musicPanelActive = false;

        if (!soundPanelActive)
        {
            soundPanel.GetComponent<Animation>().Play("soundOpen", PlayMode.StopAll);
        }
        else
        {
            soundPanel.GetComponent<Animation>().Play("soundClose", PlayMode.StopAll);
        }
        soundPanelActive = !soundPanelActive;
    }

    public void musicPanelFtn()
    {
        if (soundPanelActive)
        {
            soundPanel.GetComponent<Animation>().Play("soundClose", PlayMode.StopAll);
        }
        soundPanelActive = false;

        if (!musicPanelActive)
        {
            musicPanel.GetComponent<Animation>().Play("musicOpen", PlayMode.StopAll);
        }
        else
        {
            musicPanel.GetComponent<Animation>().Play("musicClose", PlayMode.StopAll);
        }
        musicPanelActive = !musicPanelActive;
    }

    /// <summary>
    /// Plays a close clip only for the panel that is open, so a closed panel is not animated shut
    /// again.
    /// </summary>
    void closeAddiationalPanel()
    {
        if (musicPanelActive)
        {
            musicPanel.GetComponent<Animation>().Play("musicClose", PlayMode.StopAll);
        }
        musicPanelActive = false;

        if (soundPanelActive)
        {
            soundPanel.GetComponent<Animation>().Play("soundClose", PlayMode.StopAll);
        }
        soundPanelActive = false;
    }

    public void shareFtn()
    {
        closeAddiationalPanel();
        SocialNetworks.ShareURL("Police Pursuit Highway", "https://store.example/apps/police-pursuit-highway");

    }
    public void moreFtn()
    {
        closeAddiationalPanel();
        Application.OpenURL("https://store.example/developer/more-games");
    }
    /// <summary>
    /// Hides the banner while help is shown. closeHelpFtn brings it back.
    /// </summary>
    public void helpFtn()
    {
        closeAddiationalPanel();
        if (isBarActive)
        {
            closeBarFtn();
        }
        isHelpActive = true;
        helpPanel.SetActive(true);


        if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
        {
            manager.hideBanner();

        }
    }
    /// <summary>
    /// showBar cancels any hideBar still pending from closeBarFtn, so the bar cannot vanish after
    /// help closes.
    /// </summary>
    public void closeHelpFtn()
    {
        showBar();
        isHelpActive = false;
        helpPanel.SetActive(false);


        if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
        {
            manager.showBanner();

        }
    }

    public void dailyFtnPanel()
    {
        closeAddiationalPanel();
        if (isBarActive)
        {
            closeBarFtn();
        }

        dailyBonus = true;
        dailyBonusPanel.SetActive(true);
    }
    public void closedailyFtnPanel()
    {
        dailyBonus = false;
        dailyBonusPanel.SetActive(false);

        showBar();
    }

    /// <summary>
    /// An open bar animates shut and hides after the clip. A closed bar is hidden at once. The spin
    /// panel replaces the play panel and the cars are hidden.
    /// </summary>
    public void spinPanelFtn()
    {
        if (playBtnClicked == false)
        {
            if (isBarActive)
            {
                closeBarFtn();
            }
            else
            {
                hideBar();
            }
            spin = true;
            spinPanel.SetActive(true);
            playPanel.SetActive(false);
            spinGameObject.SetActive(true);
            hideCars.hideCars();
            if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
            {
                manager.hideBanner();

            }
        }

    }
    public void closespinPanelFtn()
    {
        spin = false;
        spinPanel.SetActive(false);
        playPanel.SetActive(true);

        showBar();
        spinGameObject.SetActive(false);
        hideCars.showCars();

        if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
        {
            manager.showBanner();

        }
    }

    public void storeFtn()
    {
        if (playBtnClicked == false)
        {
            if (isBarActive)
            {
                closeBarFtn();
            }
            store = true;
            storePanel.SetActive(true);
        }
    }
    public void closeStoreFtn()
    {
        store = false;
        storePanel.SetActive(false);

        showBar();

    }

    /// <summary>
    /// Started by playFtn. It waits 5 scaled seconds, shows an ad unless the bundle is bought, and
    /// starts the scene 1 second later, so loading begins about 6 seconds after play.
    /// </summary>
    public IEnumerator showAdCoroutine()
    {
        yield return new WaitForSeconds(5);
        print("inside");
        if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
        {
            manager.ShowAdmobHeyzap();
        }

        Invoke("startScene", 1f);
    }


    /// <summary>
    /// Starts the asynchronous load of "SelectionScene 2" and raises loadingbar, which starts the
    /// progress display and disables the back handling.
    /// </summary>
    private void startScene()
    {
        async = Application.LoadLevelAsync("SelectionScene 2");
        levelname = "SelectionScene 2";
        loadingbar = true;
    }

    /// <summary>
    /// clickFtn runs before playBtnClicked is set, because after that clickFtn plays nothing.
    /// Setting the flag then blocks a second press from starting another coroutine.
    /// </summary>
    public void playFtn()
    {
        if (playBtnClicked == false)
        {
            if (isBarActive)
            {
                print("close bar");
                closeBarFtn();
            }

            clickFtn();

            StartCoroutine("showAdCoroutine");

            //start scene
            loadingbarPanel.SetActive(true);
            playBtnClicked = true;

            if (!PlayerPrefs.GetString("bundlePurchase").Equals("true"))
            {
                manager.hideBanner();

            }
        }
    }
    /// <summary>
    /// Closes the bar with its animation but schedules no hideBar, so the bar object stays active.
    /// It does nothing when the bar is already closed.
    /// </summary>
    public void closeBottomBarOnRect()
    {
        closeAddiationalPanel();
        if (isBarOpen)
        {
            isBarActive = false;
            bottomBar.GetComponent<Animation>().Play(closeBar.name, PlayMode.StopAll);
            isBarOpen = !isBarOpen;
        }
    }

    void closeBarFtn()
    {
        if (musicPanelActive)
        {
            musicPanel.GetComponent<Animation>().Play("musicClose", PlayMode.StopAll);
        }
        musicPanelActive = false;

        if (soundPanelActive)
        {
            soundPanel.GetComponent<Animation>().Play("soundClose", PlayMode.StopAll);
        }
        soundPanelActive = false;

        isBarActive = false;
        bottomBar.GetComponent<Animation>().Play(closeBar.name, PlayMode.StopAll);
        // Deactivates the bar only after the close clip's length, so the animation finishes first.
        // showBar cancels this.
        Invoke("hideBar", closeBar.length);

        isBarOpen = !isBarOpen;

    }

    void hideBar()
    {
        bottomBar.gameObject.SetActive(false);
    }
    /// <summary>
    /// Cancels a pending hide, reactivates the bar and resets it to a fixed anchored position.
    /// </summary>
    void showBar()
    {
        CancelInvoke("hideBar");
        bottomBar.gameObject.SetActive(true);
        bottomBar.GetComponent<Image>().rectTransform.anchoredPosition = new Vector3(-196f, 39.0f, 0f);
    }

    /// <summary>
    /// Toggle button for the bar. Closing also shuts both sub-panels. Opening is refused once play
    /// has been pressed.
    /// </summary>
    public void bottomBarFtn()
    {
        if (isBarOpen)
        {
            if (musicPanelActive)
            {
                musicPanel.GetComponent<Animation>().Play("musicClose", PlayMode.StopAll);
            }
            musicPanelActive = false;

            if (soundPanelActive)
            {
                soundPanel.GetComponent<Animation>().Play("soundClose", PlayMode.StopAll);
            }
            soundPanelActive = false;

            isBarActive = false;
            bottomBar.GetComponent<Animation>().Play(closeBar.name, PlayMode.StopAll);
            isBarOpen = !isBarOpen;
        }
        else
        {
            if (playBtnClicked == false)
            {
                isBarActive = true;
                bottomBar.GetComponent<Animation>().Play(openBar.name, PlayMode.StopAll);
                isBarOpen = !isBarOpen;
            }

        }
    }
    public void clickFtn()
    {
        if (playBtnClicked == false)
        {
            GetComponent<AudioSource>().PlayOneShot(clickSound);
        }
    }
    /// <summary>
    /// Swaps the insufficient-ticket dialog for the bundle panel and updates both flags, so the
    /// next back press closes the bundle panel.
    /// </summary>
    public void openTicketBundleFtn()
    {
        isTicketBundleActive = true;
        ticketBundlePanel.SetActive(true);
        insufficientTicketPanel.SetActive(false);
        insufficientTicketActive = false;
        print("insufficient");
    }
    public void openInsufficientTicketFtn()
    {
        insufficientTicketPanel.SetActive(true);
        insufficientTicketActive = true;

    }
    public void closeInsufficientTicketFtn()
    {
        print("hide insufficient");
        insufficientTicketPanel.SetActive(false);
        insufficientTicketActive = false;
    }
    /// <summary>
    /// Closes one overlay per press in this order: help, insufficient tickets, bundle, daily bonus,
    /// spin, store. With help and store both open, the first press closes help and the second
    /// closes store.
    /// </summary>
    public void backBtnFtn()
    {
        if (!loadingbar)
        {
            if (isHelpActive)
            {
                closeHelpFtn();
            }
            else if (insufficientTicketActive)
            {
                closeInsufficientTicketFtn();
            }
            else if(isTicketBundleActive)
            {
                isTicketBundleActive=false;
                ticketBundlePanel.SetActive(false);
            }
            else if (dailyBonus)
            {
                closedailyFtnPanel();
            }
            else if (spin)
            {
                closespinPanelFtn();
            }
            else if (store)
            {
                closeStoreFtn();
            }
            else
            {
                // With nothing else open, the first press shows the quit dialog, mutes all audio
                // and requests ads. The next press hides it and restores volume and time scale.
                QuitMenu = !QuitMenu;
                if (QuitMenu)
                {
                    if (isBarOpen)
                    {
                        closeBarFtn();
                    }


                    quitPanel.SetActive(true);
                    AdsManager.Instance.showUnityApplovinHeyzap();
                    AudioListener.volume = 0f;
                    AdsManager.Instance.showNativeAds("large");

                }
                else
                {
                    quitPanel.SetActive(false);

                    showBar();
                    Time.timeScale = 1;
                    AudioListener.volume = 1f;
                    AdsManager.Instance.hideLargeNativeAd();

                }
            }
        }
    }

    void Update()
    {
        if (loadingbar)
        {
            // Load progress runs 0–1. At 0.5 the bar is half filled, the label reads "50%", and
            // the car sits 300 units right of xPosition.
            progressBar.fillAmount = async.progress;
            progressPercentText = async.progress * 100;
            progressPercent.text = (int)progressPercentText + "%";
            carImage.rectTransform.anchoredPosition = new Vector3(xPosition+async.progress*600, carImage.rectTransform.anchoredPosition.y, 0);
        }

        resetSpinImage();

        // "n0" adds group separators and no decimals; 12345 shows as "$12,345" under a culture
        // that uses commas.
        cashText.text = "$" + PlayerPrefs.GetInt("cash").ToString("n0");
        if (Input.GetKeyDown(KeyCode.Escape) && !loadingbar)
        {
            backBtnFtn();
        }

        if (loadingbar == true)
        {

            LoadALevel(levelname);

        }
    }



    /// <summary>
    /// Starts an asynchronous load of the named scene, storing it in async, and yields until that
    /// load completes.
    /// </summary>
    IEnumerator LoadALevel(string levelName)
    {
        async = Application.LoadLevelAsync(levelName);
        yield return async;


    }
    /// <summary>
    /// The quit dialog's No button. It undoes the quit branch of backBtnFtn and clears QuitMenu, so
    /// the next back press opens the dialog again.
    /// </summary>
    public void NoQuit()
    {
        showBar();
        quitPanel.SetActive(false);
        QuitMenu = false;
        GetComponent<AudioSource>().PlayOneShot(clickSound);
        Time.timeScale = 1f;
        AudioListener.volume = 1;
        AdsManager.Instance.hideLargeNativeAd();

    }
    /// <summary>
    /// Plays the click sound and quits the application.
    /// </summary>
    public void YesQuit()
    {
        GetComponent<AudioSource>().PlayOneShot(clickSound);
        Application.Quit();
    }
}
