/*
 * Manages the game screen's pop-up windows, banners and tutorial overlays from one singleton
 * component. Each Show method instantiates its prefab as a child of this object and keeps it in
 * its own field, so a second call returns early while that window exists. Most windows slide in
 * with two chained iTween moves: from y 1136 down past the rest point to y -40, then back up to 0.
 * The matching Close method destroys the window, sometimes after a reverse slide, and then calls
 * CloseDialog. Stage tutorials pair ShowStageTargetBanner, which starts a training step once per
 * stage and records it in PlayerPrefs, with CheckNextTrainingStep, which advances the shared
 * magicStepIndex. Update counts frames to dismiss the stage target and splash-time banners on its
 * own.
 */
using UnityEngine;
using System;

/// <summary>
/// Meant to sit on one scene object. Windows are parented under its transform, so their local
/// positions and depths are relative to it. GetInstance returns whichever instance last ran Start.
/// </summary>
public class MessageWindow : MonoBehaviour {
	
	/// <summary>
	/// Prefabs assigned in the Inspector. A Show method instantiates one of them, for example
	/// ShowWarning uses warningWindowPrefab. A Show call whose prefab is unassigned throws at
	/// Instantiate. So does one whose prefab lacks the named child objects that method looks up.
	/// </summary>
	public	GameObject messageWindowPrefab;
	public	GameObject warningWindowPrefab;
	public	GameObject purchaseDiamondsWindowPrefab;
	public	GameObject purchaseCoinsWindowPrefab;
	public	GameObject lifePurchaseWindowPrefab;
	public	GameObject stageFailedWindowPrefab;
	public	GameObject friendAppRequestWindowPrefab;
	public	GameObject settingWindowPrefab;
	public	GameObject crossPromitionWindowPrefab;
	public	GameObject miikWindowPrefab;
	public	GameObject dailySpinWindowPrefab;
	public	GameObject limitOfferWindowPrefab;
	public	GameObject stageTargetBannerPrefab;
	public	GameObject splashTimeBannerPrefab;
	public	GameObject pauseWindowPrefab;
	public	GameObject reviewWindowPrefab;
	public	GameObject purchaseBoosterWindowPrefab;
	public	GameObject trainingBoosterPrefab;
	public	GameObject boostPurchasePrefab;
	public	GameObject emailWindowPrefab;
	public	GameObject firstPurchaseWindowPrefab;
	public	GameObject fMessageWindowPrefab;
	public	GameObject trainingWindowPrefab;
	public  GameObject trainingWindowExPrefab;
	public	GameObject trainingImageWindowExPrefab;
	public	GameObject boostUnlockMessagePrefab;
	public	GameObject boostTrainingPrefab;
	public	GameObject bossStageSelectorWindowPrefab;
	public	GameObject touchToUseWindowPrefab;
	public  GameObject OutMovesWindowPrefab;
	public  GameObject dailyBonusWindowPrefab;
	public  GameObject bonusFlashWindowPrefab;
	public  GameObject firstPurchaseFlashWindowPrefab;
	public  GameObject christmasPurchaseWindowPrefab;
	public  GameObject christmasPurchaseFlashWindowPrefab;
	public  GameObject buyBoosterWindowPrefab;

	/// <summary>
	/// Live window instances, one field per window kind. A non-null field means that window
	/// currently exists, and its Show method returns early. The matching Close method destroys the
	/// object and sets the field back to null so the window can open again. _dialog is animated out
	/// and destroyed only by CloseDialog and its two callbacks, and ShowWarning and ShowMessage
	/// destroy it at once.
	/// </summary>
	GameObject _dialog;
	GameObject _diamondPurchaseWindow;
	GameObject _coinsPurchaseWindow;
	GameObject _lifePurchaseWindow;

	GameObject _stageFailedWindow;
	GameObject _stagePlayDialog;
	GameObject _friendAppRequestWindow;
	GameObject _backupDialog;
	GameObject _settingWindow;
	GameObject _crossPromotionWindow;
	GameObject _miikWindow;
	GameObject _dailySpinWindow;
	GameObject _LimitOfferWindow;
	GameObject _stageTargetBanner;
	GameObject _splashTimeBannerObject;
	GameObject _pauseWindow;
	GameObject _reviewWindow;
	GameObject _boostPurchaseWindow;
	GameObject _purchaseBoosterWindow;
	GameObject _trainingBoosterWindow;
	GameObject _emailWindow;
	GameObject _firstPurchaseWindow;
	GameObject _fMessageWindow;
	GameObject _trainingWindow;
	GameObject _boostUnlockMessageWindow;
	GameObject _boostTrainingWindow;
	GameObject _bossStageSelectorWindow;
	GameObject _touchToUseWindow;
	GameObject _outMovesWindow;
	GameObject _dailyBonusWindow;
	GameObject _bonusFlashWindow;
	GameObject _firstPurchaseFlashWindow;
	GameObject _christmasPurchaseWindow;
	GameObject _christmasPurchaseFlashWindow;
	GameObject _buyBoosterWindow;

	/// <summary>
	/// Local z depths for each window kind, ranging from -54 to -85. Each value is used for the
	/// start position and for every tween target of its window, so a window keeps its depth while
	/// sliding. Several kinds share a value; -56 is used by the review, pause, email,
	/// first-purchase, Facebook message and Christmas purchase windows.
	/// </summary>
	const int MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE = -58;
	const int MESSAGE_WINDOW_Z_ORDER = -60;
	const int MESSAGE_WINDOW_Z_SETTING_WINDOW = -80;
	const int MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW = -80;
	const int MESSAGE_WINDOW_Z_ORDER_1 = -56;
	const int MESSAGE_WINDOW_Z_ORDER_STAGE_FAILED = -57;
	const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_BOOSTER = -79;
	const int MESSAGE_WINDOW_Z_ORDER_8 = -85;
	const int MESSAGE_WINDOW_Z_ORDER_9 = -59;
	const int MESSAGE_WINDOW_Z_ORDER_WARNING_WINDOW = -85;
	const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_LIFE = -70;
	const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_CORNS = -69;
	const int MESSAGE_WINDOW_Z_ORDER_EMAIL = -56;
	const int MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE = -56;
	const int MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE = -56;
	const int MESSAGE_WINDOW_Z_ORDER_WARNING = -85;
	const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS = -66;
	const int MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS = -70;
	const int MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK = -68;
	const int MESSAGE_WINDOW_Z_ORDER_BOOST_TRAINING = -61;
	const int MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR = -55;
	const int MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE = -54;
	const int MESSAGE_WINDOW_Z_ORDER_OUT_MOVES = -58;
	const int MESSAGE_WINDOW_Z_ORDER_TRAINING = -66;
	const int MESSAGE_WINDOW_Z_DAILY_BONUS = -62;
	const int MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH = -73;
	const int MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH = -73;

	const int MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE = -56;
	const int MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH = -73;
	const int MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER = -72;
	
	/// <summary>
	/// Public texts that callers can pass into windows, for example as the message argument of
	/// ShowBoostUnlockWindow or ShowTrainingBanner.
	/// </summary>
	public const string MESSAGE_UNLOCK_BOOSTER_1 = "新道具解锁：魔棒。帮助你清除一个方块。";
	public const string MESSAGE_UNLOCK_BOOSTER_2 = "新道具解锁：收割机。帮助你清除一行方块。";
	public const string MESSAGE_UNLOCK_BOOSTER_3 = "新道具解锁：五彩箭。帮助你清除同色的所有方块。";
	public const string MESSAGE_UNLOCK_BOOSTER_4 = "新道具解锁：火箭。帮助你清除一列方块。。";
	public const string MESSAGE_UNLOCK_BOOSTER_5 = "新道具解锁：+3步。当前关卡的步数+3。";
	
	public const string MESSAGE_BUY_BOOSTER_1 = "当前关卡额外增加5步";
	public const string MESSAGE_BUY_BOOSTER_2 = "花费600金币购买3个魔棒道具";
	public const string MESSAGE_BUY_BOOSTER_3 = "消除方块的时候周围方块收集数x2";
	public const string MESSAGE_BUY_BOOSTER_4 = "Reserved";

	// Text string.
	public	const string MESSAGE_QUIT_LEVEL  = "放弃本局，你将会失去当前生命，确认？";
	public	const string MESSAGE_QUIT_GAME  = "确定退出游戏吗？";
	public	const string MESSAGE_ALL_LEVELS_CLEAR  = "恭喜，你已经完成所有关卡，新的关卡即将到来！";
	
	public	const string MESSAGE_TRAINING_BOOSTER_1  = "点击一个方块来收集它";
	public	const string MESSAGE_TRAINING_BOOSTER_2  = "点击一个方块来收集那一行";
	public	const string MESSAGE_TRAINING_BOOSTER_3  = "点击一个方块来收集所有同色的那些方块";
	public	const string MESSAGE_TRAINING_BOOSTER_4  = "点击一个方块来收集那一列";
	
	public	const string MESSAGE_TRAINING_BOOSTER_EX_1  = "点击新道具“魔棒”来使用";
	public	const string MESSAGE_TRAINING_BOOSTER_EX_2  = "点击新道具“收割机”来使用";
	public	const string MESSAGE_TRAINING_BOOSTER_EX_3  = "点击新道具“五彩箭”来使用";
	public	const string MESSAGE_TRAINING_BOOSTER_EX_4  = "点击新道具“火箭”来使用";
	
	public	const string MESSAGE_SHARE_REWARD  = "Share succeed. You lives refilled now. Have FUN!";
	public  const string MESSAGE_PROCESSING_PREVIOUS_REQUEST  = "正在处理上一次购买请求，请稍候！";
	public  const string MESSAGE_PURCHASE_RESTORE_FAILED  = "恢复失败，请重试！";
	public  const string MESSAGE_PURCHASE_FAILED  = "购买失败，请重试！";
	public  const string MESSAGE_PURCHASE_SUCCEED  = "购买成功，祝游戏愉快！";
	public  const string MESSAGE_PURCHASE_LIMIT_OFFER_SUCCEED  = "购买成功，所有道具已添加到游戏中，感谢购买！";
	public  const string MESSAGE_LIFE_REFILLED  = "生命已充满，祝游戏愉快！";
	public  const string MESSAGE_LIFE_FULL_NONEED_REFILL = "你的生命值是满的，不需要再充值。";
	public  const string MESSAGE_LIFE_EXPANDED  = "生命已扩充并充满，祝游戏愉快！";
	public	const string MESSAGE_LIFE_FULL  = "充满";
	public	const string MESSAGE_BUY_COINS_SUCCEED  = "银币兑换成功，感谢购买！";

	/// <summary>
	/// Holds the single warning or plain message window. ShowWarning and ShowMessage replace it,
	/// Hide destroys it, and IsMessageWindowOn reports whether it exists. The other windows live in
	/// their own fields and are not touched by Hide.
	/// </summary>
	GameObject _window;
	GameObject _purchaseWindow;
	/// <summary>
	/// Static reference set in Start. It is shared by every caller of GetInstance.
	/// </summary>
	private static MessageWindow _instance;

	int bonus;
	/// <summary>
	/// Window type code read back through Type. ShowWarning stores MESSAGE_WINDOW_WARNING and
	/// ShowMessage stores the caller's code. The friend request, stage failed, life, diamond and
	/// coin windows all store MESSAGE_WINDOW_PRUCHASE_CORNS (4), so Type alone does not tell those
	/// five apart.
	/// </summary>
	int _type;
	/// <summary>
	/// Codes for _type. ShowMessage stores whatever code it is given, so a caller picks one of
	/// these to let later readers of Type know what the window was for.
	/// </summary>
	public const int MESSAGE_WINDOW_NEW_GAME_CONFIRM = 1;
	public const int MESSAGE_WINDOW_BUY_CORNS_CONFIRM = 2;
	public const int MESSAGE_WINDOW_WARNING = 3;
	public const int MESSAGE_WINDOW_PRUCHASE_CORNS = 4;
	public const int MESSAGE_WINDOW_PURCHASE_IN_GAME = 5;
	public const int MESSAGE_WINDOW_CUSTOMER_REVIEW = 6;
	public const int MESSAGE_WINDOW_EXIT_GAME_CONFIRM = 7;
	public const int MESSAGE_WINDOW_QUIT_GAME = 8;
	public const int MESSAGE_WINDOW_GIVE_UP_GAME = 9;
	public const int MESSAGE_WINDOW_FACEBOOK_LOGIN = 10;

	/// <summary>
	/// Duration in seconds of each tween leg. A full slide-in or slide-out has two legs, so it
	/// takes 0.4 s before the final callback runs.
	/// </summary>
	float tweenTime = 0.2f;

	/// <summary>
	/// Overshoot distance for the bounce. Windows slide to y -40 before settling at 0, and closing
	/// windows first dip to -40 before rising out of view.
	/// </summary>
	float boundValue = 40.0f;

	/// <summary>
	/// Boost index from the last ShowBoostPurchaseWindow call, exposed through BackBoostIndex. It
	/// starts at 1 before any call.
	/// </summary>
	int _backBoostIndex = 1;

	/// <summary>
	/// Splash-time banner countdown. OnSplashTimeBannerInComplete2 turns it on and zeroes the
	/// index, and Update increments the index each frame until it closes the banner.
	/// </summary>
	bool _splashTimeBanner;
	int _splashTimeBannerIndex;
	/// <summary>
	/// Final y of the last training banner, after the +20 shift and the optional +42 ad shift. It
	/// is written by all three training banner methods.
	/// </summary>
	int trainingTargetPos;

	/// <summary>
	/// Tutorial step for the current stage. ShowStageTargetBanner sets it to 1 when it starts an
	/// interactive training. CheckNextTrainingStep matches it together with the stage number and
	/// then advances it, so each step runs at most once.
	/// </summary>
	int magicStepIndex;
	
	/// <summary>
	/// Keeps the timed argument of the last training banner call.
	/// </summary>
	bool _timedFlag;

	/// <summary>
	/// Set when a training banner opens and cleared by CloseTrainingBanner. CloseTrainingBanner
	/// returns early while it is false, so a repeated close of the same banner does nothing.
	/// </summary>
	bool _trainingBannerShow;
	
	/// <summary>
	/// Image codes for ShowImageTrainingBannerEx, each selecting one sprite name in its switch. A
	/// code with no case leaves the icon sprite the prefab already has.
	/// </summary>
	const int TRAING_IMAGE_FLOWER = 1;
	const int TRAING_IMAGE_EGG = 2;
	const int TRAING_IMAGE_ENEMY = 3;
	const int TRAING_IMAGE_KEY = 4;
	const int TRAING_IMAGE_BUG = 5;
	const int TRAING_IMAGE_TRAPPED = 6;
	const int TRAING_IMAGE_TRAPPED_IN_MUD = 7;
	const int TRAING_IMAGE_FIX_BORDER = 8;
	const int TRAING_IMAGE_BEANS = 9;
	const int TRAING_IMAGE_COLOR_MUSK = 10;
	const int TRAING_IMAGE_MUSK = 11;
	const int TRAING_IMAGE_BORDER = 12;
	const int TRAING_IMAGE_SAND = 13;
	const int TRAING_IMAGE_HONEY = 14;
	const int TRAING_IMAGE_BUBBLE = 15;
	const int TRAING_IMAGE_BALL = 16;
	const int TRAING_IMAGE_PIGGY = 17;
	const int TRAING_IMAGE_SUPER_BLOCK = 18;
	const int TRAING_IMAGE_BOMB5 = 19;
	const int TRAING_IMAGE_SPREAD_ICE = 20;
	const int TRAING_IMAGE_CANDY_BOX = 21;
	const int TRAING_IMAGE_HAT = 22;
	const int TRAING_IMAGE_BALL_POT = 23;
	const int TRAING_IMAGE_EGGY = 24;
	const int TRAING_IMAGE_PUMPKIN = 25;
	const int TRAING_IMAGE_FOAM_FIX = 27;
	const int TRAING_IMAGE_CANDY_POT = 28;
	const int TRAING_IMAGE_WASHER = 29;
	const int TRAING_IMAGE_DIAMOND = 30;
	const int TRAING_IMAGE_FOAM_NORMAL = 31;
	const int TRAING_IMAGE_CHAIN = 32;
	const int TRAING_IMAGE_FOAM_1 = 33;
	const int TRAING_IMAGE_WINDMILL = 34;
	const int TRAING_IMAGE_UFO = 35;
	const int TRAING_IMAGE_MUSHROOM = 36;
	const int TRAING_IMAGE_EGGY_POT = 37;
	const int TRAING_IMAGE_BOWLING = 38;
	
	/// <summary>
	/// Stage target banner countdown. OnBannerInComplete2 sets _showBanner and zeroes _bannerIndex,
	/// and Update closes the banner once the count passes BANNER_FRAME_MAX.
	/// </summary>
	bool _showBanner;
	
	int _bannerIndex;
	
	/// <summary>
	/// Frames the stage target banner stays up after it settles. Update closes it when _bannerIndex
	/// reaches 121, which is about two seconds at 60 frames per second.
	/// </summary>
	public const int BANNER_FRAME_MAX = 120;
	
	/// <summary>
	/// True while the stage target banner's close tween runs. A second CloseStageTargetBanner call
	/// during those 0.4 s therefore cannot start another tween on the same object.
	/// </summary>
	bool _bannerClosing;
	
	/// <summary>
	/// PlayerPrefs key prefix with the stage number appended, giving keys such as
	/// StageTrainedRecordPrefix14.
	/// </summary>
	const string STAGE_TRAINED_RECORD_PREFIX = "StageTrainedRecordPrefix";
	
	/// <summary>
	/// True from ShowStageTargetBanner until the slide-in finishes. CloseStageTargetBanner refuses
	/// to run meanwhile, so a close cannot start on top of the entry tween.
	/// </summary>
	bool _showingStageTargetBanner;
	
	int _crossPromotionIndex;
	
	/// <summary>
	/// These decide what ConfirmFriendAppRequest does. LIFE adds a life through LifeManager,
	/// LIFE_CONFIRM sends a Facebook app request to the stored friend, and NONE only closes the
	/// window.
	/// </summary>
	public const int FRIEND_APP_REQUEST_TYPE_NONE = 0;
	public const int FRIEND_APP_REQUEST_TYPE_LIFE = 1;
	public const int FRIEND_APP_REQUEST_TYPE_LIFE_CONFIRM = 2;
	
	int friendAppRequestType;
	
	string friendId;
	/// <summary>
	/// Message shown in the friend request window. A non-null message replaces it, so a call with a
	/// null message shows the previous one, or null before any message was given.
	/// </summary>
	string appRequestMessage = null;
	
	/// <summary>
	/// Base y for the diamond window's overshoot target. With 0 the target is -40, the same as
	/// every other window.
	/// </summary>
	public const int PURCHASE_DIAMOND_POS_Y = 0;
	int purchaseBoosterIndex = 1;

	/// <summary>
	/// bonusType codes for ShowBonusFlashWindow. Each picks an icon sprite and an explicit icon
	/// scale.
	/// </summary>
	public const int BONUS_TYPE_COINS = 1;
	public const int BONUS_TYPE_DIAMOND = 2;
	public const int BONUS_TYPE_PROP1 = 3;
	public const int BONUS_TYPE_PROP2 = 4;
	public const int BONUS_TYPE_PROP3 = 5;
	public const int BONUS_TYPE_PROP4 = 6;
	public const int BONUS_TYPE_LIFE = 7;
	
	/// <summary>
	/// The singleton is set in Start, so GetInstance returns null to any code that runs earlier,
	/// such as another object's Awake. A second MessageWindow would take over the reference when
	/// its own Start runs.
	/// </summary>
	void Start () {

		_instance = this;

	}

	/// <summary>
	/// Runs the two frame countdowns. Each flag is cleared before its close call, so the close is
	/// requested once even though Update keeps running. The stage target banner closes on the 121st
	/// frame after settling and the splash-time banner on the 61st.
	/// </summary>
	void Update () {

		if (_showBanner) {

			_bannerIndex ++;
			
			if (_bannerIndex > MessageWindow.BANNER_FRAME_MAX) {
				_showBanner =false;
				CloseStageTargetBanner();
			}

		}

		if (_splashTimeBanner) {
			_splashTimeBannerIndex ++;
			// A fixed 60, with no constant. The banner is closed on the 61st frame after it has
			// settled.
			if (_splashTimeBannerIndex > 60) {
				_splashTimeBanner = false;
				CloseSplashTimeBanner();
			}
		}

	}
	
	public static MessageWindow GetInstance () {
		return _instance;
	}

	/// <summary>
	/// Replaces any current message window with the warning prefab and sets its Message-Label text.
	/// Unlike most windows it appears at once at y 0 with no tween, and it also destroys any
	/// _dialog immediately rather than through the CloseDialog animation. The prefab needs a direct
	/// child named Message-Label with a UILabel, or the Find and GetComponent chain throws.
	/// </summary>
	public void ShowWarning (string message) {
		
		Hide ();
		
		if (_dialog != null) {
			Destroy (_dialog);
			_dialog = null;
		}
		
		_window = Instantiate(warningWindowPrefab) as GameObject;
		_window.transform.parent = gameObject.transform;
		_window.transform.localScale = new Vector3(1,1,1);
		
		_window.transform.localPosition = new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_WARNING);
		
		UILabel labelMsg = _window.transform.Find ("Message-Label").GetComponent (typeof (UILabel)) as UILabel;
		
		labelMsg.text = message;
		
		_type = MESSAGE_WINDOW_WARNING;
	}
	
	/// <summary>
	/// Same flow as ShowWarning but built from messageWindowPrefab, and it stores the caller's type
	/// code for Type. It uses the warning depth (-85) and appears without a tween.
	/// </summary>
	public void ShowMessage (string title, string message, int type) {
		
		Hide ();
		
		if (_dialog != null) {
			Destroy (_dialog);
			_dialog = null;
		}

		_window = Instantiate(messageWindowPrefab) as GameObject;
		_window.transform.parent = gameObject.transform;
		_window.transform.localScale = new Vector3(1,1,1);
				
		_window.transform.localPosition = new Vector3(0, 0, MESSAGE_WINDOW_Z_ORDER_WARNING);
		
		UILabel labelMsg = _window.transform.Find ("Message-Label").GetComponent (typeof (UILabel)) as UILabel;

		labelMsg.text = message;
		
		_type = type;
	}

	/// <summary>
	/// Animates _dialog out in three steps: dip to y -40 at z -8, rise to y 1136 in OnOutComplete1,
	/// then destroy in OnOutComplete2. Every Close method below calls it after removing its own
	/// window, and when _dialog is null it does nothing.
	/// </summary>
	public void CloseDialog () {

		if (_dialog != null) {

			// iTween calls onComplete by method name on onCompleteTarget. These private callbacks
			// are therefore reached only through the strings, and renaming one without its string
			// silently stops the chain.
			iTween.MoveTo (_dialog,iTween.Hash("position",new Vector3(0,-boundValue, -8),"time",tweenTime,"islocal",true,"onComplete","OnOutComplete1","onCompleteTarget",this.gameObject));
		}
		

	}
	private void OnOutComplete1(){

		Debug.Log ("OnOutComplete1 enter");
		
		iTween.MoveTo (_dialog,iTween.Hash("position",new Vector3(0,1136, -8),"time",tweenTime,"islocal",true,"onComplete","OnOutComplete2","onCompleteTarget",this.gameObject));

	} 
	/// <summary>
	/// The null check covers _dialog being destroyed during the 0.4 s of tweening, for example by
	/// ShowWarning or ShowMessage.
	/// </summary>
	private void OnOutComplete2(){
		Debug.Log ("OnOutComplete2 enter");
		
		if (_dialog != null) {
			Debug.Log ("OnOutComplete2 destroy dialog");
			Destroy (_dialog);
			_dialog = null;
		}
	}


	/// <summary>
	/// Plays the sound and reverses the entry: dip to -40, rise to y 1400, then destroy in
	/// OnCloseBoostPurchaseWindowComplete2. The field stays set until that last callback, so a
	/// ShowBoostPurchaseWindow call during the close returns without opening a new window.
	/// </summary>
	public void CloseBoostPurchaseWindow() {

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_boostPurchaseWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE),"time",tweenTime,"islocal",true,"onComplete","OnCloseBoostPurchaseWindowComplete1","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCloseBoostPurchaseWindowComplete1() {
		
		iTween.MoveTo (_boostPurchaseWindow,iTween.Hash("position",new Vector3(0,1400, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE),"time",tweenTime,"islocal",true,"onComplete","OnCloseBoostPurchaseWindowComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCloseBoostPurchaseWindowComplete2() {

		if (_boostPurchaseWindow != null) {
			Destroy (_boostPurchaseWindow);
			_boostPurchaseWindow = null;
		}
		
		CloseDialog ();
	}

	public int BackBoostIndex {
		get { return _backBoostIndex; }
	}

	/// <summary>
	/// Opens the boost purchase window with the icon and price of the given boost. The window
	/// starts at y 1136, slides to -40, and OnBoostPurchaseWindowInComplete1 then moves it to 0.
	/// </summary>
	public void ShowBoostPurchaseWindow (int boostIndex) {
		
		if (_boostPurchaseWindow != null) {
			return;
		}
		
		Hide ();

		// Stored before the window is built, so BackBoostIndex already returns the new index while
		// the window slides in.
		_backBoostIndex = boostIndex;

		_boostPurchaseWindow = Instantiate(boostPurchasePrefab) as GameObject;
		_boostPurchaseWindow.transform.parent = this.gameObject.transform;
		_boostPurchaseWindow.transform.localScale = new Vector3(1,1,1);
		
		_boostPurchaseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE);
		
		// Both children are looked up directly under the prefab root. If either is missing, the
		// following GetComponent call throws.
		UISprite boostIcon = _boostPurchaseWindow.transform.Find ("boostIcon").GetComponent (typeof (UISprite)) as UISprite;
		UILabel priceLable = _boostPurchaseWindow.transform.Find ("price-Label").GetComponent (typeof (UILabel)) as UILabel;
		
		// Prices by index: 1 and 5 show 15, 2 and 4 show 24, and 3 shows 36. Any other index still
		// opens the window with the prefab's default icon and price text, and BackBoostIndex
		// returns that index.
		switch (boostIndex) {
			case 1:
				boostIcon.spriteName = "PropItem1";
				priceLable.text = "15";
			break;
			
			case 2:
				boostIcon.spriteName = "PropItem2";
				priceLable.text = "24";
			break;

			case 3:
				boostIcon.spriteName = "PropItem3";
				priceLable.text = "36";
			break;
			
			case 4:
				boostIcon.spriteName = "PropItem4";
				priceLable.text = "24";
			break;

			case 5:
				boostIcon.spriteName = "PropItem5";
				priceLable.text = "15";
			break;
		}

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_boostPurchaseWindow,iTween.Hash("position", new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE),"time",tweenTime,"islocal",true,"onComplete","OnBoostPurchaseWindowInComplete1","onCompleteTarget",this.gameObject));
	}

	private void OnBoostPurchaseWindowInComplete1() {
		
		iTween.MoveTo (_boostPurchaseWindow,iTween.Hash("position", new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_BOOST_PURCHASE),"time",tweenTime,"islocal",true,"onComplete","OnBoostPurchaseWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnBoostPurchaseWindowInComplete2() {
		
	}

	/// <summary>
	/// Exit mirrors the boost purchase window: dip, rise to y 1400, then destroy in
	/// OnCloseReviewWindowComplete2, followed by CloseDialog.
	/// </summary>
	public void CloseReviewWindow() {

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_reviewWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnCloseReviewWindowComplete1","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCloseReviewWindowComplete1() {
		
		iTween.MoveTo (_reviewWindow,iTween.Hash("position",new Vector3(0,1400, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnCloseReviewWindowComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCloseReviewWindowComplete2() {

		if (_reviewWindow != null) {
			Destroy (_reviewWindow);
			_reviewWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Slides the review window in from y 1136. Besides direct callers, OnCloseBannerComplete2
	/// opens it after a stage target banner on stages that meet its rule.
	/// </summary>
	public void ShowReviewWindow () {
		
		if (_reviewWindow != null) {
			return;
		}
		
		Hide ();
		
		_reviewWindow = Instantiate(reviewWindowPrefab) as GameObject;
		_reviewWindow.transform.parent = this.gameObject.transform;
		_reviewWindow.transform.localScale = new Vector3(1,1,1);
		
		_reviewWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_1);

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_reviewWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_1), "time", tweenTime, "islocal", true,"onComplete","OnReviewWindowInComplete1","onCompleteTarget",this.gameObject));
	}

	private void OnReviewWindowInComplete1() {
		
		Debug.Log ("OnOutComplete1 enter");
		
		// The second leg ends at z -60 (MESSAGE_WINDOW_Z_ORDER), while the first leg and the close
		// tweens use -56. The window therefore settles slightly deeper than it entered.
		iTween.MoveTo (_reviewWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER),"time",tweenTime,"islocal",true,"onComplete","OnReviewWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnReviewWindowInComplete2() {
		
	}

	/// <summary>
	/// Destroys the pause window at once, with no exit tween, then calls CloseDialog and resumes
	/// the game. GameResume is called even when no pause window was open.
	/// </summary>
	public void ClosePauseWindow() {

		if (_pauseWindow != null) {
			Destroy (_pauseWindow);
			_pauseWindow = null;
		}

		CloseDialog ();
		GameEngine.GetInstance().GameResume();

	}
	
	private void OnClosePauseWindowComplete1() {

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_pauseWindow,iTween.Hash("position",new Vector3(0,1400, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnClosePauseWindowComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnClosePauseWindowComplete2() {
		
		if (_pauseWindow != null) {
			Destroy (_pauseWindow);
			_pauseWindow = null;
		}

		CloseDialog ();
		GameEngine.GetInstance().GameResume();

	}
	
	/// <summary>
	/// Pauses the game before the window is built, so the game stays paused through the slide-in. A
	/// second call while the window exists returns before pausing again. ClosePauseWindow is the
	/// call that resumes.
	/// </summary>
	public void ShowPauseWindow () {
		
		if (_pauseWindow != null) {
			return;
		}
		
		Hide ();

		GameEngine.GetInstance().GamePause();

		_pauseWindow = Instantiate(pauseWindowPrefab) as GameObject;
		_pauseWindow.transform.parent = this.gameObject.transform;
		_pauseWindow.transform.localScale = new Vector3(1,1,1);
		
		_pauseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_1);
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_pauseWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnPauseWindowInComplete1","onCompleteTarget",this.gameObject));
	}

	private void OnPauseWindowInComplete1() {
		
		iTween.MoveTo (_pauseWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnPauseWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}

	private void OnPauseWindowInComplete2() {

	}
	
	/// <summary>
	/// Normally started by Update 61 frames after the banner settles. The exit dips, rises to 1400
	/// and destroys the banner. Only then does OnCloseSplashTimeBannerComplete2 call
	/// NotifySplashTimeStart, so GameEngine hears about splash time about 0.4 s after this call.
	/// </summary>
	public void CloseSplashTimeBanner() {

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_splashTimeBannerObject,iTween.Hash("position",new Vector3(0,-boundValue,MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnCloseSplashTimeBannerComplete1","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCloseSplashTimeBannerComplete1() {
		
		iTween.MoveTo (_splashTimeBannerObject,iTween.Hash("position",new Vector3(0,1400, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnCloseSplashTimeBannerComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCloseSplashTimeBannerComplete2() {
		
		if (_splashTimeBannerObject != null) {
			Destroy (_splashTimeBannerObject);
			_splashTimeBannerObject = null;
		}
		
		CloseDialog ();

		GameEngine.GetInstance().NotifySplashTimeStart();
		
	}
	
	
	/// <summary>
	/// The countdown does not start here but in OnSplashTimeBannerInComplete2, after both entry
	/// legs. The banner therefore rests for the full 61 frames.
	/// </summary>
	public void ShowSplashTimeBanner () {
		
		if (_splashTimeBannerObject != null) {
			return;
		}
		
		Hide();
		
		_splashTimeBannerObject = Instantiate(splashTimeBannerPrefab) as GameObject;
		_splashTimeBannerObject.transform.parent = gameObject.transform;
		_splashTimeBannerObject.transform.localScale = new Vector3(1,1,1);
		
		_splashTimeBannerObject.transform.localPosition = new Vector3(0,1136,MESSAGE_WINDOW_Z_ORDER_1);

		MusicManager.GetInstance().PlaySE(46, 100, 4);
		
		iTween.MoveTo (_splashTimeBannerObject,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnSplashTimeBannerInComplete1","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnSplashTimeBannerInComplete1() {
		
		// This second leg moves z from -56 to -60, and the close tweens bring it back to -56.
		iTween.MoveTo (_splashTimeBannerObject,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER),"time",tweenTime,"islocal",true,"onComplete","OnSplashTimeBannerInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnSplashTimeBannerInComplete2() {
		
		_splashTimeBanner = true;
		_splashTimeBannerIndex = 0;
		
	}
	
	/// <summary>
	/// True for all three training banner kinds, since they share _trainingWindow.
	/// </summary>
	public bool IsShowTrainingBanner () {
		return _trainingWindow != null;
	}
	
	/// <summary>
	/// Shows the plain text training banner from trainingWindowExPrefab at the given offset. It
	/// returns without effect if any training banner is already up, so the previous one must be
	/// closed first. There is no slide animation; the banner appears directly at (targetX, targetY)
	/// after the shifts below.
	/// </summary>
	public void ShowTrainingBannerEx(String text, bool timed, int targetX, int targetY) {

		if (_trainingWindow != null) {
			return;
		}

		_trainingBannerShow = true;
			
		Hide();
		
		Debug.Log("ShowTrainingBannerEx  enter");
		
		_timedFlag = timed;
		
		// Every training banner is shifted up by 20. An untimed banner shown while an ad will
		// display gets another 42. For example, targetY -50 ends at y -30 without the ad and at y
		// 12 with it.
		targetY += 20;
		
		trainingTargetPos = targetY;
		
		if (!timed && AdBannerManager.WillDisplayAD()) {
			trainingTargetPos += 42;
			targetY += 42;
		}
		
		_trainingWindow = Instantiate(trainingWindowExPrefab) as GameObject;
		_trainingWindow.transform.parent = gameObject.transform;
		_trainingWindow.transform.localScale = new Vector3(1,1,1);
		
		// This y of 1136 is replaced at the end of the method, in the same frame, so the banner
		// simply appears at its target position.
		_trainingWindow.transform.localPosition = new Vector3(0,1136,MESSAGE_WINDOW_Z_ORDER_TRAINING);
		
		UILabel labelMsg = _trainingWindow.transform.Find ("message").GetComponent (typeof (UILabel)) as UILabel;
		
		labelMsg.text = text;
		
		_trainingWindow.transform.localPosition =new Vector3(targetX, targetY,MESSAGE_WINDOW_Z_ORDER_TRAINING);

	}
	
	/// <summary>
	/// Same early return and position rules as ShowTrainingBannerEx, plus an icon chosen by
	/// imageType. MakePixelPerfect runs after the sprite is set, so the icon takes the new sprite's
	/// pixel size rather than the prefab's scale.
	/// </summary>
	public void ShowImageTrainingBannerEx(String text, bool timed, int targetX, int targetY, int imageType) {

		if (_trainingWindow != null) {
			return;
		}

		_trainingBannerShow = true;
			
		Hide();
		
		Debug.Log("ShowImageTrainingBannerEx  enter");
		
		_timedFlag = timed;
		
		targetY += 20;
		
		trainingTargetPos = targetY;
		
		if (!timed && AdBannerManager.WillDisplayAD()) {
			trainingTargetPos += 42;
			targetY += 42;
		}
		
		_trainingWindow = Instantiate(trainingImageWindowExPrefab) as GameObject;
		_trainingWindow.transform.parent = gameObject.transform;
		_trainingWindow.transform.localScale = new Vector3(1,1,1);
		
		_trainingWindow.transform.localPosition = new Vector3(0,1136,MESSAGE_WINDOW_Z_ORDER_TRAINING);
		
		UISprite iconImage = _trainingWindow.transform.Find ("icon").GetComponent (typeof (UISprite)) as UISprite;

		// Codes map to sprite names that do not always echo the constant's word. For example,
		// TRAING_IMAGE_KEY uses CubeDiamond and TRAING_IMAGE_BUBBLE uses CubeMud1, so check the
		// sprite here rather than going by the constant's name.
		switch (imageType) {

			case TRAING_IMAGE_FLOWER:
				iconImage.spriteName = "cubeFlower3";
			break;
			
			case TRAING_IMAGE_EGG:
				iconImage.spriteName = "cubeEgg4";
			break;

			case TRAING_IMAGE_ENEMY:
				iconImage.spriteName = "FruitE3";
			break;

			case TRAING_IMAGE_KEY:
				iconImage.spriteName = "CubeDiamond";
			break;

			case TRAING_IMAGE_BUG:
				iconImage.spriteName = "CubeBug";
			break;
			
			case TRAING_IMAGE_TRAPPED:
				iconImage.spriteName = "TrappedAll";
			break;

			case TRAING_IMAGE_TRAPPED_IN_MUD:
				iconImage.spriteName = "TrappedMudAll";
			break;
			
			case TRAING_IMAGE_FIX_BORDER:
				iconImage.spriteName = "CubeBlockBorderFix";
			break;

			case TRAING_IMAGE_BEANS:
				iconImage.spriteName = "cubePumpkin4";
			break;

			case TRAING_IMAGE_COLOR_MUSK:
				iconImage.spriteName = "CubeColorMusk";
			break;

			case TRAING_IMAGE_MUSK:
				iconImage.spriteName = "CubeMusk1";
			break;

			case TRAING_IMAGE_BORDER:
				iconImage.spriteName = "CubeBlockBorder1";
			break;

			case TRAING_IMAGE_SAND:
				iconImage.spriteName = "CubeSand2";
			break;
			
			case TRAING_IMAGE_HONEY:
				iconImage.spriteName = "CubeHoney";
			break;

			case TRAING_IMAGE_BUBBLE:
				iconImage.spriteName = "CubeMud1";
			break;

			case TRAING_IMAGE_BALL:
				iconImage.spriteName = "CubeBallGather";
			break;

			case TRAING_IMAGE_PIGGY:
				iconImage.spriteName = "CubePiggyGather";
			break;

			case TRAING_IMAGE_SUPER_BLOCK:
				iconImage.spriteName = "CubePowerSuper";
			break;

			case TRAING_IMAGE_BOMB5:
				iconImage.spriteName = "CubePowerBomb5";
			break;

			case TRAING_IMAGE_SPREAD_ICE:
				iconImage.spriteName = "CubeSpreadIce";
			break;

			case TRAING_IMAGE_CANDY_BOX:
				iconImage.spriteName = "CubeCandyBox1";
				break;


			case TRAING_IMAGE_HAT:
				iconImage.spriteName = "CubeHatAll";
				break;

			case TRAING_IMAGE_BALL_POT:
				iconImage.spriteName = "CubeBallSpot";
				break;

			case TRAING_IMAGE_EGGY:
				iconImage.spriteName = "CubeEggy-1";
				break;

			case TRAING_IMAGE_PUMPKIN:
				iconImage.spriteName = "cubePumpkin2";
				break;

			case TRAING_IMAGE_FOAM_FIX:
				iconImage.spriteName = "CubeFoam_Fix_3";
				break;

			case TRAING_IMAGE_CANDY_POT:
				iconImage.spriteName = "CubeCandyPot_1_3";
				break;
			
			case TRAING_IMAGE_WASHER:
				iconImage.spriteName = "CubeWasher";
				break;
			
			case TRAING_IMAGE_DIAMOND:
				iconImage.spriteName = "CubeDiamondTotalGather";
				break;

			case TRAING_IMAGE_FOAM_NORMAL:
				iconImage.spriteName = "CubeFoam_normal_1";
				break;

			case TRAING_IMAGE_CHAIN:
				iconImage.spriteName = "Chain1-3";
				break;

			case TRAING_IMAGE_FOAM_1:
				iconImage.spriteName = "CubeFoam_1_1";
				break;

			case TRAING_IMAGE_WINDMILL:
				iconImage.spriteName = "CubeWindmill-full";
				break;

			case TRAING_IMAGE_UFO:
				iconImage.spriteName = "CubeUFOGather";
				break;

			case TRAING_IMAGE_MUSHROOM:
				iconImage.spriteName = "CubeIce1-3";
				break;

			case TRAING_IMAGE_EGGY_POT:
				iconImage.spriteName = "CubeEggyPotTotal";
				break;

			case TRAING_IMAGE_BOWLING:
				iconImage.spriteName = "CubeBowling-Gather";
				break;

		}

		iconImage.MakePixelPerfect ();

		UILabel labelMsg = _trainingWindow.transform.Find ("message").GetComponent (typeof (UILabel)) as UILabel;
		
		labelMsg.text = text;
		
		_trainingWindow.transform.localPosition =new Vector3(targetX, targetY,MESSAGE_WINDOW_Z_ORDER_TRAINING);
		
	}
	/// <summary>
	/// Third banner variant, built from trainingWindowPrefab. ShowStageTargetBanner uses it for the
	/// first step of the interactive tutorials (stages 1 to 7, 14, 42, 68 and 121).
	/// CheckNextTrainingStep uses it for the extra interactive step of stages 4 and 121.
	/// </summary>
	public void ShowTrainingBanner(String text, bool timed, int targetX, int targetY) {

		if (_trainingWindow != null) {
			return;
		}

		_trainingBannerShow = true;
			
		Hide();

		targetY += 20;

		_timedFlag = timed;
		
		trainingTargetPos = targetY;
		
		if (!timed && AdBannerManager.WillDisplayAD()) {
			trainingTargetPos += 42;
			targetY += 42;
		}
		
		_trainingWindow = Instantiate(trainingWindowPrefab) as GameObject;
		_trainingWindow.transform.parent = gameObject.transform;
		_trainingWindow.transform.localScale = new Vector3(1,1,1);
		
		_trainingWindow.transform.localPosition = new Vector3(0,1136,MESSAGE_WINDOW_Z_ORDER_TRAINING);
		
		UILabel labelMsg = _trainingWindow.transform.Find ("message").GetComponent (typeof (UILabel)) as UILabel;
		
		labelMsg.text = text;
		
		_trainingWindow.transform.localPosition =new Vector3(targetX, targetY,MESSAGE_WINDOW_Z_ORDER_TRAINING);
		
	}
	
	/// <summary>
	/// Removes the training banner and restores the whole board with UnCoverAllCubes, since the
	/// interactive steps leave only a few positions uncovered through CoverCubesExceptPos. It then
	/// asks GameEngine through CheckTrainingPending whether more training follows. Both guards
	/// return before any of this, so GameEngine is notified only when a banner was really open.
	/// </summary>
	public void CloseTrainingBanner () {

		if (_trainingWindow == null) {
			return;
		}

		if (!_trainingBannerShow) {
			return;
		}

		_trainingBannerShow = false;

		if (_trainingWindow != null) {
			
			Destroy(_trainingWindow);
			_trainingWindow = null;
			
			GameEngine.GetInstance().UnCoverAllCubes();
		}
		CloseDialog();

		GameEngine.GetInstance().CheckTrainingPending();
	}

	public void CheckNextTrainingStepForStage4() {

	}

	public void CheckNextTrainingStepForStage3() {
		
	}

	/// <summary>
	/// Advances the stage tutorial by one step. Each block matches the current stage and
	/// magicStepIndex, shows the next banner and moves magicStepIndex on, so the same block cannot
	/// match again; the first match returns. Stages 4 and 121 take two calls: index 1 shows another
	/// interactive hint and index 2 the closing banner. A stage without a block, or an index no
	/// block expects, leaves everything unchanged.
	/// </summary>
	public void CheckNextTrainingStep() {
		
		
		// The banner methods return early while a training banner is still open, yet
		// magicStepIndex advances regardless. The previous banner must therefore already be
		// closed, for example by CloseTrainingBanner, when this runs.
		if (UserManager.GetInstance().Stage == 1 && magicStepIndex == 1) {
			
			Debug.Log("Check this line???");
			
			// Closing steps use a timed banner at offset (0, 0) and uncover the whole board, which
			// ends the restricted play of the first step.
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			magicStepIndex = 2;
			
			return;
		}
		
		if (UserManager.GetInstance().Stage == 2 && magicStepIndex == 1) {

			ShowTrainingBannerEx("干得好，你可以点击这个\"导弹\"来引爆它！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			magicStepIndex = 2;
			
			return;
		}
		
		if (UserManager.GetInstance().Stage == 3 && magicStepIndex == 1) {
			
			ShowTrainingBannerEx("干得好，你可以点击这个\"炸弹\"来引爆它！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			magicStepIndex = 2;
			
			return;
		}
		
		if (UserManager.GetInstance().Stage == 4 && magicStepIndex == 1) {

			// Stage 4's second step is still interactive. It is untimed, so the +42 ad shift can
			// apply, and the board is narrowed again with CoverCubesExceptPos instead of being
			// uncovered.
			ShowTrainingBanner("把这个\"超级立方体\"和其他方块交换，可以收集所有同色的方块！", false, 10, -130);

			magicStepIndex = 2;

			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,4,2,5});
			
			GameHint.GetInstance().Show (new int[] {2,4,2,5}, true);
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 4 && magicStepIndex == 2) {
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			magicStepIndex = 3;	
			
			return;
		}
		
		if (UserManager.GetInstance().Stage == 5 && magicStepIndex == 1) {
			
			ShowTrainingBannerEx("干得好，你可以点击这个\"炸药桶\"来引爆它！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			magicStepIndex = 2;	
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 6 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 7 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 14 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 27 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			// Stages 27, 211 and 251 use the image variant. Their codes (EGG 2, SAND 13, HONEY 14)
			// must keep a case in ShowImageTrainingBannerEx, or the icon keeps the prefab's
			// sprite.
			ShowImageTrainingBannerEx("很好！收集这些\"鸟\"和其他的目标任务来完成这个关卡！", true, 0, 0, TRAING_IMAGE_EGG);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 34 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 42 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 68 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 82 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 121 && magicStepIndex == 1) {
			
			ShowTrainingBanner("再消除一次，就可以收集它。注意：两次消除要连续，否则\"UFO\"会熄灭！", false, 80, -175);
			
			magicStepIndex = 2;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] { 2, 4, 2, 5, 1, 4 });
			GameHint.GetInstance().Show(new int[] { 2, 5, 2, 5 }, false);
			
			return;
		}
		
		if (UserManager.GetInstance().Stage == 121 && magicStepIndex == 2) {
			
			magicStepIndex = 3;
			
			ShowTrainingBannerEx("干得好，收集需要的目标来完成这个关卡！", true, 0, 0);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		}

		if (UserManager.GetInstance().Stage == 211 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowImageTrainingBannerEx("Great! Clear all the sand!", true, 0, 0, TRAING_IMAGE_SAND);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 251 && magicStepIndex == 1) {
			
			magicStepIndex = 2;
			
			ShowImageTrainingBannerEx("Great! Match related cubes to gather honey.", true, 0, 0, TRAING_IMAGE_HONEY);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			
			return;
		} 


	}
	
	public bool IsShowStargetTargetBanner () {
		return _stageTargetBanner != null;
	}
	
	/// <summary>
	/// Immediate close. It calls the last callback of the close chain directly, skipping the tween
	/// and all three guards of CloseStageTargetBanner. The follow-up work in that callback (review
	/// check, boost hint, StartupViewWindowMove) still runs, even when no banner exists.
	/// </summary>
	public void CloseStageTargetBannerIm() {
		OnCloseBannerComplete2 ();
	}

	/// <summary>
	/// Three guards: no banner, banner still sliding in, or a close already running. Past them,
	/// _bannerClosing is set before the tween starts, so repeated calls during the 0.4 s exit
	/// return at the third guard.
	/// </summary>
	public void CloseStageTargetBanner() {
		
		if (_stageTargetBanner == null) {
			return;
		}
		
		if (_showingStageTargetBanner) {
			return;
		}
		
		if (_bannerClosing) {
			return;
		}

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		_bannerClosing = true;
		
		iTween.MoveTo (_stageTargetBanner,iTween.Hash("position",new Vector3(0,-boundValue,MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnCloseBannerComplete1","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCloseBannerComplete1() {
		
		iTween.MoveTo (_stageTargetBanner,iTween.Hash("position",new Vector3(0,1400, MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnCloseBannerComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	/// <summary>
	/// Final step of the close chain. It clears _bannerClosing before the null check, so the flag
	/// is reset even when CloseStageTargetBannerIm arrives here with no banner.
	/// </summary>
	private void OnCloseBannerComplete2() {
		
		_bannerClosing = false;
		
		if (_stageTargetBanner != null) {
			Destroy (_stageTargetBanner);
			_stageTargetBanner = null;
		}
		CloseDialog ();
		
		// Review prompt rule: the stage is a multiple of 4, above 9, not 16, and the review reward
		// has not been given. Stage 12 passes, stage 16 is excluded by name, and stage 8 fails the
		// above-9 test. ShowReviewWindow itself returns if a review window is already open.
		if (UserManager.GetInstance().Stage % 4 == 0 && UserManager.GetInstance().Stage > 9 && UserManager.GetInstance().Stage != 16 && !UserRewardManager.GetInstance().ReviewRewarded) {
			ShowReviewWindow ();
		}

		// These two calls run after the possible review window, whatever the stage.
		GameBottomBannerView.GetInstance().CheckBoostHint();

		GameEngine.GetInstance().StartupViewWindowMove();
	}
	
	/// <summary>
	/// A missing key reads as the default 0, so a stage never marked counts as untrained. Only the
	/// value 1 counts as trained, so any other stored number also reads as untrained.
	/// </summary>
	public bool IsStageTrained (int stage) {
		int flag = PlayerPrefs.GetInt (STAGE_TRAINED_RECORD_PREFIX + stage.ToString(), 0);
		return flag == 1;
	}
	
	/// <summary>
	/// Save runs at once, so the flag is written to storage immediately instead of waiting for the
	/// application to quit normally.
	/// </summary>
	public void SetStageTrained (int stage) {
		
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + stage.ToString(), 1);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Clears only the listed stages. Flags set for other stages stay as they are.
	/// </summary>
	public void ResetStageTrainFlag () {
		
		// Writing 0 instead of deleting the key works because IsStageTrained accepts only 1. The
		// single Save at the end persists all of these writes together.
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "1", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "2", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "3", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "4", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "5", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "6", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "7", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "10", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "13", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "14", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "21", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "27", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "34", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "42", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "43", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "68", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "121", 0);
		PlayerPrefs.SetInt (STAGE_TRAINED_RECORD_PREFIX + "202", 0);
		PlayerPrefs.Save ();
	}
	
	/// <summary>
	/// Entry point when a stage starts. A stage with a tutorial that has not run yet gets a
	/// training banner instead of the target banner: the method marks the stage trained and returns
	/// without building the target banner. Interactive tutorials use an untimed ShowTrainingBanner
	/// with a restricted board and set magicStepIndex to 1 for CheckNextTrainingStep. Timed image
	/// banners leave the board uncovered and set no step.
	/// </summary>
	public void ShowStageTargetBanner () {

		// Each block tests the stage number together with the PlayerPrefs flag. Replaying stage 1
		// after its training was recorded skips this block and falls through to the target banner.
		if (UserManager.GetInstance().Stage == 1 && !IsStageTrained (1)) {
			
			ShowTrainingBanner ("基本玩法是：点击两个或者两个以上同色方块就可以消除！",false,-40,-50);
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,3,3,3,4,3,5});
			GameHint.GetInstance().Show (new int[] {3,3,3,3}, false);
			
			magicStepIndex = 1;
			
			SetStageTrained (1);
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 2 && !IsStageTrained (2)) {
			
			// The numbers 5, 7, 9 and 11 in these texts are concatenated as plain string pieces
			// and are not read from any setting in this class.
			ShowTrainingBanner ("一次性消除 " + 5 + " 或更多的方块可以生成一个或横或竖的\"导弹\"！", false, 0, -60);
			
			magicStepIndex = 1;

			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,2,4, 2,5, 3,3,3,4,3,5});
			GameHint.GetInstance().Show (new int[] {2,4,2,4}, false);
			
			SetStageTrained (2);
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 3 && !IsStageTrained (3)) {
			
			ShowTrainingBanner ("一次性消除 " + 7 + " 或更多的方块可以生成一个\"炸弹\"！", false, 0, -120);

			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,2,4, 2,5, 2,6, 3,3,3,4,3,5, 3,6});
			GameHint.GetInstance().Show (new int[] {2,4,2,4}, false);
			
			SetStageTrained (3);
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 4 && !IsStageTrained (4)) {
			
			ShowTrainingBanner ("一次性消除 " + 9 + " 或更多的方块可以生成一个\"超级立方体\"！", false, 40, -100);

			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,2,4, 2,5, 2,6, 3,3, 3,4, 3,5, 3,6, 4,3, 4,4});
			// Stage 4 calls both CoverCubesExceptPos and CoverCubesEx, with different arrays,
			// before showing the hint.
			GameEngine.GetInstance().CoverCubesEx(new int[] {2,3,2,5, 2,6, 3,3, 3,4, 3,5, 3,6, 4,3, 4,4, 4,5, 4,6});
			GameHint.GetInstance().Show (new int[] {2,4,2,4}, false);
			
			SetStageTrained (4);
			
			return;
		} 
		
		
		if (UserManager.GetInstance().Stage == 5 && !IsStageTrained (5)) {
			
			ShowTrainingBanner ("一次性消除" + 11 + " 或更多的方块可以生成一个\"炸药桶\"！", false, 10, -90);
		
			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,2,4, 2,5, 2,6, 3,3, 3,4, 3,5, 3,6, 4,3, 4,4, 4,5, 4,6});
			GameHint.GetInstance().Show (new int[] {2,4,2,4}, false);
			
			SetStageTrained (5);
			
			return;
		} 
		
		
		if (UserManager.GetInstance().Stage == 6 && !IsStageTrained (6)) {
			
			ShowTrainingBanner ("在\"冰块\"旁边消除方块可以清除这颗\"冰块\"！", false, -30, -130);
			
			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,2,4, 3,3, 3,4});
			GameHint.GetInstance().Show (new int[] {2,4,2,4}, false);
			
			SetStageTrained (6);
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 7 && !IsStageTrained (7)) {
			
			ShowTrainingBanner ("交换两个\"导弹\"、\"炸弹\"、\"超级立方体\"或者\"炸药桶\"会产生更大能量，试试看！", false, 10, -160);
			
			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,2,4});
			GameHint.GetInstance().Show (new int[] {2,3,2,4}, true);
			
			SetStageTrained (7);
			
			return;
		} 
		
		if (UserManager.GetInstance().Stage == 10 && !IsStageTrained (10)) {
			
			ShowImageTrainingBannerEx("消除方块可以收集上面的泡泡！", true, 0, 0, TRAING_IMAGE_BUBBLE);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (10);

			return;
		}

		if (UserManager.GetInstance().Stage == 14 && !IsStageTrained (14)) {
			
			ShowTrainingBanner ("匹配方块可以清除上面的\"铁框\"，注意点击被封住的方块是没用的！", false, 40, -120);
			
			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,3,2,4, 2,5, 3,4});
			GameHint.GetInstance().Show (new int[] {2,4,2,4}, false);
			
			SetStageTrained (14);
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 20 && !IsStageTrained (20)) {
			
			ShowImageTrainingBannerEx("在\"彩球\"旁边消除方块可以收集这颗\"彩球\"！", true, 0, 0, TRAING_IMAGE_BALL);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (20);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 30 && !IsStageTrained (30)) {
			
			ShowImageTrainingBannerEx("这些\"猪头储蓄罐\"只能用\"导弹\"，\"炸弹\"或者\"炸药桶\"才能收集到！", true, 0, 0, TRAING_IMAGE_PIGGY);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (30);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 36 && !IsStageTrained (36)) {
			
			ShowImageTrainingBannerEx("这一局你需要收集至少两个\"超级立方体\"才能过关！", true, 0, 0, TRAING_IMAGE_SUPER_BLOCK);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (36);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 42 && !IsStageTrained (42)) {
			
			
			ShowTrainingBanner ("在这个白色的\"泡沫块\"旁边消除方块，就可以把它收集起来！", false, 40, -160);
			
			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {1,3,1,4, 2,3,2,4});
			GameHint.GetInstance().Show (new int[] {2,3,2,3}, false);
			
			SetStageTrained (42);
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 49 && !IsStageTrained (49)) {
			
			ShowImageTrainingBannerEx("这一局你需要收集至少一个\"炸药桶\"才能过关！", true, 0, 0, TRAING_IMAGE_BOMB5);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (49);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 62 && !IsStageTrained (62)) {
			
			ShowImageTrainingBannerEx("尽快将这些\"薄冰\"消除，否则它们会蔓延的非常快！", true, 0, 0, TRAING_IMAGE_SPREAD_ICE);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (62);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 68 && !IsStageTrained (68)) {
			
			ShowTrainingBanner ("在紫色的\"泡沫块\"旁边消除紫色的方块才可以收集起来，注意颜色匹配哦！", false, 140, 180);
			
			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {7,5,7,6, 6,5,6,6});
			GameHint.GetInstance().Show (new int[] {7,5,7,6}, false);
			
			SetStageTrained (68);
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 80 && !IsStageTrained (80)) {
			
			ShowImageTrainingBannerEx("在\"糖果盒子\"旁边消除三次，就可以收集糖果。", true, 0, 0, TRAING_IMAGE_CANDY_BOX);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (80);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 90 && !IsStageTrained (90)) {
			
			ShowImageTrainingBannerEx("在\"帽子\"旁边消除就可以收集到帽子。", true, 0, 0, TRAING_IMAGE_HAT);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (90);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 97 && !IsStageTrained (97)) {
			
			ShowImageTrainingBannerEx("在\"花朵\"旁边消除三次，就可以把它收起来了。", true, 0, 0, TRAING_IMAGE_FLOWER);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (97);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 121 && !IsStageTrained (121)) {
			
			ShowTrainingBanner ("在\"UFO\"旁边消除一次，可以点亮它！", false, 80, -175);
			
			magicStepIndex = 1;
			
			GameEngine.GetInstance().CoverCubesExceptPos(new int[] {2,4,2,5, 1,4});
			GameHint.GetInstance().Show (new int[] {2,5,2,5}, false);
			
			SetStageTrained (121);
			
			return;
		} 

		if (UserManager.GetInstance().Stage == 135 && !IsStageTrained (135)) {
			
			ShowImageTrainingBannerEx("在\"彩球大炮\"旁边消除可以让它射出\"彩球\"来收集。", true, 0, 0, TRAING_IMAGE_BALL_POT);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (135);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 150 && !IsStageTrained (150)) {
			
			ShowImageTrainingBannerEx("在\"蛋\"旁边消除可以使它长成\"鸟\"来收集。", true, 0, 0, TRAING_IMAGE_EGGY);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (150);
			
			return;
		}
		
		if (UserManager.GetInstance().Stage == 165 && !IsStageTrained (165)) {
			
			ShowImageTrainingBannerEx("这些\"铁块\"只能用\"导弹\"，\"炸弹\"或者\"炸药桶\"才能清除!", true, 0, 0, TRAING_IMAGE_FOAM_FIX);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (165);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 201 && !IsStageTrained (201)) {
			
			ShowImageTrainingBannerEx("\"糖罐子\"可以通过消除同色方块打开，或者是\"导弹\"和\"炸弹\"", true, 0, 0, TRAING_IMAGE_CANDY_POT);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (201);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 225 && !IsStageTrained (225)) {
			
			ShowImageTrainingBannerEx("\"洗衣机\"旁边消除三次可以产生泡泡。", true, 0, 0, TRAING_IMAGE_WASHER);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (225);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 276 && !IsStageTrained (276)) {
			
			ShowImageTrainingBannerEx("\"产蛋器\"旁边消除三次可以产生三个鸟蛋。", true, 0, 0, TRAING_IMAGE_EGGY_POT);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (276);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 301 && !IsStageTrained (301)) {
			
			ShowImageTrainingBannerEx("\"保龄球\"旁边消除可以敲落保龄球，保龄球都落下来的时候就能清除它了。", true, 0, 0, TRAING_IMAGE_BOWLING);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (301);
			
			return;
		}

		if (UserManager.GetInstance().Stage == 309 && !IsStageTrained (309)) {
			
			ShowImageTrainingBannerEx("\"风车\"旁边消除可以将风车的扇叶染同颜色，所有的扇叶都染上颜色就可以收集它了！", true, 0, 0, TRAING_IMAGE_WINDMILL);
			
			GameEngine.GetInstance().UnCoverAllCubes();
			SetStageTrained (309);
			
			return;
		}

		// Reached only when no tutorial block returned. A target banner already on screen stops a
		// second one from being built.
		if (_stageTargetBanner != null) {
			return;
		}

		Hide ();

		_stageTargetBanner = Instantiate(stageTargetBannerPrefab) as GameObject;
		_stageTargetBanner.transform.parent = gameObject.transform;
		_stageTargetBanner.transform.localScale = new Vector3(1,1,1);
		
		_stageTargetBanner.transform.localPosition = new Vector3(0,1136,MESSAGE_WINDOW_Z_ORDER_1);

		// The banner prefab root needs a StageTargetGatherObj component. ShowBoss or ShowGather
		// picks its layout before the label is filled.
		StageTargetGatherObj stageTargetBanner = _stageTargetBanner.GetComponent (typeof (StageTargetGatherObj)) as StageTargetGatherObj;
		
		// A StageMode of 13 selects the boss layout. This matches the case 13 text below.
		if (StageManager.GetInstance().StageMode == 13) {
			stageTargetBanner.ShowBoss();
		} else {
			stageTargetBanner.ShowGather();
		}
		
		UILabel labelMsg = _stageTargetBanner.transform.Find ("Label").GetComponent (typeof (UILabel)) as UILabel;
		
		// Only modes 3 and 13 set the label; any other mode keeps the prefab's text. In mode 3 the
		// move count is appended only when positive, so with 25 moves the label reads "Gather
		// required blocks" followed by a new line "You have 25 moves".
		switch (StageManager.GetInstance().StageMode) {

			case 3:
				labelMsg.text = "Gather required blocks";
				if (StageManager.GetInstance().StageMoves > 0) {
					labelMsg.text += "\nYou have " + StageManager.GetInstance().StageMoves + " moves";
				}
			break;

			case 13:
				labelMsg.text = "Beat the gummy boss!";
			break;
		}
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_stageTargetBanner,iTween.Hash("position",new Vector3(0,-boundValue,MESSAGE_WINDOW_Z_ORDER_1),"time",tweenTime,"islocal",true,"onComplete","OnBannerInComplete1","onCompleteTarget",this.gameObject));
		
		// Set after the tween starts and cleared by OnBannerInComplete2, so CloseStageTargetBanner
		// stays blocked for the whole 0.4 s entry.
		_showingStageTargetBanner = true;
	}

	private void OnBannerInComplete1() {
		
		// The second leg ends at z -60, while the start and the close tweens use -56.
		iTween.MoveTo (_stageTargetBanner,iTween.Hash("position",new Vector3(0,0,MESSAGE_WINDOW_Z_ORDER),"time",tweenTime,"islocal",true,"onComplete","OnBannerInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	/// <summary>
	/// Starts Update's frame countdown only once the banner has settled, and lifts the block on
	/// closing at the same moment.
	/// </summary>
	private void OnBannerInComplete2() {
		
		_showBanner = true;
		
		_bannerIndex = 0;
		
		_showingStageTargetBanner = false;
		
	}

	public int CrossPromotionIndex {
		
		set {
			
			_crossPromotionIndex = value;
		}
		
		get {
			
			return _crossPromotionIndex;
		}
	}
	
	/// <summary>
	/// Destroys the window immediately, with no exit tween. The setting, Miik, daily spin, limit
	/// offer and other simple closers below work the same way before calling CloseDialog.
	/// </summary>
	public void CloseCrossPromotionWindow() {
		
		if (_crossPromotionWindow != null) {
			
			Destroy (_crossPromotionWindow);
			_crossPromotionWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// The sprite name is built from the index, so 3 gives CP_3, and the atlas needs a sprite with
	/// that name for every index used. No sound is played here, unlike most other windows.
	/// </summary>
	public void ShowCrossPromotionWindow (int cIndex) {
		
		if (_crossPromotionWindow != null) {
			return;
		}
		
		Hide ();
		
		CrossPromotionIndex = cIndex;
		
		_crossPromotionWindow = Instantiate(crossPromitionWindowPrefab) as GameObject;
		_crossPromotionWindow.transform.parent = gameObject.transform;
		_crossPromotionWindow.transform.localScale = new Vector3(1,1,1);
		
		_crossPromotionWindow.transform.localPosition = new Vector3(0,1136,MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW);
		
		UISprite crosspromotionImage = _crossPromotionWindow.transform.Find ("snapshot").GetComponent (typeof (UISprite)) as UISprite;
		
		crosspromotionImage.spriteName = "CP_" + CrossPromotionIndex;
		
		iTween.MoveTo (_crossPromotionWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW),"time",tweenTime,"islocal",true,"onComplete","OnCrossPromotionWindowInComplete1","onCompleteTarget",this.gameObject));
		
	}

	private void OnCrossPromotionWindowInComplete1() {
		
		Debug.Log ("OnOutComplete1 enter");
		
		iTween.MoveTo (_crossPromotionWindow,iTween.Hash("position",new Vector3(0,0,MESSAGE_WINDOW_Z_CROSSPROMOTION_WINDOW),"time",tweenTime,"islocal",true,"onComplete","OnCrossPromotionWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnCrossPromotionWindowInComplete2() {
		
		
	}
	
	public void CloseSettingWindow() {
		
		if (_settingWindow != null) {
			
			Destroy (_settingWindow);
			_settingWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Standard slide-in at the setting window's depth of -80. The setting and cross-promotion
	/// windows are the deepest apart from the -85 warning and message windows.
	/// </summary>
	public void ShowSettingWindow () {
		
		if (_settingWindow != null) {
			return;
		}
		
		Hide ();
		
		_settingWindow = Instantiate(settingWindowPrefab) as GameObject;
		_settingWindow.transform.parent = gameObject.transform;
		_settingWindow.transform.localScale = new Vector3(1,1,1);
		
		_settingWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_SETTING_WINDOW);

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_settingWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_SETTING_WINDOW), "time", tweenTime, "islocal", true,"onComplete","OnSettingWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnSettingWindowInComplete1() {
		
		Debug.Log ("OnOutComplete1 enter");
		
		iTween.MoveTo (_settingWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_SETTING_WINDOW),"time",tweenTime,"islocal",true,"onComplete","OnSettingWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnSettingWindowInComplete2() {
		
	}
	
	public void CloseMiikWindow() {
		
		if (_miikWindow != null) {
			
			Destroy (_miikWindow);
			_miikWindow = null;
		}
		
		CloseDialog ();
	}

	public void ShowMiikWindow () {
		
		if (_miikWindow != null) {
			return;
		}
		
		Hide ();
		
		_miikWindow = Instantiate(miikWindowPrefab) as GameObject;
		_miikWindow.transform.parent = gameObject.transform;
		_miikWindow.transform.localScale = new Vector3(1,1,1);
		
		_miikWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER);

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_miikWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true,"onComplete","OnMiikWindowInComplete1","onCompleteTarget",this.gameObject));
	}

	private void OnMiikWindowInComplete1() {
		
		Debug.Log ("OnOutComplete1 enter");
		
		iTween.MoveTo (_miikWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER),"time",tweenTime,"islocal",true,"onComplete","OnMiikWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnMiikWindowInComplete2() {
		
	}
	
	public void CloseDailySpinWindow() {
		
		if (_dailySpinWindow != null) {
			
			Destroy (_dailySpinWindow);
			_dailySpinWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowDailySpinWindow () {
		
		if (_dailySpinWindow != null) {
			return;
		}
		
		Hide ();
		
		_dailySpinWindow = Instantiate(dailySpinWindowPrefab) as GameObject;
		_dailySpinWindow.transform.parent = gameObject.transform;
		_dailySpinWindow.transform.localScale = new Vector3(1,1,1);
		
		_dailySpinWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER);

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_dailySpinWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true,"onComplete","OnDailySpinWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnDailySpinWindowInComplete1() {
		
		iTween.MoveTo (_dailySpinWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER),"time",tweenTime,"islocal",true,"onComplete","OnDailySpinWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnDailySpinWindowInComplete2() {
		
	}

	public void CloseLimitOfferWindow() {
		
		if (_LimitOfferWindow != null) {
			
			Destroy (_LimitOfferWindow);
			_LimitOfferWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Does nothing unless LimitTimeProductManager reports the offer as enabled. OfferNotifyed is
	/// set only on the path that goes on to open the window, before the window is built.
	/// </summary>
	public void ShowLimitOfferWindow () {

		if (!LimitTimeProductManager.GetInstance().IsOfferEnable ()) {
			return;
		}

		if (_LimitOfferWindow != null) {
			return;
		}
		
		Hide ();

		LimitTimeProductManager.GetInstance().OfferNotifyed = true;

		_LimitOfferWindow = Instantiate(limitOfferWindowPrefab) as GameObject;
		_LimitOfferWindow.transform.parent = gameObject.transform;
		_LimitOfferWindow.transform.localScale = new Vector3(1,1,1);
		
		_LimitOfferWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER);

		MusicManager.GetInstance().PlaySE(46, 100, 4);
		
		iTween.MoveTo (_LimitOfferWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true,"onComplete","OnLimitOfferWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnLimitOfferWindowInComplete1() {
		
		Debug.Log ("OnOutComplete1 enter");
		
		iTween.MoveTo (_LimitOfferWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER),"time",tweenTime,"islocal",true,"onComplete","OnLimitOfferWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnLimitOfferWindowInComplete2() {
		
	}

	/// <summary>
	/// Acts on the request type stored by ShowFriendAppRequest, then closes the window. With
	/// FRIEND_APP_REQUEST_TYPE_NONE, or any unknown type, it only closes.
	/// </summary>
	public void ConfirmFriendAppRequest () {

		if (friendAppRequestType == FRIEND_APP_REQUEST_TYPE_LIFE) {
			LifeManager.GetInstance().AddLife();
		} else if (friendAppRequestType == FRIEND_APP_REQUEST_TYPE_LIFE_CONFIRM) {
			// The request is sent only to the stored friendId. The callback argument is null, so
			// the result of the Facebook dialog is not handled here.
			Facebook.Unity.FB.AppRequest("Here is a life for you!", new string[] { friendId }, null);
		}

		CloseFriendAppRequest();
	}
	
	/// <summary>
	/// Destroys the profile material before the window when it is not the shared default. Each
	/// window with a real picture gets a new Material in ShowFriendAppRequest, and the shared
	/// default must survive for later windows.
	/// </summary>
	public void CloseFriendAppRequest() {
		
		if (_friendAppRequestWindow != null) {
			
			UITexture texfid = _friendAppRequestWindow.transform.Find ("FriendProfile-Texture").GetComponent (typeof(UITexture)) as UITexture;
			if (texfid.material != FacebookPlayer.GetInstance()._playerMDefault) {
				Destroy (texfid.material);
			}
			Destroy (_friendAppRequestWindow);
			_friendAppRequestWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Stores the friend id for ConfirmFriendAppRequest and fills the name, message and profile
	/// picture. A null friendName is looked up through FacebookLeaderboardPannel by the id. The
	/// request type is saved for ConfirmFriendAppRequest.
	/// </summary>
	public void ShowFriendAppRequest(string fid, string friendName, string message,int requestType) {
		
		if (_friendAppRequestWindow != null) {
			return;
		}
		
		Hide ();
		if (message != null) {
			appRequestMessage = message;
		}
		
		friendId = fid;
		
		Debug.Log ("ShowFriendAppRequest  request type=" + requestType);
		if (friendName == null) {
			friendName = FacebookLeaderboardPannel.GetInstance ().GetFriendNameByFacebookId (fid);
		}
		
		_friendAppRequestWindow = Instantiate(friendAppRequestWindowPrefab) as GameObject;
		_friendAppRequestWindow.transform.parent = gameObject.transform;
		_friendAppRequestWindow.transform.localScale = new Vector3(1,1,1);
		
		_friendAppRequestWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER);
		
		UILabel labelfid = _friendAppRequestWindow.transform.Find ("FriendName-Label").GetComponent (typeof(UILabel)) as UILabel;
		UILabel labelMsg = _friendAppRequestWindow.transform.Find ("Message-Label").GetComponent (typeof(UILabel)) as UILabel;
		UITexture texfid = _friendAppRequestWindow.transform.Find ("FriendProfile-Texture").GetComponent (typeof(UITexture)) as UITexture;
		
		labelfid.text = friendName;
		labelMsg.text = appRequestMessage;
		
		Texture2D tfid = UserProfileImageManager.GetInstance ().GetProfile (fid);
		
		// A Texture2D converts to false when it is null or destroyed, through UnityEngine.Object's
		// bool operator. In that case the default material is used.
		if (tfid) {
			// A new material per window lets each friend's picture be set on its own.
			// CloseFriendAppRequest destroys this material when the window closes.
			texfid.material = new Material(Shader.Find("Unlit/Transparent Colored"));
			texfid.material.mainTexture = tfid;
		} else {
			texfid.material = FacebookPlayer.GetInstance()._playerMDefault;
		}
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		friendAppRequestType = requestType;

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_friendAppRequestWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER), "time", tweenTime, "islocal", true,"onComplete","OnFriendAppRequestInComplete1","onCompleteTarget",this.gameObject));
	}

	private void OnFriendAppRequestInComplete1() {
		
		Debug.Log ("OnOutComplete1 enter");
		
		iTween.MoveTo (_friendAppRequestWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER),"time",tweenTime,"islocal",true,"onComplete","OnFriendAppRequestInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnFriendAppRequestInComplete2() {
		
	}
	
	public void StageFailedClose() {
		
		if (_stageFailedWindow != null) {
			
			Destroy (_stageFailedWindow);
			_stageFailedWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Shows the failure window unless it or the out-of-moves window is already open. Unless
	/// userExit is true, it also returns while moves remain. For example, with StageMoves 3,
	/// StageFailed() does nothing, but StageFailed(true) opens the window.
	/// </summary>
	public void StageFailed(bool userExit = false) {
		
		if (_stageFailedWindow != null) {
			return;
		}
		
		if (_outMovesWindow != null) {
			return;
		}
		
		if ((!userExit) && StageManager.GetInstance().StageMoves > 0) {
			return;
		}
		
		Hide ();
		
		_stageFailedWindow = Instantiate(stageFailedWindowPrefab) as GameObject;
		_stageFailedWindow.transform.parent = gameObject.transform;
		_stageFailedWindow.transform.localScale = new Vector3(1,1,1);
		
		_stageFailedWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_STAGE_FAILED);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);
		
		iTween.MoveTo (_stageFailedWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_STAGE_FAILED), "time", tweenTime, "islocal", true,"onComplete","OnStageFailedInComplete","onCompleteTarget",this.gameObject));
	}
	
	private void OnStageFailedInComplete() {
		
		iTween.MoveTo (_stageFailedWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_STAGE_FAILED),"time",tweenTime,"islocal",true,"onComplete","OnStageFailedOutComplete","onCompleteTarget",this.gameObject));
		
	}
	
	/// <summary>
	/// Runs once the failure window has settled, so LifeManager is notified about 0.4 s after
	/// StageFailed rather than at the call. On a first failure not yet explained, a one-time timed
	/// training banner follows. SetFirstFailedTrained is recorded even if ShowTrainingBannerEx
	/// returned early because a training banner was already open.
	/// </summary>
	private void OnStageFailedOutComplete() {
		
		LifeManager.GetInstance().NotifyStageFailed ();
		
		if (LifeManager.GetInstance().IsFirstFailling () && !LifeManager.GetInstance().IsFirstFailedTrained()) {
			ShowTrainingBannerEx("你失败了，不过别担心，第一个小时内是不会消耗生命的，放心玩吧！", true, 0, 0);
			LifeManager.GetInstance().SetFirstFailedTrained();
		}
		
	}
	
	public int PurchaseBoosterIndex {
		get { return purchaseBoosterIndex; }
	}

	/// <summary>
	/// Also used by PurchaseDiamonds and PurchaseCoins. When no life window exists it only calls
	/// CloseDialog.
	/// </summary>
	public void PurchaseLifeClose() {

		if (_lifePurchaseWindow != null) {
			
			Destroy (_lifePurchaseWindow);
			_lifePurchaseWindow = null;
		}
		
		CloseDialog ();
	}

	/// <summary>
	/// Standard slide-in at depth -70, above the coin window's -66 and level with the diamond
	/// window.
	/// </summary>
	public void PurchaseLife () {
		
		if (_lifePurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		_lifePurchaseWindow = Instantiate(lifePurchaseWindowPrefab) as GameObject;
		_lifePurchaseWindow.transform.parent = gameObject.transform;
		_lifePurchaseWindow.transform.localScale = new Vector3(1,1,1);
		
		_lifePurchaseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_PURCHASE_LIFE);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_lifePurchaseWindow, iTween.Hash("position",new Vector3(0,-boundValue,MESSAGE_WINDOW_Z_ORDER_PURCHASE_LIFE),"time", tweenTime, "islocal", true, "onComplete","OnPurchaseLifeInComplete","onCompleteTarget",this.gameObject));
	}
	
	private void OnPurchaseLifeInComplete() {
		
		Debug.Log ("OnOutComplete1 enter");
		
		iTween.MoveTo (_lifePurchaseWindow, iTween.Hash("position",new Vector3(0,0,MESSAGE_WINDOW_Z_ORDER_PURCHASE_LIFE),"time",tweenTime,"islocal",true,"onComplete","OnPurchaseLifeOutComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnPurchaseLifeOutComplete2() {
		
	}
	
	
	public void PurchaseDiamondsClose() {

		if (_diamondPurchaseWindow != null) {
			
			Destroy (_diamondPurchaseWindow);
			_diamondPurchaseWindow = null;
		}
		
		CloseDialog ();
	}

	/// <summary>
	/// Opens the diamond purchase window. The life purchase window is closed first, so this window
	/// replaces it instead of stacking on it. The first leg's target uses PURCHASE_DIAMOND_POS_Y
	/// minus the overshoot, which is -40 with the current value.
	/// </summary>
	public void PurchaseDiamonds () {
		
		if (_diamondPurchaseWindow != null) {
			return;
		}
		
		Hide ();

		PurchaseLifeClose ();
		
		_diamondPurchaseWindow = Instantiate(purchaseDiamondsWindowPrefab) as GameObject;
		_diamondPurchaseWindow.transform.parent = gameObject.transform;
		_diamondPurchaseWindow.transform.localScale = new Vector3(1,1,1);
		
		_diamondPurchaseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_diamondPurchaseWindow, iTween.Hash("position",new Vector3(0, PURCHASE_DIAMOND_POS_Y - boundValue, MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS),"time", tweenTime, "islocal", true, "onComplete","OnPurchaseDiamondsInComplete","onCompleteTarget",this.gameObject));
	}
	
	private void OnPurchaseDiamondsInComplete() {
		
		iTween.MoveTo (_diamondPurchaseWindow, iTween.Hash("position",new Vector3(0,0,MESSAGE_WINDOW_Z_ORDER_PURCHASE_DIAMONDS),"time",tweenTime,"islocal",true,"onComplete","OnPurchaseDiamondsOutComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnPurchaseDiamondsOutComplete2() {
		
	}
	
	
	public void PurchaseCoinsClose() {

		if (_coinsPurchaseWindow != null) {
			
			Destroy (_coinsPurchaseWindow);
			_coinsPurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Same flow as PurchaseDiamonds, including closing the life purchase window, but at depth -66.
	/// </summary>
	public void PurchaseCoins () {
		
		if (_coinsPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		PurchaseLifeClose ();
		
		_coinsPurchaseWindow = Instantiate(purchaseCoinsWindowPrefab) as GameObject;
		_coinsPurchaseWindow.transform.parent = gameObject.transform;
		_coinsPurchaseWindow.transform.localScale = new Vector3(1,1,1);
		
		_coinsPurchaseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS);
		
		_type = MESSAGE_WINDOW_PRUCHASE_CORNS;
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_coinsPurchaseWindow, iTween.Hash("position",new Vector3(0, -boundValue, MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS),"time", tweenTime, "islocal", true, "onComplete","OnPurchaseCoinsInComplete","onCompleteTarget",this.gameObject));
	}
	
	private void OnPurchaseCoinsInComplete() {
		
		iTween.MoveTo (_coinsPurchaseWindow, iTween.Hash("position",new Vector3(0,0,MESSAGE_WINDOW_Z_ORDER_PURCHASE_COINS),"time",tweenTime,"islocal",true,"onComplete","OnPurchaseCoinsOutComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnPurchaseCoinsOutComplete2() {
		
	}

	public void CloseEmailWindow() {
		
		if (_emailWindow != null) {
			
			Destroy (_emailWindow);
			_emailWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Standard slide-in at depth -56. CloseEmailWindow destroys the window without an exit tween.
	/// </summary>
	public void ShowEmailWindow () {
		
		if (_emailWindow != null) {
			return;
		}
		
		Hide ();
		
		_emailWindow = Instantiate(emailWindowPrefab) as GameObject;
		_emailWindow.transform.parent = gameObject.transform;
		_emailWindow.transform.localScale = new Vector3(1,1,1);
		
		_emailWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_EMAIL);

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_emailWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_EMAIL), "time", tweenTime, "islocal", true,"onComplete","OnEmailWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnEmailWindowInComplete1() {
		
		iTween.MoveTo (_emailWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_EMAIL),"time",tweenTime,"islocal",true,"onComplete","OnEmailWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnEmailWindowInComplete2() {
		
	}
	
	public void CloseFirstPurchaseSplashWindow() {
		
		if (_firstPurchaseFlashWindow != null) {
			
			Destroy (_firstPurchaseFlashWindow);
			_firstPurchaseFlashWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Slides in at depth -73, the same depth as the bonus flash and Christmas splash windows.
	/// </summary>
	public void ShowFirstPurchaseSplashWindow () {
		
		if (_firstPurchaseFlashWindow != null) {
			return;
		}
		
		Hide ();
		
		_firstPurchaseFlashWindow = Instantiate(firstPurchaseFlashWindowPrefab) as GameObject;
		_firstPurchaseFlashWindow.transform.parent = gameObject.transform;
		_firstPurchaseFlashWindow.transform.localScale = new Vector3(1,1,1);
		
		_firstPurchaseFlashWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH);
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_firstPurchaseFlashWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH), "time", tweenTime, "islocal", true,"onComplete","OnFirstPurchaseSplashWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnFirstPurchaseSplashWindowInComplete1() {
		
		iTween.MoveTo (_firstPurchaseFlashWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_FIRST_PURCHASE_SLASH),"time",tweenTime,"islocal",true,"onComplete","OnFirstPurchaseSplashWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnFirstPurchaseSplashWindowInComplete2() {
		
		
	}
	
	public void CloseChristmasPurchaseSplashWindow() {
		
		if (_christmasPurchaseFlashWindow != null) {
			
			Destroy (_christmasPurchaseFlashWindow);
			_christmasPurchaseFlashWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Shows the amount with a plus sign and no space, so 50 becomes "+50". The bonus flash window
	/// puts a space after its plus sign.
	/// </summary>
	public void ShowChristmasPurchaseSplashWindow (int amt) {
		
		if (_christmasPurchaseFlashWindow != null) {
			return;
		}
		
		Hide ();
		
		_christmasPurchaseFlashWindow = Instantiate(christmasPurchaseFlashWindowPrefab) as GameObject;
		_christmasPurchaseFlashWindow.transform.parent = gameObject.transform;
		_christmasPurchaseFlashWindow.transform.localScale = new Vector3(1,1,1);
		
		_christmasPurchaseFlashWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH);
		
		UILabel amtLabel = _christmasPurchaseFlashWindow.transform.Find ("AmtLabel").GetComponent (typeof (UILabel)) as UILabel;
		amtLabel.text = "+" + amt;
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_christmasPurchaseFlashWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH), "time", tweenTime, "islocal", true,"onComplete","OnChristmasPurchaseSplashWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnChristmasPurchaseSplashWindowInComplete1() {
		
		iTween.MoveTo (_christmasPurchaseFlashWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE_SLASH),"time",tweenTime,"islocal",true,"onComplete","OnChristmasPurchaseSplashWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnChristmasPurchaseSplashWindowInComplete2() {
		
		
	}
	
	public void CloseBonusFlashWindow () {
		
		if (_bonusFlashWindow != null) {
			
			Destroy (_bonusFlashWindow);
			_bonusFlashWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Each bonus type sets an icon sprite and an explicit icon scale, rather than using
	/// MakePixelPerfect. Unknown types keep the prefab's icon and scale. The amount label is "+ "
	/// followed by the amount, so 50 becomes "+ 50".
	/// </summary>
	public void ShowBonusFlashWindow(int bonusType, int bonusAmount, bool spinBonus = false) {
		
		if (_bonusFlashWindow != null) {
			return;
		}
		
		Hide ();
		
		_bonusFlashWindow = Instantiate(bonusFlashWindowPrefab) as GameObject;
		_bonusFlashWindow.transform.parent = gameObject.transform;
		_bonusFlashWindow.transform.localScale = new Vector3(1,1,1);
		
		_bonusFlashWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH);
		
		UISprite bonusIcon = _bonusFlashWindow.transform.Find ("bonusIcon").GetComponent (typeof (UISprite)) as UISprite;
		UILabel bonusAmountLable = _bonusFlashWindow.transform.Find ("bonusAmount").GetComponent (typeof (UILabel)) as UILabel;
		
		switch (bonusType) {

			case BONUS_TYPE_COINS:
				bonusIcon.spriteName = "PopWindowCoins";
				bonusIcon.transform.localScale = new Vector3 (130, 108, 1);
			break;
			
			case BONUS_TYPE_DIAMOND:
				bonusIcon.spriteName = "PopWindowCash";
				bonusIcon.transform.localScale = new Vector3 (133, 113, 1);
			break;

			case BONUS_TYPE_PROP1:
				bonusIcon.spriteName = "PropItem1";
				bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;
			
			case BONUS_TYPE_PROP2:
				bonusIcon.spriteName = "PropItem2";
				bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;

			case BONUS_TYPE_PROP3:
				bonusIcon.spriteName = "PropItem3";
				bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;

			case BONUS_TYPE_PROP4:
				bonusIcon.spriteName = "PropItem4";
				bonusIcon.transform.localScale = new Vector3 (150, 150, 1);
			break;
			
			case BONUS_TYPE_LIFE:
				bonusIcon.spriteName = "PopWindowLifeHeart";
				bonusIcon.transform.localScale = new Vector3 (144, 154, 1);
			break;
		}
		
		bonusAmountLable.text = "+ " + bonusAmount;
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_bonusFlashWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH), "time", tweenTime, "islocal", true,"onComplete","OnBonusFlashWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnBonusFlashWindowInComplete1() {
		
		iTween.MoveTo (_bonusFlashWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_BONUS_FLASH),"time",tweenTime,"islocal",true,"onComplete","OnBonusFlashWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnBonusFlashWindowInComplete2() {
		
	}
	
	public void CloseDailyBonusWindow() {
		
		if (_dailyBonusWindow != null) {
			
			Destroy (_dailyBonusWindow);
			_dailyBonusWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Opens the daily bonus window. When the next unchecked item is past 9, the bonus panel is
	/// scrolled before the window slides in.
	/// </summary>
	public void ShowDailyBonusWindow() {
		
		if (_dailyBonusWindow != null) {
			return;
		}
		
		Hide ();
		
		_dailyBonusWindow = Instantiate(dailyBonusWindowPrefab) as GameObject;
		_dailyBonusWindow.transform.parent = gameObject.transform;
		_dailyBonusWindow.transform.localScale = new Vector3(1,1,1);
		
		_dailyBonusWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_DAILY_BONUS);
		
		int nextItemToShow = DailyBonusManager.GetInstance().GetNextUnCheckedItem();
		
		// The panel moves up 275 units while its clip window's y moves down by the same 275. The
		// clipped area stays in place on screen while the contents rise 275 units. Item 10 or
		// later triggers this; items up to 9 show the panel as the prefab lays it out.
		if (nextItemToShow > 9) {
			
			UIPanel bPannel = _dailyBonusWindow.transform.Find ("bonusPanel").GetComponent (typeof (UIPanel)) as UIPanel;
			
			bPannel.transform.localPosition = new Vector3 (bPannel.transform.localPosition.x, bPannel.transform.localPosition.y + 275, bPannel.transform.localPosition.z);
			bPannel.clipRange = new Vector4(bPannel.clipRange.x, bPannel.clipRange.y - 275, bPannel.clipRange.z, bPannel.clipRange.w); 
		}
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_dailyBonusWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_DAILY_BONUS),"time",tweenTime,"islocal",true,"onComplete","OnDailyBonusWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnDailyBonusWindowInComplete1() {
		
		iTween.MoveTo (_dailyBonusWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_DAILY_BONUS),"time",tweenTime,"islocal",true,"onComplete","OnDailyBonusWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnDailyBonusWindowInComplete2() {
		
		
	}
	
	public void CloseOutMovesWindow() {
		
		if (_outMovesWindow != null) {
			
			Destroy (_outMovesWindow);
			_outMovesWindow = null;
		}
		
		CloseDialog ();
	}

	/// <summary>
	/// While this is true, StageFailed returns without opening its window, and the reverse holds
	/// for ShowOutMovesWindow.
	/// </summary>
	public bool IsShowOutMovesWindow () {
		return (_outMovesWindow != null);
	}

	/// <summary>
	/// The out-of-moves and stage failed windows exclude each other. Each returns early while the
	/// other is open, so whichever opens first stays alone.
	/// </summary>
	public void ShowOutMovesWindow() {
		
		if (_outMovesWindow != null) {
			return;
		}

		if (_stageFailedWindow != null) {
			return;
		}

		Hide ();
		
		_outMovesWindow = Instantiate(OutMovesWindowPrefab) as GameObject;
		_outMovesWindow.transform.parent = gameObject.transform;
		_outMovesWindow.transform.localScale = new Vector3(1,1,1);

		_outMovesWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_OUT_MOVES);
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_outMovesWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_OUT_MOVES),"time",tweenTime,"islocal",true,"onComplete","OnOutMovesWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnOutMovesWindowInComplete1() {
		
		iTween.MoveTo (_outMovesWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_OUT_MOVES),"time",tweenTime,"islocal",true,"onComplete","OnOutMovesWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnOutMovesWindowInComplete2() {
		
	}
	
	public void CloseTouchToUseWindow() {
		
		if (_touchToUseWindow != null) {
			
			Destroy (_touchToUseWindow);
			_touchToUseWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Standard slide-in at depth -54, the shallowest of all the window depths.
	/// </summary>
	public void ShowTouchToUseWindow() {
		
		if (_touchToUseWindow != null) {
			return;
		}
		
		Hide ();
		
		_touchToUseWindow = Instantiate(touchToUseWindowPrefab) as GameObject;
		_touchToUseWindow.transform.parent = gameObject.transform;
		_touchToUseWindow.transform.localScale = new Vector3(1,1,1);
		
		_touchToUseWindow.transform.localPosition = new Vector3(0,1136, MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE);
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_touchToUseWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE),"time",tweenTime,"islocal",true,"onComplete","OnTouchToUseWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnTouchToUseWindowInComplete1() {
		
		iTween.MoveTo (_touchToUseWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_TOUCH_TO_USE),"time",tweenTime,"islocal",true,"onComplete","OnTouchToUseWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnTouchToUseWindowInComplete2() {}
	
	public void CloseBossSelectorWindow() {
		
		if (_bossStageSelectorWindow != null) {
			
			Destroy (_bossStageSelectorWindow);
			_bossStageSelectorWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Standard slide-in at depth -55. CloseBossSelectorWindow destroys the window without an exit
	/// tween.
	/// </summary>
	public void ShowBossSelectorWindow() {
		
		if (_bossStageSelectorWindow != null) {
			return;
		}
		
		Hide ();
		
		_bossStageSelectorWindow = Instantiate(bossStageSelectorWindowPrefab) as GameObject;
		_bossStageSelectorWindow.transform.parent = gameObject.transform;
		_bossStageSelectorWindow.transform.localScale = new Vector3(1,1,1);
		
		_bossStageSelectorWindow.transform.localPosition = new Vector3(0,1136, MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR);
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_bossStageSelectorWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR),"time",tweenTime,"islocal",true,"onComplete","OnBossSelectorWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnBossSelectorWindowInComplete1() {
		
		iTween.MoveTo (_bossStageSelectorWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_BOSS_SELECTOR),"time",tweenTime,"islocal",true,"onComplete","OnBossSelectorWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnBossSelectorWindowInComplete2() {}
	
	public void CloseBoostUnlockWindow() {
		
		if (_boostUnlockMessageWindow != null) {
			
			Destroy (_boostUnlockMessageWindow);
			_boostUnlockMessageWindow = null;
		}
		
		CloseDialog ();
	}
	
	
	/// <summary>
	/// The icon sprite name is built from the index, so bIndex 3 gives PropItem3. The message is
	/// shown as given.
	/// </summary>
	public void ShowBoostUnlockWindow(int bIndex, String message) {
		
		if (_boostUnlockMessageWindow != null) {
			return;
		}
		
		Hide ();
		
		_boostUnlockMessageWindow = Instantiate(boostUnlockMessagePrefab) as GameObject;
		_boostUnlockMessageWindow.transform.parent = gameObject.transform;
		_boostUnlockMessageWindow.transform.localScale = new Vector3(1,1,1);
		
		_boostUnlockMessageWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK);
		
		UILabel labelMsg = _boostUnlockMessageWindow.transform.Find ("Message-Label").GetComponent (typeof(UILabel)) as UILabel;
		
		labelMsg.text = message;
		
		UISprite propIcon = _boostUnlockMessageWindow.transform.Find ("propIcon").GetComponent (typeof(UISprite)) as UISprite;
		
		propIcon.spriteName = "PropItem" + bIndex;
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_boostUnlockMessageWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK),"time",tweenTime,"islocal",true,"onComplete","OnBoostUnlockWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnBoostUnlockWindowInComplete1() {
		
		iTween.MoveTo (_boostUnlockMessageWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_BOOST_UNLOCK),"time",tweenTime,"islocal",true,"onComplete","OnBoostUnlockWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnBoostUnlockWindowInComplete2() {}
	
	/// <summary>
	/// True while the boost training window exists. ShowBoostTrainingWindow returns early during
	/// that time.
	/// </summary>
	public bool IsBoostTrainingWindowShow () {
		return _boostTrainingWindow != null;
	}
	
	public void CloseBoostTrainingWindow () {
		
		if (_boostTrainingWindow != null) {
			
			Destroy(_boostTrainingWindow);
			_boostTrainingWindow = null;
		}
		
		CloseDialog();
	}
	
	/// <summary>
	/// Places the boost training window directly at (fx, fy) after a height correction, with no
	/// slide tween.
	/// </summary>
	public void ShowBoostTrainingWindow(string message, int fx, int fy) {
		
		if (_boostTrainingWindow != null) {
			return;
		}
		
		Hide();
		
		if (AdBannerManager.WillDisplayAD()) {
			// Subtracts GetMagicHeight from fy and adds 42 when an ad will show. With fy 300 and a
			// height of 100, the window sits at y 200, or 242 with the ad.
			fy = fy + 42 - MyUIRoot.GetInstance().GetMagicHeight ();
		}else {
			fy = fy - MyUIRoot.GetInstance().GetMagicHeight ();
		}
		
		_boostTrainingWindow = Instantiate(boostTrainingPrefab) as GameObject;
		_boostTrainingWindow.transform.parent = gameObject.transform;
		_boostTrainingWindow.transform.localScale = new Vector3(1,1,1);
		
		_boostTrainingWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_BOOST_TRAINING);
		
		GameObject cObject = _boostTrainingWindow.transform.Find ("cObjs").gameObject;
		
		UILabel labelMsg = cObject.transform.Find ("message").GetComponent (typeof (UILabel)) as UILabel;
		
		labelMsg.text = message;
		
		_boostTrainingWindow.transform.localPosition = new Vector3(fx, fy, MESSAGE_WINDOW_Z_ORDER_BOOST_TRAINING);
		
		// Cancels the window's x offset for the message group. With fx 120 the group's local x
		// becomes -200, so it sits at x -80 relative to this object whatever fx is. Transform.Find
		// with a plain name only searches direct children, so cObjs must sit directly under the
		// window root.
		cObject.transform.localPosition = new Vector3(-cObject.transform.parent.localPosition.x - 80, cObject.transform.localPosition.y, cObject.transform.localPosition.z);
	}
	
	public void CloseFirstPurchaseWindow() {
		
		if (_firstPurchaseWindow != null) {
			
			Destroy (_firstPurchaseWindow);
			_firstPurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowFirstPurchaseWindow () {
		
		if (_firstPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		_firstPurchaseWindow = Instantiate(firstPurchaseWindowPrefab) as GameObject;
		_firstPurchaseWindow.transform.parent = gameObject.transform;
		_firstPurchaseWindow.transform.localScale = new Vector3(1,1,1);
		
		_firstPurchaseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE);

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_firstPurchaseWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE), "time", tweenTime, "islocal", true,"onComplete","OnFirstPurchaseWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnFirstPurchaseWindowInComplete1() {
		
		iTween.MoveTo (_firstPurchaseWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_FIRSTPURCHASE),"time",tweenTime,"islocal",true,"onComplete","OnFirstPurchaseWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnFirstPurchaseWindowInComplete2() {
		
	}

	public void CloseBuyBoosterWindow() {
	
		if (_buyBoosterWindow != null) {

			Destroy (_buyBoosterWindow);
			_buyBoosterWindow = null;
		}

		CloseDialog ();
	}

	/// <summary>
	/// Passes the booster index to the JMBuyBoosterWindow component on the prefab root before the
	/// slide begins, so the content is set while the window is still at y 1136.
	/// </summary>
	public void ShowBuyBoosterWindow (int bIndex) {

		if (_buyBoosterWindow != null) {
			return;
		}
		
		Hide ();
		
		_buyBoosterWindow = Instantiate(buyBoosterWindowPrefab) as GameObject;
		_buyBoosterWindow.transform.parent = gameObject.transform;
		_buyBoosterWindow.transform.localScale = new Vector3(1,1,1);
		
		_buyBoosterWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER);

		JMBuyBoosterWindow boosterWindow = _buyBoosterWindow.GetComponent (typeof (JMBuyBoosterWindow)) as JMBuyBoosterWindow;

		boosterWindow.SetBoosterIndex (bIndex);			

		MusicManager.GetInstance().PlaySE(46, 100, 4);
		
		iTween.MoveTo (_buyBoosterWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER), "time", tweenTime, "islocal", true,"onComplete","OnBuyBoosterWindowInComplete1","onCompleteTarget",this.gameObject));
	}

	private void OnBuyBoosterWindowInComplete1() {
		
		iTween.MoveTo (_buyBoosterWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_BUY_BOOSTER),"time",tweenTime,"islocal",true,"onComplete","OnBuyBoosterWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnBuyBoosterWindowInComplete2() {
		
	}

	public void CloseChristmasPurchaseWindow() {
		
		if (_christmasPurchaseWindow != null) {
			
			Destroy (_christmasPurchaseWindow);
			_christmasPurchaseWindow = null;
		}
		
		CloseDialog ();
	}
	
	public void ShowChristmasPurchaseWindow () {
		
		if (_christmasPurchaseWindow != null) {
			return;
		}
		
		Hide ();
		
		_christmasPurchaseWindow = Instantiate(christmasPurchaseWindowPrefab) as GameObject;
		_christmasPurchaseWindow.transform.parent = gameObject.transform;
		_christmasPurchaseWindow.transform.localScale = new Vector3(1,1,1);
		
		_christmasPurchaseWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE);
		
		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_christmasPurchaseWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE), "time", tweenTime, "islocal", true,"onComplete","OnChristmasPurchaseWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnChristmasPurchaseWindowInComplete1() {
		
		iTween.MoveTo (_christmasPurchaseWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_CHRISTMAS_PURCHASE),"time",tweenTime,"islocal",true,"onComplete","OnChristmasPurchaseWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnChristmasPurchaseWindowInComplete2() {
		
	}
	
	public void CloseFacebookMessageWindow() {
		
		if (_fMessageWindow != null) {
			
			Destroy (_fMessageWindow);
			_fMessageWindow = null;
		}
		
		CloseDialog ();
	}
	
	/// <summary>
	/// Standard slide-in at depth -56. CloseFacebookMessageWindow destroys the window without an
	/// exit tween.
	/// </summary>
	public void ShowFacebookMessageWindow () {
		
		if (_fMessageWindow != null) {
			return;
		}
		
		Hide ();
		
		_fMessageWindow = Instantiate(fMessageWindowPrefab) as GameObject;
		_fMessageWindow.transform.parent = gameObject.transform;
		_fMessageWindow.transform.localScale = new Vector3(1,1,1);
		
		_fMessageWindow.transform.localPosition = new Vector3(0, 1136, MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE);

		MusicManager.GetInstance().PlaySE(46, 100, 4);

		iTween.MoveTo (_fMessageWindow,iTween.Hash("position",new Vector3(0,-boundValue, MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE), "time", tweenTime, "islocal", true,"onComplete","OnFacebookMessageWindowInComplete1","onCompleteTarget",this.gameObject));
	}
	
	private void OnFacebookMessageWindowInComplete1() {
		
		iTween.MoveTo (_fMessageWindow,iTween.Hash("position",new Vector3(0,0, MESSAGE_WINDOW_Z_ORDER_FACEBOOKMESSAGE),"time",tweenTime,"islocal",true,"onComplete","OnFacebookMessageWindowInComplete2","onCompleteTarget",this.gameObject));
		
	}
	
	private void OnFacebookMessageWindowInComplete2() {
		
	}

	/// <summary>
	/// Destroys only the warning or message window in _window. Most Show methods call it first, so
	/// opening another window clears a pending message, while other open windows stay.
	/// </summary>
	public void Hide () {

		if (_window != null) {
			Destroy (_window);
			_window = null;
		}

	}
	
	/// <summary>
	/// Returns the last code stored in _type. It keeps that value after the window closes, since no
	/// Close method resets it.
	/// </summary>
	public int Type {

		get {
			return _type;
		}
	}
	
	/// <summary>
	/// True while a _dialog object exists, including during its CloseDialog exit animation.
	/// </summary>
	public bool DialogOn {

		get {
			return _dialog != null;
		}
	}
	
	/// <summary>
	/// Reports only the warning or message window in _window. The other windows are checked through
	/// their own Is... methods.
	/// </summary>
	public bool IsMessageWindowOn ()
	{	
		
		if (_window != null)
			return true;
		
		return false;
	}
}
