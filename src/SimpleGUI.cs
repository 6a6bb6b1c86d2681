/*
 * Runs an immediate-mode pause overlay for the game scene. Escape toggles the static IsPause flag,
 * which freezes time and mutes audio. While paused, OnGUI draws a background with resume, restart
 * and menu buttons. Start computes each button rectangle once from the screen size, in a small and
 * an enlarged form, and OnGUI uses the enlarged one while the pointer is over the small one. Each
 * frame, Update also activates Fps1 or Fps2 according to the stored "DualMode" string.
 */
using UnityEngine;

public class SimpleGUI : MonoBehaviour
{

    public GUISkin skin;
    public Texture pauseBgTex;
    /// <summary>
    /// Static, so its value outlives a scene load. Start resets it.
    /// </summary>
    public static bool IsPause = false;

    Rect smallrestartRect;
    Rect bigrestartRect;
    Rect smallresumeRect;
    Rect bigresumeRect;
    Rect smallmenuRect;
    Rect bigmenuRect;

    Rect restartRect;
    Rect resumeRect;
    Rect menuRect;
    public GameObject Fps1, Fps2;
    void Start()
    {
        // Heights are widths times 154/152. On a 1000-pixel-wide screen the small button is 120 by
        // about 121.6 pixels, and the big one is 140 by about 141.8 pixels, shifted up and left so
        // it grows around the same spot.
        smallrestartRect = new Rect(Screen.width * 0.2f, Screen.height * 0.47f, Screen.width * 0.12f, Screen.width * 0.12f * 154 / 152);
        bigrestartRect = new Rect(Screen.width * 0.19f, Screen.height * 0.46f, Screen.width * 0.14f, Screen.width * 0.14f * 154 / 152);

        smallresumeRect = new Rect(Screen.width * 0.64f, Screen.height * 0.47f, Screen.width * 0.12f, Screen.width * 0.12f * 154 / 152);
        bigresumeRect = new Rect(Screen.width * 0.63f, Screen.height * 0.46f, Screen.width * 0.14f, Screen.width * 0.14f * 154 / 152);

        smallmenuRect = new Rect(Screen.width * 0.42f, Screen.height * 0.47f, Screen.width * 0.12f, Screen.width * 0.12f * 154 / 152);
        bigmenuRect = new Rect(Screen.width * 0.41f, Screen.height * 0.46f, Screen.width * 0.14f, Screen.width * 0.14f * 154 / 152);

        IsPause = false;
        Time.timeScale = 1f;

        // Any "SoundOn" value other than exactly "True" or "False" leaves the volume unchanged.
        if (PlayerPrefs.GetString("SoundOn") == "True")
        {
            AudioListener.volume = 1;
        }

        if (PlayerPrefs.GetString("SoundOn") == "False")
        {
            AudioListener.volume = 0;
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Update()
    {
        if (PlayerPrefs.GetString("DualMode") == "True")
        {
            Fps1.SetActive(true);
            Fps2.SetActive(false);
        }
        else
        {
            Fps2.SetActive(true);
            Fps1.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            IsPause = !IsPause;
            if (IsPause == true)
            {
                AudioListener.volume = 0f;
                Time.timeScale = 0f;
            }
            else if (IsPause == false)
            {
                Time.timeScale = 1f;
                if (PlayerPrefs.GetString("SoundOn") != "False")
                {
                    AudioListener.volume = 1;
                }
            }
        }
    }

    void OnGUI()
    {

        GUI.skin = skin;

        restartRect = smallrestartRect;
        if (smallrestartRect.Contains(Event.current.mousePosition))
        {
            restartRect = bigrestartRect;
        }

        resumeRect = smallresumeRect;
        if (smallresumeRect.Contains(Event.current.mousePosition))
        {
            resumeRect = bigresumeRect;
        }

        menuRect = smallmenuRect;
        if (smallmenuRect.Contains(Event.current.mousePosition))
        {
            menuRect = bigmenuRect;
        }

        if (IsPause == true)
        {
            // Time scale is forced to 0 on every GUI pass while paused.
            Time.timeScale = 0f;
            GUI.DrawTexture(new Rect(Screen.width * 0.07f, Screen.height * 0.08f, Screen.width * 0.81f, Screen.width * 0.81f * 479 / 931), pauseBgTex);

            if (GUI.Button(resumeRect, "", skin.customStyles[5]))
            {
                IsPause = false;
                if (PlayerPrefs.GetString("SoundOn") != "False")
                {
                    AudioListener.volume = 1;
                }

                Time.timeScale = 1f;
            }
            if (GUI.Button(restartRect, "", skin.customStyles[6]))
            {
                // Time scale and the static flag persist across scene loads, so both are reset
                // before reloading. The menu button does the same before loading scene index 1.
                IsPause = false;
                Time.timeScale = 1f;

                Application.LoadLevel(Application.loadedLevelName);
            }
            if (GUI.Button(menuRect, "", skin.customStyles[7]))
            {
                IsPause = false;
                Time.timeScale = 1f;
                Application.LoadLevel(1);
            }
        }
    }

}
