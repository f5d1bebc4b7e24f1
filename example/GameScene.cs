// The scene that Unity would load, built in code: a UI root with the MessageWindow and its
// prefabs, the main-screen buttons, the booster panel, IAPConnection and MainView. Prefabs are
// GameObject trees under an inactive holder, with just the children and components that the
// scripts look up or click. No art: sprites are names only.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GameScene
{
    /// <summary>
    /// Replaces whatever scene is loaded with a new one and returns its UI root.
    /// </summary>
    public static GameObject Build()
    {
        // Every existing root is passed to Destroy before anything new is made, so the objects
        // built below are never in this loop.
        foreach (GameObject old in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            UnityEngine.Object.Destroy(old);
        }

        // UIRoot ends up the only new root: Node parents everything else under it, and each new
        // GameObject is a scene root only until its parent is set.
        GameObject uiRoot = new GameObject("UIRoot");
        Transform root = uiRoot.transform;
        // Prefabs holds the window templates; because it is inactive, every template is inactive
        // in hierarchy, so Host.RunFrames never starts or updates them and Host.Show prints none
        // of them, while each template's own activeSelf stays true.
        Transform holder = Node(root, "Prefabs").transform;
        holder.gameObject.SetActive(false);
        // Each template is a direct child of Prefabs, named after its window; for example,
        // prefab("WarningWindow") gives Prefabs/WarningWindow.
        Func<string, Transform> prefab = name => Node(holder, name).transform;

        // MessageWindow itself is active under UIRoot; the lines below only fill its prefab fields
        // with the inactive templates.
        MessageWindow w = Node<MessageWindow>(root, "MessageWindow");
        Transform t;

        t = prefab("MessageDialog");
        // The label is a child node named Message-Label, with empty text until a script sets it.
        Label(t, "Message-Label");
        w.messageWindowPrefab = t.gameObject;

        t = prefab("WarningWindow");
        Label(t, "Message-Label");
        w.warningWindowPrefab = t.gameObject;

        t = prefab("PurchaseDiamondsWindow");
        // The diamond window's script and its UIGrid sit on the window object itself, not on a
        // child.
        JMPurchaseDiamondWindow diamondWindow = t.gameObject.AddComponent<JMPurchaseDiamondWindow>();
        diamondWindow.itemsGrid = t.gameObject.AddComponent<UIGrid>();
        // Five items, DiamondItem_1 to DiamondItem_5, each with one button child
        // (DiamondItemButton1 to DiamondItemButton5) that carries a UISprite named PurchaseItemBg.
        for (int i = 1; i <= 5; i++)
        {
            GameObject item = Node(t, "DiamondItem_" + i);
            Node<JMPurchaseCoinsItemScript>(item.transform, "DiamondItemButton" + i).gameObject.AddComponent<UISprite>().spriteName = "PurchaseItemBg";
            // Item 1 is the first-purchase item, matching pack 1 in IAPConnection, whose product
            // is the first-purchase pack.
            if (i == 1)
            {
                diamondWindow.firstPurchaseItemObj = item;
            }
        }
        // The buy button gets its window through a field, not by looking it up.
        Node<JMPurchaseBuyButton>(t, "DiamondBuyButton").purchaseWindow = diamondWindow;
        Node<JMPurchaseDiamondCloseButton>(t, "DiamondCloseButton");
        w.purchaseDiamondsWindowPrefab = t.gameObject;

        t = prefab("PurchaseCoinsWindow");
        JMPurchaseCoinsWindow coinsWindow = t.gameObject.AddComponent<JMPurchaseCoinsWindow>();
        for (int i = 1; i <= 3; i++)
        {
            // Coin buttons sit one level deeper than diamond buttons: for i = 2 the path is
            // CoinItemBox_2/bg/CoinItemButton2.
            Transform bg = Node(Node(t, "CoinItemBox_" + i).transform, "bg").transform;
            Node<JMPurchaseCItemScript>(bg, "CoinItemButton" + i).gameObject.AddComponent<UISprite>().spriteName = "PurchaseItemBg";
        }
        Node<JMPurchaseCBuyButton>(t, "CoinBuyButton").purchaseWindow = coinsWindow;
        Node<JMPurchaseCoinsCloseButton>(t, "CoinCloseButton");
        w.purchaseCoinsWindowPrefab = t.gameObject;

        t = prefab("LifePurchaseWindow");
        Node<JMIncreaseMaxLive>(t, "IncreaseMaxLivesButton");
        w.lifePurchaseWindowPrefab = t.gameObject;

        // Templates that get no children are bare named nodes.
        w.stageFailedWindowPrefab = prefab("StageFailedWindow").gameObject;

        t = prefab("FriendAppRequestWindow");
        Label(t, "FriendName-Label");
        Label(t, "Message-Label");
        Node<UITexture>(t, "FriendProfile-Texture");
        w.friendAppRequestWindowPrefab = t.gameObject;

        t = prefab("SettingWindow");
        Node<JMEmailButton>(t, "EmailButton");
        w.settingWindowPrefab = t.gameObject;

        t = prefab("CrossPromotionWindow");
        // A null sprite name makes Host.Show print no sprite for this node.
        Sprite(t, "snapshot", null);
        w.crossPromitionWindowPrefab = t.gameObject;

        w.miikWindowPrefab = prefab("MiikWindow").gameObject;
        w.dailySpinWindowPrefab = prefab("DailySpinWindow").gameObject;

        t = prefab("LimitOfferWindow");
        Node<JMPurchaseLimitOfferButton>(t, "LimitOfferBuyButton");
        w.limitOfferWindowPrefab = t.gameObject;

        t = prefab("StageTargetBanner");
        // The banner script's boss and gather objects are two sprite children of the same
        // template, next to its Label child.
        StageTargetGatherObj gather = t.gameObject.AddComponent<StageTargetGatherObj>();
        Label(t, "Label");
        gather.bossObj = Sprite(t, "BossTarget", "BossIcon").gameObject;
        gather.gatherObj = Sprite(t, "GatherTarget", "GatherIcon").gameObject;
        w.stageTargetBannerPrefab = t.gameObject;

        w.splashTimeBannerPrefab = prefab("SplashTimeBanner").gameObject;
        w.pauseWindowPrefab = prefab("PauseWindow").gameObject;
        w.reviewWindowPrefab = prefab("ReviewWindow").gameObject;
        w.purchaseBoosterWindowPrefab = prefab("PurchaseBoosterWindow").gameObject;
        w.trainingBoosterPrefab = prefab("TrainingBoosterWindow").gameObject;

        t = prefab("BoostPurchaseWindow");
        Sprite(t, "boostIcon", null);
        Label(t, "price-Label");
        w.boostPurchasePrefab = t.gameObject;

        t = prefab("EmailWindow");
        Node<JMEmailPurchaseIssueButton>(t, "EmailPurchaseIssueButton");
        Node<JMEmailReportBugButton>(t, "EmailReportBugButton");
        Node<JMEmailSuggestionButton>(t, "EmailSuggestionButton");
        Node<JMEmailCloseButton>(t, "EmailCloseButton");
        w.emailWindowPrefab = t.gameObject;

        t = prefab("FirstPurchaseWindow");
        Node<JMFirstPurchaseBuyButton>(t, "FirstPurchaseBuyButton");
        Node<JMFirstPurchaseCloseButton>(t, "FirstPurchaseCloseButton");
        w.firstPurchaseWindowPrefab = t.gameObject;

        t = prefab("FacebookMessageWindow");
        Node<JMMessageCloseButton>(t, "MessageCloseButton");
        w.fMessageWindowPrefab = t.gameObject;

        t = prefab("TrainingWindow");
        Label(t, "message");
        w.trainingWindowPrefab = t.gameObject;

        t = prefab("TrainingWindowEx");
        Label(t, "message");
        w.trainingWindowExPrefab = t.gameObject;

        t = prefab("TrainingImageWindowEx");
        Sprite(t, "icon", null);
        Label(t, "message");
        w.trainingImageWindowExPrefab = t.gameObject;

        t = prefab("BoostUnlockWindow");
        Label(t, "Message-Label");
        Sprite(t, "propIcon", null);
        Node<JMBoosterUnlockCloseButton>(t, "BoostUnlockCloseButton");
        w.boostUnlockMessagePrefab = t.gameObject;

        t = prefab("BoostTrainingWindow");
        // Here the message label is nested one level down, under cObjs.
        Label(Node(t, "cObjs").transform, "message");
        w.boostTrainingPrefab = t.gameObject;

        t = prefab("BossSelectorWindow");
        // Three play buttons, each given its one-based index and holding its own price label as a
        // child; for example, BossPlayButton2 has buttonIndex 2 and child BossPrice2.
        for (int i = 1; i <= 3; i++)
        {
            JMBossSelectorPlayButton play = Node<JMBossSelectorPlayButton>(t, "BossPlayButton" + i);
            play.buttonIndex = i;
            play._priceLabel = Label(play.transform, "BossPrice" + i);
        }
        w.bossStageSelectorWindowPrefab = t.gameObject;

        w.touchToUseWindowPrefab = prefab("TouchToUseWindow").gameObject;
        w.OutMovesWindowPrefab = prefab("OutMovesWindow").gameObject;

        t = prefab("DailyBonusWindow");
        // The twelve day items are children of bonusPanel, not of the window itself.
        UIPanel panel = Node<UIPanel>(t, "bonusPanel");
        panel.clipRange = new Vector4(0, 0, 600, 550);
        // Every day item has the same child names, so a script can find them by name under any
        // item; only the day-Label text differs, e.g. "Day 7" under Item7.
        for (int day = 1; day <= 12; day++)
        {
            Transform item = Node<JMDailyBonusItemScript>(panel.transform, "Item" + day).transform;
            Label(item, "Amount-Label");
            Sprite(item, "background", "DailyBonusItemBg");
            Label(item, "day-Label", "Day " + day);
            Sprite(item, "buttonBg", "DailyBonusButton");
            Sprite(item, "icon", "DailyBonusIcon");
            Label(item, "buttonText", "Claim");
            Sprite(item, "hand", "DailyBonusHand");
            Sprite(item, "claimed", "DailyBonusClaimed");
        }
        Node<JMDailyBonusCloseButton>(t, "DailyBonusCloseButton");
        w.dailyBonusWindowPrefab = t.gameObject;

        t = prefab("BonusFlashWindow");
        Sprite(t, "bonusIcon", null);
        Label(t, "bonusAmount");
        w.bonusFlashWindowPrefab = t.gameObject;

        t = prefab("FirstPurchaseSplashWindow");
        Node<JMFirstPurchaseSplashCloseButton>(t, "FirstPurchaseSplashCloseButton");
        w.firstPurchaseFlashWindowPrefab = t.gameObject;

        t = prefab("ChristmasPurchaseWindow");
        // The Christmas window reuses JMFirstPurchaseBuyButton as its buy button, under its own
        // name, ChristmasBuyButton.
        Node<JMFirstPurchaseBuyButton>(t, "ChristmasBuyButton");
        Node<JMChristmasPurchaseCloseButton>(t, "ChristmasCloseButton");
        w.christmasPurchaseWindowPrefab = t.gameObject;

        t = prefab("ChristmasPurchaseSplashWindow");
        Label(t, "AmtLabel");
        // The Christmas splash likewise closes with JMFirstPurchaseSplashCloseButton.
        Node<JMFirstPurchaseSplashCloseButton>(t, "ChristmasSplashCloseButton");
        w.christmasPurchaseFlashWindowPrefab = t.gameObject;

        t = prefab("BuyBoosterWindow");
        // Unlike most windows here, this script gets its labels and sprites wired by field, and
        // the buy button holds the window in bWindow.
        JMBuyBoosterWindow buyBooster = t.gameObject.AddComponent<JMBuyBoosterWindow>();
        buyBooster._descLabel = Label(t, "desc-Label");
        buyBooster._boosterIconSprite = Sprite(t, "boosterIcon", null);
        buyBooster._amountLabel = Label(t, "amount-Label");
        buyBooster._priceLabel = Label(t, "price-Label");
        buyBooster._priceIcon = Sprite(t, "priceIcon", null);
        Node<JMBuyBoosterBuyButton>(t, "BuyBoosterBuyButton").bWindow = buyBooster;
        Node<JMBuyBoosterCloseButton>(t, "BuyBoosterCloseButton");
        w.buyBoosterWindowPrefab = t.gameObject;

        // The main screen.
        Node<JMFacebookButton>(root, "SettingsButton");
        // Like SettingsButton, which carries JMFacebookButton, these main-screen buttons are
        // active children of UIRoot, so they start and update each frame and Host.Click finds them
        // by these names.
        Node<JMDailyBonusButton>(root, "DailyBonusButton");
        Node<JMFirstPurchaseButton>(root, "FirstPurchaseButton");
        Node<JMChristmasPurchaseButton>(root, "ChristmasButton");
        Node<JMPurchaseCoinsButton>(root, "CoinsButton");
        Node<JMPurchaseDiamondButton>(root, "DiamondsButton");
        Node<JMMessageButton>(root, "MessagesButton");
        // Among the main-screen buttons, only InviteButton also gets a UISprite.
        Node<JMFacebookInviteButton>(root, "InviteButton").gameObject.AddComponent<UISprite>();
        JMColumButton colum = Node<JMColumButton>(root, "ColumButton");
        // ColumButton's two variants are sprite children whose sprite names equal their node
        // names.
        colum.button3Obj = Sprite(colum.transform, "ColumButton3", "ColumButton3").gameObject;
        colum.button4Obj = Sprite(colum.transform, "ColumButton4", "ColumButton4").gameObject;

        JMBoosterPanel boosterPanel = Node<JMBoosterPanel>(root, "BoosterPanel");
        // Four booster slots: the array is zero-based but each slot's bIndex is one-based, so
        // slots[0] is Booster1 with bIndex 1.
        JMBoosterItemScript[] slots = new JMBoosterItemScript[4];
        for (int i = 0; i < 4; i++)
        {
            slots[i] = Node<JMBoosterItemScript>(boosterPanel.transform, "Booster" + (i + 1));
            slots[i].bIndex = i + 1;
            // Each slot gets background, numIcon and duihao sprites, plus an empty priceObj node.
            Sprite(slots[i].transform, "background", "BoosterLock");
            Sprite(slots[i].transform, "numIcon", "BoosterItem+");
            Sprite(slots[i].transform, "duihao", "BoosterDuihao");
            Node(slots[i].transform, "priceObj");
        }
        boosterPanel.booster1Script = slots[0];
        boosterPanel.booster2Script = slots[1];
        boosterPanel.booster3Script = slots[2];
        boosterPanel.booster4Script = slots[3];

        // IAPConnection sets its static instance only in Start, so IAPConnection.GetInstance()
        // stays null until the first frame has run.
        Node<IAPConnection>(root, "IAPConnection");
        // After the booster panel, so that its slots have started when MainView starts.
        Node<MainView>(root, "MainView");

        // Callers get UIRoot; the templates stay reachable through MessageWindow's fields and
        // under Prefabs.
        return uiRoot;
    }

    /// <summary>
    /// The new GameObject first joins the scene roots; setting its parent takes it off them again
    /// and appends it to the parent's children, so children keep their creation order.
    /// </summary>
    private static GameObject Node(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The component is added after the Transform that every GameObject starts with, so it is the
    /// object's second component.
    /// </summary>
    private static T Node<T>(Transform parent, string name) where T : Component, new()
    {
        return Node(parent, name).AddComponent<T>();
    }

    /// <summary>
    /// A label starts with the given text, which is empty unless the caller passes text, as the day
    /// labels and button text do.
    /// </summary>
    private static UILabel Label(Transform parent, string name, string text = "")
    {
        UILabel label = Node<UILabel>(parent, name);
        label.text = text;
        return label;
    }

    /// <summary>
    /// spriteName may be null, and it is stored as given.
    /// </summary>
    private static UISprite Sprite(Transform parent, string name, string spriteName)
    {
        UISprite sprite = Node<UISprite>(parent, name);
        sprite.spriteName = spriteName;
        return sprite;
    }
}
