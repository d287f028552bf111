/*
 * Runs one persistent manager for a match-three level map: it loads progress, map sections,
 * companion data and the level list, builds the map, then loads single levels and tracks lives and
 * stars. The private State enum drives Update through a fixed order. Start sets the state to wait
 * for common inventory, and LevelReady starts four downloads. When mDownloadCount reaches zero,
 * LoadLevelBundles runs, and OnResourceLoaded calls InstantiateInlands once every bundle has
 * arrived. After that, Update hands the unlocked level to the map progression manager and enters
 * READY, where lives regenerate. Progress, stars, the life timer and flags live in one PairData
 * record, and lives are an inventory item.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections.Generic;

public class ElementMatchLevelManager : ObStatus 
{
	/// <summary>
	/// Raised only by the debug "unlock all" button in OnGUI, with the last unlocked and last
	/// played level; the debug buttons act only when this event has a subscriber.
	/// </summary>
	public delegate void DataReady(int lastUnlocked, int lastPlayed);
	public event DataReady OnDataReady;
	
	/// <summary>
	/// Raised from LevelXMLDownloaded with the fully built level properties, just before the game
	/// scene is requested, so subscribers see the level before the scene changes.
	/// </summary>
	public delegate void LevelLoaded(ElementMatchLevelProperties level);
	public event LevelLoaded OnLevelLoaded;

	/// <summary>
	/// PlayerPrefs key written by GameMinimized and read back once in PairDataReady; its value is
	/// either "0" or "1@" followed by a server time.
	/// </summary>
	public const string GANE_MINIMIZED = "GAME_MINIMIZED";
	/// <summary>
	/// Set by LoadLevel when the player starts the highest unlocked level; it is exposed through
	/// pIsDragonNeedToFly and is not cleared in the shown code.
	/// </summary>
	private bool mIsDragonNeedToFly = false;
	public bool pIsDragonNeedToFly
	{
		set {mIsDragonNeedToFly = value;}
		get {return mIsDragonNeedToFly;}
	}

    // Scene Info
    public string _GameScene = "ElementMatchElM";

    // Server info
    public int _PairDataID = 0;
    /// <summary>
    /// Key under which EMSaveData is stored as XML in the pair data; SaveData writes it and
    /// PairDataReady reads it.
    /// </summary>
    public string _PairDataKey = "ElementMatchLevel";
    public string _LevelsXmlPath = "RS_DATA/ElementMatchLevelsElM.xml";
    public string _CompanionDataXML = "RS_DATA/ElmCompanionData.xml";
    public string _MapUnlockDataXML = "RS_DATA/ElMLevelUnlockData.xml";
    /// <summary>
    /// The [[index]] token is replaced in LoadLevel with the level number padded to two digits,
    /// e.g. level 7 loads "RS_DATA/ElMLevel07.xml".
    /// </summary>
    public string _LevelXML = "RS_DATA/ElMLevel[[index]].xml";
    
    //Life Indicator
    public double _LifeTimerInSeconds = 30;
    /// <summary>
    /// Upper bound for mPlayerLifeCount; AddLife clamps to it, and new users are granted this many
    /// lives once.
    /// </summary>
    public int _MaxLife = 5;
    /// <summary>
    /// Pair data key holding the time the life timer last restarted, written by UpdateLifeTimer and
    /// parsed in PairDataReady.
    /// </summary>
    public string _LifeTimerPairDataKey = "timer";

    /// <summary>
    /// Inventory item whose quantity is the player's life count; mPlayerLifeCount mirrors it.
    /// </summary>
    public int _LifeItemID = 9501;

    /// <summary>
    /// Pair data key for the serialized StarData holding per-level stars and played flags.
    /// </summary>
    public string _StarDataPairDataKey = "StarData";
    /// <summary>
    /// Pair data key for an integer count of bonus lives; RemoveLife spends these before any
    /// inventory life.
    /// </summary>
    public string _DialyBonusLifecountPairDataKey = "DailyBonusLifeCount";
    public static bool DailyBonusFirstday = true;			// whether it is the first day of the daily bonus.
    /// <summary>
    /// Flag key that marks the one-time default life grant as done, so PairDataReady grants lives
    /// only once per account.
    /// </summary>
    public string _DefaultLifesPairDataKey = "DefaultLifes";

    // Unlockables data
    public Material _FirePitOn = null;
    public Material _FirePitOff = null;
    /// <summary>
    /// Split on '/' by ShowDragonUnlockInfo into bundle "RS_DATA/&lt;name&gt;.unity3d" and asset
    /// "&lt;name&gt;", so it must keep exactly three segments.
    /// </summary>
    public string _UnlockDragonBundlePath = "RS_DATA/PfUiUnlockedDragonInfo.unity3d/PfUiUnlockedDragonInfo";
    public string _UnlockIslandBundlePath = "RS_DATA/PfUiUnlockedIslandInfo.unity3d/PfUiUnlockedIslandInfo";
      
    public KASocialPrompt _SocialDraganUnlockedEventSharePrompt = null;
    public KASocialPrompt _SocialIslandUnlockedEventSharePrompt = null;
    public KASocialShare _SocialDraganUnlockedEventShareData = null;
    public KASocialShare _SocialIslandUnlockedEventShareData = null;

     private string mUnlockedDragonName = null;
     private string mUnlockedIslandName = null;
     private DateTime lastDate = DateTime.Now;

    #region Locale Texts
    public LocaleString _LostLifeText = new LocaleString("You lost %i life");
    public LocaleString _NotEnoughStars = new LocaleString("You need at least [[stars]] to play this level");

    public LocaleString _PointsGoalText = new LocaleString("Reach [[points]] points in [[move_count]] moves!");
    public LocaleString _DeliverGoalText = new LocaleString("Deliver [[item_count]] item in [[move_count]] moves!");
    public LocaleString _RecipeGoalText = new LocaleString("Complete the recipe in [[move_count]] moves!");
    public LocaleString _TimerGoalText = new LocaleString("Reach [[points]] points in [[move_count]] seconds!");
    public LocaleString _DeliverGoalTextTimer_Type = new LocaleString("Deliver [[item_count]] item in [[move_count]] seconds!");
    
    public LocaleString _NotEnoughStarsDBTitle = new LocaleString("Need More Gems");
    public LocaleString _BuyBoosterDBTitle = new LocaleString("Buy Power-Up");

    public LocaleString _LevelLocked = new LocaleString("This level is locked. You have to complete previous levels to unlock this level");
    public LocaleString _NoLifesText = new LocaleString("You dont have lifes to play the game");
    public LocaleString _ServerErrorText = new LocaleString("Unable to download the data!");

    #endregion

    public int _NoOfLevelsBetweenIslands = 20;

    public float _ComingSoonUiOffest = -15.0f;

    public Transform _UnlockCloudObject = null;
    /// <summary>
    /// Added to the level marker position passed to SetupUnlockClouds, so the cloud sits one unit
    /// above and two units nearer on Z than the marker.
    /// </summary>
    public Vector3 _UnlockCloudOffset = new Vector3(0, 1, -2);
    /// <summary>
    /// Unlock clouds keyed by the level index that starts a section; SetupUnlockClouds adds at most
    /// one per key, and the map is cleared when a level XML loads.
    /// </summary>
    private Dictionary<int, GameObject> mUnlockCloudMap = new Dictionary<int, GameObject>();

    /// <summary>
    /// Counts outstanding startup downloads; LevelReady sets it to 4, and each successful handler
    /// decrements it while Update waits for zero.
    /// </summary>
    private int mDownloadCount = 0;
    private int mTotalLevelCount = 0;
    public bool istoday = false;
    private PairData mPairData = null;

    public DragonCompanion[] _DragonCompanions = null;
    public IslandCompanion[] _IslandCompanions = null;
    public CommonBooster[] _CommonBoosters = null;

    private EMMapSection[] mMapSections = null;
    private ElementMatchCompanionData mCompanionData = null;

    /// <summary>
    /// Bundle paths requested by LoadLevelBundles; they also serve as keys into mMapData, so each
    /// entry must equal the URL reported back to OnResourceLoaded.
    /// </summary>
    private List<string> mLevelBundlesToDownload = null;
    private Dictionary<string, object> mMapData = null;
    /// <summary>
    /// Progress record, null until PairDataReady runs; the level getters below return 0 while it is
    /// null.
    /// </summary>
    public EMSaveData mCurrentServerSaveData = null;
    /// <summary>
    /// Running Z distance used by InstantiateInlands to stack map pieces one behind another; it is
    /// reset to 0 before each rebuild.
    /// </summary>
    private float mZOffset = 0;
    private Vector3 mPos;
  
    #region Public Data members
    public int pTotalLevelsCount { get { return mTotalLevelCount; } }
    public PairData pPairData { get { return mPairData; } }
    public ElementMatchCompanionData pCompanionData { get { return mCompanionData; } }

    public int pSelectedCompanion { set { mSelectedCompanion = value; } get { return mSelectedCompanion; } }
    public int pCurrentLevel { get { return mCurrentLevel; } }
    
    public int pPlayerLifeCount { set { mPlayerLifeCount = value; } get { return mPlayerLifeCount; } }
    public DateTime pPlayerLifeTimer { get { return mPlayerLifeTimer; } }

    /// <summary>
    /// Returns null until a companion is selected (index -1); otherwise it returns that dragon
    /// companion's booster array.
    /// </summary>
    public static Booster[] pBoosters { get { if (mInstance.mSelectedCompanion == -1) return null; return mInstance._DragonCompanions[mInstance.mSelectedCompanion]._Boosters; } }
    public static CommonBooster[] pCommonBoosters { get { return mInstance._CommonBoosters; } }

    /// <summary>
    /// Reads 0 before save data exists; once PairDataReady has run, a fresh save starts this at 1.
    /// </summary>
    public int pLastUnlockedLevel
    {
        get
        {
            if (mCurrentServerSaveData != null)
            {
                return mCurrentServerSaveData._LastUnlockedLevel;
            }
            return 0;
        }
    }
    public int pLastplayedLevel
    {
        get
        {
            if (mCurrentServerSaveData != null)
            {
                return mCurrentServerSaveData._LastPlayedLevel;
            }
            return 0;
        }
    }    

    public ElementMatchLevelsData pLevels { get { return mLevels; } }
    public ThemeData pCurrentTheme { get { return mCurrentTheme; } set { mCurrentTheme = value; } }
    public ElementMatchLevelProperties pCurrentLevelProperty { get { return mCurrentLevelProperty; } }

    public float _LevelZOffset = 10.0f;

    public static ElementMatchLevelManager pInstance { get { return mInstance; } }
    /// <summary>
    /// True once PairDataReady has stored a non-null PairData; all star, life-timer and unlock flag
    /// lookups depend on it.
    /// </summary>
    public bool pIsPairDataReady { get { if (mPairData != null) return true; return false; } }

    private DateTime mPlayerLifeTimer = System.DateTime.Now;
    private int mSelectedCompanion = -1;
    private int mCurrentLevel = 0;
    private int mPlayerLifeCount = 0;

    public Vector3 pMapPos { get { return mMapPos; } set { mMapPos = value;} }
    private Vector3 mMapPos = Vector3.zero;

    #endregion

    #region Level Runtime Data

    private bool mDragonUnlocked = false;
    private ElementMatchLevelsData mLevels = null;
    private ThemeData mCurrentTheme = null;
    private ElementMatchLevelProperties mCurrentLevelProperty = null;

    #endregion

    private static ElementMatchLevelManager mInstance = null;
    private StarData mStarData = null;
    private KAUIGenericDB mKAUIGenericDB = null;
    private bool mIsAdShown = false;

    [NonSerialized]
    public SceneCompanion _SceneCompanion = null;

    // Menus
    public UiCompanionSelectionMenu _CompanionMenu = null;
    public UiHUDCompactMenu _HUDMenu = null;

    public UiHelpMenu _HelpMenu = null;

    public UiBuyPopup _UiBuyPopup = null;
    public GameObject _ComingSoon = null;

    public string _MapLevel = "LevelMapEM";

    public Booster[] _MapBooster = null;

    #region Message box strings for www connection failures
    public LocaleString _IAPSynchWaitText = new LocaleString("Synchronizing pending purchases. Please Wait...");
    public LocaleString _IAPSynchFailedText = new LocaleString("Synchronizing purchases failed. Try next time...");
    public LocaleString _IAPSynchSuccessText = new LocaleString("Synchronizing purchase successful. Failed purchases will reflect now...");
    #endregion

    public bool pHideCheat = true;

    /// <summary>
    /// The order of these values matters, because Update and InstantiateInlands advance with
    /// ++mState instead of assigning a named state.
    /// </summary>
    private enum State
    {
        UNINITIALIZED,
        WAITING_FOR_COMMON_INVENTORY,
        WAITING_FOR_PAIR_DATA,
        WAITING_FOR_BUNDLES,
        WAITING_FOR_MAP_PROGRESSION,
        READY,
    }

    State mState;

    /// <summary>
    /// Marks the object not ready until Update reaches READY, where pIsReady is set again.
    /// </summary>
    void Awake()
    {
        pIsReady = false;
        KAInput.pForceHide = true;
    }
    /// <summary>
    /// Keeps the first instance alive across scene loads; any later copy hands its scene references
    /// to that instance and destroys itself.
    /// </summary>
    void Start()
    {
        if (null == mInstance)
        {
            mInstance = this;
            DontDestroyOnLoad(this);
            

        }
        else
        {
            // The persisting instance receives this scene's companion, menu, material and cloud
            // references, plus the current level and selected companion held by the new object.
            pInstance._DragonCompanions = this._DragonCompanions;
            pInstance._CompanionMenu = _CompanionMenu;
            pInstance.mCurrentLevel = this.mCurrentLevel;
            pInstance.mSelectedCompanion = this.mSelectedCompanion;
            pInstance._HUDMenu = _HUDMenu;
            pInstance._HelpMenu = _HelpMenu;
            pInstance._FirePitOn = _FirePitOn;
            pInstance._FirePitOff = _FirePitOff;
            pInstance._UiBuyPopup = _UiBuyPopup;
            pInstance._ComingSoon = _ComingSoon;
            pInstance._UnlockCloudObject = _UnlockCloudObject;
            
            // Rewinding the persisting instance to WAITING_FOR_COMMON_INVENTORY makes Update run
            // LevelReady and the whole download and map build again for the newly loaded map
            // scene.
            pInstance.mState = State.WAITING_FOR_COMMON_INVENTORY;
            pInstance.pIsReady = false;

            // Slot 0 of the level's ready-check list is pointed at the persisting instance, so the
            // scene waits on its pIsReady rather than on the copy being destroyed.
            CoCommonLevel commonLevel = GameObject.FindObjectOfType<CoCommonLevel>();
            commonLevel._CheckReadyStatusList[0] = pInstance.gameObject;
            if (EMMapProgressionManager.pInstance != null)
            {
                foreach (GameObject cloud in EMMapProgressionManager.pInstance._Clouds)
                {
                    ObCloudClickable cloudClickable = cloud.GetComponent<ObCloudClickable>();
                    cloudClickable._MessageObject = pInstance.gameObject;
                }
            }
            // Both the component and its GameObject are destroyed; from here on only pInstance
            // should be referenced by scene objects.
            Destroy(this);
            Destroy(this.gameObject);
        }

        mZOffset = 0;

        mState = State.WAITING_FOR_COMMON_INVENTORY;


        mMapData = new Dictionary<string, object>();
    }

    /// <summary>
    /// Serializes mCurrentServerSaveData and writes it under _PairDataKey; an empty serialization
    /// result is only logged and nothing is written.
    /// </summary>
    private void SaveData()
    {
        string serializedData = UtUtilities.SerializeToXml(mCurrentServerSaveData);

        if (!string.IsNullOrEmpty(serializedData))
        {
            mPairData.SetValueAndSave(_PairDataKey, serializedData);                
        }
        else
        {
            Debug.Log("Save SerializeToXml failed");
        }
    }

    #region Server Actions

    /// <summary>
    /// Handles the pair data load: it restores or creates the progress record, life timer, star
    /// data and life count, then applies any pending minimized-game penalty and the default life
    /// grant.
    /// </summary>
    void PairDataReady(PairData inData, System.Object inUserData)
    {
        if (inData != null)
        {
            // A null pair data result does not decrement the counter, so Update stays in
            // WAITING_FOR_PAIR_DATA.
            mDownloadCount--;
            mPairData = inData;

            string saveInfo = mPairData.GetStringValue(_PairDataKey, string.Empty);

            if (string.IsNullOrEmpty(saveInfo) == false)
            {                
                mCurrentServerSaveData = UtUtilities.DeserializeFromXml<EMSaveData>(saveInfo);
            }

            // A missing or unparseable record becomes a fresh save with level 1 unlocked and
            // nothing played; it is saved at once so the key exists from then on.
            if (mCurrentServerSaveData == null)
            {
                mCurrentServerSaveData = new EMSaveData();
                mCurrentServerSaveData._LastPlayedLevel = 0;
                mCurrentServerSaveData._LastUnlockedLevel = 1;                
            }
            SaveData();

            if (mPairData != null)
            {
                // Without a stored timer, regeneration counts from the current server time.
                if (mPairData.KeyExists(_LifeTimerPairDataKey))
                {
                    string lifeTimer = mPairData.GetValue(_LifeTimerPairDataKey);
                    mPlayerLifeTimer = DateTime.Parse(lifeTimer);
                    
                }
                else
                {
                    mPlayerLifeTimer = ServerTime.pCurrentTime;
                }
            }
            else 
            {
                mPlayerLifeTimer = ServerTime.pCurrentTime;
            }

            if (_HUDMenu != null)
            {
                _HUDMenu.EnableLifeTimer();
            }

            // Missing star data starts with zero stars and empty per-level strings, so GetStars
            // and GetPlayedState return 0 for every level.
            if (mPairData.KeyExists(_StarDataPairDataKey))
            {
                mStarData = UtUtilities.DeserializeFromXml<StarData>(mPairData.GetValue(_StarDataPairDataKey));

                if (mStarData != null && mStarData.PlayedList == null) 
                {
                    mStarData.PlayedList = string.Empty;
                }
            }
            else
            {
                mStarData = new StarData();
                mStarData.TotalStars = 0;
                mStarData.StarsList = string.Empty;
                mStarData.PlayedList = string.Empty;
            }
            
            // The life count is read from the inventory item, so inventory must already be loaded;
            // the WAITING_FOR_COMMON_INVENTORY state ensures that.
            mPlayerLifeCount = CommonInventoryData.pInstance.GetQuantity(_LifeItemID);
            
            //check if there is any previous life timer
            string lastgameminimizedDate = PlayerPrefs.GetString(GANE_MINIMIZED);
            if(!string.IsNullOrEmpty(lastgameminimizedDate))
            {
                // The stored value has the form "state@time"; only state 1 carries a time, e.g.
                // "1@<time>" when the game was minimized.
                string[] listmissedLife = lastgameminimizedDate.Split('@');
                int state = 0;
                if (int.TryParse(listmissedLife[0], out state) == true)
                {
                    if (state == 1)
                    {
                        DateTime recordedtime = DateTime.Parse(listmissedLife[1]);
                        TimeSpan playTime = ServerTime.pCurrentTime - recordedtime;
                        GameMinimized(false);
                        // The record is reset to "0" first, so the check runs only once. A life is
                        // removed only when the recorded minimize was less than one life interval
                        // ago, e.g. 20 seconds with a 30 second timer.
                        if (playTime.TotalSeconds < _LifeTimerInSeconds)
                        {
                            RemoveLife(null);
                        }
                    }
                }
            }
			
			
            // This check will make sure all new users are given default lives.
            if (!mPairData.KeyExists(_DefaultLifesPairDataKey))
            {
                // Lives are granted only when the inventory holds none, but the flag is saved
                // either way, so an account that already has lives never receives the grant later.
                if (mPlayerLifeCount == 0)
                {
                    CommonInventoryData.pInstance.AddItem(_LifeItemID, _MaxLife);
                    CommonInventoryData.pInstance.Save();
                    mPlayerLifeCount = _MaxLife;
                    
                }
                mPairData.SetValueAndSave(_DefaultLifesPairDataKey, "true");
            }
            Money.UpdateDisplay();
        }
    }

    /// <summary>
    /// Builds mMapSections from the unlock XML, one EMMapSection per unlock entry, copying ID,
    /// level count, star cost and start level index.
    /// </summary>
    private void LevelUnlockXMLDownloaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                if (inFile != null)
                {
                    mDownloadCount--;

                    StringReader inputReader = new StringReader((string)inFile);
                    
                    try
                    {
                        XmlSerializer bundleSerializer = new XmlSerializer(typeof(ElementMatchLevelUnlockData));

                        ElementMatchLevelUnlockData data = (ElementMatchLevelUnlockData)bundleSerializer.Deserialize(inputReader);

						ElementMatchLevelUnlockInfo[] listdata = data._ElementMatchLevelUnlockInfo;
                        // The array length equals the entry count, and sections keep XML order;
                        // HaveStarsToUnlock and OnClick rely on this order.
                        mMapSections = new EMMapSection[listdata.Length];

                        int i = 0;

                        foreach(ElementMatchLevelUnlockInfo unlockInfo in listdata)
                        {
                            mMapSections[i] = new EMMapSection();
                            mMapSections[i]._ID = unlockInfo.ID;
                            mMapSections[i]._LevelCount = unlockInfo.LevelCount;

                            mMapSections[i]._StarsToUnlock = unlockInfo.StarsToUnlock;
                            mMapSections[i]._StartLevelIndex = unlockInfo.StartLevelIndex;
                            
                            ++i;
                        }

                        inputReader.Close();
                    }
                    finally
                    {
                        if (inputReader != null)
                        {
                            inputReader.Dispose();
                        }
                    }
                }
                else {
                    ShowServerError();
                }
                break;
            case RsResourceLoadEvent.ERROR:
                Debug.LogError("Failed to download Level Unlock data xml");
                break;
        }
    }

    /// <summary>
    /// Creates the star-requirement cloud for a map marker. It is built only when the level starts
    /// a section other than the first, the player cannot yet unlock that section, and the level is
    /// within the total count.
    /// </summary>
    public void SetupUnlockClouds(int levelIndex, Vector3 inPosition) 
    {
        int starsRequired = 0;
        EMMapSection section = null;
        bool haveStarsToUnlock = HaveStarsToUnlock(levelIndex, out starsRequired, out section);

        // A level already in the map keeps its existing cloud, so repeated marker setup does not
        // stack clouds.
        if (mUnlockCloudMap.ContainsKey(levelIndex))
        {
            return;
        }
        for (int index = 0; index < mMapSections.Length; ++index)
        {
            // A _StartLevelIndex of 0 is excluded, so the first section never gets a cloud.
            if (mMapSections[index]._StartLevelIndex == levelIndex && mMapSections[index]._StartLevelIndex != 0 && haveStarsToUnlock == false && levelIndex < pTotalLevelsCount)
            {
                GameObject unlockCloud = (GameObject)UnityEngine.MonoBehaviour.Instantiate(_UnlockCloudObject.gameObject);
                unlockCloud.name = mMapSections[index]._ID.ToString();
                unlockCloud.transform.position = inPosition + _UnlockCloudOffset;
                ObCloudClickable cloudClickable = unlockCloud.GetComponent<ObCloudClickable>();
                int ownedStars = mStarData.TotalStars;
                int neededStars = mMapSections[index]._StarsToUnlock;
                // The label shows owned over needed stars, e.g. "12/30" with 12 stars owned and a
                // section cost of 30.
                cloudClickable._StarsText.text = ownedStars + "/" + neededStars;
                cloudClickable._MessageObject = gameObject;
                mUnlockCloudMap.Add(levelIndex, unlockCloud);
                break;
            }
        }
    }
    

	/// <summary>
	/// Stores the companion data used by ShowCompanionMenu to decide which companions a level
	/// offers.
	/// </summary>
	private void CompanionDataXMLDownloaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                if (inFile != null)
                {
                    mDownloadCount--;
                    StringReader inputReader = new StringReader((string)inFile);

                    try
                    {
                        XmlSerializer bundleSerializer = new XmlSerializer(typeof(ElementMatchCompanionData));
                        mCompanionData = (ElementMatchCompanionData)bundleSerializer.Deserialize(inputReader);

                        inputReader.Close();
                    }
                    finally
                    {
                        if (inputReader != null)
                        {
                            inputReader.Dispose();
                        }
                    }
                }
                else
                {
                    ShowServerError();
                }
                break;
            case RsResourceLoadEvent.ERROR:
                Debug.LogError("Failed to download Level Companion Data xml");
                break;
        }
    }
    /// <summary>
    /// Converts a downloaded single-level XML into mCurrentLevelProperty, notifies OnLevelLoaded
    /// and switches to the game scene; LoadLevel starts it, and it does not touch mDownloadCount.
    /// </summary>
    private void LevelXMLDownloaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                if (inFile != null)
                {
                    StringReader inputReader = new StringReader((string)inFile);

                    try
                    {
                        XmlSerializer bundleSerializer = new XmlSerializer(typeof(ElementMatchLevel));

                        ElementMatchLevel level = (ElementMatchLevel)bundleSerializer.Deserialize(inputReader);

                        if (level != null)
                        {
                            mCurrentLevelProperty = new ElementMatchLevelProperties();

                            mCurrentLevelProperty._Index = level.LevelIndex;

                            mCurrentLevelProperty._TimerType = level.TimerType;

                            // TimerValue means seconds for a timed level and a move limit for any
                            // other timer type; only the matching field is filled.
                            if (mCurrentLevelProperty._TimerType == EditorTimerType.TIMER_TIME)
                            {
                                mCurrentLevelProperty._Time = level.TimerValue;
                            }
                            else
                            {
                                mCurrentLevelProperty._Moves = level.TimerValue;
                            }

                            mCurrentLevelProperty._GoalText = level.LevelGoal;
							mCurrentLevelProperty._GoalTextID = level.LevelGoalTextID;
                            mCurrentLevelProperty._Rows = level.Rows;
                            mCurrentLevelProperty._Cols = level.Columns;
                            mCurrentLevelProperty._Tiles = level.Tiles;                       

                            mCurrentLevelProperty._GoalType = level.GoalType;
                            mCurrentLevelProperty._GoalValue = level.GoalValue;                            
                            
                            mCurrentLevelProperty._ItemTypeCount = level.ItemTypes;
                            mCurrentLevelProperty._ItemGoals = level.ItemGoals;

                            mCurrentLevelProperty._StarMinMaxPoints = level.StarMinMaxPoints;

                            mCurrentLevelProperty._IsTutorialLevel = level.IsTutorialLevel;
                            mCurrentLevelProperty._TutorialSteps = level.TutorialSteps;                                                       

							mCurrentLevelProperty._Recipe = level.ElementRecipe;
													
							// For each item goal, the drop delay spreads the item count over the
							// drop window, e.g. a window of 10 to 40 with 3 items gives a delay of
							// 10, and the drop timer restarts at 0.
							if(mCurrentLevelProperty._ItemTypeCount > 0)
							{
								mCurrentLevelProperty._ItemTimerDelay = new int[level.ItemGoals.Length];
								
								foreach(global::ItemGoal obj in mCurrentLevelProperty._ItemGoals)
								{								
									obj.DropDelay = (obj.ItemDropTimeEnd - obj.ItemDropTimeStart)/obj.ItemAmount;
									obj.LastDropTimer = 0;
								}
							}
                            // The map's cloud objects belong to the map scene about to be left, so
                            // the lookup is emptied before the scene change.
                            mUnlockCloudMap.Clear();
                            if (OnLevelLoaded != null )
                            {
                                OnLevelLoaded(mCurrentLevelProperty);
                            }
                          RsResourceManager.LoadLevel(_GameScene);
                        }

                        inputReader.Close();
                    }
                    finally
                    {
                        if (inputReader != null)
                        {
                            inputReader.Dispose();
                        }
                    }
                }
                else
                {
                    ShowServerError();
                }
                break;
            case RsResourceLoadEvent.ERROR:
                Debug.LogError("Failed to download Level xml");
                break;
        }
        // Runs for every event; LoadLevelBundles creates both collections again the next time the
        // map is built.
        mLevelBundlesToDownload = null;
        mMapData = null;
    }

	/// <summary>
	/// Replaces mLevels and recomputes mTotalLevelCount from scratch, so a repeated download does
	/// not add to the old total.
	/// </summary>
	private void LevelListXMLDownloaded(string inURL, RsResourceLoadEvent inEvent, float inProgress, System.Object inFile)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                if (inFile != null)
                {
                    mDownloadCount--;
                    mLevels = UtUtilities.DeserializeFromXml<ElementMatchLevelsData>((string)inFile);
                    mTotalLevelCount = 0;
                    for (int index = 0; index < mLevels._Themes.Length; ++index)
                    {
                        for (int bundleCount = 0; bundleCount < mLevels._Themes[index]._LevelBundles.Length; ++bundleCount)
                        {
                            // The total is the sum of LevelCount over every bundle of every theme.
                            // HaveStarsToUnlock and SetupUnlockClouds use it as the upper bound.
                            mTotalLevelCount += mLevels._Themes[index]._LevelBundles[bundleCount].LevelCount;
                        }
                    }
                }
                else
                {
                    ShowServerError();
                }
                break;
            case RsResourceLoadEvent.ERROR:
                Debug.LogError("Failed to download Level List xml");
                break;
        }
    }

    /// <summary>
    /// Shows the network error UI with the localized download failure text; the text is set only
    /// when the error UI is returned.
    /// </summary>
    private void ShowServerError()
    {
        UiErrorHandler errorUi = UiErrorHandler.ShowErrorUI(UiErrorHandler.ErrorMessageType.NETWORK_ERROR, -1);
        if (errorUi != null)
        {
            errorUi.SetText(_ServerErrorText.GetLocalizedString());
        }
    }

    #endregion

    #region Bundle Management

    /// <summary>
    /// Requests one map prefab for every level bundle of every theme, in theme order, and records
    /// each path so InstantiateInlands can place them in that same order.
    /// </summary>
    private void LoadLevelBundles()
    {
        mZOffset = 0;
		mMapData = new Dictionary<string, object>();
        mLevelBundlesToDownload = new List<string>();

		for (int themeIndex = 0; themeIndex < mLevels._Themes.Length; ++themeIndex)
        {
            ThemeData theme = mLevels._Themes[themeIndex];
            for (int levelIndex = 0; levelIndex < theme._LevelBundles.Length; ++levelIndex)
            {
                LevelBundle levelBundle = theme._LevelBundles[levelIndex];
                // This string is the key that InstantiateInlands looks up in mMapData, so it must
                // match the URL that OnResourceLoaded receives for the same bundle.
                string path = "RS_DATA/" + levelBundle.BundlePath+ ".unity3d/" + levelBundle.BundlePath;
				RsResourceManager.LoadAssetFromBundle("RS_DATA/" + levelBundle.BundlePath + ".unity3d", levelBundle.BundlePath, new RsResourceEventHandler(OnResourceLoaded), typeof(GameObject));
                mLevelBundlesToDownload.Add(path);
            }
        }
    }


    /// <summary>
    /// Places every downloaded map piece in request order, releases its bundle data, then re-checks
    /// unlock clouds and advances to WAITING_FOR_MAP_PROGRESSION.
    /// </summary>
    public void InstantiateInlands()
    {
        for (int i = 0; i < mLevelBundlesToDownload.Count; ++i)
        {
			GameObject lvlObjectPrefab = (GameObject)mMapData[mLevelBundlesToDownload[i]];
			GameObject mapObject = (GameObject)UnityEngine.MonoBehaviour.Instantiate(lvlObjectPrefab);
			if (null == mapObject) {
				Debug.LogError("Unable to load map object");
			}
			
			BoxCollider mapBoundsObject = mapObject.GetComponent<BoxCollider>();
			
            // Pieces are laid out along negative Z, e.g. the first at 0; with a collider depth of
            // 40, a scale of 1 and a gap of 10, the second lands at -50.
            mPos = Vector3.forward * -1 * mZOffset;
            mapObject.transform.position = mPos;
			// Each piece needs a BoxCollider on its root, because its depth times Z scale sets the
			// next piece's offset.
			mZOffset += mapBoundsObject.size.z * mapBoundsObject.transform.localScale.z;
            mZOffset += _LevelZOffset;
            RsResourceManager.ReleaseBundleData(mLevelBundlesToDownload[i]);
        }
        
        mLevelBundlesToDownload.Clear();
        mMapData.Clear();

        // Re-checks clouds against current stars and purchases before the map is shown.
        LevelPurchased();
        ++mState;  
    }


    /// <summary>
    /// Collects each loaded map prefab by URL, and calls InstantiateInlands when the last one
    /// arrives; an error is only logged, so the count never completes and the state stays at
    /// WAITING_FOR_BUNDLES.
    /// </summary>
    void OnResourceLoaded(string inURL, RsResourceLoadEvent inLoadEvent, float inProgress, object inObject)
    {
        if (inLoadEvent == RsResourceLoadEvent.COMPLETE)
        {
            GameObject mapObject = (GameObject)inObject;              
            mMapData.Add(inURL, mapObject);
            // Completion is detected by count equality, so the same URL added twice would throw on
            // Add before the count is reached.
            if (mMapData.Count == mLevelBundlesToDownload.Count)
            {
                InstantiateInlands();
               
            }
        }
        else if (inLoadEvent == RsResourceLoadEvent.ERROR)
        {
            Debug.LogError("Failed to download map object ....");
        }
    }
    #endregion

    /// <summary>
    /// Runs after a purchase or a map build and hides each unlock cloud whose section can now be
    /// entered. It unsubscribes itself first, because ShowBuyPopUp assigns it again for every
    /// popup.
    /// </summary>
    private void LevelPurchased()
    {
        _UiBuyPopup._OnPurchaseSuccessful -= LevelPurchased;

        int starsRequired = -1;
        EMMapSection currentSection = null;
        bool haveStars = HaveStarsToUnlock(mCurrentServerSaveData._LastUnlockedLevel - 1, out starsRequired, out currentSection);
        if (haveStars == false)
        {
            haveStars = HaveStarsToUnlock(mCurrentServerSaveData._LastPlayedLevel - 1, out starsRequired, out currentSection);
        }
        // A cloud is hidden, not destroyed, once its level passes HaveStarsToUnlock through enough
        // stars or an owned map booster.
        foreach (KeyValuePair<int, GameObject> objectPair in mUnlockCloudMap)
        {
            bool cloudHasStars = HaveStarsToUnlock(objectPair.Key, out starsRequired, out currentSection);
            if (cloudHasStars)
            {
                objectPair.Value.SetActive(false);
            }
        }
    }
    #region RealUI Interface
	private static bool mIsStartNextLevel = false;
    /// <summary>
    /// Starts a level by number: it refuses with a buy popup when the section is not affordable,
    /// otherwise it records progress and downloads that level's XML.
    /// </summary>
    public void LoadLevel(int inlevelIndex)
    {
        int starsRequired=-1;
        EMMapSection currentSection = null;
        // The level number is passed minus one, so level 1 is checked as index 0.
        bool haveStars = HaveStarsToUnlock(inlevelIndex - 1, out starsRequired, out currentSection);
        if (haveStars == false)
        {
            ShowBuyPopUp(starsRequired, currentSection);
            return;
        }
        // Entering section N hides clouds 0 to N-1 on the map, because cloud index c belongs to
        // section c+1.
        if (currentSection._ID > 0)
        {
            ShowClouds(currentSection._ID - 1);            
        }
        mCurrentLevel = inlevelIndex;

        // Last played only moves forward here, whereas OnLevelCleared sets it to whichever level
        // was cleared.
        if(inlevelIndex > mCurrentServerSaveData._LastPlayedLevel)
        {
            mCurrentServerSaveData._LastPlayedLevel = inlevelIndex;
        }
        // Starting the highest unlocked level raises the flag read through pIsDragonNeedToFly.
        if(pInstance.pLastUnlockedLevel == inlevelIndex)
        {
            mIsDragonNeedToFly = true;
        }
        // Two-digit padding, e.g. 7 becomes "07"; numbers of 100 and above keep all their digits.
        string index = inlevelIndex.ToString("00");

        string inPath = _LevelXML.Replace("[[index]]", index);
		RsResourceManager.Load(inPath, new RsResourceEventHandler(LevelXMLDownloaded));
    }

	/// <summary>
	/// Offers the section's map booster, indexed by section ID, as a purchase that unlocks the
	/// section, with the required star count in the message.
	/// </summary>
	private void ShowBuyPopUp(int starsNeeded, EMMapSection currentSection)
	{
		string fullText = _NotEnoughStars.GetLocalizedString();
		fullText = fullText.Replace ("[[stars]]", starsNeeded.ToString ());
        _UiBuyPopup.mTxtQuantity.SetText(string.Empty);
        _UiBuyPopup.BuyBooster(_MapBooster[currentSection._ID]);        
        // Plain assignment replaces any earlier handler; LevelPurchased removes itself when it
        // runs.
        _UiBuyPopup._OnPurchaseSuccessful = LevelPurchased;
        _UiBuyPopup.SetPurchaseItemDetails(_NotEnoughStarsDBTitle.GetLocalizedString(), fullText, _MapBooster[currentSection._ID]._BoosterSpriteName);
	}

    /// <summary>
    /// Stores the dragon name for the later share step and shows a yes/no dialog whose buttons send
    /// "FBShare" or "KillGenericDB" to this object.
    /// </summary>
    public void showFBDragonUnlockEventSharePrompt(string unlockedDragonName)
    {
        mUnlockedDragonName = unlockedDragonName;
        string message = _SocialDraganUnlockedEventSharePrompt._Message.GetLocalizedString();
        message = message.Replace("[[dragonname]]", mUnlockedDragonName); 

        // The last two message names are empty, so this dialog only routes its yes and no buttons.
        ShowGenericDB("PfKAUIGenericDB", message, _SocialDraganUnlockedEventSharePrompt._Title.GetLocalizedString(),            
                                         "FBShare", "KillGenericDB", string.Empty, string.Empty);
    }

    public void showFBIslandUnlockEventSharePrompt(string unlockedNewIslandName)
    {
        mUnlockedIslandName = unlockedNewIslandName;
        string message = _SocialIslandUnlockedEventSharePrompt._Message.GetLocalizedString();
        message = message.Replace("[[islandname]]", mUnlockedIslandName); 

        ShowGenericDB("PfKAUIGenericDB", message, _SocialIslandUnlockedEventSharePrompt._Title.GetLocalizedString(),
                                         "FBIslandInfoShare", "KillGenericDB", string.Empty, string.Empty);
    }

    /// <summary>
    /// Shares using the name stored by showFBDragonUnlockEventSharePrompt, so that prompt must run
    /// first, then it closes the dialog.
    /// </summary>
    public void FBShare()
    {
        OnFBEventShare(pInstance.gameObject);
        KillGenericDB();
    }

    void OnFBEventShare(GameObject inObject)
    {
        string inLinkDescription = _SocialDraganUnlockedEventShareData._LinkDescription.GetLocalizedString();
        inLinkDescription = inLinkDescription.Replace("[[dragonname]]", mUnlockedDragonName);
        KASocial.Facebook.Share(string.Empty, _SocialDraganUnlockedEventShareData._Link, _SocialDraganUnlockedEventShareData._LinkName.GetLocalizedString(), string.Empty,
                                                  inLinkDescription, _SocialDraganUnlockedEventShareData._Picture);       
    }

    public void FBIslandInfoShare()
    {
        OnFBIslandEventShare(pInstance.gameObject);
        KillGenericDB();
    }

    void OnFBIslandEventShare(GameObject inObject)
    {
        string inLinkDescription = _SocialIslandUnlockedEventShareData._LinkDescription.GetLocalizedString();
        inLinkDescription = inLinkDescription.Replace("[[islandname]]", mUnlockedIslandName);
        KASocial.Facebook.Share(string.Empty, _SocialIslandUnlockedEventShareData._Link, _SocialIslandUnlockedEventShareData._LinkName.GetLocalizedString(), string.Empty,
                                                  inLinkDescription, _SocialIslandUnlockedEventShareData._Picture);
    }
	/// <summary>
	/// Handles a click on an unlock cloud; SetupUnlockClouds names each cloud after its section ID,
	/// and the parsed name is used as an index into mMapSections.
	/// </summary>
	void OnClick(GameObject gameObject) 
	{
        int index = 1;
        // On a failed parse, TryParse leaves index at 0 and the click goes on with section 0 after
        // logging.
        bool result = int.TryParse(gameObject.name, out index);
      
        if (result == false) {
            UtDebug.LogError("@@@@@ Failed to parse gameobject name");
        }
		// The section is treated as locked while the last unlocked level is below its start, e.g.
		// start 21 with last unlocked 20 gives the locked message, and 21 goes on to the buy
		// popup.
		if(pInstance.pLastUnlockedLevel <= mMapSections[index]._StartLevelIndex - 1) {
			UiHUDCompactMenu.pInstance.ShowDB(_LevelLocked.GetLocalizedString());
			return;
		}

        int starsRequired = -1;
        EMMapSection currentSection = null;
        // The result is ignored; only starsRequired and the section are needed to fill the popup.
        HaveStarsToUnlock(mMapSections[index]._StartLevelIndex, out starsRequired, out currentSection);
		ShowBuyPopUp (starsRequired, currentSection);
	}

    /// <summary>
    /// Hides clouds from sectionIndex down to 0 and refreshes the remaining labels, but only while
    /// the map scene is the current level.
    /// </summary>
    public void ShowClouds(int sectionIndex)
    {
        if (string.IsNullOrEmpty(_MapLevel) == false && RsResourceManager.pCurrentLevel == _MapLevel)
        {
            for (int index = sectionIndex; index >= 0; --index)
            {
                EMMapProgressionManager.pInstance._Clouds[index].SetActive(false);
            }
            UpdateCloudText();
        }
    }

    /// <summary>
    /// Cloud k shows section k+1's cost, because the first section has no cloud; the section array
    /// therefore needs one more entry than there are clouds.
    /// </summary>
    public void UpdateCloudText()
    {
        int index = 1;
        foreach (GameObject cloud in EMMapProgressionManager.pInstance._Clouds)
        {
            ObCloudClickable cloudClickable = cloud.GetComponent<ObCloudClickable>();
            int ownedStars = mStarData.TotalStars;
            int neededStars = mMapSections[index]._StarsToUnlock;
            ++index;
            cloudClickable._StarsText.text = ownedStars + "/" + neededStars;
        }

    }

	public void ReplayLastLevel() 
    {
        LoadLevel(mCurrentLevel);
	}

    /// <summary>
    /// Does not load anything itself; it sets the marker index and a flag that the next map build
    /// passes to the map progression manager in Update.
    /// </summary>
    public void PlayNextLevel() 
    {
		EMLevelMarker.pLevelIndex = mCurrentLevel + 1;
        mIsStartNextLevel = true;        
    }

    /// <summary>
    /// Records a cleared level and unlocks the next one when it is new, e.g. clearing 5 with 5
    /// unlocked sets played 5 and unlocked 6, while replaying 3 later sets played 3 and keeps 6.
    /// </summary>
    public void OnLevelCleared(int index)
    {
        mCurrentServerSaveData._LastPlayedLevel = index;
        index++;
        if (mCurrentServerSaveData._LastUnlockedLevel < index)
        {
            mCurrentServerSaveData._LastUnlockedLevel = index;
        }       
        SaveData();
    }

    /// <summary>
    /// Debug buttons, drawn only when pHideCheat is false.
    /// </summary>
    void OnGUI()
    {
        if (pHideCheat == false)
        {
            if (GUI.Button(new Rect(0, 200, 100, 25), "unlock all"))
            {
                if (OnDataReady != null)
                {
                    EMLevelMarker[] levelMarkers = FindObjectsOfType<EMLevelMarker>();
                    // Unlocks as many levels as there are level markers in the scene, notifies
                    // listeners and does not save.
                    mCurrentServerSaveData._LastUnlockedLevel = levelMarkers.Length;
                    OnDataReady(mCurrentServerSaveData._LastUnlockedLevel, mCurrentServerSaveData._LastPlayedLevel);
                }
            }
            if (GUI.Button(new Rect(0, 230, 100, 50), "Reset progress"))
            {
                if (OnDataReady != null)
                {
                    mCurrentServerSaveData._LastUnlockedLevel = 1;
                    mCurrentServerSaveData._LastPlayedLevel = 0;
                    
                    
                    SaveData();
                }
            }
        }
    }

	/// <summary>
	/// Advances the loading state machine once per frame, then, once READY, regenerates lives and
	/// updates the HUD, and shows an ad at most once per instance.
	/// </summary>
	void Update() {
        switch (mState)
        {
            case State.UNINITIALIZED:
                break;
            // Inventory must be ready before LevelReady, because PairDataReady reads the life item
            // count from it.
            case State.WAITING_FOR_COMMON_INVENTORY:
                if (CommonInventoryData.pIsReady)
                {
                    ++mState;
                    LevelReady();                    
                }
                break;
			// Leaving this state depends on all four downloads decrementing the counter; a failed
			// one keeps the map waiting here.
			case State.WAITING_FOR_PAIR_DATA:
                if (mDownloadCount == 0)
                {
                    ++mState;
					LoadLevelBundles();
                }
                break;

            case State.WAITING_FOR_BUNDLES:
                break;
            // The map progression manager lives in the map scene, so this waits until it exists,
            // passes the unlocked level and the next-level flag, then clears the flag.
            case State.WAITING_FOR_MAP_PROGRESSION:                
               
                if (EMMapProgressionManager.pInstance != null)
                {
                    int lastUnlockedLevel = pInstance.pLastUnlockedLevel;
                    EMMapProgressionManager.pInstance.LevelReady(lastUnlockedLevel, mIsStartNextLevel);
                    mIsStartNextLevel = false;
                    pIsReady = true;
                    ++mState;                    
                }


               
                break;
            
        }

        // Regeneration runs only while READY, so no lives are added during loading or while the
        // game scene is active and the state is not READY.
        if (mState == State.READY)
        {
            TimeSpan playTime = ServerTime.pCurrentTime - mPlayerLifeTimer;
            if (playTime.TotalSeconds > _LifeTimerInSeconds)
            {
                // Whole elapsed intervals become lives, e.g. 95 seconds with a 30 second timer
                // gives 3; AddLife then restarts the timer at the current time.
                int lives = (int)(playTime.TotalSeconds / _LifeTimerInSeconds);
                AddLife(lives, true);
            }

            if (_HUDMenu != null)
            {
                _HUDMenu.SetPlayerLife(mPlayerLifeCount);
            }
        }

        // mIsAdShown is an instance field, so each new instance can show the ad once more.
        if (mIsAdShown == false && ProductConfig.pFacebookApp && AdManager.pIsReady)
        {
            AdManager.pInstance.DisplayAd(AdType.FACEBOOK_INT, AdMode.ALWAYS);
            mIsAdShown = true;
        }
	}

    /// <summary>
    /// Adds lives up to _MaxLife and mirrors the change in inventory; when the player is already at
    /// the cap, nothing changes and the timer is not restarted.
    /// </summary>
    public void AddLife(int lives = 1, bool updateTimer = false)
    {
        if (mPlayerLifeCount < _MaxLife)
        {
            // Clamp example: with a cap of 5, 3 lives and 4 requested, only 2 are added.
            if ((mPlayerLifeCount + lives) > _MaxLife)
            {
                lives = _MaxLife - mPlayerLifeCount;
            }
            mPlayerLifeCount += lives;
            if (mPairData != null)
            {
                UpdateLifeTimer();
            }
            CommonInventoryData.pInstance.AddItem(_LifeItemID, true, null, null, lives);
        }
    }

	/// <summary>
	/// Spends one daily bonus life if any remain, otherwise one inventory life; with none left,
	/// only the onClosed callback is invoked.
	/// </summary>
	public void RemoveLife(TextParticle.OnClosed onClosed)
    {
		// Daily bonus lives are spent first.
		int bonusLives = ElementMatchLevelManager.pInstance.pPairData.GetIntValue (ElementMatchLevelManager.pInstance._DialyBonusLifecountPairDataKey, 0);
		if (bonusLives > 0) {
			ElementMatchLevelManager.pInstance.pPairData.SetValueAndSave (ElementMatchLevelManager.pInstance._DialyBonusLifecountPairDataKey, (bonusLives - 1).ToString ());
		}
        else if (mPlayerLifeCount > 0) 
        {
            // Dropping from a full stock restarts the timer, so regeneration counts from the
            // moment the first life is lost.
            if (mPairData != null && mPlayerLifeCount == _MaxLife)
            {
                UpdateLifeTimer();
            }
            CommonInventoryData.pInstance.RemoveItem(_LifeItemID, true);
            mPlayerLifeCount = CommonInventoryData.pInstance.GetQuantity(_LifeItemID);
        }
        else 
        {
			if(onClosed != null)
			{
				onClosed();
			}
        }
        if (mPlayerLifeCount == 0) 
        {
            AnalyticAgent.LogEvent("OutofHealth", this.pCurrentLevel.ToString(), string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Restarts regeneration from the current server time and saves that time; the pair data must
    /// be loaded.
    /// </summary>
    public void UpdateLifeTimer()
    {
        mPlayerLifeTimer = ServerTime.pCurrentTime;
        mPairData.SetValueAndSave(_LifeTimerPairDataKey, ServerTime.pCurrentTime.ToString());
    }

    /// <summary>
    /// Stores a 0 to 3 star result for a 1-based level in a string of single digits, one per level,
    /// keeping only improvements and adjusting the total by the difference.
    /// </summary>
    public void SetStars(int level, int count)
    {
        if (count < 0 || count > 3)
            return;
        // Padding with '0' makes the string cover the level, e.g. "21" with level 4 becomes
        // "2100".
        if (mStarData.StarsList.Length < level)
        {
            for (int index = mStarData.StarsList.Length; index < level; ++index)
            {
                mStarData.StarsList += "0";
            }
        }
        // Continuing the example, 3 stars for level 4 replace the '0' to give "2103" and add 3 to
        // TotalStars, while a lower count leaves both unchanged.
        int star = int.Parse(string.Empty + mStarData.StarsList[level - 1]);
        if (star < count)
        {
            mStarData.StarsList = mStarData.StarsList.Remove(level - 1, 1);
            mStarData.StarsList = mStarData.StarsList.Insert((level - 1), count.ToString());
            mStarData.TotalStars += (count - star);
        }
        // Star data is saved on every call, even when nothing improved.
        mPairData.SetValueAndSave(_StarDataPairDataKey, UtUtilities.SerializeToXml(mStarData));
    }
    /// <summary>
    /// Marks a 1-based level as played by writing '1' at its position in PlayedList, padding
    /// unplayed levels with '0' first, then saves.
    /// </summary>
    public void SetPlayedState(int level)
    {        
        if (mStarData.PlayedList.Length < level)
        {
            for (int index = mStarData.PlayedList.Length; index < level; ++index)
            {
                mStarData.PlayedList += "0";
            }
        }
        // After padding, the list is empty only when the level is 0 or less, and then nothing is
        // written.
        if (mStarData.PlayedList.Length > 0)
        {
            mStarData.PlayedList = mStarData.PlayedList.Remove(level - 1, 1);
            mStarData.PlayedList = mStarData.PlayedList.Insert((level - 1), "1");
        }
        
        mPairData.SetValueAndSave(_StarDataPairDataKey, UtUtilities.SerializeToXml(mStarData));
    }
    /// <summary>
    /// Returns 1 for a played level and 0 for an unplayed one or a level beyond the stored string.
    /// </summary>
    public int GetPlayedState(int level)
    {
        if (mStarData.PlayedList.Length < level) 
        {
            return 0;
        }
        return int.Parse(string.Empty + mStarData.PlayedList[level - 1]);
    }
    /// <summary>
    /// Levels beyond the stored string count as 0 stars.
    /// </summary>
    public int GetStars(int level) 
    {
        if (mStarData.StarsList.Length < level)
        {
            return 0;
        }
        return int.Parse(string.Empty + mStarData.StarsList[level - 1]);
    }

    public int GetTotalStars()
    {
        return mStarData.TotalStars;
    }

    /// <summary>
    /// Rebuilds the companion list for the marker's level. A companion newly unlocked at exactly
    /// this level is shown alone; otherwise every companion from the level's companion data whose
    /// first or second booster is already unlocked is shown.
    /// </summary>
    public void ShowCompanionMenu()
    {
        // Clean items in Companion menu
        _CompanionMenu.ClearItems();
        // Enable companion menu with play button
        _CompanionMenu._ParentUi.SetVisibility(true);

        // Initialize Companion, it should be in sync with companion scroll bar
        mSelectedCompanion = -1;

        // Add available Companion to menu
        int unlockDragonID = AvailableCompanionID();

        // Reads boosters 0 and 1 of each companion, so every companion needs at least two booster
        // entries.
        for (int index = 0; index < _DragonCompanions.Length; index++) 
        {
			if( (_DragonCompanions[index]._Boosters[0]._LevelID <= EMLevelMarker.pLevelIndex)
				|| (_DragonCompanions[index]._Boosters[1]._LevelID <= EMLevelMarker.pLevelIndex) )
			{
				// When AvailableCompanionID has already added the new companion, this branch is
				// skipped for every companion, leaving it as the only choice.
				if (unlockDragonID == -1) 
				{
		            ElementMatchCompanionInfo companionInfo = mCompanionData._CompanionInfo.Find(delegate(ElementMatchCompanionInfo item)
		            {
		                return item._LevelID == EMLevelMarker.pLevelIndex;
		            });
		
		            if (companionInfo != null)
		            {
		                CompanionType[] availableCompanions = companionInfo._AvailableCompanions;
		                for (int j = 0; j < availableCompanions.Length; ++j)
		                {
		                    if (index == (int)availableCompanions[j])
		                    {
		                        AddCompanion(index);
		                    }
		                }
		            }
				}
			}
        }

        UiCompanionSelection compSelection = (UiCompanionSelection)_CompanionMenu._ParentUi;

        int companionsCount = _CompanionMenu.GetItems().Count;

        if ( companionsCount == 0)
        {
            compSelection.SetPlayButtonState(KAUIState.DISABLED);
        }
        else if ( companionsCount == 1)
        {
            // so adjust the companion scroll to make companion appear in the center
            KAWidget companionWidget = _CompanionMenu.GetItemAt(0);

            if (companionWidget != null)
            {
                // A single item is shifted by half the visible clip width minus half a cell, e.g.
                // a 400 clip and 100 cells move it right by 150 to centre it.
                float clipRange = _CompanionMenu.gameObject.GetComponent<UIPanel>().clipRange.z / 2.0f;
                float gridOffset = _CompanionMenu.pMenuGrid.cellWidth / 2.0f;
                
                float newXPos = (companionWidget.transform.localPosition.x) + (clipRange - gridOffset);

                companionWidget.SetPosition(newXPos, companionWidget.GetPosition().y);
            }
        }
        compSelection.SetDragonText(companionsCount);
    }

    /// <summary>
    /// Adds and returns the first companion with a booster unlocking at exactly the marker's level,
    /// but only when that level is the last unlocked one; otherwise it returns -1.
    /// </summary>
    public int AvailableCompanionID()
    {
        if (mCurrentServerSaveData != null)
        {
            for (int i = 0; i < _DragonCompanions.Length; i++)
            {
                if (mCurrentServerSaveData._LastUnlockedLevel == EMLevelMarker.pLevelIndex)
                {
                    if (_DragonCompanions[i]._Boosters[0]._LevelID == EMLevelMarker.pLevelIndex ||
                        _DragonCompanions[i]._Boosters[1]._LevelID == EMLevelMarker.pLevelIndex)
                    {
                        AddCompanion(i);
                        return i;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Clones the menu template for companion i, sets its sprites and button index, selects it when
    /// no companion is selected yet, and fills up to its booster slots.
    /// </summary>
    void AddCompanion(int i) 
    {
        KAWidget templateWidget = _CompanionMenu._Template;
        // The clone is added before it is named and filled, so it appears in GetItems right away.
        KAWidget companionWidget = _CompanionMenu.DuplicateWidget(templateWidget);
        _CompanionMenu.AddWidget(companionWidget);

        companionWidget.name = "CompanionID" + i;
        companionWidget = companionWidget.FindChildItem("Companion");
        companionWidget.SetVisibility(true);
        KAWidget buttonWidget = companionWidget.FindChildItem("BtnCompanion");

        KAWidget companionButton = companionWidget.FindChildItem("IcoCompanion");
        companionButton.SetSprite(_DragonCompanions[i]._CompanionSpriteName);
        KAWidget compBkgButton = companionWidget.FindChildItem("IcoCompanionBkg");

        // The colours in the companion menu use an additional sprite
        compBkgButton.SetSprite(_DragonCompanions[i]._BackgroundSpriteName);

        //all companion buttons store their index as user data
        buttonWidget.SetUserDataInt(i);

        //set highlight flame
        if (mSelectedCompanion == -1)
        {
            // The first companion added after ShowCompanionMenu resets the selection becomes
            // selected and gets the highlight.
            mSelectedCompanion = i;
            KAWidget highlightFlame = buttonWidget.FindChildItem("IcoCompanionHighlightBkg");
            if (highlightFlame != null)
            {
                highlightFlame.SetVisibility(true);
            }
        }
        // j numbers the visible booster slots from 01, so slots stay compact, e.g. boosters [A,
        // NO_BOOSTER, B] fill BtnBooster01 and BtnBooster02.
        int j = 1;
        // Add Boosters to Companion menu
        if (_DragonCompanions[i]._Boosters != null && _DragonCompanions[i]._Boosters.Length > 0)
        {
            for (int boosterIndex = 0; boosterIndex < _DragonCompanions[i]._Boosters.Length; boosterIndex++)
            {
                // NO_BOOSTER entries use no slot and do not advance j.
                if (_DragonCompanions[i]._Boosters[boosterIndex]._Type == EMBoosterType.NO_BOOSTER) {
                    continue;
                }
                KAWidget boosterButton = companionWidget.FindChildItem("BtnBooster" + j.ToString("d2"));
                if (boosterButton != null)
                {
                    KAWidget boosterBG = boosterButton.FindChildItem("IcoBoostBkg");

                    if (boosterBG != null)
                        boosterBG.SetSprite(_DragonCompanions[i]._BackgroundSpriteName);

                    KAWidget boostericon = boosterButton.FindChildItem("IcoBoost" + j.ToString("d2"));
                    if (boostericon != null)
                    {
                        boostericon.SetSprite(_DragonCompanions[i]._Boosters[boosterIndex]._BoosterSpriteName);
                    }
                    KAWidget boosterCountText = boosterButton.FindChildItem("TxtBoosterCount" + j.ToString("d2"));

                    if (boosterCountText != null)
                    {
                        
                        UiBoosterCountSpriteData tempData = new UiBoosterCountSpriteData(_DragonCompanions[i]._BackgroundSpriteName,
                                boosterCountText.pBackground.pOrgSprite, _DragonCompanions[i]._Boosters[boosterIndex]._BoosterAddSpriteName);

                        boosterCountText.SetUserData(tempData);

                        // With none owned, the count is blank and the add sprite is shown, which
                        // marks the slot as buyable.
                        int quantity = CommonInventoryData.pInstance.GetQuantity(_DragonCompanions[i]._Boosters[boosterIndex]._ItemID);
                        if (quantity > 0)
                        {
                            boosterCountText.SetText(quantity.ToString());
                        }
                        else
                        {
                            boosterCountText.SetText(string.Empty);
                            boosterCountText.SetSprite(_DragonCompanions[i]._Boosters[boosterIndex]._BoosterAddSpriteName);
                        }
                    }
                    // A booster unlocking after this level has its slot hidden; an unlocked one
                    // carries the Booster as user data for the click handler.
                    if (_DragonCompanions[i]._Boosters[boosterIndex]._LevelID <= EMLevelMarker.pLevelIndex)
                    {
                        boosterButton.SetUserData(_DragonCompanions[i]._Boosters[boosterIndex]);
                    }
                    else
                    {
                        boosterButton.SetVisibility(false);
                    }
                    j++;
                }
            }
        }
    }

    /// <summary>
    /// Shows the description of the booster with this item ID. The break leaves only the inner
    /// loop, so a later companion with the same ID wins, and an unknown ID shows empty text.
    /// </summary>
    public void SetBoosterDescription(int id)
    {
        string boosterDesc = string.Empty;
        foreach (var companion in _DragonCompanions)
        {
            for (int i = 0; i < companion._Boosters.Length; i++)
            {
                if (id == companion._Boosters[i]._ItemID)
                {
                    boosterDesc = companion._Boosters[i]._BoosterDescriptionText._Text;
                    break;
                }
            }
        }
        KAWidget desc = _CompanionMenu._ParentUi.FindItem("TxtBoosterDescription", true);
        desc.SetText(boosterDesc);
    }

    #endregion

    #region Booster Events
    /// <summary>
    /// Searches the dragon companions' boosters first, then the common boosters, and returns the
    /// first match, or null when neither list has the ID.
    /// </summary>
    public Booster GetBoosterFromItemID(int inItemID)
    {
        foreach (var companion in _DragonCompanions)
        {
            for (int i = 0; i < companion._Boosters.Length; i++)
            {
                if (inItemID == companion._Boosters[i]._ItemID)
                    return companion._Boosters[i];
            }
        }

        CommonBooster[] commonBoosters = pCommonBoosters;

        if (commonBoosters != null)
        {
            for (int i = 0; i < commonBoosters.Length; ++i)
            {
                if (commonBoosters[i]._ItemID == inItemID)
                {
                    return commonBoosters[i];
                }
            }
        }

        return null;
    }
    #endregion

    #region State Management

    /// <summary>
    /// Starts the four startup downloads whose handlers each decrement mDownloadCount.
    /// </summary>
    public void LevelReady()
    {
        // This must stay equal to the number of loads started below: pair data, level unlock,
        // companion data and level list. The level XML loaded in LoadLevel is not part of this
        // count and does not decrement it. Offline, no load starts and the map keeps waiting.
        mDownloadCount = 4; //pair data, level unlock, companion data, level list
        if (UtUtilities.IsConnectedToWWW())
        {
            RsResourceManager.Load(_MapUnlockDataXML, new RsResourceEventHandler(LevelUnlockXMLDownloaded));

            RsResourceManager.Load(_CompanionDataXML, new RsResourceEventHandler(CompanionDataXMLDownloaded));

            RsResourceManager.Load(_LevelsXmlPath, new RsResourceEventHandler(LevelListXMLDownloaded));

            PairData.Load(_PairDataID, new PairDataEventHandler(PairDataReady), null, false);
        }
    }

	/// <summary>
	/// Decides whether a 0-based level index may be entered: true while sections are unknown, or
	/// when the containing section's star cost is met or its map booster is owned. starsRequired
	/// stays -1 unless a section within range is found.
	/// </summary>
	bool HaveStarsToUnlock(int levelIndex, out int starsRequired, out EMMapSection section)
	{
        starsRequired = -1;
        section = null;
        if (mMapSections == null)
        {
            return true;
        }
		// The first section whose IsLevelInThisSection accepts the index decides the result; if
		// none does, the result is false and section holds the last section checked, or null when
		// the array is empty.
		for(int sectionIndex = 0; sectionIndex < mMapSections.Length; ++sectionIndex)
        {
            section = mMapSections[sectionIndex];
			if(section.IsLevelInThisSection(levelIndex))
			{
				// Indexes at or beyond the total level count always pass, so the map end never
				// asks for stars.
				if(levelIndex > pTotalLevelsCount - 1)
					return true;

				starsRequired = section._StarsToUnlock;
                // Owning the section's map booster item unlocks it regardless of stars;
                // _MapBooster is indexed by section ID, so it needs an entry for every section.
                UserItemData item = CommonInventoryData.pInstance.FindItem(_MapBooster[section._ID]._ItemID);
				if(mStarData.TotalStars >= section._StarsToUnlock || item != null)
				{
					return true;
				}
				
				return false;				
			}
        }
        return false;
	}
    #endregion

    #region Sync pending failed
    /// <summary>
    /// Replaces any open dialog with a modal message whose OK button sends "IAPSyncDone" back here
    /// to close it.
    /// </summary>
    public void OnSyncPendingFailed()
    {
        KillGenericDB();

        mKAUIGenericDB = GameUtilities.CreateKAUIGenericDB("PfKAUIGenericDB", "Message");
        mKAUIGenericDB.SetButtonVisibility(false, false, true, false);
        mKAUIGenericDB.SetText(_IAPSynchFailedText.GetLocalizedString(), false);
        mKAUIGenericDB._MessageObject = gameObject;
        mKAUIGenericDB._OKMessage = "IAPSyncDone";
        KAUI.SetExclusive(mKAUIGenericDB);
    }

    public void OnSyncPendingSuccess()
    {
        KillGenericDB();

        mKAUIGenericDB = GameUtilities.CreateKAUIGenericDB("PfKAUIGenericDB", "Message");
        mKAUIGenericDB.SetButtonVisibility(false, false, true, false);
        mKAUIGenericDB.SetText(_IAPSynchSuccessText.GetLocalizedString(), false);
        mKAUIGenericDB._MessageObject = gameObject;
        mKAUIGenericDB._OKMessage = "IAPSyncDone";
        KAUI.SetExclusive(mKAUIGenericDB);
    }

    public void IAPSyncDone()
    {
        KillGenericDB();
    }

    /// <summary>
    /// Opens a generic dialog with this object as the message target and stores it, so
    /// KillGenericDB can close it later.
    /// </summary>
    void ShowGenericDB(
        string inGenericDBName,
        string inString,
        string inTitle,
        string inYesMessage,
        string inNoMessage,
        string inOkMessage,
        string inCloseMessage)
    {
        mKAUIGenericDB = GameUtilities.DisplayGenericDB(inGenericDBName,
            inString,
            inTitle,
            gameObject,
            inYesMessage,
            inNoMessage,
            inOkMessage,
            inCloseMessage,
            false);
    }

    /// <summary>
    /// Removes the dialog's exclusive input lock before destroying it and clears the reference, so
    /// repeated calls do nothing.
    /// </summary>
    void KillGenericDB()
    {
        if (mKAUIGenericDB != null)
        {
            KAUI.RemoveExclusive(mKAUIGenericDB);
            GameObject.Destroy(mKAUIGenericDB.gameObject);
            mKAUIGenericDB = null;
        }
    }
    #endregion

    #region Unlockables
    /// <summary>
    /// True when a dragon companion unlocks at the marker's level and its name has no true flag in
    /// pair data; companions flagged true are skipped. It only reads the flags.
    /// </summary>
    public bool IsDragonUnlocked()
    {
        for (int index = 0; index < _DragonCompanions.Length; ++index)
        {
            if (_DragonCompanions[index]._UnlockLevelID == EMLevelMarker.pLevelIndex)
            {
                if (mPairData.KeyExists(_DragonCompanions[index]._Name))
                {
                    bool isTrue = mPairData.GetBoolValue(_DragonCompanions[index]._Name, false);
                    if (isTrue)
                    {
                        continue;
                    }
                    return true;                                        
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Same rule as IsDragonUnlocked, applied to island companions.
    /// </summary>
    public bool IsIslandReached()
    {
        for (int index = 0; index < _IslandCompanions.Length; ++index)
        {
            if (_IslandCompanions[index]._UnlockLevelID == EMLevelMarker.pLevelIndex)
            {
                if (mPairData.KeyExists(_IslandCompanions[index]._Name))
                {
                    bool isTrue = mPairData.GetBoolValue(_IslandCompanions[index]._Name, false);
                    if (isTrue)
                    {
						continue;
                        
                    }
                    return true;
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Shows the loading cursor until AssetEventHandler receives the asset or an error, and resets
    /// it to the arrow in both cases.
    /// </summary>
    public void ShowDragonUnlockInfo()
    {
        KAUICursorManager.SetDefaultCursor("Loading", true);
        // "RS_DATA/X.unity3d/X" splits into bundle "RS_DATA/X.unity3d" and asset "X".
        string[] urls = _UnlockDragonBundlePath.Split('/');
        RsResourceManager.LoadAssetFromBundle(urls[0] + "/" + urls[1], urls[2], new RsResourceEventHandler(AssetEventHandler), typeof(GameObject));
    }

    /// <summary>
    /// Instantiates the unlock popup, records the dragon name for later sharing and shows it; a
    /// missing component leaves the name unchanged.
    /// </summary>
    void AssetEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                if (inObject != null)
                {
                    GameObject prefab = (GameObject)inObject;
                    GameObject unlockDragonWidget = (GameObject)GameObject.Instantiate(prefab);
                    UiUnlockedDragonInfo unlockedDragon = unlockDragonWidget.GetComponent<UiUnlockedDragonInfo>(); 
                    if (unlockedDragon != null)
                    {
                        mUnlockedDragonName = unlockedDragon.mCurrentDragonInfo._Name;
                        mDragonUnlocked = true;
                        unlockedDragon.ShowDragonUnlockInfo();
                    }
                }
                KAUICursorManager.SetDefaultCursor("Arrow", true); 
                break;
            case RsResourceLoadEvent.ERROR:
                KAUICursorManager.SetDefaultCursor("Arrow", true);
                break;
        }
    }

    public void ShowIslandUnlockInfo()
    {
        KAUICursorManager.SetDefaultCursor("Loading", true);
        string[] urls = _UnlockIslandBundlePath.Split('/');
        RsResourceManager.LoadAssetFromBundle(urls[0] + "/" + urls[1], urls[2], new RsResourceEventHandler(IslandAssetEventHandler), typeof(GameObject));
    }

    /// <summary>
    /// Works like AssetEventHandler, storing the island name that the island share uses.
    /// </summary>
    void IslandAssetEventHandler(string inURL, RsResourceLoadEvent inEvent, float inProgress, object inObject)
    {
        switch (inEvent)
        {
            case RsResourceLoadEvent.COMPLETE:
                if (inObject != null)
                {
                    GameObject prefab = (GameObject)inObject;
                    GameObject unlockIslandWidget = (GameObject)GameObject.Instantiate(prefab);
                    UiUnlockedIslandInfo unlockedIsland = unlockIslandWidget.GetComponent<UiUnlockedIslandInfo>();
                    if (unlockedIsland != null)
                    {
                        mUnlockedIslandName = unlockedIsland.mCurrentIslandInfo._Name;
                        unlockedIsland.ShowIslandUnlockInfo();
                    }
                }
                KAUICursorManager.SetDefaultCursor("Arrow", true);
                break;
            case RsResourceLoadEvent.ERROR:
                KAUICursorManager.SetDefaultCursor("Arrow", true);
                break;
        }
    }
    #endregion

    #region Elements match Functions    
    /// <summary>
    /// Builds a localized goal sentence: the goal type picks the template, type1 picks the moves or
    /// seconds wording, and [[move_count]] is filled last in every case.
    /// </summary>
    public string GetGoalText(EditorGoalType type, int value, int moves, string gText, EditorTimerType type1)
    {
        string text = _PointsGoalText.GetLocalizedString();

        switch (type)
        {
            case EditorGoalType.DELIVER_ALL_ITEMS:
                if (type1 == EditorTimerType.TIMER_TIME)            
                    text = _DeliverGoalTextTimer_Type.GetLocalizedString();
                else                                                
                    text = _DeliverGoalText.GetLocalizedString();
                text = text.Replace("[[item_count]]", value.ToString());            
                break;
            // When the level's own goal text contains the move number, e.g. "Finish in 12 moves"
            // with 12 moves, it becomes the template. The assignment replaces the _RecipeGoalText
            // field itself, so it persists to later calls.
            case EditorGoalType.RECIPE:
                if (gText.Contains(moves.ToString()))
                {
                    _RecipeGoalText = new LocaleString(gText);
                }
                else
                { 
                    _RecipeGoalText = new LocaleString("Complete the recipe in [[move_count]] moves!");
                }
                text = _RecipeGoalText.GetLocalizedString();
                break;
            // Points and other goal types use the separator-formatted value; non-timed levels keep
            // _PointsGoalText, set at the top.
            default:
            {
                string tempVal = goalValueToString(value);             
                if (type1 == EditorTimerType.TIMER_TIME)
                {
                    text = _TimerGoalText.GetLocalizedString();
                    text = text.Replace("[[points]]", tempVal);
                }
                else
                {
                    text = text.Replace("[[points]]", tempVal);
                }
                break;
            }
        }

        // In timed templates this token holds the seconds, since the same moves argument fills it.
        text = text.Replace("[[move_count]]", moves.ToString());
        return text;
    }

    /// <summary>
    /// Inserts thousands separators by digit count, e.g. 1234 gives "1,234" and 12345 gives
    /// "12,345"; values with fewer than 4 or more than 7 characters are returned unchanged.
    /// </summary>
    public string goalValueToString (int value)
    {
        string tempVal = value.ToString();
        switch (tempVal.Length)
        {
            case 4:
                tempVal = tempVal.Insert(1, ",");
                break;
            case 5:
                tempVal = tempVal.Insert(2, ",");
                break;
            case 6:
                tempVal = tempVal.Insert(3, ",");
                tempVal = tempVal.Insert(1, ",");
                break;
            case 7:
                tempVal = tempVal.Insert(4, ",");
                tempVal = tempVal.Insert(2, ",");
                break;
            default:
                break;
        }
        return tempVal;
    }
    #endregion
	
	/// <summary>
	/// Writes the PlayerPrefs record that PairDataReady checks: "1@" plus the server time when
	/// minimized, "0" otherwise.
	/// </summary>
	public void GameMinimized(bool state)
	{
		if(state == true)
		{
			PlayerPrefs.SetString(GANE_MINIMIZED,"1"+"@"+ServerTime.pCurrentTime.ToString ());
		}
		else
		{
			PlayerPrefs.SetString(GANE_MINIMIZED,"0");
		}
	}

    /// <summary>
    /// Progress record serialized to XML under _PairDataKey; level numbers here are 1-based, and 0
    /// means nothing played yet.
    /// </summary>
    [Serializable]
    public class EMSaveData
    {
        public int _LastUnlockedLevel = 0;
        public int _LastPlayedLevel = 0;
    }
}
