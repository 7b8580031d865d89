using System.Collections;
using Lean.Touch;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    [Header("SomeBoolCheck")]
    public bool gameStatus;
    public GameObject finishDialog;
    public bool isPlayerDead;
    public bool isMagnet;
    public bool isRetry;
    public float offsetZCam = 4f;

    //caculator
    public int diamondHas;
    public int coinHas;

    //UI
    public Text showDiamond;
    public Text showCoin;
    public Text showTime;

    //counter
    public int jumpCounter;
    public int slideCounter;
    public int counterKillMonster;
    public int counterCoinMagnet;
    public int counterCoinMission;
    public int counterClues;

    public GameObject[] specialItem;
    public bool isGetSpecialItem = false;

    //local
    bool alreadyShowMission10 = false;
    private PlayerControl playerControl;
    private GameObject[] coinPickups;
    private Component[] listClues;
    private Vector3[] oldPosCoin;
    [SerializeField] private Vector3[] oldPosGolemEnemy;
    [SerializeField] private Vector3[] oldPosForestEnemy;
    private Vector3 camPosAfterDead;

    private float timeSurvival;
    private int seconds;
    private int minutes;

    private float reloadAmmoTime;
    public float heathGearValue;
    private int speedGearValue;
    private int magnetGearValue;

    [Header("GearUpgrade")]
    public int currentSpeedGear;
    public int currentDelayAttackGear;
    public int currentMagnetGear;
    public int currentBloodGear;
    public float timeToShow = 3f;

    public bool isPlayerWin;
    public static int missionSelect;
    public GameObject[] randomIndexMagnet;
    public GameObject[] magnetsHolder;
    public GameObject[] randomIndexSpeedUp;
    public GameObject[] speedUpHolder;
    public GameObject[] golemEnemy;
    public GameObject[] forestEnemy;
    [Header("Revive")]
    public GameObject[] revivePos;
    public Vector3[] revive;
    public Transform[] posRevive;
    public Transform playerPos;
    public Transform detectPos;
    public GameObject detectRockHit;
    public DetectCollision[] detectBody;
    public GameObject missionObjective;

    public bool watchedVideo;
    public int diamonds;
    public int coins;

    private int gearsLevel = 5;

    public bool ignoreIfOverGui;
    public bool ignoreIfStartOverGui;
    public int currentScore;
    public int highScore;

    public Vector3 savePos;
    public float waitTime = 6f;
    public Image fillImage;
    [HideInInspector] public bool showingDialog;
    public bool loseSoon;

    public Transform nearestRevivePoint;
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GameManager)) as GameManager;
            }
            return instance;
        }
    }
   
    void Awake()
    {
        showingDialog = false;
        loseSoon = false;

        jumpCounter = 0;
        slideCounter = 0;
        counterKillMonster = 0;
        counterCoinMagnet = 0;
        playerControl = GameObject.FindWithTag(TAGS.player).GetComponent<PlayerControl>();

        missionObjective = GameObject.FindWithTag("ObjectiveMission");
        coinPickups = GameObject.FindGameObjectsWithTag(TAGS.pickupCoin);
        specialItem = GameObject.FindGameObjectsWithTag(TAGS.specialItems);
        magnetsHolder = GameObject.FindGameObjectsWithTag(TAGS.magnetProps);
        speedUpHolder = GameObject.FindGameObjectsWithTag(TAGS.pickupSpeedUp);
        golemEnemy = GameObject.FindGameObjectsWithTag(TAGS.enemy);
        forestEnemy = GameObject.FindGameObjectsWithTag(TAGS.forestEnemy);
        playerPos = playerControl.transform;
        detectBody = playerControl.gameObject.GetComponentsInChildren<DetectCollision>();

        foreach (var Item in specialItem)
        {
            Item.SetActive(false);   
        }

        gameStatus = false;
        isPlayerDead = false;
        isMagnet = false; 
        isPlayerWin = false;
        alreadyShowMission10 = false;
        isGetSpecialItem = false;
        oldPosCoin = new Vector3[coinPickups.Length];
        oldPosGolemEnemy = new Vector3[golemEnemy.Length];
        oldPosForestEnemy = new Vector3[forestEnemy.Length];
        showTime.text = string.Empty;
        Time.timeScale = 1f;

        diamonds = 0;
        coins = 0;

        watchedVideo = false;
    }

    void Start ()
    {

        if (missionSelect == 5 || missionSelect == 10)
        {
            foreach (var Item in specialItem)
            {
                Item.SetActive(true);
            }
        }

        if (missionObjective)
        {
            missionObjective.SetActive(true);
        }
        
        //Something start with game manager
        HideAllMagnetAtStart();
        HideAllSpeedUpAtStart();
        SaveStartPositionCoins();
        SaveStartPositionEnemy();
       
        //update gears setting
        currentMagnetGear = PlayerPrefs.GetInt(TAGS.playerMagnetGear);
        currentDelayAttackGear = PlayerPrefs.GetInt(TAGS.playerDelayAttackGear);
        currentBloodGear = PlayerPrefs.GetInt(TAGS.playerBloodGear);
        currentSpeedGear = PlayerPrefs.GetInt(TAGS.playerSpeedGear);
        CheckMagnetGear();
        CheckDelayAttackGear();
        CheckBloodGear();
        CheckSpeedGear();
       
    }
	
	void Update ()
    {
        GetListRevivePosition();

        if (isGetSpecialItem)
        {
            foreach (var Item in specialItem)
            {
                Item.SetActive(false);
            }
        }

        diamondHas = PlayerPrefs.GetInt(TAGS.diamonHas);
        coinHas = PlayerPrefs.GetInt(TAGS.coinHas);
        showDiamond.text = "Diamond: " + diamondHas.ToString();
        showCoin.text = "Coin: " + coinHas.ToString();
        CountTimeSurvival();
        CheckMissionSelect();

        if (showingDialog && GameObject.FindWithTag("ImageFill"))
        {
            fillImage = GameObject.FindWithTag("ImageFill").GetComponent<Image>();
            fillImage.fillAmount -= 1.0f / waitTime * Time.deltaTime;
        }

        if (gameStatus)
        {
            detectRockHit.SetActive(true);
        }
        else
        {
            detectRockHit.SetActive(false);
        }
        
    }

    public void DisableShowText()
    {
        showTime.text = string.Empty; 
    }

    public void FinishedGame()
    {
        if (gameStatus)
        {
            gameStatus = false;
            isPlayerDead = true;

            Camera.main.gameObject.GetComponent<CameraFollow>().enabled = false;

            camPosAfterDead = Camera.main.transform.position;

            if (!playerControl.isOnHoleZone)
            {
                camPosAfterDead.z -= offsetZCam;
            }

            Camera.main.transform.position = camPosAfterDead;
            
            if (playerControl.inShootZone)
            {
                Vector3 camRotEuler = Camera.main.transform.eulerAngles;

                camRotEuler.x += 20;
                camRotEuler.z += 2;

                Camera.main.transform.rotation = Quaternion.Euler(camRotEuler);
            }
            else if (!playerControl.inShootZone)
            {
                Camera.main.transform.Rotate(new Vector3(0, 0, 0));
            }

            currentScore = (int)timeSurvival * 4;

            if (loseSoon)
            {
                StartCoroutine(TimeDialogShowUp());
            }
            else if (!isPlayerWin)
            {
                StartCoroutine(WaitToShowVideoWatch());
                nearestRevivePoint = FindNearestRevivePoint(posRevive);
                Debug.Log(nearestRevivePoint.name);
            }
            else if (isPlayerWin)
            {
                Camera.main.transform.rotation = Quaternion.identity;
                StartCoroutine(TimeDialogShowUp());
            }

            UIManager.Instance.isShow = false;
            UIManager.Instance.isPressWatch = false;
            UIManager.Instance.NotShowDialogInfoAndTut();
            UpdateTimeSurvival();
            UpdateHighScore();

        }
    }

    public void GetDiamondFromKillEnemy()
    {
        PlayerPrefs.SetInt(TAGS.diamonHas, diamondHas += 1);
        diamonds++;
    }

    IEnumerator WaitToShowVideoWatch()
    {
        yield return new WaitForSeconds(4f);
        if (!UIManager.Instance.DialogFail.activeInHierarchy)
        {
            Debug.Log("Here Fail " + !UIManager.Instance.DialogFail.activeInHierarchy);
            UIManager.Instance._DialogButton(6); //_DialogButton(6) : Call WatchVideo dialog
            showingDialog = true;
        }

    }

    public void GetCoinPickup()
    {
        PlayerPrefs.SetInt(TAGS.coinHas, coinHas += 1);
        counterCoinMission++;

        if (playerControl.isMagnet)
        {
            counterCoinMagnet++;
        }
    }

    public void EnableAllCoinPickups()
    {
        foreach (var item in coinPickups)
        {
            item.SetActive(true);
        }

        for (int i = 0; i < coinPickups.Length; i++)
        {
            coinPickups[i].transform.localPosition = oldPosCoin[i];
        }
    }

    public void SavePlayerPosition()
    {
        playerControl.inShootZone = false;
        UIManager.Instance._DialogButton(7);
        savePos = ZombieLoop._instance.currentMap.transform.GetChild(0).transform.position;
        savePos.y = -37.8f;
        savePos.x = playerPos.transform.position.x;
        Vector3 camLastPos = Camera.main.transform.position;
        Vector3 camRot = Camera.main.transform.rotation.eulerAngles;
        camLastPos.z = savePos.z;
        camLastPos.z -= 4.5f;
        camLastPos.y = -36f;
        camLastPos.x = playerPos.transform.position.x;
        playerControl.isOnHoleZone = false;
        camRot.x = 0f;
        Camera.main.transform.rotation = Quaternion.Euler(camRot);
        Camera.main.transform.position = camLastPos;
        playerPos.transform.position = savePos;
        

        for (int i = 0; i < 3; i++)
        {
            playerPos.transform.GetChild(i).transform.localPosition = new Vector3(playerPos.transform.GetChild(i).transform.localPosition.x,
                                                                                    0f, playerPos.transform.GetChild(i).transform.localPosition.z);
            Debug.Log(playerPos.transform.GetChild(i).transform.localPosition);
        }
        StartCoroutine(RescuePlayer());
    }

    public void ShowDialogFailOrComplete()
    {
        StartCoroutine(TimeDialogShowUp());      
    }

    IEnumerator RescuePlayer()
    {
        
        Time.timeScale = 0f;
        playerControl.heathPlayer = heathGearValue;
        playerControl.SendMessage("StartAgain");
        playerControl.GetComponent<CharacterController>().enabled = true;
        playerControl.GetComponent<Animator>().enabled = true;

        GameObject.FindWithTag("WatchVideo").SetActive(false);
        playerControl.GetComponent<Animator>().Play(TAGS.running, 0);
        yield return new WaitForSecondsRealtime(2.5f);
        Time.timeScale = 1f;
        gameStatus = true;
        isPlayerDead = false;
        Camera.main.gameObject.GetComponent<CameraFollow>().enabled = true;
        UIManager.Instance.ShowDialogInfoAndTut();

    }
    
    public void BuyGearChangeSpeed()
    {
        if (currentSpeedGear < gearsLevel)
        {
            PlayerPrefs.SetInt(TAGS.playerSpeedGear, currentSpeedGear += 1);
            CheckSpeedGear();
        }
    }

    public void BuyGearDelayAttack()
    {
        if (currentDelayAttackGear < gearsLevel)
        {
            PlayerPrefs.SetInt(TAGS.playerDelayAttackGear, currentDelayAttackGear += 1);
            CheckDelayAttackGear();
        }
    }

    public void BuyGearMagnet()
    {
        if (currentMagnetGear < gearsLevel)
        {
            PlayerPrefs.SetInt(TAGS.playerMagnetGear, currentMagnetGear += 1);
            CheckMagnetGear();
        }
    }

    public void BuyGearBlood()
    {
        if (currentBloodGear < gearsLevel)
        {
            PlayerPrefs.SetInt(TAGS.playerBloodGear, currentBloodGear += 1);
            CheckBloodGear();
        }
    }

    public void BuyOutFits(int indexOutfit)
    {
        if (indexOutfit >= 1 && indexOutfit <= 3)
        {
            switch (indexOutfit)
            {
                case 1:

                    if(PlayerPrefs.GetInt(TAGS.isOutfitOne) == 0)
                        PlayerPrefs.SetInt(TAGS.isOutfitOne, 1);
                    break;

                case 2:
                    if (PlayerPrefs.GetInt(TAGS.isOutfitTwo) == 0)
                        PlayerPrefs.SetInt(TAGS.isOutfitTwo, 1);
                    break;

                case 3:
                    if (PlayerPrefs.GetInt(TAGS.isOutfitThree) == 0)
                        PlayerPrefs.SetInt(TAGS.isOutfitThree, 1);
                    break;
            }
        }
    }

    public void SetCurrentOutFitSet1()
    {
        PlayerPrefs.SetInt(TAGS.currentOufit, 0);
    }

    public void SetCurrentOutfitSet2()
    {
        if (PlayerPrefs.GetInt(TAGS.isOutfitOne) == 1)
        {
            PlayerPrefs.SetInt(TAGS.currentOufit, 1);
        }
    }

    public void SetCurrentOutfitSet3()
    {
        if (PlayerPrefs.GetInt(TAGS.isOutfitTwo) == 1)
        {
            PlayerPrefs.SetInt(TAGS.currentOufit, 2);
        }
    }

    public void SetCurrentOutfitSet4()
    {
        if (PlayerPrefs.GetInt(TAGS.isOutfitThree) == 1)
        {
            PlayerPrefs.SetInt(TAGS.currentOufit, 3);
        }
    }

    public void Mission1()
    {
        if (gameStatus)
        {
            int missionOneTime = 2;

            if (minutes >=  missionOneTime)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                PlayerPrefs.SetInt("mission2", 1);
                FinishedGame();
            }
        }
    }

    public void Mission2()
    {
        if (gameStatus)
        {

            if (jumpCounter >= 20 && slideCounter >= 20)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                PlayerPrefs.SetInt("mission3", 1);
                FinishedGame();
            }
        }
    }

    public void Mission3()
    {
        if (gameStatus)
        {
            if (counterKillMonster >= 5 && !playerControl.inShootZone)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                PlayerPrefs.SetInt("mission4", 1);
                FinishedGame();
            }
        }
    }

    public void Mission4()
    {
        if (gameStatus)
        {
            if (counterCoinMission >= 30 && counterKillMonster >= 3)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                PlayerPrefs.SetInt("mission5", 1);
                FinishedGame();
            }
        }
    }

    public void Mission5()
    {
        if (gameStatus)
        {
            if (isGetSpecialItem && counterKillMonster >= 4 && !playerControl.inShootZone)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                PlayerPrefs.SetInt("mission6", 1);
                FinishedGame();
            }
        }
    }

    public void Mission6()
    {
        if (gameStatus)
        {
            if (minutes < 1 && counterCoinMagnet >= 1)
            {
                Time.timeScale = 0.2f;
                loseSoon = true;
                FinishedGame();
                Debug.Log("Failed Mission 6");
            }
            else if(minutes >= 1 && counterKillMonster >= 5 && !playerControl.inShootZone)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                PlayerPrefs.SetInt("mission7", 1);
                FinishedGame();
                Debug.Log("Complete Mission 6");
            }
        }
    }

    public void Mission7()
    {
        if (gameStatus && isPlayerBuyNewOutfit())
        {
            int currentOutfit = PlayerPrefs.GetInt(TAGS.currentOufit);

            if (currentOutfit > 0)
            {
                switch (currentOutfit)
                {
                    case 1:
                        if (counterKillMonster >= 10 && !playerControl.inShootZone)
                        {
                            Time.timeScale = 0.2f;
                            isPlayerWin = true;
                            UpdateTimeSurvival();
                            PlayerPrefs.SetInt("mission8", 1);
                            FinishedGame();
                            Debug.Log("Complete Mission 7 With Outfit 2");
                        }
                        break;
                    case 2:
                        if(counterKillMonster >= 8 && !playerControl.inShootZone)
                        {
                            Time.timeScale = 0.2f;
                            isPlayerWin = true;
                            UpdateTimeSurvival();
                            PlayerPrefs.SetInt("mission8", 1);
                            FinishedGame();
                            Debug.Log("Complete Mission 7 With Outfit 3");
                        }
                        break;
                    case 3:
                        if (counterKillMonster >= 6 && !playerControl.inShootZone)
                        {
                            Time.timeScale = 0.2f;
                            isPlayerWin = true;
                            UpdateTimeSurvival();
                            PlayerPrefs.SetInt("mission8", 1);
                            FinishedGame();
                            Debug.Log("Complete Mission 7 With Outfit 4");
                        }
                        break;
                }
            }
            else
            {
                Debug.Log("Player is using default Outfit");
            }

        }

    }

    public void Mission8()
    {
        if (gameStatus)
        {
            if (counterCoinMission >= 40 && counterKillMonster >= 10 && !playerControl.inShootZone)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                PlayerPrefs.SetInt("mission9", 1);
                FinishedGame();
                Debug.Log("Complete Mission 8");
            }
        }
    }

    public void Mission9()
    {
        if (gameStatus)
        {
            float bTimeSurvive = PlayerPrefs.GetFloat(TAGS.bestTimeSurvive);
            if (timeSurvival > bTimeSurvive)
            {
                if (!playerControl.inShootZone)
                {
                    Time.timeScale = 0.2f;
                    isPlayerWin = true;
                    PlayerPrefs.SetInt("mission10", 1);
                    FinishedGame();
                    UpdateTimeSurvival();
                }

                Debug.Log("Complete Mission 9");
            }
        }
    }

    public void Mission10()
    {
        if (gameStatus)
        {
            if (isGetSpecialItem && counterKillMonster >= 11 && !playerControl.inShootZone)
            {
                Time.timeScale = 0.2f;
                isPlayerWin = true;
                UpdateTimeSurvival();
                FinishedGame();
                Debug.Log("Complete Mission 10");
            }
        }
    }

    #region CheckReternInputtoShowText
    private void OnEnable()
    {
        LeanTouch.OnFingerTap += OnFingerTap;
    }

    private void OnDisable()
    {
        LeanTouch.OnFingerTap -= OnFingerTap;
    }

    private void OnFingerTap(LeanFinger finger)
    {
        if (ignoreIfOverGui == true && finger.IsOverGui == true)
        {
            return;
        }

        if (ignoreIfStartOverGui == true && finger.StartedOverGui == true)
        {
            return;
        }

        if (gameStatus == false && !isPlayerDead)
        {
            gameStatus = true;
            UIManager.Instance._PlayGame();
            showTime.gameObject.SetActive(true);
            UIManager.Instance.ShowDialogInfoAndTut();
        }

    }
    #endregion

    public void CountTimeSurvival()
    {
        if (gameStatus && !isRetry)
        {    
            timeSurvival += Time.deltaTime;
            minutes = Mathf.FloorToInt(timeSurvival / 60F);
            seconds = Mathf.FloorToInt(timeSurvival - minutes * 60);  
            string time = string.Format("{0:0}:{1:00}", minutes, seconds);
            showTime.text = time;
        }
    }

    #region GearUpgrade
    public void CheckMagnetGear()
    {
        switch (currentMagnetGear)
        {
            case 0:
                magnetGearValue = 4;
                break;
            case 1:
                magnetGearValue = 6;
                break;
            case 2:
                magnetGearValue = 7;
                break;
            case 3:
                magnetGearValue = 8;
                break;
            case 4:
                magnetGearValue = 9;
                break;
            case 5:
                magnetGearValue = 10;
                break;
        }
        randomIndexMagnet = new GameObject[magnetGearValue];
        RandomPickupItemToShowUp(randomIndexMagnet, magnetsHolder);
        ShowUpPickupItem(randomIndexMagnet);
    }

    public void CheckDelayAttackGear()
    {
        switch(currentDelayAttackGear)
        {
            case 0:
                reloadAmmoTime = 6.5f;
                break;
            case 1:
                reloadAmmoTime = 6f;
                break;
            case 2:
                reloadAmmoTime = 5f;
                break;
            case 3:
                reloadAmmoTime = 4f;
                break;
            case 4:
                reloadAmmoTime = 3f;
                break;
            case 5:
                reloadAmmoTime = 1.7f;
                break;
        }
        playerControl.reloadTime = reloadAmmoTime;
    }

    public void CheckBloodGear()
    {
        switch(currentBloodGear)
        {
            case 0:
                heathGearValue = 100.0f;
                break;
            case 1:
                heathGearValue = 125.0f;
                break;
            case 2:
                heathGearValue = 150.0f;
                break;
            case 3:
                heathGearValue = 175.0f;
                break;
            case 4:
                heathGearValue = 200.0f;
                break;
            case 5:
                heathGearValue = 250.0f;
                break;
        }
        playerControl.heathPlayer = heathGearValue;
    }

    public void CheckSpeedGear()
    {
        switch (currentSpeedGear)
        {
            case 0:
                speedGearValue = 1;
                break;
            case 1:
                speedGearValue = 2;
                break;
            case 2:
                speedGearValue = 3;
                break;
            case 3:
                speedGearValue = 4;
                break;
            case 4:
                speedGearValue = 5;
                break;
            case 5:
                speedGearValue = 6;
                break;
        }
        randomIndexSpeedUp = new GameObject[speedGearValue];
        RandomPickupItemToShowUp(randomIndexSpeedUp, speedUpHolder);
        ShowUpPickupItem(randomIndexSpeedUp);
    }

    #endregion

    public IEnumerator TimeDialogShowUp()
    {
        showTime.text = string.Empty;
        yield return new WaitForSecondsRealtime(timeToShow);
        
        if (!isPlayerWin)
        {
            Debug.Log("Fail GameManager");
            showTime.gameObject.SetActive(false);
            UIManager.Instance._Fail();
            showTime.text = string.Empty;
            StopAllCoroutines();
        }      
        else if (isPlayerWin)
        {
            showTime.gameObject.SetActive(false);
            UIManager.Instance._Complete();
            showTime.text = string.Empty;
            StopAllCoroutines();
        }
    }


    public void ShowDialog()
    {
        if (!isPlayerWin)
        {
            Debug.Log("ShowDialog");
            UIManager.Instance._Fail();
            showTime.text = string.Empty;
        }
        else if (isPlayerWin)
        {
            UIManager.Instance._Complete();
            showTime.text = string.Empty;
        }
    }

    private void HowManyPickupItemWantToShow(int maxObjects, Component[] listPickup)
    {
        if (maxObjects <= listPickup.Length)
        {
            for (int i = 0; i < maxObjects; i++)
            {
                listPickup[i].gameObject.SetActive(true);
            }
        }     
    }

    private void CheckMissionSelect()
    {
        if (missionSelect > 0)
        {
            switch (missionSelect)
            {
                case 1:
                    Mission1();
                    break;
                case 2:
                    Mission2();
                    break;
                case 3:
                    Mission3();
                    break;
                case 4:
                    Mission4();
                    break;
                case 5:
                    Mission5();
                    break;
                case 6:
                    Mission6();
                    break;
                case 7:
                    Mission7();
                    break;
                case 8:
                    Mission8();
                    break;
                case 9:
                    Mission9();
                    break;
                case 10:
                    Mission10();
                    break;
            }
        }
    }

    private bool isPlayerBuyNewOutfit()
    {
        int check_1 = PlayerPrefs.GetInt(TAGS.isOutfitOne);
        int check_2 = PlayerPrefs.GetInt(TAGS.isOutfitTwo);
        int check_3 = PlayerPrefs.GetInt(TAGS.isOutfitThree);

        if (check_1 == 1 || check_2 == 1 || check_3 == 1)
        {
            return true; //Player have outfit except default outfit :D 
        }
        else
            return false;
    }

    private void UpdateTimeSurvival()
    {
        float bestTimeSurvive = PlayerPrefs.GetFloat(TAGS.bestTimeSurvive);
        
        if (timeSurvival > bestTimeSurvive)
        {
            PlayerPrefs.SetFloat(TAGS.bestTimeSurvive , timeSurvival);
        }
    }

    private void UpdateHighScore()
    {
        float bestScore = PlayerPrefs.GetFloat(TAGS.highScore);

        if(currentScore > bestScore)
        {
            PlayerPrefs.SetFloat(TAGS.highScore , currentScore);
        }
    }

    private void HideAllMagnetAtStart()
    {
        foreach (var item in magnetsHolder)
        {
            item.SetActive(false);
        }
    }

    private void HideAllSpeedUpAtStart()
    {
        foreach (var item in speedUpHolder)
        {
            item.SetActive(false);
        }
    }

    private void RandomPickupItemToShowUp(GameObject[] maxObjects, GameObject[] listPickup)
    {
        for (int i = 0; i < maxObjects.Length; i++)
        {
            Debug.Log("maxObject" + maxObjects.Length);
            Debug.Log("i" + i);
            maxObjects[i] = listPickup[Random.Range(0, listPickup.Length)];
        }
    }

    private void ShowUpPickupItem(GameObject[] listItem)
    {
        foreach (var item in listItem)
        {
            item.SetActive(true);
        }
    }

    private void SaveStartPositionCoins()
    {
        if (coinPickups.Length > 0)
        {
            for (int i = 0; i < coinPickups.Length; i++)
            {
                oldPosCoin[i] = coinPickups[i].transform.localPosition;
            }
        }
    }

    private void SaveStartPositionEnemy()
    {
        if (golemEnemy.Length > 0)
        {
            for (int i = 0; i < golemEnemy.Length; i++)
            {
                oldPosGolemEnemy[i] = golemEnemy[i].transform.localPosition;
            }
        }

        if (forestEnemy.Length > 0)
        {
            for (int i = 0; i < forestEnemy.Length; i++)
            {
                oldPosForestEnemy[i] = forestEnemy[i].transform.localPosition;
            }
        }
    }

    public void RandomMagnetWhenPassThePrefab()
    {
        HideAllMagnetAtStart();
        RandomPickupItemToShowUp(randomIndexMagnet, magnetsHolder);
        ShowUpPickupItem(randomIndexMagnet);
    }

    public void RandomSpeedupWhenPassThePrefab()
    {
        HideAllSpeedUpAtStart();
        RandomPickupItemToShowUp(randomIndexSpeedUp, speedUpHolder);
        ShowUpPickupItem(randomIndexSpeedUp);
    }

    public void ShowUpEnemyWhenPassThePrefab()
    {
        foreach (var item in golemEnemy)
        {
            item.SetActive(true);
            item.gameObject.GetComponent<EnemyControl>().go = false;
            item.gameObject.GetComponent<Animator>().SetFloat(TAGS.loseHealth, 100);
            item.gameObject.GetComponent<EnemyControl>().health = 100;
            item.gameObject.GetComponent<EnemyControl>().isEnemyDead = false;
            item.gameObject.GetComponent<EnemyControl>().alreadyThrow = false;
            item.gameObject.GetComponent<EnemyControl>().nextTimeToThrow = 0f;
        }

        foreach (var item in forestEnemy)
        {
            item.SetActive(true);
            item.gameObject.GetComponent<EnemyControl>().go = false;
            item.gameObject.GetComponent<Animator>().SetFloat(TAGS.loseHealth, 100);
            item.gameObject.GetComponent<EnemyControl>().health = 100;
            item.gameObject.GetComponent<EnemyControl>().isEnemyDead = false;
            item.gameObject.GetComponent<EnemyControl>().alreadyThrow = false;
            item.gameObject.GetComponent<EnemyControl>().nextTimeToThrow = 0f;
        }
    }

    private void ChangePositionEnemy()
    {
        for (int i = 0; i < golemEnemy.Length; i++)
        {
            golemEnemy[i].transform.localPosition = oldPosGolemEnemy[i];
        }

        for (int i = 0; i < forestEnemy.Length; i++)
        {
            forestEnemy[i].transform.localPosition = oldPosForestEnemy[i];
        }
    }

    public void DisableAllEnemy()
    {
        foreach (var item in golemEnemy)
        {
            item.SetActive(false);
        }

        foreach (var item in forestEnemy)
        {
            item.SetActive(false);
        }

        ChangePositionEnemy();
    }

    Transform FindNearestRevivePoint(Transform[] revivePos)
    {
        Transform bestTarget = null;
        float closestDistanceSqr = Mathf.Infinity;
        Vector3 currentPosition = detectPos.position;
        foreach (Transform potentialTarget in revivePos)
        {
            Vector3 directionToTarget = potentialTarget.position - currentPosition;
            float dSqrToTarget = directionToTarget.sqrMagnitude;
            if (dSqrToTarget < closestDistanceSqr)
            {
                closestDistanceSqr = dSqrToTarget;
                bestTarget = potentialTarget;
            }
        }

        return bestTarget;
    }

    private void GetListRevivePosition()
    {
        revivePos = GameObject.FindGameObjectsWithTag(TAGS.rivivePosTags);

        if (revivePos.Length > 0)
        {
            revive = new Vector3[revivePos.Length];
            posRevive = new Transform[revivePos.Length];
            for (int i = 0; i < revivePos.Length; i++)
            {
                revive[i] = revivePos[i].transform.position;
            }

            for (int i = 0; i < revivePos.Length; i++)
            {
                posRevive[i] = revivePos[i].transform;
            }
        }
    }
}
