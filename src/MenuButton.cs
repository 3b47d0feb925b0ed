/*
 * A menu entry that plays Select, UnSelect and Trigger animations and, when triggered, runs the
 * action chosen by the TriggerName string set in the Inspector. MenuKeyControl keeps track of
 * which button is selected, calls Select and UnSelect on it, and calls Trigger when Submit is
 * pressed. Most actions then call back into MenuKeyControl through KeyControlObj to switch panels
 * or cycle skins. The other actions load scenes, quit, change the resolution or volume, or open
 * the Google Play achievements screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuButton : MonoBehaviour
{

    [Header("Trigger:")]
    public string TriggerName;

    [Header("Buttons:")]
    public GameObject ButtonUp;
    public GameObject ButtonDown;
    public GameObject ButtonLeft;
    public GameObject ButtonRight;
    [Header("OptionsAudio:")]
    AudioSource audioSource;
    public float VolumeValue;

    [Header("OptionsVideo:")]
    public bool Windowed = true;
    public bool FullHD = true;

    [Header("Variables:")]
    public bool Selected;
    public GameObject KeyControlObj;
    public AudioClip Sound_Click;
    /// <summary>
    /// Set by the first Start_Game call, so later presses don't start another async scene load.
    /// </summary>
    bool BlockButton;
    public GameObject LevelSys;
    public GameObject LevelSelect;
    Animator Anim;


    // Use this for initialization
    void Start()
    {
        // Select, UnSelect and Trigger all use this Animator, so they rely on Start having run
        // first.
        Anim = GetComponent<Animator>();
        

    }

    public void Select()
    {
        Anim.SetTrigger("Select");
    }

    public void UnSelect()
    {
        Anim.SetTrigger("UnSelect");
    }

    public void Trigger()
    {
        Debug.Log("Trigger" + gameObject);
        // The animation fires before the action and for every TriggerName, including unknown ones.
        Anim.SetTrigger("Trigger");
        if (TriggerName == "Start_Game")
        {
            Start_Game();
        }

        else if (TriggerName == "Levels")
        {
            Levels();
        }
        else if (TriggerName == "Controls")
        {
            Controls();
        }
        else if (TriggerName == "Credits")
        {
            Credits();
        }
        else if (TriggerName == "Options")
    {
        Options();
    }
        else if (TriggerName == "Exit_Game")
    {
        Exit_Game();
    }
        else if (TriggerName == "ToMainMenu")
    {
        ToMainMenu();
    }
        else if (TriggerName == "LevelTrigger")
   {
        LevelTrigger();
   }
        else if (TriggerName == "Achievements")
    {
        Achievements();
    }
        else if (TriggerName == "ToCustom")
    {
        ToCustom();
    }
        else if (TriggerName == "NextSkin")
        {
            NextSkin();
        }
        else if (TriggerName == "PrewSkin")
        {
            PrewSkin();
        }
        else if (TriggerName == "NextAtt")
        {
            NextAtt();
        }
        else if (TriggerName == "PrewAtt")
        {
            PrewAtt();
        }



        // A second chain that runs after the first. Every name differs from those above, so at
        // most one action runs per call.
        if (TriggerName == "HD")



        {
            HD();
        }

    else if (TriggerName == "FullHD")

        {
            FHD();
        }

    else if (TriggerName == "Volume")

        {
            Volume();
        }

    else if (TriggerName == "BackCtrl")

        {
            BackCtrl();
        }

    else if (TriggerName == "BackOptions")

        {
            BackOptions();
        }

    else if (TriggerName == "BackLVL")

        {
            BackLVL();
        }

    }

    void Start_Game()
    {  
        if (!BlockButton)
        {
            
            BlockButton = true;
            AudioSource.PlayClipAtPoint(Sound_Click,new Vector3(0,0.7f,-10));
            // Loads whatever scene the LevelSelectionLogic on LevelSys reports as LastScene.
            SceneManager.LoadSceneAsync(LevelSys.GetComponent<LevelSelectionLogic>().LastScene);
        }
        
    }

    void Levels()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().ToLevels();
    }
  
    void Options()
    {
        Debug.Log("Options");
        KeyControlObj.GetComponent<MenuKeyControl>().ToOptions();
      
    }

    void Achievements()
    {
        // Activates Play Games as the Social backend before asking for the achievements UI.
        GooglePlayGames.PlayGamesPlatform.Activate();
        Debug.Log("Achievements");
        Social.ShowAchievementsUI();

    }

  void Controls()
    {
        Debug.Log("Controls");
        KeyControlObj.GetComponent<MenuKeyControl>().ToControls();
    }

    void Credits()
    {
        SceneManager.LoadScene("Menu_About");
    }

    void ToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    void Exit_Game()
    { 
        Application.Quit();
    }

  

    void HD()
    {
        // Both resolution actions pass true for fullscreen, so the Windowed and FullHD fields
        // don't affect them.
        Screen.SetResolution(1280, 720, true);
    }

    void FHD()
    {
        Screen.SetResolution(1920, 1080, true);
    }

    void AMute()
    {
        audioSource.mute = !audioSource.mute;
    }

    void Volume()
    {
        // Applies the Inspector value as the global listener volume, which Unity uses on a 0 to 1
        // scale.
        AudioListener.volume = VolumeValue;
    } 

    void NextSkin()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().NextSkin();
    }

    void PrewSkin()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().PrewSkin();
    }

    void NextAtt()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().NextAtt();
    }

    void PrewAtt()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().PrewAtt();
    }

    void BackCtrl()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().OutControls();
    }

    void BackOptions()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().OutOptions();
    }

    void BackLVL()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().OutLevels();
    }

    void ToCustom()
    {
        KeyControlObj.GetComponent<MenuKeyControl>().ToCustom();
    }

    void OutCustom()
    {
    }

   





    void LevelTrigger()
    {
        // Converts the button's transform position with the main camera's ScreenToWorldPoint, so
        // the level logic receives a world-space point.
        LevelSelect.GetComponent<LevelSelectionLogic>().LevelTrigger(Camera.main.ScreenToWorldPoint(gameObject.transform.position));
    }

}
