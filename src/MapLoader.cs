/*
 * Drives the campaign level-select map: it marks each level element locked or unlocked with its
 * star total, scrolls the content to the reached level, and hangs device, fragment and ship reward
 * boxes on chosen levels. Awake sets button visibility from the campaign-only tutorial flag and
 * remote config, caches the mode button images, runs Init, then wires the mode buttons. Each mode
 * button shows an attention dialog until the reached level is strictly above its threshold. Show
 * refreshes icons, scroll position and unlock notices each time the canvas opens. Unlock notices
 * wait while a rate prompt is pending and are replayed from the close-rate event, which is only
 * listened to while the canvas is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrivaNix;
using UnityEngine;
using UnityEngine.UI;
using SkyForce;

public class MapLoader : UICanvas
{
    /// <summary>
    /// Text colours for the mode labels; CheckActiveIconMode picks enableColor once a mode's unlock
    /// level is passed and disableColor otherwise.
    /// </summary>
    [Space(5)]
    [SerializeField] private Color disableColor = new Color(1f, 1f, 1f, 1f);
    [SerializeField] private Color enableColor = new Color(1f, 192f / 255f, 97f / 255f, 1f);

    public Text txtStarPassZone;
    /// <summary>
    /// Indexed by zone number, the same zero-based value as zoneCurrent.
    /// </summary>
    [SerializeField] private List<ElementLevelComingSoon> elementComingSoon;
    /// <summary>
    /// Element i stands for level i + 1; GetPosY, SetUpLevelMap and the box placers all rely on
    /// this offset.
    /// </summary>
    [SerializeField] private List<ElementLevel> listElementLevel;
    [SerializeField] private Button btnBackMenu;
    [SerializeField] private Transform gArrow;
    /// <summary>
    /// Reparented under the element of the current lock level during SetUpLevelMap.
    /// </summary>
    [SerializeField] private ArrowSelectLevel arrow;
    /// <summary>
    /// Scroll content whose anchored y is set by CheckLevel from GetPosY.
    /// </summary>
    [SerializeField] private RectTransform recContent;
    [SerializeField] private Button btnSetting;
    
    [SerializeField] private Button WarButton;
    [SerializeField] private Text warTxt;
    
    [SerializeField] private Button PVPButton;
    [SerializeField] private Text PVPTxt;
    
    [SerializeField] private Button btnModeEndless;
    [SerializeField] private Text EnlessTxt;
    
    [SerializeField] private Button btnModeBoss;
    [SerializeField] private Text BossTxt;
    
    [SerializeField] private Button pvpShopButton;
    
    [SerializeField] private Button btnRewardStar;
    [SerializeField] private GameObject gRewardStar;
    [SerializeField] private Text txtProgressRewardStar;
    [SerializeField] private GameObject gNotiStarReward;
    [SerializeField] private Animation gNotiAnimStarReward;
    [SerializeField] private Text txtDiamondReward;
    /// <summary>
    /// Zero-based zone of the reached level, stepped back by one in SetUpLevelMap when the next
    /// zone is still closed.
    /// </summary>
    private int zoneCurrent;
    
    [SerializeField] private GameObject objBoxDeviceLeft;
    [SerializeField] private GameObject objBoxDeviceRight;
    [SerializeField] private InfoBoxFragShip infoBoxFragShip;
    [SerializeField] private InfoBoxRewardShip infoBoxRewardShip;
    
    [Header("War Zone")] 
    [Header("Active Buttons Mode")]
    [SerializeField] private Sprite iconWarEnable;
    [SerializeField] private Sprite iconWarDisable;
    /// <summary>
    /// Cached in Awake before Init runs, because CheckActiveIconMode inside Init swaps these
    /// sprites.
    /// </summary>
    private Image WarButtonImg;
    
    [Header("PVP")]
    [SerializeField] private Sprite iconPVPEnable;
    [SerializeField] private Sprite iconPVPDisable;
    private Image PVPButtonImg;
    
    [Header("Enless")]
    [SerializeField] private Sprite iconEnLessEnable;
    [SerializeField] private Sprite iconEnLessDisable;
    private Image EnLessButtonImg;
    
    [Header("Boss Mode")]
    [SerializeField] private Sprite iconBossEnable;
    [SerializeField] private Sprite iconBossDisable;
    private Image BossButtonImg;
    
    protected override void Awake()
    {
        // Uses tutorial, remote-config and level state from the singletons, so it must run after
        // they exist.
        base.Awake();

        // Campaign-only play shows just the settings button and hides every other mode entry.
        if (Singleton<GameManager>.Instance.tutorialController.isOnlyPlayCampaign)
        {
            btnSetting.gameObject.SetActive(true);
            
            WarButton.gameObject.SetActive(false);
            PVPButton.gameObject.SetActive(false);
            btnModeBoss.gameObject.SetActive(false);
            btnModeEndless.gameObject.SetActive(false);
        }
        else
        {
            btnSetting.gameObject.SetActive(false);
            
            WarButton.gameObject.SetActive(true);
            PVPButton.gameObject.SetActive(true);
            btnModeBoss.gameObject.SetActive(true);
            
            // Endless stays hidden unless remote config enables it, even when other modes show.
            if (RocketRemoteConfig.GetConfig("show_Mode_Endless").BooleanValue)
            {
                btnModeEndless.gameObject.SetActive(true);
            }
            else
            {
                btnModeEndless.gameObject.SetActive(false); 
            }
        }
        
        btnBackMenu.gameObject.SetActive(!Singleton<GameManager>.Instance.tutorialController.isOnlyPlayCampaign);

        // These image lookups must come before Init, since Init calls CheckActiveIconMode, which
        // writes to them.
        WarButtonImg = WarButton.GetComponent<Image>();
        PVPButtonImg = PVPButton.GetComponent<Image>();
        EnLessButtonImg = btnModeEndless.GetComponent<Image>();
        BossButtonImg = btnModeBoss.GetComponent<Image>();
        Init();
        btnBackMenu.onClick.AddListener(OnClickBtnBackMenu);
        
        Helper.AddListenerWithSound(PVPButton, () => { Singleton<PVPControler>.Instance.ShowLobbyFromMainMenu(); });
        
        Helper.AddListenerWithSound(WarButton, () => {
            // Same strict rule as the icons: the war mode opens only when the reached level is
            // greater than levelUnlock, so reaching exactly levelUnlock still shows the dialog.
            if (Singleton<PlayerDataManager>.Instance.GetLevelReached() <= Helper.WarConfig.levelUnlock)
            {
                DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.ConditionUnlockPVP, string.Format(Localization.Get(Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.ConditionUnlockPVP]), Helper.WarConfig.levelUnlock), TypeButtonPopup.Blue);
                return;
            }
            
            // Both callbacks below hide this waiting canvas, so it closes on a server error as
            // well as on an exception.
            SingletonUICanvas<WaitingCanvas>.Instance.Show(string.Empty, null, 10f);
            BrivaNixAPI.GetWarSessionInfo(new GetWarSessionInfoRequest(),
                delegate(GetWarSessionInfoResponse response)
                {
                    SingletonUICanvas<WaitingCanvas>.Instance.Hide();
                    if (response.error == null)
                    {
                        // sessionInfo is assigned before Show so the lobby opens with the fetched
                        // session.
                        var war_lobby = SingletonUICanvas<War_Lobby>.Instance;
                        war_lobby.sessionInfo = response.sessionInfo;
                        war_lobby.Show(true, false);
                    }
                    else
                    {
                        SingletonUICanvas<Popup>.Instance.Show(LocalizePvp.cannot_connect, LocalizePvp.cannot_connect_try_again, true);
                    }
                },
                delegate(Exception exception)
                {
                    SingletonUICanvas<WaitingCanvas>.Instance.Hide();
                    SingletonUICanvas<Popup>.Instance.Show(LocalizePvp.no_internet, LocalizePvp.check_internet_try_again, true);
                });
        });
        
        Helper.AddListenerWithSound(pvpShopButton, () => { Singleton<UIMainMenuController>.Instance.OpenPanelShopPvP(); });
        if (btnSetting != null)
            btnSetting.onClick.AddListener(() =>
            {
                Singleton<UIMainMenuController>.Instance.optionController.OpenPanelSetting();
            });
        if (btnModeEndless != null)
            btnModeEndless.onClick.AddListener(OnClickBtnModeEndless);
        if (btnModeBoss != null)
            btnModeBoss.onClick.AddListener(OnClickModeBoss);

        // With the star box disabled by remote config its group is hidden and no click handler is
        // attached.
        if (RocketRemoteConfig.GetConfig("show_StartBox").BooleanValue)
        {
            if (btnRewardStar != null)
                btnRewardStar.onClick.AddListener(OnClickRewardStar);
        }
        else
        {
            if (gRewardStar != null)
                gRewardStar.SetActive(false);
        }
        
        // When the end-of-tutorial flag is set, a pointer to the back button is shown;
        // OnClickBtnBackMenu clears the flag.
        if (Singleton<GameManager>.Instance.tutorialController.isEndTutPlay)
        {
            StartCoroutine(WaitShowTut());
        }
    }

    IEnumerator WaitShowTut()
    {
        // The half-second wait is taken before reading the back button position for the tutorial
        // pointer.
        yield return new WaitForSeconds(0.5f);
        Singleton<GameManager>.Instance.tutorialController.ShowTutorial(Singleton<UIMainMenuController>.Instance.mainCam, btnBackMenu.transform.position);
    }

    public override void OnEnableCanvas()
    {
        base.OnEnableCanvas();
        // Paired with the removal in OnDisableCanvas so OnCloseRateGame only fires while the map
        // is enabled.
        EventManager.Instance.AddListener<EventCloseRateGame>(OnCloseRateGame);
    }

    public override void OnDisableCanvas()
    {
        base.OnDisableCanvas();
        EventManager.Instance.RemoveListener<EventCloseRateGame>(OnCloseRateGame);
    }

    public override void Show(bool _isShown, bool isShowAnimation = false)
    {
        base.Show(_isShown, isShowAnimation);
        // Only a visible canvas is refreshed; the level map and star progress are not rebuilt
        // here, only in Init.
        if (isShow)
        {
            CheckActiveIconMode();
            CheckResetReceiveFragShip();
            CheckLevel();
            CheckShowNotiUnlockPVPMode();
            CheckShowNotiUnlockEndlessMode();
            CheckShowNotiUnlockModeBoss();
            CheckShowNotiUnlockPassZone();
            CheckShowNotiUnlockWarZone();
        }
    }

    public void CheckActiveIconMode()
    {
        // For each mode a level less than or equal to its threshold shows the disabled sprite and
        // colour, e.g. with a threshold of 10, level 10 is disabled and level 11 enabled.
        int level = Singleton<PlayerDataManager>.Instance.GetLevelReached();
        if (level <= ServerConfig.PvpConfig.levelUnlock)
        {
            PVPButtonImg.sprite = iconPVPDisable;
            PVPTxt.color = disableColor;
        }
        else
        {
            PVPButtonImg.sprite = iconPVPEnable;
            PVPTxt.color = enableColor;
        }

        if (level <= ServerConfigManager.Instance.Config.genaralConfig.lvlBossMode)
        {
            BossButtonImg.sprite = iconBossDisable;
            BossTxt.color = disableColor;
        }
        else
        {
            BossButtonImg.sprite = iconBossEnable;
            BossTxt.color = enableColor;
        }

        if (level <= ServerConfigManager.Instance.Config.genaralConfig.lvlEndlessMode)
        {
            EnLessButtonImg.sprite = iconEnLessDisable;
            EnlessTxt.color = disableColor;
        }
        else
        {
            EnLessButtonImg.sprite = iconEnLessEnable;
            EnlessTxt.color = enableColor;
        }

        if (level <= Helper.WarConfig.levelUnlock)
        {
            WarButtonImg.sprite = iconWarDisable;
            warTxt.color = disableColor;
        }
        else
        {
            WarButtonImg.sprite = iconWarEnable;
            warTxt.color = enableColor;
        }
    }

    public void Init()
    {
        // Order matters: the daily frag reset and the possible level bump in CheckActiveZone2 must
        // happen before SetUpLevelMap reads received frags and the reached level.
        CheckResetReceiveFragShip();
        CheckActiveZone2();
        SetUpLevelMap();
        
        SetProgressRewardStar();
        
        CheckLevel();
        CheckShowNotiUnlockPVPMode();
        CheckShowNotiUnlockEndlessMode();
        CheckShowNotiUnlockModeBoss();
        CheckShowNotiUnlockPassZone();
        CheckShowNotiUnlockWarZone();
        CheckActiveIconMode();
    }

    void OnClickRewardStar()
    {
        // Relies on SetProgressRewardStar having already filled txtProgressRewardStar, whose text
        // is passed on unchanged.
        int progress = Singleton<PlayerDataManager>.Instance.GetProgressStarReward();
        Singleton<UIMainMenuController>.Instance.popupController.popupStarsBox.Init(CheckRewardStar(), txtProgressRewardStar.text, GetDiamondStarReward(progress));
        Singleton<UIMainMenuController>.Instance.popupController.popupStarsBox.Show(true, false);
    }

    public void SetProgressRewardStar()
    {
        // True when the player's total stars reach the threshold for the current progress; it
        // lights the notice and its animation.
        bool isReceived = CheckRewardStar();
        int progress = Singleton<PlayerDataManager>.Instance.GetProgressStarReward();
        // Rich-text colour tag highlights the owned stars, giving "owned/needed".
        txtProgressRewardStar.text = "<color=#FFE300FF>" + Singleton<GameManager>.Instance.profileUser.totalStar +"</color>/" + GetNumStarReward(progress);
        gNotiStarReward.SetActive(isReceived);
        gNotiAnimStarReward.enabled = isReceived;
        txtDiamondReward.text = "x" + GetDiamondStarReward(progress);
    }

    private bool CheckRewardStar()
    {
        int progress = Singleton<PlayerDataManager>.Instance.GetProgressStarReward();
        // Compares total stars with the threshold of the current progress step; equal counts as
        // reached.
        if (Singleton<GameManager>.Instance.profileUser.totalStar >= GetNumStarReward(progress))
        {
            return true;
        }
        return false;
    }

    private int GetNumStarReward(int progress)
    {
        // Steps 1 to 4 each add starNext1 and steps beyond 4 add starNext2. With base 10,
        // starNext1 5 and starNext2 8, progress 6 needs 10 + 4*5 + 2*8 = 46 stars, while progress
        // 3 needs 10 + 3*5 = 25.
        if (progress > 4)
        {
            return (Singleton<UIMainMenuController>.Instance.dataLobby.rewardStarConfig.numStarRewardBase +
                    (4 * Singleton<UIMainMenuController>.Instance.dataLobby.rewardStarConfig.starNext1) + ((progress - 4) * Singleton<UIMainMenuController>.Instance.dataLobby.rewardStarConfig.starNext2)); 
        }
        return (Singleton<UIMainMenuController>.Instance.dataLobby.rewardStarConfig.numStarRewardBase +
                (progress * Singleton<UIMainMenuController>.Instance.dataLobby.rewardStarConfig.starNext1));
    }

    private int GetDiamondStarReward(int progress)
    {
        // Grows linearly with progress, then is capped at 50 diamonds; e.g. base 20 and
        // diamondNext 10 give 40 at progress 2 but 50 from progress 3 on.
        int numReward = Singleton<UIMainMenuController>.Instance.dataLobby.rewardStarConfig.numDiamondRewardBase +
                    (progress * Singleton<UIMainMenuController>.Instance.dataLobby.rewardStarConfig.diamondNext);
        if (numReward > 50)
            numReward = 50;
        
        return numReward; 
    }

    void CheckLevel()
    {
        int level = Singleton<PlayerDataManager>.Instance.GetLevelReached();
        // x is fixed at 0, so only the vertical scroll changes.
        recContent.anchoredPosition = new Vector2(0, GetPosY(level));
    }

    private float GetPosY(int _level)
    {
        float posY = 0;
        // Levels beyond the map are clamped to the last element; level must be at least 1, since
        // level 1 maps to element 0.
        if (_level <= Singleton<GameManager>.Instance.dataPlayer.MaxLevelMap)
        {
            _level -= 1;
        }
        else
        {
            _level = Singleton<GameManager>.Instance.dataPlayer.MaxLevelMap - 1;
        }
        
        // The zone offset uses integer division: with 20 levels per zone, level 25 gives index 24,
        // 24/20 = 1, so 1280 is added to the element's local y before negating.
        posY = -(listElementLevel[_level].transform.localPosition.y + (_level / Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone * 1280));
        // A positive result would scroll past the top, so it is clamped to 0.
        if (posY > 0)
            return 0;
        
        return posY;
    }

    private int GetGroupLevel(int level)
    {
        // Splits every block of seven levels into three groups: positions 1 to 3 give group n, 4
        // and 5 give n + 1, 6 and 7 give n + 2, where n is three per earlier block. Level 8 gives
        // 3 and level 14 gives 5.
        int m = level % 7;
        int n = (3*(level - m))/7;
        // A multiple of seven has remainder 0 but belongs to the block that ends at it, so n is
        // taken from level - 7 instead.
        if (m == 0)
        {
            n = (3 * (level - 7))/7;
        }

        if (m == 1 || m == 2 || m == 3)
        {
            return n;
        }
        if (m == 4 || m == 5)
        {
            return 1 + n;
        }

        return 2 + n;
    }

    private void SetUpLevelMap()
    {
        int lockLevel = Singleton<PlayerDataManager>.Instance.GetLevelReached();

        bool isUnlock = false;
        int star = 0;
        int star1 = 0;
        int star2 = 0;
        // With 20 levels per zone, reached level 21 gives zone 1 and level 20 still gives zone 0.
        zoneCurrent = (Singleton<PlayerDataManager>.Instance.GetLevelReached() - 1) / Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone;

        // Only when the reached level is the first level of a later zone can the map step back to
        // the previous zone.
        if (lockLevel % Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone == 1 && lockLevel > Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone)
        {
            // Too few stars to pass the previous zone: the player is held on the last level of
            // that zone and its element shows the star requirement.
            if (Singleton<GameManager>.Instance.profileUser.totalStar < ServerConfigManager.Instance.Config.genaralConfig.GetStar(zoneCurrent - 1))
            {
                zoneCurrent -= 1;
                lockLevel -= 1;
                elementComingSoon[zoneCurrent].SetUpLevel(true);
                elementComingSoon[zoneCurrent].SetNotEnoughtStar(zoneCurrent);
            }
            else if (lockLevel >= Singleton<GameManager>.Instance.dataPlayer.MaxLevelMap && Singleton<PlayerDataManager>.Instance.GetStarMode(Singleton<GameManager>.Instance.dataPlayer.MaxLevelMap, TypeMode.Easy) > 0)
            {
                zoneCurrent -= 1;
                lockLevel -= 1;
                elementComingSoon[zoneCurrent].SetComingSoon();
                elementComingSoon[zoneCurrent].SetUpLevel(true);
            }
        }
        
        // Shows owned stars over the star requirement of the zone now shown as current.
        txtStarPassZone.text = Singleton<GameManager>.Instance.profileUser.totalStar + "/" + ServerConfigManager.Instance.Config.genaralConfig.GetStar(zoneCurrent);
        for (int i = 0; i < listElementLevel.Count; i++)
        {
            int level = i + 1;
            
            // A level is unlocked when it is at most the lock level, which may have been reduced
            // above.
            isUnlock = (i + 1 <= lockLevel) ? true : false;
            if (isUnlock)
            {
                // The total passed to each element sums Easy, Normal and Heroeic stars.
                star = Singleton<PlayerDataManager>.Instance.GetStarMode(level, TypeMode.Easy);
                star1 = Singleton<PlayerDataManager>.Instance.GetStarMode(level, TypeMode.Normal);
                star2 = Singleton<PlayerDataManager>.Instance.GetStarMode(level, TypeMode.Heroeic);
            }
            
            if (level == lockLevel)
            {
                // worldPositionStays is false, so the arrow keeps its local offset under the new
                // parent element.
                arrow.transform.SetParent(listElementLevel[i].transform, false);

                arrow.Init(level);
            }
            
            listElementLevel[i].SetUpLevel(isUnlock, star + star1 + star2, level);
        }

        // Reward boxes are added in a second pass, after every element has been set up.
        for (int i = 0; i < listElementLevel.Count; i++)
        {
            int level = i + 1;
            
            // Each level may receive a device box, up to three fragment boxes and a ship box.
            SetPositionBoxDevice(level);
            
            SetPosBoxFragShip(level);
            SetPosBoxShip(level);
        }
    }

    void SetPositionBoxDevice(int lvl)
    {
        for(int i = 0; i < Singleton<GameManager>.Instance.dataPlayer.listLevelHaveBoxDevice.Count; i++)
        {
            if (lvl == Singleton<GameManager>.Instance.dataPlayer.listLevelHaveBoxDevice[i])
            {
                GameObject obj;
                // The level element's position is passed through the main camera's
                // ScreenToWorldPoint; a negative x selects the right-hand box prefab and any other
                // value the left-hand one.
                if (Singleton<UIMainMenuController>.Instance.mainCam.ScreenToWorldPoint(listElementLevel[lvl-1].transform.position).x < 0)
                {
                    obj = Instantiate(objBoxDeviceRight);
                    obj.transform.SetParent(listElementLevel[lvl-1].transform, false);
                }
                else
                {
                    obj = Instantiate(objBoxDeviceLeft);
                    obj.transform.SetParent(listElementLevel[lvl-1].transform, false);
                }
                // Stops at the first match, so a level listed twice still gets one box.
                break;
            }
        }
    }

    void SetPosBoxFragShip(int lvl)
    {
        for(int i = 0; i < Singleton<GameManager>.Instance.rewardCompletelevel.listLvlFragLinnet.Count; i++)
        {
            // Each of the three fragment lists adds at most one box per level, and none once all
            // three fragment counts for that level are nonzero.
            if (lvl == Singleton<GameManager>.Instance.rewardCompletelevel.listLvlFragLinnet[i] && !IsReceicedAllFragShip(lvl))
            {
                var obj = Instantiate(infoBoxFragShip);
                obj.transform.SetParent(listElementLevel[lvl-1].transform, false);
                obj.SetInfo(TypeGift.Frag_Linnet, lvl);
                break;
            }
        }
        
        for(int i = 0; i < Singleton<GameManager>.Instance.rewardCompletelevel.listLvlFragLack.Count; i++)
        {
            if (lvl == Singleton<GameManager>.Instance.rewardCompletelevel.listLvlFragLack[i] && !IsReceicedAllFragShip(lvl))
            {
                var obj = Instantiate(infoBoxFragShip);
                obj.transform.SetParent(listElementLevel[lvl-1].transform, false);
                obj.SetInfo(TypeGift.Frag_Lark, lvl);
                break;
            }
        }
        
        for(int i = 0; i < Singleton<GameManager>.Instance.rewardCompletelevel.listLvlFragEagle.Count; i++)
        {
            if (lvl == Singleton<GameManager>.Instance.rewardCompletelevel.listLvlFragEagle[i] && !IsReceicedAllFragShip(lvl))
            {
                var obj = Instantiate(infoBoxFragShip);
                obj.transform.SetParent(listElementLevel[lvl-1].transform, false);
                obj.SetInfo(TypeGift.Frag_Eagle, lvl);
                break;
            }
        }
    }

    void SetPosBoxShip(int lvl)
    {
        for(int i = 0; i < Singleton<GameManager>.Instance.rewardCompletelevel.listLvlReceiveShip.Count; i++)
        {
            // Only the first matching entry whose aircraft is still at upgrade level 0 gets a box.
            if (lvl == Singleton<GameManager>.Instance.rewardCompletelevel.listLvlReceiveShip[i].lvlUnlock && 
                Singleton<PlayerDataManager>.Instance.GetCurrentLevelShipUpgrade((byte)Singleton<GameManager>.Instance.rewardCompletelevel.listLvlReceiveShip[i].idAirCraft) == 0)
            {
                var obj = Instantiate(infoBoxRewardShip);
                obj.transform.SetParent(listElementLevel[lvl-1].transform, false);
                obj.SetInfo((byte)Singleton<GameManager>.Instance.rewardCompletelevel.listLvlReceiveShip[i].idAirCraft, lvl, 
                    (byte)Singleton<GameManager>.Instance.rewardCompletelevel.listLvlReceiveShip[i].typeMode);
                break;
            }
        }
    }
    
    void OnClickBtnBackMenu()
    {
        Singleton<SoundManager>.Instance.PlayFxSound("button-click 1");
        Singleton<UIMainMenuController>.Instance.ClosePanelChooseMap();
        

        // Leaving the map at the end of the tutorial clears the flag, hides the tutorial and
        // rebuilds the lobby.
        if (Singleton<GameManager>.Instance.tutorialController.isEndTutPlay)
        {
            Singleton<GameManager>.Instance.tutorialController.isEndTutPlay = false;
            Singleton<GameManager>.Instance.tutorialController.HideTutorial(true);
            Singleton<UIMainMenuController>.Instance.InitLobby();
        }
    }

    /// <summary>
    /// These four accessors expect at least two level elements in the list.
    /// </summary>
    public Vector3 posLevel1()
    {
        return listElementLevel[0].transform.position;
    }

    public GameObject ObjLevel1()
    {
        return listElementLevel[0].gameObject;
    }

    public Vector3 posLevel2()
    {
        return listElementLevel[1].transform.position;
    }

    public GameObject ObjLevel2()
    {
        return listElementLevel[1].gameObject;
    }
    
    public void CheckActiveZone2()
    {
        // Moves the reached level one past the first zone when it equals MaxLevelZone and the last
        // map level has an Easy star; it saves through PlayerDataManager, so the change persists.
        if (Singleton<PlayerDataManager>.Instance.GetLevelReached() == Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone &&
            Singleton<PlayerDataManager>.Instance.GetStarMode(Singleton<GameManager>.Instance.dataPlayer.MaxLevelMap, TypeMode.Easy) > 0)
        {
            Singleton<PlayerDataManager>.Instance.SaveLevelReached(Singleton<GameManager>.Instance.dataPlayer.MaxLevelZone + 1);
        }
    }

    void OnClickBtnModeEndless()
    {
        int level = Singleton<PlayerDataManager>.Instance.GetLevelReached();
        // Locked while the reached level is less than or equal to lvlEndlessMode; the dialog text
        // is formatted with that level.
        if (level <= ServerConfigManager.Instance.Config.genaralConfig.lvlEndlessMode)
        {
            string content = string.Format(Localization.Get(Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.UnlockEndless]), ServerConfigManager.Instance.Config.genaralConfig.lvlEndlessMode);
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.UnlockEndless, content, TypeButtonPopup.Blue);
        }
        else
        {
            Singleton<UIMainMenuController>.Instance.uiEndless.ShowPrestartEndlessPanel(true);
        }
    }

    void OnClickModeBoss()
    {
        int level = Singleton<PlayerDataManager>.Instance.GetLevelReached();
        // Same rule as endless: locked while the reached level is at most lvlBossMode.
        if (level <= ServerConfigManager.Instance.Config.genaralConfig.lvlBossMode)
        {
            string content = string.Format(Localization.Get(Singleton<GameManager>.Instance.txtCollection.dictContentPopup[TypeContentPopup.ConditionUnlockBossMode]), ServerConfigManager.Instance.Config.genaralConfig.lvlBossMode);
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.ConditionUnlockBossMode, content, TypeButtonPopup.Blue);
        }
        else
        {
            OpenSelectLevelBoss();
        }
    }
    
    void OpenSelectLevelBoss()
    {
        // Boss levels are set up before their map is shown.
        Singleton<GameManager>.Instance.modeBossController.SetupLevelModeBoss();
        Singleton<UIMainMenuController>.Instance.ShowMapLoaderModeBoss(true);
    }

    void CheckShowNotiPassZone()
    {
    }

    void CheckShowNotiUnlockEndlessMode()
    {
        // While a rate prompt is pending the notice waits; OnCloseRateGame shows it later.
        if (!isShowRate())
        {
            if (RocketRemoteConfig.GetConfig("show_Mode_Endless").BooleanValue)
            {
                ShowNotiUnlockEndless();
            }
        }
    }

    void CheckShowNotiUnlockModeBoss()
    {
        if (!isShowRate())
        {
            ShowNotiUnlockBossMode();
        }
    }

    void CheckShowNotiUnlockPVPMode()
    {
        if (!isShowRate())
        {
                ShowNotiUnlockPVPMode();
        }
    }
    
    void CheckShowNotiUnlockWarZone()
    {
        if (!isShowRate())
        {
            ShowNotiUnlockWarZone();
        }
    }

    void CheckShowNotiUnlockPassZone()
    {
    }

    void ShowNotiUnlockEndless()
    {
        // Each notice appears once: the PlayerPrefs flag is set to 1 before the dialog, so later
        // checks skip it.
        if (Singleton<PlayerDataManager>.Instance.GetLevelReached() > ServerConfigManager.Instance.Config.genaralConfig.lvlEndlessMode && PlayerPrefs.GetInt("NotiEndless", 0) == 0)
        {
            PlayerPrefs.SetInt("NotiEndless", 1);
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.NotiUnlockEndless, TypeButtonPopup.Blue, 99);
        }
    }

    void ShowNotiUnlockBossMode()
    {
        if (Singleton<PlayerDataManager>.Instance.GetLevelReached() > ServerConfigManager.Instance.Config.genaralConfig.lvlBossMode && PlayerPrefs.GetInt("NotiModeBoss", 0) == 0)
        {
            PlayerPrefs.SetInt("NotiModeBoss", 1);
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.UnlockBossMode, TypeButtonPopup.Blue, 99);
        }
    }

    void ShowNotiUnlockPVPMode()
    {
        if (Singleton<PlayerDataManager>.Instance.GetLevelReached() > ServerConfig.PvpConfig.levelUnlock && PlayerPrefs.GetInt("NotiPVP", 0) == 0)
        {
            PlayerPrefs.SetInt("NotiPVP", 1);
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.NotiUnlockPVP, TypeButtonPopup.Blue, 99);
        }
    }
    
    void ShowNotiUnlockWarZone()
    {
        // Uses the PVP notice content type but passes its own localized war-mode text.
        if (Singleton<PlayerDataManager>.Instance.GetLevelReached() > Helper.WarConfig.levelUnlock && PlayerPrefs.GetInt("NotiWarZone", 0) == 0)
        {
            PlayerPrefs.SetInt("NotiWarZone", 1);
            DialogAttentionController.Instance.ShowDialog(TypeTitlePopup.Attention, TypeContentPopup.NotiUnlockPVP, Localization.Get("lb_noti_unlock_war_mode"), TypeButtonPopup.Blue);
        }
    }

    void OnCloseRateGame(EventCloseRateGame data)
    {
        // Calls the notice methods directly, without isShowRate, because the rate prompt has just
        // closed.
        ShowNotiUnlockPVPMode();
        ShowNotiUnlockEndless();
        ShowNotiUnlockBossMode();
        ShowNotiUnlockWarZone();
        CheckShowNotiPassZone();
    }

    bool isShowRate()
    {
        // Pending when GameManager asks for a rate prompt and the stored RateGame value is
        // anything but 2.
        if (Singleton<GameManager>.Instance.isShowRateGame && PlayerPrefs.GetInt("RateGame", 0) != 2)
        {
            return true;
        }
        return false;
    }
    
    void CheckResetReceiveFragShip()
    {
        // When a new day has begun since the stored time, frag counts are reset and the current
        // local time is stored as the new reference.
        var isNewDay = Helper.CheckNewDay(Singleton<PlayerDataManager>.Instance.GetTimeLoginReceiveFragShip());
        if (isNewDay)
        {
            Helper.ResetReceiveFragShip();
            Singleton<PlayerDataManager>.Instance.SetTimeLoginReceiveFragShip(DateTime.Now.ToString());
        }
    }

    bool IsReceicedAllFragShip(int lvl)
    {
        // Checks fragment slots 0 to 2; any slot with a zero count means the level's box is still
        // shown.
        for (int i = 0; i < 3; i++)
        {
            if (Singleton<PlayerDataManager>.Instance.GetNumberReceiveFragShip(lvl, i) == 0)
            {
                return false;
            }
        }

        return true;
    }
}
