/*
 * Drives the menu and in-run interface of a mission-based game. It switches between the mission,
 * store and gameplay canvases, opens and closes dialogs, unlocks missions, sells gear upgrades and
 * outfits, runs a run timer and a loading bar, and triggers ads and analytics. Persistent progress
 * lives in PlayerPrefs (mission unlocks, coin and diamond totals, gear levels, owned and current
 * outfit), and every screen refresh reads it back from there. Update polls GameManager each frame
 * for counters and player death, while UI buttons call the public methods. Two status enums,
 * gameStatus and dialogStatus, record what is open so the next switch can close it first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Kept as a single persistent object: Awake destroys any second copy and marks the survivor
/// DontDestroyOnLoad, so it lives through the scene loads it triggers itself.
/// </summary>
public class UIManager : MonoBehaviour
{
    #region MainMenu
    /// <summary>
    /// Set in Awake to the first UIManager that runs it; unlike instance, it is never filled by a
    /// scene search.
    /// </summary>
    public static UIManager _uiManager;
    /// <summary>
    /// Loading bar progress, 0 to just over 1 while running; -1 means finished and stops _Loading
    /// until _SelectMission resets it to 0.
    /// </summary>
    public float _Load;
    public Scrollbar scrLoading;
    public GameObject DialogLoading;

    /// <summary>
    /// 1 while a run is being timed, which makes Update call _timeRun each frame; _PlayGame sets
    /// it, _Complete and _Fail set it back to 0.
    /// </summary>
    public int running = 0;
    /// <summary>
    /// Set by VideoComplete once a rewarded video has finished; while it is true and the player is
    /// dead, Update returns early and schedules no dialog.
    /// </summary>
    public bool isPressWatch = false;
    /// <summary>
    /// Guards the death dialog so Update starts WaitForWatch only once per death.
    /// </summary>
    public bool isShow = false;
    /// <summary>
    /// True while settings were opened through _DialogButton(1); _DialogButton(0) uses it to pick
    /// the plain resume path.
    /// </summary>
    public bool isPressPause = false;
    public bool isPressStoreInfo = false;
    public bool isPressOutfit = false;

    public float waitTime = 5.0f;
    /// <summary>
    /// Seconds of the current run, summed from scaled frame time, so it stops growing while
    /// Time.timeScale is 0.
    /// </summary>
    private float timeRun;
    private int minutes;
    private int seconds;


    public GameObject loadingScreen;
    public Text UiPurchaseFail;



    /// <summary>
    /// When true, Update calls _Loading every frame; _SelectMission turns it on and Awake turns it
    /// off.
    /// </summary>
    public bool isFirstTime = false;

    public int coin, gems;

    /// <summary>
    /// The canvas _Canvas last showed; _Canvas reads it to hide that canvas before showing the next
    /// one.
    /// </summary>
    public GameStatus gameStatus;
    /// <summary>
    /// The dialog _DialogButton last opened; it decides which dialog is closed on the next call.
    /// </summary>
    public DialogStatus dialogStatus;

    #region Instance
    /// <summary>
    /// Backing field for Instance, filled on first read by a scene search.
    /// </summary>
    public static UIManager instance = null;


    #endregion
    #endregion
    #region Show/Hide Canvas 

    // ---------- Show/Hide Canvas -----------

    public bool isShop;

    [Header("Canvas")]
    public GameObject missionCanvas;
    public GameObject storeCanvas;
    public GameObject gamePlayCanvas;
    #endregion

    #region Mission
    // ---------- Mission -----------

    [Header("Image")]
    public Image fillImage;

    /// <summary>
    /// Mission buttons 1 to 10, paired by number with the lock overlays and the m1 to m10 sprites
    /// below.
    /// </summary>
    [Header("Mission")]
    public GameObject mission1;
    public GameObject mission2;
    public GameObject mission3;
    public GameObject mission4;
    public GameObject mission5;
    public GameObject mission6;
    public GameObject mission7;
    public GameObject mission8;
    public GameObject mission9;
    public GameObject mission10;

    /// <summary>
    /// Lock overlays for missions 1 to 10; _UpdateMission hides each one once its matching
    /// "missionN" PlayerPrefs key equals 1.
    /// </summary>
    [Header("LockMission")]
    public GameObject lockMission1;
    public GameObject lockMission2;
    public GameObject lockMission3;
    public GameObject lockMission4;
    public GameObject lockMission5;
    public GameObject lockMission6;
    public GameObject lockMission7;
    public GameObject lockMission8;
    public GameObject lockMission9;
    public GameObject lockMission10;

    [Header("Text")]
    public Text textMission;
    public Text textTime;
    public Text textCoins;
    public Text textDiamond;
    public Text textScore;

    public Text textCoinsFail;
    public Text textDiamondFail;
    public Text textScoreFail;
    public Text textHighScoreFail;
    public Text textHighScoreComplete;

    public Text textCoinGameplay;
    public Text textDiamondGameplay;

    /// <summary>
    /// Live jump, slide and monster-kill labels refreshed every frame by
    /// ShowCounterMissionObjective, plus the objective text shown before a run starts.
    /// </summary>
    public Text jumpCounter, slideCounter, killmonsterCount, missionObjectiveBeforePlay;


    [Header("Dialog")]
    public GameObject DialogWatchVideo;
    public GameObject DialogBuyFail;
    public GameObject DialogStore;
    public GameObject DialogComplete;
    public GameObject DialogFail;
    public GameObject DialogSetting;
    public GameObject Gear, Outfit;

    public GameObject DialogPause;
    public GameObject DialogTut;
    public GameObject DialogInfo;

    public GameObject buttonInfo, buttonTut, buttonPause;


    public GameObject storeDialog;
    public GameObject pauseMenuDialog;

    public GameObject buttonStoreInfoGear, buttonStoreInfoOutfit;
    public GameObject storeOutfitDialog;

    public GameObject missionObjectiveDialog;
    #endregion

    #region Logo Mission 
    // ---------- Logo Mission  -----------
    [Header("Sprite in logo mission")]
    public Sprite m1, m2, m3, m4, m5, m6, m7, m8, m9, m10;
    /// <summary>
    /// Image whose sprite _SelectMission swaps to m1 to m10 to match the chosen mission.
    /// </summary>
    public GameObject logoMission;
    #endregion

    #region Play Game 
    // ---------- Play Game  -----------
    [Header("Play Game")]
    public GameObject BeforePlay;
    /// <summary>
    /// BeforePlay and GamePlay are swapped by _PlayGame when a run starts and swapped back by
    /// _Complete, _Fail, EndGameButton and RePlayButton.
    /// </summary>
    public GameObject GamePlay;

    #endregion

    #region Store
    // ---------- Store -----------
    [Header("Store")]
    //Text in Store
    public Text myCoins;
    public Text myDiamond;
    /// <summary>
    /// Per-gear labels: the text fields show the price of the next upgrade or MAX, and the Level
    /// fields show the current level; UpdateStore fills both from PlayerPrefs.
    /// </summary>
    public Text textDelay, textBlood, textMagnet, textSpeed;
    public Text LevelDelay, LevelBlood, LevelMagnet, LevelSpeed;
    /// <summary>
    /// Outfit labels, each showing a diamond price, OWNER or USED.
    /// </summary>
    public Text textOutfit1, textOutfit2, textOutfit3, textOutfit4;

    #endregion

    #region Player Selection 
    // ---------- Player Selection ----------
    public struct PlayerSelection
    {

        /// <summary>
        /// Selected mission number, 1 to 10; _Complete adds one to it to unlock the next mission,
        /// and the analytics events report it.
        /// </summary>
        public int mission;
    }

    public PlayerSelection playerSelection;
    #endregion
    void Awake()
    {
        _Load = 0f;
        isPressPause = false;
        isPressStoreInfo = false;
        // Mission 1 is marked unlocked before anything else, so a first launch always has a
        // playable mission; this lock refresh runs on every copy, including one about to be
        // destroyed.
        PlayerPrefs.SetInt("mission1", 1); _UpdateMission();
        // Instance returns the stored object or the first UIManager found in the scene, and any
        // other copy is destroyed. Destroy takes effect at the end of the frame, so the lines
        // after this block still run on the duplicate.
        if (Instance != this)
        {
            Destroy(gameObject);
        }
        else
        {
            // The surviving object starts in the mission canvas state and is carried across every
            // later scene load.
            UIManager.Instance.gameStatus = GameStatus.MISSION;
            DontDestroyOnLoad(gameObject);
        }
        dialogStatus = DialogStatus.NON;

        Analytics.LogScreen("Mission Selection");
        if (_uiManager == null)
        {
            _uiManager = this;
        }
        isFirstTime = false;
    }
    void Update()
    {
        // Gameplay coin and diamond counts are copied to their labels every frame while
        // GameManager.instance is set.
        if (GameManager.instance != null)
        {
            textCoinGameplay.text = GameManager.instance.counterCoinMission.ToString();
            textDiamondGameplay.text = GameManager.instance.diamonds.ToString();
        }


        if (running == 1)
        {

            _timeRun();
        }

        if (isFirstTime)
        {
            _Loading();
        }



        // Lock overlays are refreshed every frame while the mission list is visible, so a mission
        // unlocked by _Complete shows as open without reopening the canvas.
        if (missionCanvas.activeInHierarchy)
        {

            _UpdateMission();


        }

        if (GameManager.Instance != null)
        {
            ShowCounterMissionObjective();
            // After a watched video, a dead player gets no new dialog from here, and the early
            // return also skips the Escape check below for that frame.
            if (isPressWatch && GameManager.Instance.isPlayerDead)
            {

                return;

            }
            else if (!isPressWatch && GameManager.Instance.isPlayerDead && !isShow)
            {

                // First frame of a death without a watched video: start the 10 second wait for the
                // death dialog; isShow keeps later frames from starting another.
                StartCoroutine(WaitForWatch());
                isShow = true;

            }

        }



        // In Unity the Android back button arrives as Escape; Exit acts on it only while the
        // mission list is shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Exit();
        }
    }

    public void Tutorail()
    {
    }
    /// <summary>
    /// Requests the start interstitial and then quits at once; on any other canvas the key does
    /// nothing.
    /// </summary>
    public void Exit()
    {
        if (missionCanvas.gameObject.activeInHierarchy)
        {
            Debug.Log("ShowingExitad");
            MoPubAds.showAd(MoPubAds._interstitialOnStartId);
            Application.Quit();

        }
    }


    public void PlayerPressWatchVideo()
    {
        PlayeVideoQ();

    }
    /// <summary>
    /// Shows the skip-level rewarded video only when the VideoReward component on this same object
    /// reports it loaded; otherwise the press does nothing. VideoComplete holds the state changes
    /// for a finished video.
    /// </summary>
    public void PlayeVideoQ()
    {
        if (GetComponent<VideoReward>().isReviveVideoLoaded == true)
        {
            MoPubAds.showRewardVideo(MoPubAds._rewardedOnSkipLevel);

        }


    }

    /// <summary>
    /// Saves the player position through GameManager and sets isPressWatch so Update stops
    /// scheduling the death dialog. StopAllCoroutines cancels a WaitForWatch still counting down.
    /// The death animation flag is cleared on the first object tagged as the player.
    /// </summary>
    public void VideoComplete()
    {
        GameManager.Instance.SavePlayerPosition();
        isPressWatch = true;
        StopAllCoroutines();
        fillImage.fillAmount = 1.0f;
        GameObject.FindGameObjectWithTag(TAGS.player).GetComponent<Animator>().SetBool(TAGS.deathInShootZone, false);


    }

    /// <summary>
    /// Update calls this every frame while GameManager.Instance exists, so the three counters
    /// always match GameManager's values.
    /// </summary>
    void ShowCounterMissionObjective()
    {
        jumpCounter.text = GameManager.Instance.jumpCounter.ToString();
        slideCounter.text = GameManager.Instance.slideCounter.ToString();
        killmonsterCount.text = GameManager.Instance.counterKillMonster.ToString();

    }

    /// <summary>
    /// Uses a scaled wait, so it stalls while Time.timeScale is 0. After 10 game seconds it asks
    /// GameManager to show its dialog, unless StopAllCoroutines in VideoComplete or _Canvas cancels
    /// it first.
    /// </summary>
    IEnumerator WaitForWatch()
    {
        yield return new WaitForSeconds(10.0f);
        GameManager.Instance.ShowDialog();

    }

    /// <summary>
    /// Lazy lookup: a read with no stored instance searches the scene and caches what it finds; if
    /// no UIManager exists it returns null and searches again on the next read.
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
    //* Muse Canvas
    public void _Canvas(int i)
    {
        // Hides the canvas recorded in gameStatus, then shows the one for i (1 mission, 2 store, 3
        // gameplay) and records it. The order matters because hiding must read the old status
        // before it is overwritten. Any other i hides the current canvas and leaves gameStatus
        // unchanged, so no canvas is shown.
        switch (gameStatus)
        {
            case GameStatus.MISSION:
                missionCanvas.SetActive(false); break;
            case GameStatus.STORE:
                storeCanvas.SetActive(false); break;
            case GameStatus.GAMEPLAY:
                gamePlayCanvas.SetActive(false); break;
            default:

                break;
        }
        switch (i)
        {
            // Back to the mission list: result and video dialogs close, pending coroutines such as
            // WaitForWatch stop, time runs at normal speed again, and the gameplay-end
            // interstitial is preloaded for the next run.
            case 1:
                missionCanvas.SetActive(true);
                DialogWatchVideo.SetActive(false);
                DialogFail.SetActive(false);
                DialogComplete.SetActive(false);
                StopAllCoroutines();
                gameStatus = UIManager.GameStatus.MISSION;
                _UpdateMission();

                Time.timeScale = 1f;
                AudioController.instance._TurnOnOffMusic(1);
                MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
                break;

            // The store keeps menu music and also cancels any pending coroutine and the video
            // dialog.
            case 2:
                storeCanvas.SetActive(true);
                gameStatus = UIManager.GameStatus.STORE;
                StopAllCoroutines();
                DialogWatchVideo.SetActive(false);
                AudioController.instance._TurnOnOffMusic(1);
                break;
            case 3:
                gamePlayCanvas.SetActive(true);
                gameStatus = UIManager.GameStatus.GAMEPLAY;

                break;
            default:

                break;
        }
        // Every call plays the click sound, even one with an unknown i.
        AudioController.instance._PlayOneShot();

    }

    /// <summary>
    /// Canvas states used by _Canvas and set in Awake.
    /// </summary>
    public enum GameStatus { MISSION, STORE, GAMEPLAY };
    //* Mission Canvas
    public void _UpdateMission()
    {

        // Only ever hides lock overlays. A key equal to 1 unlocks; any other value, including a
        // missing key read as 0, leaves the overlay as it is, and nothing here shows a lock again.
        if (PlayerPrefs.GetInt("mission1") == 1)
        {
            lockMission1.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission2") == 1)
        {
            lockMission2.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission3") == 1)
        {
            lockMission3.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission4") == 1)
        {
            lockMission4.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission5") == 1)
        {
            lockMission5.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission6") == 1)
        {
            lockMission6.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission7") == 1)
        {
            lockMission7.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission8") == 1)
        {
            lockMission8.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission9") == 1)
        {
            lockMission9.SetActive(false);
        }
        if (PlayerPrefs.GetInt("mission10") == 1)
        {
            lockMission10.SetActive(false);
        }

    }

    /// <summary>
    /// Entry point for a mission button, with i from 1 to 10. The selection and the loading flag
    /// are stored first. A locked mission (key not 1) skips the whole if block, but the click sound
    /// and analytics at the end run either way. An unlocked mission resets the loading bar,
    /// switches to the gameplay canvas, loads build scene 2, tells GameManager which mission was
    /// picked and writes the objective text.
    /// </summary>
    public void _SelectMission(int i)
    {
        playerSelection.mission = i;
        isFirstTime = true;
        if (PlayerPrefs.GetInt("mission" + i) == 1)
        {
            DialogLoading.gameObject.SetActive(true);
            _Load = 0f;
            // _Canvas(3) hides the mission canvas through gameStatus and shows gameplay; each case
            // below also hides missionCanvas directly.
            _Canvas(3);
            switch (playerSelection.mission)
            {
                case 1:
                    logoMission.GetComponent<Image>().sprite = m1;
                    // LoadScene completes on a later frame, so the rest of this case still runs
                    // before the new scene appears; this object survives the load because Awake
                    // marked it DontDestroyOnLoad.
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 1; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);
                    break;

                case 2:
                    logoMission.GetComponent<Image>().sprite = m2;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 2; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 3:
                    logoMission.GetComponent<Image>().sprite = m3;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 3; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 4:
                    logoMission.GetComponent<Image>().sprite = m4;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 4; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 5:
                    logoMission.GetComponent<Image>().sprite = m5;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 5; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 6:
                    logoMission.GetComponent<Image>().sprite = m6;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 6; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 7:
                    logoMission.GetComponent<Image>().sprite = m7;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 7; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 8:
                    logoMission.GetComponent<Image>().sprite = m8;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 8; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 9:
                    logoMission.GetComponent<Image>().sprite = m9;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 9; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                case 10:
                    logoMission.GetComponent<Image>().sprite = m10;
                    SceneManager.LoadScene(2);
                    GameManager.missionSelect = 10; missionCanvas.SetActive(false); missionObjectiveDialog.SetActive(true);

                    break;

                default:

                    break;
            }
            // The same text goes to the mission canvas label and the before-play objective label;
            // an i outside 1 to 10 leaves both unchanged.
            switch (i)
            {
                case 1:
                    textMission.text = "Try to survive during 2 minutes. "; missionObjectiveBeforePlay.text = "Try to survive during 2 minutes. ";
                    break;
                case 2:
                    textMission.text = "Jump 20 times and slide 20 times."; missionObjectiveBeforePlay.text = "Jump 20 times and slide 20 times.";
                    break;
                case 3:
                    textMission.text = "Try to collect 5 diamonds by shooting monsters. "; missionObjectiveBeforePlay.text = "Try to collect 5 diamonds by shooting monsters. ";
                    break;
                case 4:
                    textMission.text = "Try to collect 30 coins  and kill 3 monsters."; missionObjectiveBeforePlay.text = "Try to collect 30 coins and kill 3 monsters.";
                    break;
                case 5:
                    textMission.text = "Pick up special items on the way (Diamond) and kill 4 monsters. "; missionObjectiveBeforePlay.text = "Pick up special items on the way (Diamond) and kill 4 monsters. ";
                    break;
                case 6:
                    textMission.text = "Don’t collect any coins by magnet during first 1 minute and kill 5 monsters."; missionObjectiveBeforePlay.text = " Don’t collect any coins by magnet during first 1 minute and kill 5 monsters.";
                    break;
                case 7:
                    textMission.text = "If you play this mission with default outfit Mission can't be complete, Use outfit 2 and kill 10 monsters or Use outfit 3 and kill 8 monsters or Use outfit 4 and kill 6 monsters to complete mission"; missionObjectiveBeforePlay.text = "If you play this mission with default outfit Mission can't be complete, Use outfit 2 and kill 10 monsters or Use outfit 3 and kill 8 monsters or Use outfit 4 and kill 6 monsters to complete mission";
                    break;
                case 8:
                    textMission.text = "Collect 40 coins and kill 10 monsters."; missionObjectiveBeforePlay.text = "Collect 40 coins and kill 10 monsters.";
                    break;
                case 9:
                    // Best survival time is stored in seconds. For example, 135.7 gives minutesB
                    // 2, and 135.7 - 120 = 15.7 floors to 15, so it shows as 2:15 with the seconds
                    // padded to two digits.
                    float bestTimeSurvive = PlayerPrefs.GetFloat(TAGS.bestTimeSurvive);
                    int minutesB = Mathf.FloorToInt(bestTimeSurvive / 60F);
                    int timeBestNotFormat = Mathf.FloorToInt(bestTimeSurvive - (minutesB * 60));
                    string bestTime = string.Format("{0:0}:{1:00}", minutesB, timeBestNotFormat);
                    Debug.Log(bestTimeSurvive.ToString());
                    textMission.text = "Try to survive to get the best time compare to your best time from mission 1 to 8: " + bestTime; missionObjectiveBeforePlay.text = "Try to survive to get the best time compare to your best time from mission 1 to 8: " + bestTime;
                    break;
                case 10:
                    textMission.text = ": Pick up special items on the way (Diamond) and kill 11 monsters."; missionObjectiveBeforePlay.text = ": Pick up special items on the way (Diamond) and kill 11 monsters.";
                    break;
                default:

                    break;
            }
        }
        AudioController.instance._PlayOneShot();
        // Logged for locked and unlocked picks alike, with the mission number as the value.
        Analytics.LogEvent("Level Progratioin", "Mission Select ", i);
        Analytics.LogScreen("MainMenu");

    }
    public void _AchivementButton()
    {
        AudioController.instance._PlayOneShot();
    }

    /// <summary>
    /// Pause path through pauseMenuDialog: shows the interstitial, logs the pause, then freezes
    /// scaled time; ClosePauseMenu, EndGameButton, RePlayButton and SettingsDialog lead out of it.
    /// </summary>
    public void OpenNewPauseMenu()
    {

        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        Debug.Log("Open new pause");
        Analytics.LogEvent("Level Progration", "Game Pause", playerSelection.mission);
        pauseMenuDialog.SetActive(true);
        Time.timeScale = 0;
        AudioController.instance._PlayOneShot();
    }
    public void ClosePauseMenu()
    {
        Analytics.LogEvent("Level Progration", "Game Resume", playerSelection.mission);
        pauseMenuDialog.SetActive(false);
        Time.timeScale = 1;
        AudioController.instance._PlayOneShot();
    }
    /// <summary>
    /// Abandons the run: clears the pause and video dialogs, restores the time scale before loading
    /// build scene 1, and marks GameManager's run as stopped. The canvases are switched here
    /// directly, not through _Canvas, so gameStatus keeps the value it had.
    /// </summary>
    public void EndGameButton()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        Debug.Log("ShowingEndGameButtontad");
        pauseMenuDialog.SetActive(false);
        DialogWatchVideo.SetActive(false);
        Time.timeScale = 1;
        GameManager.Instance.gameStatus = false;
        GameManager.Instance.showTime.text = string.Empty;
        // Scene 1 loads on a later frame, so the panel and canvas changes below apply to this
        // persistent object before the menu scene appears.
        SceneManager.LoadScene(1);
        BeforePlay.SetActive(true); GamePlay.SetActive(false);
        gamePlayCanvas.SetActive(false);
        missionCanvas.SetActive(true);
        AudioController.instance._PlayOneShot();
    }

    /// <summary>
    /// Runs after Awake. It preloads both interstitials and the rewarded video so later show calls
    /// have an ad ready, and it hides the banner.
    /// </summary>
    void Start()
    {
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
        MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
        MoPubAds.initializeRewardVideo(MoPubAds._rewardedOnSkipLevel);
        MoPubAds.requestRewardVideo(MoPubAds._rewardedOnSkipLevel);
        MoPubAds.hideBanner(MoPubAds._bannerAdUnitId);
    }


    /// <summary>
    /// Restarts the current mission from the pause menu: flags a retry in GameManager, clears its
    /// timer text, starts the 2 second loading cover, returns the UI to the before-play state and
    /// reloads the scene through _RetryButton.
    /// </summary>
    public void RePlayButton()
    {
        Debug.Log("ShowingRePlayButtonad");
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        Analytics.LogEvent("Level Progration", "Restart", playerSelection.mission);
        GameManager.Instance.isRetry = true;
        GameManager.Instance.showTime.text = string.Empty;
        GameManager.Instance.DisableShowText();
        AudioController.instance._PlayOneShot();
        StartCoroutine(WaitForRestartGamePlay());
        DialogLoading.SetActive(true); pauseMenuDialog.SetActive(false); GamePlay.SetActive(false); BeforePlay.SetActive(true);
        missionObjectiveDialog.SetActive(true);
        // The time scale is restored here because the pause menu froze it.
        Time.timeScale = 1;
        _RetryButton();
    }

    /// <summary>
    /// Opens settings from the pause menu; _DialogButton(1) sets isPressPause, so closing with
    /// _DialogButton(0) resumes time.
    /// </summary>
    public void SettingsDialog()
    {
        Analytics.LogEvent("Level Progration", "Setting", playerSelection.mission);
        pauseMenuDialog.SetActive(false);
        _DialogButton(1);
        AudioController.instance._PlayOneShot();
    }
    /// <summary>
    /// Uses real time, so the wait holds even while Time.timeScale is 0. After 2 seconds it hides
    /// the loading cover and clears GameManager's retry and run flags.
    /// </summary>
    IEnumerator WaitForRestartGamePlay()
    {
        GameManager.Instance.showTime.text = string.Empty;
        yield return new WaitForSecondsRealtime(2.0f);
        DialogLoading.SetActive(false);
        GameManager.Instance.isRetry = false;
        GameManager.Instance.gameStatus = false;
    }

    /// <summary>
    /// Dialog states recorded by _DialogButton; NON means no tracked dialog is open.
    /// </summary>
    public enum DialogStatus { NON, WATCHVIDEO, COMPLETE, FAIL, BUYFAIL, STORE, SETTING };
    //* Dialog
    public void _DialogButton(int i)
    {
        // Works in two steps like _Canvas: close the dialog recorded in dialogStatus, then act on
        // i (0 close, 1 settings, 2 store, 3 buy fail, 4 complete, 5 fail, 6 watch video, 7 hide
        // complete, 8 tutorial, 9 info). Cases 7, 8 and 9 leave dialogStatus as it was.
        switch (dialogStatus)
        {
            case UIManager.DialogStatus.SETTING:
                DialogSetting.SetActive(false); break;
            case DialogStatus.STORE:
                // Opening buy fail (i 3) keeps the store open underneath. Trace: with the store
                // open, i 3 shows buy fail with status BUYFAIL; a later i 2 closes buy fail in the
                // BUYFAIL case, skips activating the store that never closed, and refreshes its
                // labels.
                if (i != 3)
                {
                    DialogStore.SetActive(false);
                }
                break;
            case UIManager.DialogStatus.COMPLETE:
                DialogComplete.SetActive(false); break;
            case UIManager.DialogStatus.FAIL:
                DialogFail.SetActive(false); break;
            case UIManager.DialogStatus.BUYFAIL:
                DialogBuyFail.SetActive(false); break;
            case UIManager.DialogStatus.WATCHVIDEO:
                DialogComplete.SetActive(false); break;
            default:

                break;
        }

        switch (i)
        {
            // Close request. If settings were opened with i 1, only settings closes, the flag
            // clears and time resumes; otherwise the outcome depends on GameManager's state below.
            case 0:
                dialogStatus = UIManager.DialogStatus.NON;
                if (!isPressPause)
                {
                    
                        // Searches the scene for a GameManager rather than reading Instance; with
                        // none present the branch is skipped and only dialogStatus changes.
                        if (FindObjectOfType<GameManager>() != null)
                        {

                            // No run and player alive: close the overlays and resume. No run and
                            // player dead: re-show the fail or complete dialog according to
                            // isPlayerWin. Run in progress: also close the store info panel.
                            if (GameManager.Instance.gameStatus == false && GameManager.Instance.isPlayerDead == false)
                            {

                                DialogSetting.SetActive(false);
                                DialogTut.SetActive(false);
                                DialogInfo.SetActive(false);
                                Time.timeScale = 1f;
                            }
                            else if (GameManager.Instance.gameStatus == false && GameManager.Instance.isPlayerDead == true)
                            {
                                DialogSetting.SetActive(false);

                                Time.timeScale = 1f;
                                if (GameManager.Instance.isPlayerWin == false)
                                {
                                    DialogFail.SetActive(true);
                                }
                                else if (GameManager.Instance.isPlayerWin == true)
                                {
                                    DialogComplete.SetActive(true);
                                }
                                DialogTut.SetActive(false);
                                DialogInfo.SetActive(false);
                            }
                            else
                            {
                                DialogSetting.SetActive(false);
                                DialogTut.SetActive(false);
                                DialogInfo.SetActive(false);
                                storeDialog.SetActive(false);
                                Time.timeScale = 1f;
                            }
                        }
                        
                   

                }
                else if (isPressPause)
                {

                    DialogSetting.SetActive(false);
                    isPressPause = false;
                    Time.timeScale = 1f;

                }

                break;
            case 1:
                DialogSetting.SetActive(true);
                dialogStatus = UIManager.DialogStatus.SETTING;
                isPressPause = true;
                break;
            case 2:
                if (dialogStatus != UIManager.DialogStatus.BUYFAIL)
                {
                    DialogStore.SetActive(true);
                }

                // Store labels are rebuilt from PlayerPrefs every time the store opens, and time
                // runs at normal speed while it is open.
                UpdateStore();
                dialogStatus = UIManager.DialogStatus.STORE;
                Time.timeScale = 1f;
                break;

            case 3:
                DialogBuyFail.SetActive(true);
                dialogStatus = UIManager.DialogStatus.BUYFAIL;
                break;

            case 4:
                DialogComplete.SetActive(true);
                dialogStatus = UIManager.DialogStatus.COMPLETE;
                break;
            case 5:
                DialogFail.SetActive(true);
                dialogStatus = UIManager.DialogStatus.FAIL;
                break;
            case 6:
                DialogWatchVideo.SetActive(true);
                dialogStatus = UIManager.DialogStatus.WATCHVIDEO;
                break;
            case 7:
                DialogComplete.SetActive(false);

                break;

            case 8:
                // Tutorial and info freeze scaled time; the close path with i 0 restores it.
                DialogTut.SetActive(true); missionObjectiveDialog.SetActive(false);
                Time.timeScale = 0f;


                break;

            case 9:
                DialogInfo.SetActive(true);
                Time.timeScale = 0f;


                break;                    
            default:

                break;
        }



        // The click sound plays for every i, including the unhandled ones.
        AudioController.instance._PlayOneShot();
    }


    /// <summary>
    /// Tab switch: 1 shows the gear tab with its info button; any other value shows the outfit tab.
    /// </summary>
    public void _GearOutfit(int i)
    {
        if (i == 1)
        {
            Gear.SetActive(true);
            Outfit.SetActive(false);
            buttonStoreInfoGear.SetActive(true);
            buttonStoreInfoOutfit.SetActive(false);
        }
        else
        {
            Outfit.SetActive(true);
            Gear.SetActive(false);
            buttonStoreInfoGear.SetActive(false);
            buttonStoreInfoOutfit.SetActive(true);
        }
    }

    /// <summary>
    /// Starts a run from the before-play screen: switches the music mode, swaps the panels and
    /// starts the timer by setting running.
    /// </summary>
    public void _PlayGame()
    {

        Analytics.LogScreen("Game Play");
        AudioController.instance._TurnOnOffMusic(0);
        BeforePlay.SetActive(false); GamePlay.SetActive(true);
        running = 1;
    }

    /// <summary>
    /// Shows the info and pause buttons during play; NotShowDialogInfoAndTut hides the same pair.
    /// </summary>
    public void ShowDialogInfoAndTut()
    {
        buttonInfo.SetActive(true); buttonPause.SetActive(true);
    }

    public void NotShowDialogInfoAndTut()
    {
        buttonInfo.SetActive(false); buttonPause.SetActive(false);
    }

    /// <summary>
    /// Example: timeRun 75.4 gives minutes 1 and seconds floor(75.4 - 60) = 15, shown as 1:15;
    /// minutes are not padded, so ten minutes reads 10:00.
    /// </summary>
    void _timeRun()
    {
        timeRun += Time.deltaTime;
        minutes = Mathf.FloorToInt(timeRun / 60F);
        seconds = Mathf.FloorToInt(timeRun - (minutes * 60));
        string _time = string.Format("{0:0}:{1:00}",
                                     minutes, seconds);
        textTime.text = _time;
    }


    /// <summary>
    /// These four methods toggle the gear and outfit info panels without touching dialogStatus.
    /// </summary>
    public void CloseStoreInfo()
    {
        storeDialog.SetActive(false);
    }

    public void OpenStoreInfo()
    {
        storeDialog.SetActive(true);
    }

    public void CloseStoreInfoOutfit()
    {
        storeOutfitDialog.SetActive(false);
    }

    public void OpenStoreInfoOutfit()
    {
        storeOutfitDialog.SetActive(true);
    }

    /// <summary>
    /// Ends a won run: switches the music, shows the interstitial, unlocks the next mission, swaps
    /// the panels back and opens the complete dialog. Coin and diamond totals come from
    /// PlayerPrefs, and the score comes from GameManager.
    /// </summary>
    public void _Complete()
    {

        AudioController.instance._TurnOnOffMusic(5);
        Debug.Log("Showing_Completead");
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        Analytics.LogEvent("Level Progration", "Level Complete ", playerSelection.mission);
        // Unlocking works by key name: finishing mission 3 writes "mission4" = 1, which
        // _UpdateMission turns into a hidden lock; finishing mission 10 writes "mission11", which
        // no lock overlay reads.
        int missionNumberSelected = playerSelection.mission + 1;
        PlayerPrefs.SetInt("mission" + missionNumberSelected, 1);
        GamePlay.SetActive(false);
        BeforePlay.SetActive(true);
        _DialogButton(4); fillImage.fillAmount = 1.0f;
        GameManager.Instance.showingDialog = false;
        textCoins.text = PlayerPrefs.GetInt(TAGS.coinHas).ToString();
        textDiamond.text = PlayerPrefs.GetInt(TAGS.diamonHas).ToString();
        textScore.text = GameManager.Instance.currentScore + string.Empty;
        // The high score is stored as a float and truncated for display, so 1234.9 shows as 1234.
        textHighScoreComplete.text = (int)PlayerPrefs.GetFloat(TAGS.highScore) + string.Empty;
        // Stopping and zeroing the timer here means the next _PlayGame starts at 0:00.
        running = 0;
        timeRun = 0.0f;

    }
    /// <summary>
    /// Same ending as _Complete, but with no unlock and with the fail dialog and its own set of
    /// labels.
    /// </summary>
    public void _Fail()
    {
        AudioController.instance._TurnOnOffMusic(4);
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

        Debug.Log("Showing_Fail");
        Analytics.LogEvent("Level Progration", "Level Fail", playerSelection.mission);
        GamePlay.SetActive(false);
        BeforePlay.SetActive(true);
        _DialogButton(5); fillImage.fillAmount = 1.0f;
        GameManager.Instance.showingDialog = false;
        textCoinsFail.text = PlayerPrefs.GetInt(TAGS.coinHas).ToString();
        textDiamondFail.text = PlayerPrefs.GetInt(TAGS.diamonHas).ToString();
        textScoreFail.text = GameManager.Instance.currentScore + string.Empty;
        textHighScoreFail.text = (int)PlayerPrefs.GetFloat(TAGS.highScore) + string.Empty;
        running = 0;
        timeRun = 0.0f;

    }

    /// <summary>
    /// Pauses through the settings dialog: _DialogButton(1) sets isPressPause, then time freezes;
    /// _DialogButton(0) undoes both.
    /// </summary>
    public void _PauseButton()
    {
        Analytics.LogEvent("Level Progration", "Game Pause", playerSelection.mission);
        _DialogButton(1);
        Time.timeScale = 0;
        AudioController.instance._PlayOneShot();
    }

    /// <summary>
    /// Resumes from DialogPause; isPressPause and dialogStatus are left as they are.
    /// </summary>
    public void _ResumeButton()
    {
        Analytics.LogEvent("Level Progration", "Game Resume", playerSelection.mission);
        Time.timeScale = 1;
        DialogPause.SetActive(false);
        AudioController.instance._PlayOneShot();
    }
    public void _Credits()
    {
        AudioController.instance._PlayOneShot();
    }
    /// <summary>
    /// Ends the run from DialogPause and reports it as a failure through _Fail, which shows the
    /// fail dialog and stops the timer.
    /// </summary>
    public void _EndRunButton()
    {
        MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);

        Analytics.LogEvent("Level Progration", "End Run", playerSelection.mission);
        Debug.Log("End Run HERE!! , _EndRunButtonad ");
        DialogPause.SetActive(false);
        _Fail();
        AudioController.instance._PlayOneShot();
    }

    /// <summary>
    /// Reloads the active scene by build index. The load completes on a later frame, so the dialog
    /// and time-scale changes below act on this persistent object first.
    /// </summary>
    public void _RetryButton()
    {
        GameManager.Instance.DisableShowText();
        Analytics.LogEvent("Level Progration", "Restart", playerSelection.mission);
        DialogWatchVideo.SetActive(false);
        fillImage.fillAmount = 1.0f;
        GameManager.Instance.showingDialog = false;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        Time.timeScale = 1;
        missionObjectiveDialog.SetActive(true);
        StartCoroutine(waitForRestart());
        AudioController.instance._PlayOneShot();
        DialogLoading.gameObject.SetActive(false);
    }

    /// <summary>
    /// Waits in real time so a frozen time scale cannot hold it, then hides the result dialogs and
    /// stops every coroutine this component is running.
    /// </summary>
    IEnumerator waitForRestart()
    {
        yield return new WaitForSecondsRealtime(0.05f); DialogFail.SetActive(false); DialogComplete.SetActive(false); StopAllCoroutines();

    }
    #region Store
    //* Store
    public void UpdateStore()
    {



        // Rebuilds every store label from PlayerPrefs, so callers pass no state in; the coin and
        // diamond totals come first.
        myCoins.text = PlayerPrefs.GetInt(TAGS.coinHas) + string.Empty;
        myDiamond.text = PlayerPrefs.GetInt(TAGS.diamonHas) + string.Empty;

        //* Oufit


        if (PlayerPrefs.GetInt(TAGS.isOutfitDefault) == 0)
        {
            // A missing key reads as 0, so the default outfit shows OWNER unless the key holds
            // another value; USED below replaces it when it is the current outfit.
            textOutfit1.text = "OWNER";

        }

        //* Owned and currently used
        if (PlayerPrefs.GetInt(TAGS.currentOufit) == 0)
        {
            Debug.Log("USED");
            textOutfit1.text = "USED";
        }

        // Outfits 2 to 4 follow one pattern: 0 shows the diamond price (50, 100, 125, the same
        // amounts _BuyButton charges), 1 shows OWNER, and a matching currentOufit index (1, 2, 3)
        // replaces it with USED. Index 0 is the default outfit.
        if (PlayerPrefs.GetInt(TAGS.isOutfitOne) == 0)
        {
            textOutfit2.text = "50";
        }
        else if (PlayerPrefs.GetInt(TAGS.isOutfitOne) == 1)
        {
            textOutfit2.text = "OWNER";
        }

        if (PlayerPrefs.GetInt(TAGS.currentOufit) == 1)
        {
            textOutfit2.text = "USED";
        }

        if (PlayerPrefs.GetInt(TAGS.isOutfitTwo) == 0)
        {
            textOutfit3.text = "100";
        }
        else if (PlayerPrefs.GetInt(TAGS.isOutfitTwo) == 1)
        {
            textOutfit3.text = "OWNER";
        }

        if (PlayerPrefs.GetInt(TAGS.currentOufit) == 2)
        {
            textOutfit3.text = "USED";
        }

        if (PlayerPrefs.GetInt(TAGS.isOutfitThree) == 0)
        {
            textOutfit4.text = "125";
        }
        else if (PlayerPrefs.GetInt(TAGS.isOutfitThree) == 1)
        {
            textOutfit4.text = "OWNER";
        }
        if (PlayerPrefs.GetInt(TAGS.currentOufit) == 3)
        {
            textOutfit4.text = "USED";
        }

        //* Gear 

        if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 0)
        {
            //* Delay Attack
            LevelDelay.text = "LV0";
            // Each gear shows its current level and the price of the next upgrade, matching
            // CheckMoney: level 0 costs 125, 1 costs 150, 2 costs 175, 3 costs 200, 4 costs 250,
            // and 5 or more shows LV5 and MAX. For example, magnet level 2 shows LV2 and 175.
            textDelay.text = "125";
        }
        if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 1)
        {
            //* Delay Attack
            LevelDelay.text = "LV1";
            textDelay.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 2)
        {
            //* Delay Attack
            LevelDelay.text = "LV2";
            textDelay.text = "175";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 3)
        {
            //* Delay Attack
            LevelDelay.text = "LV3";
            textDelay.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 4)
        {
            //* Delay Attack
            LevelDelay.text = "LV4";
            textDelay.text = "250";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) >= 5)
        {
            //* Delay Attack
            LevelDelay.text = "LV5";
            textDelay.text = "MAX";
        }

        //* Blood Level

        if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 0)
        {
            //* Blood
            LevelBlood.text = "LV0";
            // Blood, magnet and speed below repeat the delay-attack mapping with their own keys
            // and labels.
            textBlood.text = "125";
        }

        if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 1)
        {
            LevelBlood.text = "LV1";
            textBlood.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 2)
        {
            LevelBlood.text = "LV2";
            textBlood.text = "175";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 3)
        {
            LevelBlood.text = "LV3";
            textBlood.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 4)
        {
            LevelBlood.text = "LV4";
            textBlood.text = "250";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) >= 5)
        {
            LevelBlood.text = "LV5";
            textBlood.text = "MAX";
        }

        //* Magnet Text

        if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 0)
        {
            //* Magnet
            LevelMagnet.text = "LV0";
            textMagnet.text = "125";
        }
        if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 1)
        {
            LevelMagnet.text = "LV1";
            textMagnet.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 2)
        {
            LevelMagnet.text = "LV2";
            textMagnet.text = "175";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 3)
        {
            LevelMagnet.text = "LV3";
            textMagnet.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 4)
        {
            LevelMagnet.text = "LV4";
            textMagnet.text = "250";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) >= 5)
        {
            LevelMagnet.text = "LV5";
            textMagnet.text = "MAX";
        }

        //* Speed Text

        if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 0)
        {
            //* Speed
            LevelSpeed.text = "LV0";
            textSpeed.text = "125";
        }
        if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 1)
        {
            LevelSpeed.text = "LV1";
            textSpeed.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 2)
        {
            LevelSpeed.text = "LV2";
            textSpeed.text = "175";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 3)
        {
            LevelSpeed.text = "LV3";
            textSpeed.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 4)
        {
            LevelSpeed.text = "LV4";
            textSpeed.text = "250";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) >= 5)
        {
            LevelSpeed.text = "LV5";
            textSpeed.text = "MAX";
        }


    }
    void UpdateOutfit()
    {

    }

    /// <summary>
    /// Coin price of the next upgrade for gear i (1 delay attack, 2 blood, 3 magnet, 4 speed), read
    /// from the level in PlayerPrefs. Any other i leaves level at 0 and returns 125. Level 5 and
    /// above falls through to 0, so the coin check in _BuyButton passes but its level-below-5 guard
    /// stops the purchase.
    /// </summary>
    int CheckMoney(int i)
    {

        int level = 0;
        if (i == 1)
        {
            level = PlayerPrefs.GetInt(TAGS.playerDelayAttackGear);
        }
        else if (i == 2)
        {
            level = PlayerPrefs.GetInt(TAGS.playerBloodGear);
        }
        if (i == 3)
        {
            level = PlayerPrefs.GetInt(TAGS.playerMagnetGear);


        }
        if (i == 4)
        {
            level = PlayerPrefs.GetInt(TAGS.playerSpeedGear);
        }

        if (level == 0)
        {

            return 125;
        }
        else if (level == 1)
        {

            return 150;
        }
        else if (level == 2)
        {
            return 175;

        }
        else if (level == 3)
        {
            return 200;
        }
        else if (level == 4)
        {

            return 250;

        }
        Debug.Log(level.ToString());
        return 0;

    }

    /// <summary>
    /// Charges coins after _BuyButton has already raised the level, so the price is keyed on the
    /// new level: new level 1 costs 125 and level 5 costs 250, equal to CheckMoney for the old
    /// level. Trace: 300 coins with speed at 2; CheckMoney gives 175, the level becomes 3, and this
    /// subtracts 175, leaving 125. It does not check the balance itself.
    /// </summary>
    void BuyGear(int i)
    {
        //Delay Attack
        if (i == 1)
        {
            if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 1)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 125);

            }
            else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 2)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 150);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 3)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 175);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 4)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 200);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 5)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 250);
            }
        }
        //Blood
        else
        if (i == 2)
        {
            if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 1)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 125);

            }
            else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 2)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 150);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 3)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 175);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 4)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 200);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 5)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 250);
            }
        }
        //Magnet
        else
        if (i == 3)
        {
            if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 1)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 125);

            }
            else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 2)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 150);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 3)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 175);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 4)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 200);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 5)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 250);
            }
        }
        else

        //Speed
        if (i == 4)
        {
            if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 1)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 125);

            }
            else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 2)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 150);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 3)
            {

                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 175);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 4)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 200);
            }

            else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 5)
            {
                PlayerPrefs.SetInt(TAGS.coinHas, PlayerPrefs.GetInt(TAGS.coinHas) - 250);
            }
        }
    }

    /// <summary>
    /// One handler for every store button: i 1 to 4 upgrade a gear with coins, -1 equips the
    /// default outfit, and -2, -3, -4 buy or equip outfits 2 to 4 with diamonds. The gear labels
    /// are then rewritten, and UpdateStore rebuilds the whole store, so its values are the ones
    /// finally shown.
    /// </summary>
    public void _BuyButton(int i)
    {
        // The coin check covers only the gear branches; outfit codes are handled outside it and
        // check diamonds themselves.
        if (PlayerPrefs.GetInt(TAGS.coinHas) >= CheckMoney(i))
        {

            if (i == 1)
            {
                int delayAttackLevel = PlayerPrefs.GetInt(TAGS.playerDelayAttackGear);
                // Levels are capped at 5. The new level must be saved before BuyGear runs, because
                // BuyGear reads it to pick the price.
                if (delayAttackLevel < 5)
                {
                    delayAttackLevel++;
                    PlayerPrefs.SetInt(TAGS.playerDelayAttackGear, delayAttackLevel); BuyGear(1);

                }
            }
            if (i == 2)
            {
                int bloodLevel = PlayerPrefs.GetInt(TAGS.playerBloodGear);
                if (bloodLevel < 5)
                {
                    bloodLevel++;
                    PlayerPrefs.SetInt(TAGS.playerBloodGear, bloodLevel); BuyGear(2);

                }
            }
            if (i == 3)
            {
                int magnetLevel = PlayerPrefs.GetInt(TAGS.playerMagnetGear);
                if (magnetLevel < 5)
                {
                    magnetLevel++;
                    PlayerPrefs.SetInt(TAGS.playerMagnetGear, magnetLevel); BuyGear(3);

                }
            }
            if (i == 4)
            {
                int speedLevel = PlayerPrefs.GetInt(TAGS.playerSpeedGear);
                if (speedLevel < 5)
                {
                    speedLevel++;
                    PlayerPrefs.SetInt(TAGS.playerSpeedGear, speedLevel); BuyGear(4);

                }
            }
        }

        // -1 switches to the default outfit at no cost and with no ownership check.
        if (i == -1)
        {
            PlayerPrefs.SetInt(TAGS.currentOufit, 0);
            UpdateOutfit();
        }

        if (i == -2)
        {
            // Shows the failure label when the player has fewer than 50 diamonds and does not own
            // this outfit; nothing in this method hides the label again.
            if (PlayerPrefs.GetInt(TAGS.diamonHas) < 50 && PlayerPrefs.GetInt(TAGS.isOutfitOne) != 1)
            {
                UiPurchaseFail.gameObject.SetActive(true);
                UiPurchaseFail.text = "You don't have enough daimonds";
            }

            // Not owned and affordable: pay 50 diamonds (80 leaves 30), mark the outfit owned,
            // equip it as index 1 and refresh the store. Already owned: just equip it. An
            // ownership value other than 0 or 1 does neither.
            if (PlayerPrefs.GetInt(TAGS.isOutfitOne) == 0 && PlayerPrefs.GetInt(TAGS.diamonHas) >= 50)
            {
                PlayerPrefs.SetInt(TAGS.diamonHas, PlayerPrefs.GetInt(TAGS.diamonHas) - 50);
                PlayerPrefs.SetInt(TAGS.isOutfitOne, 1); PlayerPrefs.SetInt(TAGS.currentOufit, 1);
                UpdateOutfit();
                UpdateStore();
            }
            else if (PlayerPrefs.GetInt(TAGS.isOutfitOne) == 1)
            {
                Debug.Log("Not Enough Money ");
                UiPurchaseFail.gameObject.SetActive(true);
                PlayerPrefs.SetInt(TAGS.currentOufit, 1);
                UpdateOutfit();
            }
        }

        if (i == -3)
        {
            // -3 and -4 repeat the -2 flow with prices 100 and 125 and outfit indexes 2 and 3.
            if (PlayerPrefs.GetInt(TAGS.diamonHas) < 100 && PlayerPrefs.GetInt(TAGS.isOutfitTwo) != 1)
            {
                UiPurchaseFail.gameObject.SetActive(true);
                UiPurchaseFail.text = "You don't have enough daimonds";
            }

            if (PlayerPrefs.GetInt(TAGS.isOutfitTwo) == 0 && PlayerPrefs.GetInt(TAGS.diamonHas) >= 100)
            {
                PlayerPrefs.SetInt(TAGS.diamonHas, PlayerPrefs.GetInt(TAGS.diamonHas) - 100);
                PlayerPrefs.SetInt(TAGS.isOutfitTwo, 1); PlayerPrefs.SetInt(TAGS.currentOufit, 2);
                UpdateOutfit();
                UpdateStore();

            }
            else if (PlayerPrefs.GetInt(TAGS.isOutfitTwo) == 1)
            {

                PlayerPrefs.SetInt(TAGS.currentOufit, 2);
                UpdateOutfit();
            }
        }

        if (i == -4)
        {
            if (PlayerPrefs.GetInt(TAGS.diamonHas) < 125 && PlayerPrefs.GetInt(TAGS.isOutfitThree) != 1)
            {
                UiPurchaseFail.gameObject.SetActive(true);
                UiPurchaseFail.text = "You don't have enough daimonds";
            }

            if (PlayerPrefs.GetInt(TAGS.isOutfitThree) == 0 && PlayerPrefs.GetInt(TAGS.diamonHas) >= 125)
            {
                PlayerPrefs.SetInt(TAGS.diamonHas, PlayerPrefs.GetInt(TAGS.diamonHas) - 125);
                PlayerPrefs.SetInt(TAGS.isOutfitThree, 1); PlayerPrefs.SetInt(TAGS.currentOufit, 3);
                UpdateOutfit();
                UpdateStore();

            }
            else if (PlayerPrefs.GetInt(TAGS.isOutfitThree) == 1)
            {
                PlayerPrefs.SetInt(TAGS.currentOufit, 3);
                UpdateOutfit();
            }
        }


        // Gear labels are written here, and the UpdateStore call at the end writes them again from
        // the same keys, so the store shows UpdateStore's values.
        if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 0)
        {

            LevelDelay.text = "LV0";
            textDelay.text = "125";

        }
        if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 1)
        {

            LevelDelay.text = "LV1";
            textDelay.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 2)
        {

            LevelDelay.text = "LV2";
            textDelay.text = "175";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 3)
        {

            LevelDelay.text = "LV3";
            textDelay.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 4)
        {

            LevelDelay.text = "LV4";
            textDelay.text = "275";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerDelayAttackGear) == 5)
        {

            LevelDelay.text = "MAX";

        }

        //* Blood Level

        if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 0)
        {
            //* Blood
            LevelBlood.text = "LV0";
            textBlood.text = "125";

        }

        if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 1)
        {

            LevelBlood.text = "LV1";
            textBlood.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 2)
        {

            LevelBlood.text = "LV2";
            textBlood.text = "175";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 3)
        {

            LevelBlood.text = "LV3";
            textBlood.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 4)
        {

            LevelBlood.text = "LV4";
            textBlood.text = "275";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerBloodGear) == 5)
        {
            //* Blood
            LevelBlood.text = "LV5";
            textBlood.text = "MAX";
        }

        //* Magnet Text

        if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 0)
        {
            //* Magnet
            LevelMagnet.text = "LV0";
            textMagnet.text = "125";
        }
        if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 1)
        {
            LevelMagnet.text = "LV1";
            textMagnet.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 2)
        {
            LevelMagnet.text = "LV2";
            textMagnet.text = "175";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 3)
        {
            LevelMagnet.text = "LV3";
            textMagnet.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 4)
        {
            LevelMagnet.text = "LV4";
            textMagnet.text = "250";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerMagnetGear) == 5)
        {
            LevelMagnet.text = "LV5";
            textMagnet.text = "MAX";
        }

        //* Speed Text

        if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 0)
        {
            //* Speed
            LevelSpeed.text = "LV0";
            textSpeed.text = "125";
        }
        if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 1)
        {
            LevelSpeed.text = "LV1";
            textSpeed.text = "150";
        }

        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 2)
        {
            LevelSpeed.text = "LV2";
            textSpeed.text = "175";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 3)
        {
            LevelSpeed.text = "LV3";
            textSpeed.text = "200";
        }
        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 4)
        {
            LevelSpeed.text = "LV4";
            textSpeed.text = "250";


        }
        else if (PlayerPrefs.GetInt(TAGS.playerSpeedGear) == 5)
        {
            LevelDelay.text = "LV5";
            textSpeed.text = "MAX";
        }

        // This final full refresh also updates the coin and diamond totals after a purchase.
        UpdateStore();
    }
    #endregion



    /// <summary>
    /// Loading bar driven from Update while isFirstTime is true. _Load grows by 0.9 times the frame
    /// time (0.8 between 0.35 and 0.4), and the scrollbar size follows it. At 60 fps that is about
    /// 0.015 per frame, so the bar fills in roughly one second of game time.
    /// </summary>
    public void _Loading()
    {
        // -1 marks a finished bar; this guard makes later calls do nothing until _SelectMission
        // sets _Load back to 0.
        if (_Load > -1f)
        {
            // Bumps _Load off exactly 0 so the first band test starts from a positive value.
            if (_Load < 0.0000001)
            {
                _Load += Time.deltaTime;
            }


            // Keeps the loading dialog visible on every frame while the bar is still filling.
            DialogLoading.SetActive(true);
            if (_Load < 0.35)
            {
                _Load += 0.9f * Time.deltaTime;
                scrLoading.size = _Load;

                Debug.Log(scrLoading.size);
            }
            if (_Load > 0.35 && _Load < 0.4)
            {
                _Load += 0.8f * Time.deltaTime;
                scrLoading.size = _Load;

                Debug.Log(scrLoading.size);
            }
            if (_Load > 0.4 && _Load < 0.7)
            {
                _Load += 0.9f * Time.deltaTime;
                scrLoading.size = _Load;

                Debug.Log(scrLoading.size);
            }
            if (_Load > 0.7 && _Load < 0.89)
            {
                _Load += 0.9f * Time.deltaTime;
                scrLoading.size = _Load;


                Debug.Log(scrLoading.size);
            }
            if (_Load > 0.89 && _Load < 0.9)
            {
                _Load += 0.9f * Time.deltaTime;
                scrLoading.size = _Load;


                Debug.Log(scrLoading.size);
            }
            if (_Load > 0.9 && _Load < 1f)
            {
                _Load += 0.9f * Time.deltaTime;
                scrLoading.size = _Load;


                Debug.Log(scrLoading.size);
            }
            // Past 1 the dialog closes and _Load becomes -1. isFirstTime stays true, so Update
            // keeps calling this method, and the guard above is what stops the work.
            if (_Load > 1f)
            {
                DialogLoading.SetActive(false);
                _Load = -1f;
            }
        }
    }
    /// <summary>
    /// Shows the loading dialog without starting the progress bar.
    /// </summary>
    public void ____Text()
    {
        DialogLoading.SetActive(true);
    }


    /// <summary>
    /// Opens a store listing through Application.OpenURL, and the platform decides which app
    /// handles it; RateUs below does the same for a single app page.
    /// </summary>
    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Developer");
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.app");

    }





}
