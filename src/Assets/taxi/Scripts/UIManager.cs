/*
 * Runs the menus and in-level dialogs of a car game as one MonoBehaviour that persists across
 * scene loads. gameStatus picks which canvas _NextVanvas and _BackCanvas show, in the order main
 * menu, map, car, level, gameplay; dialogStatus records which dialog _CloseDialogButton should
 * hide. Owned cars, unlocked levels, coins and the sound and music flags are stored in PlayerPrefs
 * under keys such as "Car3" and "Level9", seeded once on first launch in Start and read back
 * whenever lock overlays are refreshed. Swipe input moves a target marker between car slots, and
 * FixedUpdate eases the car carousel toward it. Callers report results through _LevelComplete and
 * _LevelFail, which pause time, award coins and stars, unlock the next level and trigger ad calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UIManager : MonoBehaviour
{

    /// <summary>
    /// Eight car buttons whose indices match the "Car1".."Car8" PlayerPrefs keys; _SelectMap shows
    /// 1–4 for map 1 and 5–8 for map 2.
    /// </summary>
    [Header("Button Car")]
    public GameObject btnCar1;
    public GameObject btnCar2;
    public GameObject btnCar3;
    public GameObject btnCar4;
    public GameObject btnCar5;
    public GameObject btnCar6;
    public GameObject btnCar7;
    public GameObject btnCar8;

    /// <summary>
    /// Star images on the level-complete dialog; _LevelComplete hides all three, then _StarRun
    /// turns on the first numStar of them in order.
    /// </summary>
    [Header("Star")]
    public GameObject Star1;
    public GameObject Star2;
    public GameObject Star3;

    /// <summary>
    /// Seconds left in the post-swipe cooldown. A swipe sets it to 2 and _Swip counts it down each
    /// fixed step, and _SelectCar ignores taps until it drops below 0, so taps within about 2
    /// seconds of a swipe select nothing. It starts at 0, which the first _Swip step pushes
    /// negative.
    /// </summary>
    private float _time;
    private int SWIP;
    private int coinPlay;
    private float timePlay;
    /// <summary>
    /// Price given to the last _SelectCarToBuy call; _BuyButton charges exactly this amount.
    /// </summary>
    private int priceCarSelect = 0;
    private int numberCar;
    /// <summary>
    /// Target marker for the car carousel; _Swip shifts it by one car spacing and FixedUpdate eases
    /// CarControll toward it.
    /// </summary>
    public GameObject newPos;
    private Vector2 pos = new Vector2(1100, 0);
    private int numStar;
    float timeWait;
    /// <summary>
    /// Level whose scene is loaded, used for analytics labels, retry, star thresholds and unlocking
    /// the next level. Set by _SelectLevelButton and _NextButton.
    /// </summary>
    private int CurrentLevel;

    /// <summary>
    /// Cached copy of the "Sound" pref (1 on, 0 off), read in Awake and refreshed by _SoundButton.
    /// </summary>
    [HideInInspector]
    public int _sound;
    /// <summary>
    /// Its swipeLeft and swipeRight flags are polled by _Swip on every fixed step.
    /// </summary>
    public Swipe swipeControll;
    /// <summary>
    /// Carousel object moved toward newPos in FixedUpdate.
    /// </summary>
    public GameObject CarControll;

    [Header("UI Canvas")]
    public GameObject CanvasBackGround;
    public GameObject CanvasMainMenu;
    public GameObject CanvasSelectMap;
    public GameObject CanvasSelectCar;
    public GameObject CanvasSelectLevel;
    public GameObject CanvasGamePlay;
    public GameObject CanvasLoading;

    [Header("Map")]
    public GameObject Map1;
    public GameObject Map2;

    [Header("Car")]
    public GameObject Car1;
    public GameObject Car2;
    public GameObject Car3;
    public GameObject Car4;
    public GameObject Car5;
    public GameObject Car6;
    public GameObject Car7;
    public GameObject Car8;

    [Header("Unlock Car")]
    public GameObject LockCar1;
    public GameObject LockCar2;
    public GameObject LockCar3;
    public GameObject LockCar4;
    public GameObject LockCar5;
    public GameObject LockCar6;
    public GameObject LockCar7;
    public GameObject LockCar8;

    public GameObject Lock1;
    public GameObject Lock2;
    public GameObject Lock3;
    public GameObject Lock4;
    public GameObject Lock5;
    public GameObject Lock6;
    public GameObject Lock7;
    public GameObject Lock8;

    [Header("Level")]
    public GameObject Level1;
    public GameObject Level2;
    public GameObject Level3;
    public GameObject Level4;
    public GameObject Level5;
    public GameObject Level6;
    public GameObject Level7;
    public GameObject Level8;
    public GameObject Level9;
    public GameObject Level10;
    public GameObject Level11;
    public GameObject Level12;
    public GameObject Level13;
    public GameObject Level14;

    [Header("Unlock Level")]
    public GameObject UnLevel1;
    public GameObject UnLevel2;
    public GameObject UnLevel3;
    public GameObject UnLevel4;
    public GameObject UnLevel5;
    public GameObject UnLevel6;
    public GameObject UnLevel7;
    public GameObject UnLevel8;
    public GameObject UnLevel9;
    public GameObject UnLevel10;
    public GameObject UnLevel11;
    public GameObject UnLevel12;
    public GameObject UnLevel13;
    public GameObject UnLevel14;

    [Header("Dialog")]
    public GameObject DialogCoinBar;
    public GameObject DialogLevelComplite;
    public GameObject DialogLevelFail;
    public GameObject DialogSetting;
    public GameObject DialogPause;
    public GameObject DialogRate;
    public GameObject DialogBuyCar;
    public GameObject DialogBuyFail;
    public GameObject DialogAbout;
    public GameObject DialogUnlockLevel;

    [Header("Text")]
    public Text textCoin;
    public Text textPriceOfCar;
    public Text textLevelComplete;
    public Text textLevelFail;
    public Text textTimeComplete;
    public Text textTimeFail;
    public Text textCoinPlay;

    /// <summary>
    /// Mute icons shown while sound or music is off; each setting has one icon in the settings
    /// dialog and one in the pause dialog, and the toggles keep the pair in step.
    /// </summary>
    [Header("Non Audio, sound")]
    public GameObject Non_Sound_Pause;
    public GameObject Non_Music_Pause;
    public GameObject Non_Sound_Setting;
    public GameObject Non_Music_Setting;

    /// <summary>
    /// Backing field for Instance, filled lazily by its getter.
    /// </summary>
    public static UIManager instance;
    /// <summary>
    /// Found by the "reward" tag in Start; _WatchVideo asks it whether a rewarded video is loaded.
    /// </summary>
    VideoReward reward;

    /// <summary>
    /// Menu screen currently shown; drives _NextVanvas and _BackCanvas. BEGIN has no transition in
    /// either method.
    /// </summary>
    public enum GameStatus
    {
        BEGIN,
        MainMenu,
        SelectMap,
        SelectCar,
        SelectLevel,
        GamePlay,
    }
    public GameStatus gameStatus;

    /// <summary>
    /// Dialog currently open, so _CloseDialogButton knows which one to hide. NON and Rate are not
    /// handled there.
    /// </summary>
    public enum DialogStatus
    {
        NON,
        LevelComplete,
        LevelFail,
        Setting,
        Pause,
        Rate,
        BuyCar,
        About,
        unlockLevel,
    }
    public DialogStatus dialogStatus;

    /// <summary>
    /// Choices made while moving through the menus. Because playerSelection is a field and not a
    /// property, assignments such as playerSelection.car = i change the stored struct directly.
    /// </summary>
    public struct PlayerSelection
    {
        public int map;
        public int car;
        public int level;
    }
    public PlayerSelection playerSelection = new PlayerSelection();
    /// <summary>
    /// Lazily locates the first UIManager in the loaded scenes while the backing field is null;
    /// Awake compares the result with itself to keep a single instance.
    /// </summary>
    public static UIManager Instance
    {
       
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(UIManager)) as UIManager;
            }
            return instance;
        }
    }
    void Awake()
    {
       
        // The default of 1 means sound counts as on before any preference has been saved.
        _sound = PlayerPrefs.GetInt("Sound", 1);
        // Sets up the banner, loads both interstitials and prepares the rewarded video that Start,
        // the dialogs and _WatchVideo later show.
        MoPubAds.initBanner(MoPubAds._bannerAdUnitId, MoPubAdPosition.TopCenter);
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.initializeRewardVideo(MoPubAds._rewardedOnSkipLevel);
        Debug.Log("Initilized");

        numberCar = 1;
        // Adding zero rewrites the coin total unchanged and refreshes textCoin from it; on first
        // launch the "Coin" key may not exist yet and reads as 0.
        _PlussCoin(0);

        // If another UIManager is already found, this copy destroys its GameObject; otherwise it
        // survives scene loads and starts at the main menu.
        if (Instance != this)
        {
            Destroy(this.gameObject);
        }
        else
        {
            Instance.gameStatus = GameStatus.MainMenu;
            DontDestroyOnLoad(this.gameObject);
        }

        dialogStatus = DialogStatus.NON;
    }

    /// <summary>
    /// Runs at the physics rate, so it stops while Time.timeScale is 0 during pause, level complete
    /// and level fail.
    /// </summary>
    private void FixedUpdate()
    {
        _Swip();
        // Eases the carousel only while its x distance to the target exceeds 0.1. Lerp with 5 *
        // deltaTime closes that fraction of the gap each step: at a 0.02 s fixed step it closes
        // 10%, so a gap of 3 becomes 2.7, then 2.43.
        if (Mathf.Abs(CarControll.transform.position.x - newPos.transform.position.x) > 0.1)
        {
            CarControll.transform.position = Vector3.Lerp(CarControll.transform.position, newPos.transform.position, 5 * Time.deltaTime);
        }
        // Re-reads car ownership on every step, so a car marked owned anywhere loses its lock
        // overlay on the next step.
        removelockbtn();
    }

    /// <summary>
    /// First-launch defaults. Cars 1 and 5 and levels 1 and 8 start unlocked, one car and one level
    /// for each map as _SelectMap splits them. The Money keys follow the same split, with slots
    /// priced 0, 85, 170 and 250 on each map.
    /// </summary>
    void AwakeNumberOfGame()
    {

        PlayerPrefs.SetInt("Coin", 0);
        PlayerPrefs.SetInt("Sound", 1);
        PlayerPrefs.SetInt("Music", 1);
        PlayerPrefs.SetInt("Coins", 0);
        PlayerPrefs.SetInt("Times", 0);

        PlayerPrefs.SetInt("Car1", 1);
        PlayerPrefs.SetInt("Car2", 0);
        PlayerPrefs.SetInt("Car3", 0);
        PlayerPrefs.SetInt("Car4", 0);
        PlayerPrefs.SetInt("Car5", 1);
        PlayerPrefs.SetInt("Car6", 0);
        PlayerPrefs.SetInt("Car7", 0);
        PlayerPrefs.SetInt("Car8", 0);

        PlayerPrefs.SetInt("Level1", 1);
        Debug.Log("level 1 " + PlayerPrefs.GetInt("Level1"));
        PlayerPrefs.SetInt("Level2", 0);
        PlayerPrefs.SetInt("Level3", 0);
        PlayerPrefs.SetInt("Level4", 0);
        PlayerPrefs.SetInt("Level5", 0);
        PlayerPrefs.SetInt("Level6", 0);
        PlayerPrefs.SetInt("Level7", 0);
        PlayerPrefs.SetInt("Level8", 1);
        PlayerPrefs.SetInt("Level9", 0);
        PlayerPrefs.SetInt("Level10", 0);
        PlayerPrefs.SetInt("Level11", 0);
        PlayerPrefs.SetInt("Level12", 0);
        PlayerPrefs.SetInt("Level13", 0);
        PlayerPrefs.SetInt("Level14", 0);

        // The Money keys written after this Save are persisted by the Save that Start calls once
        // this method returns.
        PlayerPrefs.Save();
        PlayerPrefs.SetInt("Money1", 0);
        PlayerPrefs.SetInt("Money2", 85);
        PlayerPrefs.SetInt("Money3", 170);
        PlayerPrefs.SetInt("Money4", 250);

        PlayerPrefs.SetInt("Money5", 0);
        PlayerPrefs.SetInt("Money6", 85);
        PlayerPrefs.SetInt("Money7", 170);
        PlayerPrefs.SetInt("Money8", 250);


    }




    public void Start()
    {
        // The "AwakeNumberOfGame" marker makes the defaults run only once per install; without it
        // every launch would reset coins and unlocks.
        if (!PlayerPrefs.HasKey("AwakeNumberOfGame")) { AwakeNumberOfGame(); PlayerPrefs.SetInt("AwakeNumberOfGame", 1); PlayerPrefs.Save(); }

        // Requires an object tagged "reward" that carries a VideoReward component in the scene.
        reward = GameObject.FindGameObjectWithTag("reward").GetComponent<VideoReward>();
        Analytics.LogScreen("Main Menu Screen");
        MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
        Debug.Log("Banner Showing");
        int scene = SceneManager.GetActiveScene().buildIndex;
        // The start interstitial is shown only when the active scene is build index 0.
        if (scene == 0)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnStartId);
        }
    }

    /// <summary>
    /// Steps one screen back in the menu sequence. BEGIN, MainMenu and GamePlay are left as they
    /// are; leaving map or level selection also shows the start interstitial.
    /// </summary>
    public void _BackCanvas()
    {
        switch (gameStatus)
        {
            case GameStatus.BEGIN:
                {
                    break;
                }
            case GameStatus.MainMenu:
                {
                    break;
                }
            case GameStatus.SelectMap:
                {
                    gameStatus = GameStatus.MainMenu;
                    CanvasSelectMap.SetActive(false);
                    CanvasMainMenu.SetActive(true);

                    Analytics.LogEvent("Map Menu Screen", "Main Selection Screen", 0);
                    MoPubAds.showAd(MoPubAds._interstitialOnStartId);

                    break;
                }
            case GameStatus.SelectCar:
                {
                    gameStatus = GameStatus.SelectMap;
                    CanvasSelectCar.SetActive(false);
                    CanvasSelectMap.SetActive(true);
                    // Hides the purchase dialog in case it is still open for a locked car;
                    // dialogStatus is not reset here.
                    DialogBuyCar.SetActive(false);
                    Analytics.LogEvent("Car Selection Screen", "Map Selection Screen", 0);
                    break;
                }
            case GameStatus.SelectLevel:
                {
                    gameStatus = GameStatus.SelectCar;
                    CanvasSelectLevel.SetActive(false);
                    CanvasSelectCar.SetActive(true);
                    Analytics.LogEvent("Level Selection Screen", "Car Selection Screen", 0);
                    MoPubAds.showAd(MoPubAds._interstitialOnStartId);

                    break;
                }
            case GameStatus.GamePlay:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// Steps one screen forward. From GamePlay it wraps to the main menu, which _HomeButton relies
    /// on. The coin bar is shown on every menu screen and hidden only during gameplay.
    /// </summary>
    public void _NextVanvas()
    {
        switch (gameStatus)
        {

            case GameStatus.BEGIN:
                {
                    break;
                }
            case GameStatus.MainMenu:
                {
                    gameStatus = GameStatus.SelectMap;
                    CanvasMainMenu.SetActive(false);
                    CanvasSelectMap.SetActive(true);
                    DialogCoinBar.SetActive(true);
                    Analytics.LogEvent("Main Menu Screen", "Map Selection Screen", 0);
                    break;
                }
            case GameStatus.SelectMap:
                {
                    gameStatus = GameStatus.SelectCar;
                    CanvasSelectMap.SetActive(false);
                    CanvasSelectCar.SetActive(true);
                    DialogCoinBar.SetActive(true);
                    Analytics.LogEvent("Map Selection Screen", "Car Selection Screen", 0);
                    break;
                }
            case GameStatus.SelectCar:
                {
                    gameStatus = GameStatus.SelectLevel;
                    CanvasSelectCar.SetActive(false);
                    CanvasSelectLevel.SetActive(true);
                    DialogCoinBar.SetActive(true);
                    Analytics.LogEvent("Car Selection Screen", "Level Selection Screen", 0);
                    break;
                }
            case GameStatus.SelectLevel:
                {
                    gameStatus = GameStatus.GamePlay;
                    CanvasSelectLevel.SetActive(false);
                    CanvasGamePlay.SetActive(true);
                    DialogCoinBar.SetActive(false);
                    break;
                }
            case GameStatus.GamePlay:
                {
                    gameStatus = GameStatus.MainMenu;
                    CanvasGamePlay.SetActive(false);
                    CanvasMainMenu.SetActive(true);
                    DialogCoinBar.SetActive(true);
                    break;
                }

        }
    }

    /// <summary>
    /// Swaps the same canvases as _NextVanvas does from MainMenu, but leaves gameStatus at MainMenu
    /// and does not show the coin bar.
    /// </summary>
    public void _PlayButton()
    {
        CanvasMainMenu.SetActive(false);
        CanvasSelectMap.SetActive(true);
    }

    

    /// <summary>
    /// Ignored during the swipe cooldown. An owned car advances to level selection; the index is
    /// stored either way, so a locked car can then be offered by _SelectCarToBuy, which reads
    /// playerSelection.car.
    /// </summary>
    public void _SelectCar(int i)
    {
        if (_time < 0)
        {
            if (PlayerPrefs.GetInt("Car" + i) == 1)
            {
                _NextVanvas();
            }
            playerSelection.car = i;
        }
    }

    /// <summary>
    /// Shows the cars, car buttons and level buttons for the chosen map: map 1 uses cars 1–4 and
    /// levels 1–7, map 2 cars 5–8 and levels 8–14. Any other value keeps the current visibility but
    /// still stores the map and refreshes the locks.
    /// </summary>
    public void _SelectMap(int i)
    {
        playerSelection.map = i;
        if (i == 1)
        {
            Car1.SetActive(true);
            Car2.SetActive(true);
            Car3.SetActive(true);
            Car4.SetActive(true);
            Car5.SetActive(false);
            Car6.SetActive(false);
            Car7.SetActive(false);
            Car8.SetActive(false);

            btnCar1.SetActive(true);
            btnCar2.SetActive(true);
            btnCar3.SetActive(true);
            btnCar4.SetActive(true);
            btnCar5.SetActive(false);
            btnCar6.SetActive(false);
            btnCar7.SetActive(false);
            btnCar8.SetActive(false);


            Level1.SetActive(true);
            Level2.SetActive(true);
            Level3.SetActive(true);
            Level4.SetActive(true);
            Level5.SetActive(true);
            Level6.SetActive(true);
            Level7.SetActive(true);
            Level8.SetActive(false);
            Level9.SetActive(false);
            Level10.SetActive(false);
            Level11.SetActive(false);
            Level12.SetActive(false);
            Level13.SetActive(false);
            Level14.SetActive(false);
        }
        else if (i == 2)
        {
            btnCar1.SetActive(false);
            btnCar2.SetActive(false);
            btnCar3.SetActive(false);
            btnCar4.SetActive(false);
            btnCar5.SetActive(true);
            btnCar6.SetActive(true);
            btnCar7.SetActive(true);
            btnCar8.SetActive(true);

            Car1.SetActive(false);
            Car2.SetActive(false);
            Car3.SetActive(false);
            Car4.SetActive(false);
            Car5.SetActive(true);
            Car6.SetActive(true);
            Car7.SetActive(true);
            Car8.SetActive(true);

            Level1.SetActive(false);
            Level2.SetActive(false);
            Level3.SetActive(false);
            Level4.SetActive(false);
            Level5.SetActive(false);
            Level6.SetActive(false);
            Level7.SetActive(false);
            Level8.SetActive(true);
            Level9.SetActive(true);
            Level10.SetActive(true);
            Level11.SetActive(true);
            Level12.SetActive(true);
            Level13.SetActive(true);
            Level14.SetActive(true);
        }
        // Hides the lock overlays of owned cars and unlocked levels; overlays are only hidden here
        // and never shown again. Car keys are checked for j up to 14, but only indices 1–8 have
        // overlays.
        for (int j = 1; j <= 14; j++)
        {
            if (PlayerPrefs.GetInt("Car" + j) == 1)
            {
                if (j == 1) { Lock1.SetActive(false); LockCar1.SetActive(false); }
                else if (j == 2) { Lock2.SetActive(false); LockCar2.SetActive(false); }
                else if (j == 3) { Lock3.SetActive(false); LockCar3.SetActive(false); }
                else if (j == 4) { Lock4.SetActive(false); LockCar4.SetActive(false); }
                else if (j == 5) { Lock5.SetActive(false); LockCar5.SetActive(false); }
                else if (j == 6) { Lock6.SetActive(false); LockCar6.SetActive(false); }
                else if (j == 7) { Lock7.SetActive(false); LockCar7.SetActive(false); }
                else if (j == 8) { Lock8.SetActive(false); LockCar8.SetActive(false); }
            }

            if (PlayerPrefs.GetInt("Level" + j) == 1)
            {
                if (j == 1) { UnLevel1.SetActive(false); }
                else if (j == 2) { UnLevel2.SetActive(false); }
                else if (j == 3) { UnLevel3.SetActive(false); }
                else if (j == 4) { UnLevel4.SetActive(false); }
                else if (j == 5) { UnLevel5.SetActive(false); }
                else if (j == 6) { UnLevel6.SetActive(false); }
                else if (j == 7) { UnLevel7.SetActive(false); }
                else if (j == 8) { UnLevel8.SetActive(false); }
                else if (j == 9) { UnLevel9.SetActive(false); }
                else if (j == 10) { UnLevel10.SetActive(false); }
                else if (j == 11) { UnLevel11.SetActive(false); }
                else if (j == 12) { UnLevel12.SetActive(false); }
                else if (j == 13) { UnLevel13.SetActive(false); }
                else if (j == 14) { UnLevel14.SetActive(false); }
            }
        }
    }

    /// <summary>
    /// Loads the "Level"+i scene only when that level's pref is 1, after advancing the canvas state
    /// to GamePlay. The level is stored even when locked, so _BuyButtonLevel knows which one to
    /// unlock.
    /// </summary>
    public void _SelectLevelButton(int i)
    {
        if (PlayerPrefs.GetInt("Level" + i) == 1)
        {
            _NextVanvas();
            SceneManager.LoadScene("Level" + i);

            Analytics.LogEvent("Level Progression", "Level " + i + " Started", 0);
        }

        playerSelection.level = i;
        CurrentLevel = playerSelection.level;
       
    }

    /// <summary>
    /// Starts the rewarded video, or the interstitial fallback, and then unlocks
    /// playerSelection.level at once; the unlock does not depend on the ad's outcome. An index
    /// outside 1–14 writes a pref but hides no overlay.
    /// </summary>
    public void _BuyButtonLevel()
    {
        _WatchVideo();
        int i = playerSelection.level;
        PlayerPrefs.SetInt("Level" + i, 1);

        switch (i)
        {
            case 1: { UnLevel1.SetActive(false); break; }
            case 2: { UnLevel2.SetActive(false); break; }
            case 3: { UnLevel3.SetActive(false); break; }
            case 4: { UnLevel4.SetActive(false); break; }
            case 5: { UnLevel5.SetActive(false); break; }
            case 6: { UnLevel6.SetActive(false); break; }
            case 7: { UnLevel7.SetActive(false); break; }
            case 8: { UnLevel8.SetActive(false); break; }
            case 9: { UnLevel9.SetActive(false); break; }
            case 10: { UnLevel10.SetActive(false); break; }
            case 11: { UnLevel11.SetActive(false); break; }
            case 12: { UnLevel12.SetActive(false); break; }
            case 13: { UnLevel13.SetActive(false); break; }
            case 14: { UnLevel14.SetActive(false); break; }
        }

    }

    /// <summary>
    /// Opens the purchase dialog only for a car not yet owned, using playerSelection.car from the
    /// preceding _SelectCar. The price comes from the caller and is kept in priceCarSelect for
    /// _BuyButton.
    /// </summary>
    public void _SelectCarToBuy(int price)
    {
        if (PlayerPrefs.GetInt("Car"+playerSelection.car) == 0)
        {
            priceCarSelect = price;
            DialogBuyCar.SetActive(true);
            dialogStatus = DialogStatus.BuyCar;
            textPriceOfCar.text = price + "";
        }
    }


    public void _Go()
    {

    }

    public void _RotationRight()
    {
    }

    public void _RotationLeft()
    {
        
    }

    /// <summary>
    /// Setting timeScale to 0 freezes scaled time and FixedUpdate until _Continue, _RetryButton,
    /// _HomeButton, _NextButton or _TimeScale1 sets it back to 1.
    /// </summary>
    public void _PauseButton()
    {
        DialogPause.SetActive(true);
        dialogStatus = DialogStatus.Pause;
        Time.timeScale = 0;
        Analytics.LogEvent("Screen Navigation", "Level " + CurrentLevel + " Pause Menu", 0);
    }

    /// <summary>
    /// Read, add and write on the "Coin" pref, where a negative amount spends coins. With 100
    /// coins, _PlussCoin(-85) stores 15 and shows "15".
    /// </summary>
    public void _PlussCoin(int coin)
    {
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + coin);
        textCoin.text = PlayerPrefs.GetInt("Coin")+"";
    }

    /// <summary>
    /// Buys playerSelection.car at priceCarSelect when the balance covers it. With 170 coins and a
    /// price of 170 the &gt;= check passes, leaving 0 coins and the car owned; with 169 coins
    /// DialogBuyFail opens and nothing changes.
    /// </summary>
    public void _BuyButton()
    {
        if (PlayerPrefs.GetInt("Coin") >= priceCarSelect)
        {
            _PlussCoin(-priceCarSelect);
            PlayerPrefs.SetInt("Car" + playerSelection.car, 1);
            DialogBuyCar.SetActive(false);
            switch (playerSelection.car)
            {
                case 1: Lock1.SetActive(false); LockCar1.SetActive(false); break;
                case 2: Lock2.SetActive(false); LockCar2.SetActive(false); break;
                case 3: Lock3.SetActive(false); LockCar3.SetActive(false); break;
                case 4: Lock4.SetActive(false); LockCar4.SetActive(false); break;
                case 5: Lock5.SetActive(false); LockCar5.SetActive(false); break;
                case 6: Lock6.SetActive(false); LockCar6.SetActive(false); break;
                case 7: Lock7.SetActive(false); LockCar7.SetActive(false); break;
                case 8: Lock8.SetActive(false); LockCar8.SetActive(false); break;
            }
        }
        else
        {
            DialogBuyFail.SetActive(true);
        }
    }

    //Complete
    public void _LevelComplete(int time, int coin)
    {
        // Takes the finish time and the coins earned. It awards the coins, pauses time, shows the
        // dialog and the end interstitial, unlocks the next level, fills the texts and shows the
        // stars.
        _PlussCoin(coin);
        Time.timeScale = 0;
        DialogLevelComplite.SetActive(true);
        Analytics.LogEvent("Level Progression", "Level " + CurrentLevel + " Successful", 0);
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        // Unlocks CurrentLevel + 1 and points playerSelection.level at it so _NextButton loads it;
        // completing level 7 unlocks 8, the first level of map 2. After level 14 nothing is
        // unlocked and playerSelection.level is unchanged.
        if (CurrentLevel < 14)
        {
            int i = CurrentLevel + 1;
            PlayerPrefs.SetInt("Level" + i, 1);
            switch (i)
            {
                case 1: { UnLevel1.SetActive(false); break; }
                case 2: { UnLevel2.SetActive(false); break; }
                case 3: { UnLevel3.SetActive(false); break; }
                case 4: { UnLevel4.SetActive(false); break; }
                case 5: { UnLevel5.SetActive(false); break; }
                case 6: { UnLevel6.SetActive(false); break; }
                case 7: { UnLevel7.SetActive(false); break; }
                case 8: { UnLevel8.SetActive(false); break; }
                case 9: { UnLevel9.SetActive(false); break; }
                case 10: { UnLevel10.SetActive(false); break; }
                case 11: { UnLevel11.SetActive(false); break; }
                case 12: { UnLevel12.SetActive(false); break; }
                case 13: { UnLevel13.SetActive(false); break; }
                case 14: { UnLevel14.SetActive(false); break; }
            }
            playerSelection.level = i;
        }

        dialogStatus = DialogStatus.LevelComplete;

        textTimeComplete.text = "Time: " + time;
        textCoinPlay.text = "Coins " + coin;
        textLevelComplete.text = "Level " + CurrentLevel.ToString();

        // Stars are reset before scoring, so stars from a previous result are not left visible.
        numStar = 0;
        Star1.SetActive(false); Star2.SetActive(false); Star3.SetActive(false);

        // Rating: a time above the upper threshold earns 1 star, above the lower one 2, otherwise
        // 3. Level 1 uses 30 and 25, so a time of 31 gives 1 star, 28 gives 2 and 25 gives 3. A
        // CurrentLevel outside 1–14 leaves numStar at 0 and shows none.
        switch (CurrentLevel)
        {
            case 1:
                {
                    if (time > 30) { numStar = 1; }
                    else if (time > 25) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 2:
                {
                    if (time > 35) { numStar = 1; }
                    else if (time > 30) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 3:
                {
                    if (time > 40) { numStar = 1; }
                    else if (time > 35) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 4:
                {
                    if (time > 45) { numStar = 1; }
                    else if (time > 40) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 5:
                {
                    if (time > 50) { numStar = 1; }
                    else if (time > 45) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 6:
                {
                    if (time > 55) { numStar = 1; }
                    else if (time > 50) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 7:
                {
                    if (time > 70) { numStar = 1; }
                    else if (time > 65) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 8:
                {
                    if (time > 75) { numStar = 1; }
                    else if (time > 70) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 9:
                {
                    if (time > 60) { numStar = 1; }
                    else if (time > 55) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 10:
                {
                    if (time > 65) { numStar = 1; }
                    else if (time > 60) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 11:
                {
                    if (time > 70) { numStar = 1; }
                    else if (time > 65) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 12:
                {
                    if (time > 75) { numStar = 1; }
                    else if (time > 70) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 13:
                {
                    if (time > 85) { numStar = 1; }
                    else if (time > 80) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
            case 14:
                {
                    if (time > 85) { numStar = 1; }
                    else if (time > 80) { numStar = 2; }
                    else { numStar = 3; }
                    break;
                }
        }
        _StarRun();

    }

    /// <summary>
    /// Hides every result dialog, moves the state from GamePlay back to the main menu through
    /// _NextVanvas, loads "UIScene" and restores normal time.
    /// </summary>
    public void _HomeButton()
    {
        Analytics.LogEvent("Pause Panel Navigation", "Home Button Pressed", 0);
        _NextVanvas();
        DialogLevelComplite.SetActive(false);
        DialogLevelFail.SetActive(false);
        DialogPause.SetActive(false);
        dialogStatus = DialogStatus.NON;
        SceneManager.LoadScene("UIScene");
        Time.timeScale = 1;
    }

    public void _RetryButton()
    {
        
        DialogLevelComplite.SetActive(false);
        DialogLevelFail.SetActive(false);
        SceneManager.LoadScene("Level" + CurrentLevel);
        Analytics.LogEvent("Pause Panel Navigation", "Level " + CurrentLevel + " Restarted", 0);

        // Checked before DialogPause is hidden, so the interstitial plays only for a retry from
        // the pause menu and not from the complete or fail dialog.
        if (DialogPause.activeSelf)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        DialogPause.SetActive(false);
        dialogStatus = DialogStatus.NON;
        Time.timeScale = 1;

    }

    /// <summary>
    /// Loads playerSelection.level, which _LevelComplete advanced to the next level, and makes it
    /// the current level.
    /// </summary>
    public void _NextButton()
    {
        
        DialogLevelComplite.SetActive(false);
        SceneManager.LoadScene("Level" + playerSelection.level);
        CurrentLevel = playerSelection.level;
        Analytics.LogEvent("Screen Navigation", "Next Button Pressed", 0);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Restores time before closing, so play resumes from whichever dialog dialogStatus names,
    /// usually Pause.
    /// </summary>
    public void _Continue()
    {
        Time.timeScale = 1; _CloseDialogButton();
    }

    /// <summary>
    /// Shows the failure dialog and the end interstitial, then freezes time until _RetryButton or
    /// _HomeButton restores it.
    /// </summary>
    public void _LevelFail(int time)
    {
        DialogLevelFail.SetActive(true);
        dialogStatus = DialogStatus.LevelFail;
        Analytics.LogEvent("Level Progression", "Level " + CurrentLevel + " Failed", 0);
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        textLevelFail.text = "Level " + CurrentLevel;
        textTimeFail.text = "Time: " + time;
        Time.timeScale = 0;
    }
    public void _SettingButton()
    {
        DialogSetting.SetActive(true);
        dialogStatus = DialogStatus.Setting;
    }

    /// <summary>
    /// Toggles the "Sound" pref and both sound mute icons, then refreshes _sound. A missing key
    /// reads as 0, so the first press would turn sound on.
    /// </summary>
    public void _SoundButton()
    {
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            PlayerPrefs.SetInt("Sound", 1);
            Non_Sound_Setting.SetActive(false);
            Non_Sound_Pause.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Sound", 0);
            Non_Sound_Setting.SetActive(true);
            Non_Sound_Pause.SetActive(true);
        }
        _sound = PlayerPrefs.GetInt("Sound");
    }

    /// <summary>
    /// Same toggle for "Music"; it then passes the new mute state to MusicManager and asks it to
    /// apply the change.
    /// </summary>
    public void _MusicButton()
    {
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            PlayerPrefs.SetInt("Music", 1);
            Non_Music_Pause.SetActive(false);
            Non_Music_Setting.SetActive(false);
        }
        else
        {
            PlayerPrefs.SetInt("Music", 0);
            Non_Music_Setting.SetActive(true);
            Non_Music_Pause.SetActive(true);
        }
        MusicManager.Instance.mute = PlayerPrefs.GetInt("Music") == 0;
        MusicManager.Instance.TurnOnOff();
    }

    public void _AboutButton()
    {
        DialogAbout.SetActive(true);
        dialogStatus = DialogStatus.About;
    }

    /// <summary>
    /// Opens an external store page in the system browser or store app.
    /// </summary>
    public void _MoreGameButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void _RateButton()
    {
        DialogRate.SetActive(true);
    }

    public void _OkRate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        DialogRate.SetActive(false);
    }

    public void _NoRate()
    {
        DialogRate.SetActive(false);
    }

    public void _BuyCoin()
    {

    }


    /// <summary>
    /// Hides the dialog recorded in dialogStatus. Closing About sets the status back to Setting
    /// rather than NON, so the next close hides DialogSetting. NON and Rate match no case and
    /// change nothing.
    /// </summary>
    public void _CloseDialogButton()
    {
        switch (dialogStatus)
        {
            case DialogStatus.BuyCar:
                {
                    DialogBuyCar.SetActive(false);
                    dialogStatus = DialogStatus.NON;
                    break;
                }
            case DialogStatus.LevelComplete:
                {
                    DialogLevelComplite.SetActive(false);
                    dialogStatus = DialogStatus.NON;
                    break;
                }
            case DialogStatus.LevelFail:
                {
                    DialogLevelFail.SetActive(false);
                    dialogStatus = DialogStatus.NON;
                    break;
                }
            case DialogStatus.Pause:
                {
                    DialogPause.SetActive(false);
                    Analytics.LogEvent("Screen Navigation", "Resume Button Pressed", 0);
                    dialogStatus = DialogStatus.NON;
                    break;
                }
            case DialogStatus.unlockLevel:
                {
                    DialogUnlockLevel.SetActive(false);
                    dialogStatus = DialogStatus.NON;
                    break;
                }
            case DialogStatus.Setting:
                {
                    DialogSetting.SetActive(false);
                    dialogStatus = DialogStatus.NON;
                    break;
                }
            case DialogStatus.About:
                {
                    DialogAbout.SetActive(false);
                    dialogStatus = DialogStatus.Setting;
                    break;
                }
        }
    }


    /// <summary>
    /// Handles one fixed step of swipe input: counts the cooldown down, restarts it on any swipe,
    /// and moves newPos one car spacing left or right.
    /// </summary>
    private void _Swip()
    {
        // The step size follows the x distance between Car1 and Car2.
        float carSpacing = Car2.transform.position.x - Car1.transform.position.x;
        Debug.Log(carSpacing);
        if (_time >= 0)
        {
            _time -= Time.deltaTime;
        }

        if (swipeControll.swipeLeft || swipeControll.swipeRight)
        {
            _time = 2;
        }

        Vector3 position = newPos.transform.position;
        // The bounds keep newPos between -2 spacings and 0 when it starts on a multiple of the
        // spacing. With a spacing of 3 from x = 0, left swipes go to -3, then -6, then stop
        // because -6 > -6 is false; right swipes return to -3, then 0, then stop.
        if (swipeControll.swipeLeft && position.x > -2 * carSpacing)
        {
            position.x -= carSpacing;
            newPos.transform.position = position;
        }
        else if (swipeControll.swipeRight && position.x < 0)
        {
            position.x += carSpacing;
            newPos.transform.position = position;
        }
    }

    /// <summary>
    /// Turns on Star1, Star2 and Star3 in order, one per remaining point of numStar, and counts
    /// numStar down to 0. Nothing is shown if the dialog is inactive in the hierarchy.
    /// </summary>
    private void _StarRun()
    {
        if (DialogLevelComplite.activeInHierarchy)
        {
            if (numStar > 0)
            {
                Star1.SetActive(true);
                numStar--;
            }
            if (numStar > 0)
            {
                Star2.SetActive(true);
                numStar--;
            }
            if (numStar > 0)
            {
                Star3.SetActive(true);
                numStar--;
            }
        }

    }
    public void _ShareFB()
    {
      
    }
    /// <summary>
    /// Shows the rewarded video when VideoReward reports one loaded; otherwise it falls back to the
    /// end interstitial.
    /// </summary>
    public void _WatchVideo()
    {
        if (reward.isVideoLoaded())
        {
            Debug.Log("Rewarded Video Loaded");
            MoPubAds.requestRewardVideo(MoPubAds._rewardedOnSkipLevel);
            MoPubAds.showRewardVideo(MoPubAds._rewardedOnSkipLevel);
        }
        else
        {
            Debug.Log("Rewarded Video not Loaded");
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so while timeScale is 0 the 85 coins are not added.
    /// </summary>
    IEnumerator waitToAddCoins()
    {
        yield return new WaitForSeconds(2f);
        _PlussCoin(85);
    }

    public void _TimeScale1()
    {
        Time.timeScale = 1;
    }

    /// <summary>
    /// Calls _LevelComplete with a fixed time of 54 and 12 coins; with CurrentLevel 6, 54 is above
    /// 50 but not above 55, giving 2 stars.
    /// </summary>
    public void AAAAA() { _LevelComplete(54, 12); }
    public void initialize() {
    }

    public void bannercall()
    {
        MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
    }

    public void intersitialcallss()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnStartId);
    }

    public void intersitalcallgp()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
    }
    /// <summary>
    /// Requests and shows the rewarded video without the loaded check that _WatchVideo makes.
    /// </summary>
    public void rewarded()
    {
        MoPubAds.requestRewardVideo(MoPubAds._rewardedOnSkipLevel);
        MoPubAds.showRewardVideo(MoPubAds._rewardedOnSkipLevel);
    }


    /// <summary>
    /// Polled from FixedUpdate; hides the lock overlays of owned cars 1–8, and indices 9 and 10
    /// match no branch.
    /// </summary>
    public void removelockbtn()
    {
        for (int j = 1; j <= 10; j++)
        {
            if (PlayerPrefs.GetInt("Car" + j) == 1)
            {
                if (j == 1) { Lock1.SetActive(false); LockCar1.SetActive(false); }
                else if (j == 2) { Lock2.SetActive(false); LockCar2.SetActive(false); }
                else if (j == 3) { Lock3.SetActive(false); LockCar3.SetActive(false); }
                else if (j == 4) { Lock4.SetActive(false); LockCar4.SetActive(false); }
                else if (j == 5) { Lock5.SetActive(false); LockCar5.SetActive(false); }
                else if (j == 6) { Lock6.SetActive(false); LockCar6.SetActive(false); }
                else if (j == 7) { Lock7.SetActive(false); LockCar7.SetActive(false); }
                else if (j == 8) { Lock8.SetActive(false); LockCar8.SetActive(false); }
            }
        }
    }
}
