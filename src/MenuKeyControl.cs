/*
 * Drives the main menu from keyboard or gamepad. Each frame it moves the selection between
 * MenuButton neighbours, fires the selected button on Submit and closes open sub-panels on Cancel.
 * TargetButton holds the selection and changes through SelectButton, so the old button's UnSelect
 * and the new one's Select animations both play. MenuButton actions call back into the To and Out
 * methods, which drive ButtonsAnimator and the sub-menu flags. They also call the skin and
 * attachment cycling methods, which read unlock flags from PlayerPrefs, swap the CandyBoy instance
 * and save the choice to PlayerPrefs and Global.
 */
using UnityEngine;
using System;

public class MenuKeyControl : MonoBehaviour
{
    /// <summary>
    /// Must hold an object with a MenuButton before the first Update, because Update and
    /// SelectButton use it without a check.
    /// </summary>
    public GameObject TargetButton;
    public Coroutine ButtonUp;
    /// <summary>
    /// Counts down in scaled time. Navigation is allowed again once it reaches zero.
    /// </summary>
    float SelectTimer;
    public GameObject OptionsButton;
    public GameObject ControlsButton;
    public GameObject LevelButton;
    public GameObject CustomButton;
    public GameObject MainButton;
    public Animator ButtonsAnimator;
    /// <summary>
    /// True while a sub-panel is open, and only then is Cancel handled.
    /// </summary>
    public  bool SubMenu;
    /// <summary>
    /// Tracked separately because closing the levels panel also hides LevelsTarget.
    /// </summary>
    bool SubMenuLevels;
    public Animator LevelsTarget;
    public GameObject TrBoy;
    /// <summary>
    /// Live copies of TrBoy and TrSpring, created by ToControls and destroyed by OutControls.
    /// </summary>
    GameObject TrBoyV;
    GameObject SpringObjV;
    public GameObject TrSpring;
    public Vector3 TrBoyPos;
    public Vector3 StrPos;
    public GameObject CollideOutControls;
   
    /// <summary>
    /// Skin prefabs indexed by currentSkin. Each needs a SpriteRenderer for the preview and a
    /// BallChar for LockMove and the attachment slot.
    /// </summary>
    public GameObject[] CustomSkin = new GameObject[5];
    public GameObject CandyBoy;
    /// <summary>
    /// Prefabs shown under CandyBoyCondition while the skin at the same index is still locked.
    /// </summary>
    public GameObject[] CustomSkinCondition = new GameObject[5];
    /// <summary>
    /// Attachment sprites indexed by currentAtt and drawn on the BallChar's CustomObj.
    /// </summary>
    public Sprite[] CustomAtt = new Sprite[5];
    public GameObject[] CustomAttCondition = new GameObject[5];
    public Sprite CandyAtt;
    private static Action<bool> _OnAuthenticate;
    public UnityEngine.UI.Image CandyBoyPreview;
    public UnityEngine.UI.Image CandyBoyCondition;
    
    public UnityEngine.UI.Image CandyAttPreview;
    public UnityEngine.UI.Image CandyAttCondition;
    public Sprite UnknowSprite;
    /// <summary>
    /// The condition object now shown for a locked skin or attachment. Each step destroys it first,
    /// so only one is shown at a time.
    /// </summary>
    GameObject CurrentSkinTemp;
    GameObject CurrentAttTemp;

    public int currentSkin;
    public int currentAtt;

    // Use this for initialization
    void Start()
    {

        // Time.deltaTime is zero while timeScale is 0, so SelectTimer would never run down if an
        // earlier scene left time paused.
        Time.timeScale = 1;

        // Activate the Google Play Games platform

        GooglePlayGames.PlayGamesPlatform.Activate();
        
            // The result is only logged; nothing in the menu waits for authentication.
            Social.localUser.Authenticate((bool sucess) =>
            {
                if (sucess)
                {
                    Debug.Log("PlayConnect Done");
                   
                }
                else
                {
                    Debug.Log("PlayConnect Effor");
                  
                }
                return;
            });

        // Skin 0 is always marked unlocked, so the default skin can always be chosen.
        PlayerPrefs.SetInt("CustomSkin" + 0, 1);
       
            // A missing key reads as 0, so a first run starts on skin 0 and attachment 0.
            currentSkin = PlayerPrefs.GetInt("currentSkin");
        
        currentAtt = PlayerPrefs.GetInt("currentAtt");
        

        currentSkin = PlayerPrefs.GetInt("currentSkin");

        if (PlayerPrefs.GetInt("CustomItem" + currentAtt) != 0)
            currentAtt = PlayerPrefs.GetInt("currentAtt");

        Global.Skin = CustomSkin[currentSkin];
        // The attachment is applied only if its CustomItem flag is set, because SetCustom can save
        // a locked index.
        if (PlayerPrefs.GetInt("CustomItem" + currentAtt) != 0)
        {
            Global.Att = CustomAtt[currentAtt];

        }

        // CandyBoy is replaced only when a non-default choice exists. The new instance takes the
        // old one's position.
        if (currentSkin != 0 || currentAtt != 0)
        {
            GameObject SkinChange = Instantiate(CustomSkin[currentSkin], CandyBoy.transform.position, Quaternion.identity);
            Destroy(CandyBoy);
            CandyBoy = SkinChange;
            if (PlayerPrefs.GetInt("CustomItem" + currentAtt) != 0)
            {
                CandyBoy.GetComponent<BallChar>().CustomObj.GetComponent<SpriteRenderer>().sprite = CustomAtt[currentAtt];
            }
            CandyBoyPreview.sprite = CustomSkin[currentSkin].GetComponent<SpriteRenderer>().sprite;
            if (PlayerPrefs.GetInt("CustomItem" + currentAtt) != 0)
            {
                CandyAttPreview.sprite = CustomAtt[currentAtt];

            }
        }


    }
    private void Update()
    {
        // Submit fires whatever TargetButton is selected, in sub-panels as well.
        if (Input.GetButtonDown("Submit"))
        {
            TargetButton.GetComponent<MenuButton>().Trigger();
        }

        if (SubMenu)
        {
            // Cancel runs both OutOptions and OutControls whichever panel is open, and each one
            // resets the animator to ToMain and selects MainButton. OutLevels runs only for the
            // levels panel because it also hides LevelsTarget.
            if (Input.GetButtonDown("Cancel"))
            {
                Debug.Log("CancelKey");
                SubMenu = false;
                OutOptions();
                OutControls();
                if (SubMenuLevels) OutLevels();
            }
        }

        // The arrow keys step to the selected button's neighbour, at most once per SelectTimer.
        SelectTimer -= Time.deltaTime;
        if (SelectTimer <= 0)
        {
            MenuButton selected = TargetButton.GetComponent<MenuButton>();
            GameObject next = null;
            // Vertical input wins over horizontal. With no neighbour in the pushed direction, the
            // timer stays expired and the check repeats next frame.
            if (Input.GetAxis("Vertical") > 0) next = selected.ButtonUp;
            else if (Input.GetAxis("Vertical") < 0) next = selected.ButtonDown;
            else if (Input.GetAxis("Horizontal") < 0) next = selected.ButtonLeft;
            else if (Input.GetAxis("Horizontal") > 0) next = selected.ButtonRight;
            if (next)
            {
                SelectButton(next);
                // Holding a direction therefore moves about five buttons per second.
                SelectTimer = 0.2f;
            }
        }


    }

    public void SelectButton(GameObject Button)
    {
        // Both the old and the new object must carry a MenuButton.
        TargetButton.GetComponent<MenuButton>().UnSelect();
        TargetButton = Button;
        TargetButton.GetComponent<MenuButton>().Select();
    }

    public void ToOptions()
    {
        SubMenu = true;
        ButtonsAnimator.SetTrigger("ToOptions");
        SelectButton(OptionsButton);
    }

    public void OutOptions()
    {
        ButtonsAnimator.SetTrigger("ToMain");
        SelectButton(MainButton);
        SubMenu = false;
    }

    public void ToControls()
    {
        SubMenu = true;
        ButtonsAnimator.SetTrigger("ToControls");
        // Fresh TrBoy and TrSpring copies are spawned at the Inspector positions each time the
        // controls panel opens.
        TrBoyV = Instantiate(TrBoy, TrBoyPos, Quaternion.identity);
        SpringObjV = Instantiate(TrSpring, StrPos, Quaternion.identity);
        SelectButton(ControlsButton);
        
    }

    public void OutControls()
    {
        ButtonsAnimator.SetTrigger("ToMain");
        Destroy(SpringObjV);
        Destroy(TrBoyV);
       
        SelectButton(MainButton);
        SubMenu = false;
    }

    public void ToLevels()
    {
        SubMenu = true;
        SubMenuLevels = true;
        ButtonsAnimator.SetTrigger("ToLevels");
        LevelsTarget.SetTrigger("Show");
        SelectButton(LevelButton);
    }

    public void OutLevels()
    {
        ButtonsAnimator.SetTrigger("ToMain");
        LevelsTarget.SetTrigger("Hide");
        SelectButton(MainButton);
        SubMenuLevels = false;
        SubMenu = false;
    }

    public void ToCustom()
    {
        SubMenu = true;
        
        ButtonsAnimator.SetTrigger("ToCustom");
        SelectButton(CustomButton);
        // Unity's null check, true when the current CandyBoy has no BallChar. It is then replaced
        // by the current skin prefab with movement locked.
        if (CandyBoy.GetComponent<BallChar>() == false)
        {
            GameObject SkinChange = Instantiate(CustomSkin[currentSkin], CandyBoy.transform.position, Quaternion.identity);
            Destroy(CandyBoy);
            CandyBoy = SkinChange;
            CandyBoy.GetComponent<BallChar>().LockMove = true;
        }
    }

    public void NextSkin()
    {
        Destroy(CurrentSkinTemp);
        // Skins cycle through 0 to 3: from 2 it goes to 3, and from 3 or 4 it goes back to 0.
        if (currentSkin == 3)
        {
            currentSkin = 0;
        }
        else if (currentSkin == 4)
        {
            currentSkin = 0;
        }
        else
        {
            currentSkin++;

        }


        // Set first; the locked branch below overwrites it with UnknowSprite.
        CandyBoyPreview.sprite = CustomSkin[currentSkin].GetComponent<SpriteRenderer>().sprite;
        // Any non-zero CustomSkin value counts as unlocked. Unlocked skins are applied and saved
        // at once by SetCustom(true).
        if (PlayerPrefs.GetInt("CustomSkin" + currentSkin) != 0)
        {
            SetCustom(true);
        }
        else
        {

            CandyBoyPreview.sprite = UnknowSprite;
            // A locked skin leaves CandyBoy as it was and shows the skin's condition prefab,
            // parented under CandyBoyCondition.
            CurrentSkinTemp = Instantiate(CustomSkinCondition[currentSkin], CandyBoyCondition.transform.position, Quaternion.identity);
            CurrentSkinTemp.transform.parent = CandyBoyCondition.transform;
            
        }
    }

    public void PrewSkin()
    {
        Destroy(CurrentSkinTemp);

        // Mirrors NextSkin: 0 goes to 3, 4 goes to 0, and any other index steps down by one.
        if (currentSkin == 0)
        {
            currentSkin = 3;
        }
        else if (currentSkin == 4)
        {
            currentSkin = 0;
        }
        else
        {
            currentSkin--;
        }

        if (PlayerPrefs.GetInt("CustomSkin" + currentSkin) != 0)
        {
            SetCustom(true);
        }
        else
        {

            CandyBoyPreview.sprite = UnknowSprite;
            CurrentSkinTemp = Instantiate(CustomSkinCondition[currentSkin], CandyBoyCondition.transform.position, Quaternion.identity);
            CurrentSkinTemp.transform.parent = CandyBoyCondition.transform;
        }
    }

    public void NextAtt()
    {
        Destroy(CurrentAttTemp);

        // Attachments cycle through 0 to 9, with 9 wrapping to 0 here and 0 wrapping to 9 in
        // PrewAtt.
        if (currentAtt == 9)
        {
            currentAtt = 0;
        }
        else
        {
            currentAtt++;
        }


        // An attachment counts as unlocked only when CustomItem is exactly 1, unlike the non-zero
        // test used for skins.
        if (PlayerPrefs.GetInt("CustomItem" + currentAtt) == 1)
        {

            SetCustom(false);

        }
        else
        {
       
            CandyAttPreview.sprite = UnknowSprite;
            CurrentAttTemp = Instantiate(CustomAttCondition[currentAtt], CandyAttCondition.transform.position, Quaternion.identity);
            CurrentAttTemp.transform.parent = CandyAttCondition.transform;
        }
    }
    public void PrewAtt()
    {
        Destroy(CurrentAttTemp);
        if (currentAtt == 0)
        {
            currentAtt = 9;
        }
        else
        {
            currentAtt--;
        }



        if (PlayerPrefs.GetInt("CustomItem" + currentAtt) == 1)
        {

            SetCustom(false);

        }
        else
        {
            CandyAttPreview.sprite = UnknowSprite;
            CurrentAttTemp = Instantiate(CustomAttCondition[currentAtt], CandyAttCondition.transform.position, Quaternion.identity);
            CurrentAttTemp.transform.parent = CandyAttCondition.transform;
        }
    }





    /// <summary>
    /// With skin true it replaces CandyBoy with the current skin, locks its movement and saves the
    /// skin. With false it rebuilds CandyBoy only if it lacks a BallChar. Both paths then apply and
    /// save the attachment.
    /// </summary>
    void SetCustom(bool skin)
    {
        
        if(skin)
        {
            // Instantiated before the Destroy so the new object can copy the old one's position.
            GameObject SkinChange = Instantiate(CustomSkin[currentSkin], CandyBoy.transform.position, Quaternion.identity);
            Destroy(CandyBoy);
            CandyBoy = SkinChange;
            CandyBoy.GetComponent<BallChar>().LockMove = true;


            PlayerPrefs.SetInt("currentSkin", currentSkin);
            Global.Skin = CustomSkin[currentSkin];
            CandyBoyPreview.sprite = CustomSkin[currentSkin].GetComponent<SpriteRenderer>().sprite;
        }
        else if(CandyBoy.GetComponent<BallChar>() == false)
        {
            GameObject SkinChange = Instantiate(CustomSkin[currentSkin], CandyBoy.transform.position, Quaternion.identity);
            Destroy(CandyBoy);
            CandyBoy = SkinChange;
        }

       

        // Reapplied to the new instance because a freshly instantiated skin starts with its
        // prefab's sprite.
        if (PlayerPrefs.GetInt("CustomItem" + currentAtt) == 1)
        {
            CandyBoy.GetComponent<BallChar>().CustomObj.GetComponent<SpriteRenderer>().sprite = CustomAtt[currentAtt];
            CandyAttPreview.sprite = CustomAtt[currentAtt];
        }


        // Saved even when the attachment is locked, which can happen on the skin path. Start
        // checks the unlock flag again before using it.
        PlayerPrefs.SetInt("currentAtt", currentAtt);
        

        if (PlayerPrefs.GetInt("CustomItem" + currentAtt) == 1)
        {
      
            Global.Att = CustomAtt[currentAtt];

        }
    }





}
