using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System;
using DG.Tweening;
using FruitGarden;

public class GameMainPage : GamePage
{
    private Button btn_connect;
    private HeadImage headImage;
    private Button btn_settings;
    private Button btn_freecoins;

    private Text tex_watchVideoTimes;
    private Text tex_watchVideoRewardCoins;
    private Button btn_watchVideo;
    private Transform btn_watchVideoTime;
    private Text tex_watchVideoTime;

    public const int MAX_WATCH_TIMES = 3;

    private Text coinsText;
    private Text starsText;
    public bool hasLogin = false;

    private List<RankItemData> m_DataList;

    private RefreshableScrollRect rankScrollView;
    private LoopScrollView rankLoopScrollView;
    private FruitGarden.SliderControl sliderControl;

    private Transform UnConnectionTrans;
    private Transform ConnectionTrans;
    private Transform rankLoading;

    private BigLevel[] bigLevels;
    private Transform playerRankItemTrans;
    private RankItem playerRankItem;
    private RankItemData playerRankData;

    private List<string> m_MessageList = new List<string>()
    {
        "LOAD_LEADERBOARD_HIGH_LEVELS",           //加载排行榜分数
        "LOAD_PLAYER_LEADERBOARD_HIGH_LEVELS",           //加载当前用户相关分数
        "COINS_CHANGE",
        "REWARDS_STARS_CHAGED",
        "LOGIN_GOOGLE_PLAY_FAILED",
        "ON_BACK_PRESS"
    };

    public GameMainPage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None)
    {
    }

    /// <summary>awake 只调用一次</summary>
    public override void Awake(GameObject go)
    {
        base.Awake(go);

        //注册消息
        Controller.Instance.RegisterViewCommand(this, m_MessageList.ToArray());

        //注册按钮事件
        btn_connect = transform.Find("MiddlePanel/Pages/Rank/UnConnection/Button-connect").GetComponent<Button>();
        btn_connect.onClick.AddListener(OnConnectionClick);
        btn_freecoins = transform.Find("TopBarPage/Frame/Button-coins").GetComponent<Button>();
        btn_settings = transform.Find("TopBarPage/Frame/Button-settings").GetComponent<Button>();
        btn_freecoins.onClick.AddListener(OnCoinsClick);
        btn_settings.onClick.AddListener(OnSettingsClick);

        //watch video
        btn_watchVideo = transform.Find("MiddlePanel/Pages/Video/Frame/Button-watch").GetComponent<Button>();
        btn_watchVideoTime = transform.Find("MiddlePanel/Pages/Video/Frame/Button-remain");
        tex_watchVideoTimes = transform.Find("MiddlePanel/Pages/Video/Frame/remainTimes").GetComponent<Text>();
        tex_watchVideoRewardCoins = transform.Find("MiddlePanel/Pages/Video/Frame/content/Text").GetComponent<Text>();
        tex_watchVideoTime = btn_watchVideoTime.Find("Text").GetComponent<Text>();

        btn_watchVideo.onClick.AddListener(OnFreeCoinsVideoClick);

        sliderControl = transform.Find("MiddlePanel").GetComponent<SliderControl>();
        coinsText = transform.Find("TopBarPage/Frame/Button-coins/Text").GetComponent<Text>();
        starsText = transform.Find("TopBarPage/Frame/Button-stars/Text").GetComponent<Text>();

        headImage = gameObject.GetComponent<HeadImage>();

        InitHomePage();
        InitRankPage();
    }

    /// <summary>打开UI界面</summary>
    public override void Active()
    {
        base.Active();
        AppFacade.Instance.GetManager<SDKManager>("SDKManager").CallSDK(7);
        sliderControl.ScrollToIndex(1, false);
    }

    /// <summary>关闭UI界面</summary>
    public override void Hide()
    {
        base.Hide();
        AppFacade.Instance.GetManager<SDKManager>("SDKManager").CallSDK(6);

    }

    public override void Refresh()
    {
        base.Refresh();
        RefreshTexts();
        RefreshBigLevels();
        RefreshVideo();
        RefreshRank();
    }

    private void InitHomePage()
    {
        Transform homeTrans = transform.Find("MiddlePanel/Pages/Home");

        bigLevels = homeTrans.Find("Scroll View/Viewport/Content").GetComponentsInChildren<BigLevel>();
        RefreshBigLevels();
    }


    private void RefreshVideo()
    {
        tex_watchVideoRewardCoins.text = 20.ToString();

        int videos = InitScript.GetFreeCoinsVideoTimes(DateTime.Now);
        tex_watchVideoTimes.text = string.Format("{0}/{1}", videos, MAX_WATCH_TIMES);


        if (videos < MAX_WATCH_TIMES && (ADState.hasVideo("main") || Application.isEditor))
        {
            long time = InitScript.GetNextCanWatchFreeCoinsTimes();
            long nowTime = DateTime.Now.Ticks;

            if (nowTime >= time)
            {
                btn_watchVideo.gameObject.SetActive(true);
                btn_watchVideo.interactable = true;
                btn_watchVideoTime.gameObject.SetActive(false);
            }
            else
            {
                btn_watchVideoTime.gameObject.SetActive(true);
                btn_watchVideo.gameObject.SetActive(false);

                TimeSpan span = new TimeSpan(time - nowTime);

                tex_watchVideoTime.StopAllCoroutines();
                tex_watchVideoTime.StartCoroutine(nextWatchFreeCoinsVideoTimer((int)span.TotalSeconds));
            }
        }
        else
        {
            btn_watchVideoTime.gameObject.SetActive(false);
            btn_watchVideo.gameObject.SetActive(true);
            btn_watchVideo.interactable = false;
        }
    }

    IEnumerator nextWatchFreeCoinsVideoTimer(int totalSeconds)
    {
        while (totalSeconds >= 0 && this.gameObject.activeSelf)
        {
            int min = totalSeconds / 60;
            int second = totalSeconds % 60;

            tex_watchVideoTime.text = string.Format("{0:D2}:{1:D2}", min, second);
            totalSeconds--;

            yield return new WaitForSecondsRealtime(1);
        }

        yield return new WaitForSeconds(0.5f);

        RefreshVideo();
    }

    private void OnFreeCoinsVideoClick()
    {
        int videos = InitScript.GetFreeCoinsVideoTimes(DateTime.Now);

        if ((ADState.hasVideo("main") || Application.isEditor) && videos <= MAX_WATCH_TIMES)
        {
            ADState.ShowVideo("main");

            if (Application.isEditor)
            {
                string result = "{\"ID\":" + 20 + ",\"intValue\":" + 20 + ",\"stringValue\":\"video\"}";

                AppFacade.Instance.GetManager<SDKManager>("SDKManager").OnSDKMessage(result);
            }

            InitScript.AddFreeCoinsVideoTimes(DateTime.Now, 1);

            DateTime nextCanWatchTime = DateTime.Now.AddMinutes(15);

            InitScript.SetNextCanWatchFreeCoinsTimes(nextCanWatchTime);

            RefreshVideo();

        }
        else
        {
            RefreshVideo();
        }
    }

    /// <summary>刷新界面</summary>
    public void RefreshTexts()
    {
        RefreshRewardsStars();
        coinsText.text = InitScript.GetCoinsCount().ToString();
    }

    public void RefreshBigLevels()
    {
        if(null == bigLevels)
        {
            return;
        }
        for (int i = 0; i < bigLevels.Length; i++)
        {
            bigLevels[i].Refresh();
        }
    }


    private void InitRankPage()
    {

        Transform rankTrans = transform.Find("MiddlePanel/Pages/Rank");

        playerRankItemTrans = rankTrans.Find("PlayerRankItem");
        playerRankItem = playerRankItemTrans.GetComponent<RankItem>();

        rankScrollView = rankTrans.Find("Scroll View").GetComponent<RefreshableScrollRect>();
        rankLoopScrollView = rankTrans.Find("Scroll View").GetComponent<LoopScrollView>();

        UnConnectionTrans = rankTrans.Find("UnConnection");
        rankLoading = UnConnectionTrans.Find("loading");
        rankLoading.gameObject.SetActive(false);
        ConnectionTrans = rankScrollView.transform;
        UnConnectionTrans.gameObject.SetActive(true);
        ConnectionTrans.gameObject.SetActive(false);
        
    }


    private void OnConnectionClick()
    {

        if (Application.isEditor)
        {
            string leaderBoardJson = "[" +
                "{\"rank\":1,\"score\":\"196\",\"imageUrl\":\"content:// com.google.android.gms.games.background/ images/ 6d5c071d/ 402\",\"userName\":\"SampleGamer1234\", \"playerId\":\"g1\"}," +
                "{\"rank\":2,\"score\":\"195\",\"imageUrl\":\"content:// com.google.android.gms.games.background/ images/ 6d5c071d/ 402\",\"userName\":\"SampleGamer1234\", \"playerId\":\"g2\"}," +
                "{\"rank\":3,\"score\":\"194\",\"imageUrl\":\"content:// com.google.android.gms.games.background/ images/ 6d5c071d/ 402\",\"userName\":\"SampleGamer1234\", \"playerId\":\"g3\"}," +
                "{\"rank\":4,\"score\":\"193\",\"imageUrl\":\"content:// com.google.android.gms.games.background/ images/ 6d5c071d/ 402\",\"userName\":\"SampleGamer1234\", \"playerId\":\"g4\"}," +
                "{\"rank\":5,\"score\":\"190\",\"imageUrl\":\"content:// com.google.android.gms.games.background/ images/ 6d5c071d/ 402\",\"userName\":\"SampleGamer1234\", \"playerId\":\"g5\"}" +
                "]";

            AppFacade.Instance.SendMessageCommand("LOAD_LEADERBOARD_HIGH_LEVELS", leaderBoardJson);

            string PlayerLeaderBoardJson = "{\"rank\":50,\"score\":\"200\",\"imageUrl\":\"content:// com.google.android.gms.games.background/ images/ 6d5c071d/ 402\",\"userName\":\"SampleGamer1234\", \"playerId\":\"g3\"}";

            AppFacade.Instance.SendMessageCommand("LOAD_PLAYER_LEADERBOARD_HIGH_LEVELS", PlayerLeaderBoardJson);
        }

        btn_connect.gameObject.SetActive(false);
        rankLoading.gameObject.SetActive(true);

        SDKData sdkdata = new SDKData();
        sdkdata.ID = 41;
        sdkdata.intValue = InitScript.GetCurrentLevel();
        AppFacade.Instance.GetManager<SDKManager>("SDKManager").CallSDK(new MsgInfo(sdkdata.ID, sdkdata));

        SDKData leaderBoard = new SDKData();
        leaderBoard.ID = 402;
        leaderBoard.stringValue = "high_level";
        AppFacade.Instance.GetManager<SDKManager>("SDKManager").CallSDK(new MsgInfo(leaderBoard.ID, leaderBoard));

        SDKData leaderBoard2 = new SDKData();
        leaderBoard2.ID = 401;
        leaderBoard2.stringValue = "high_level";
        AppFacade.Instance.GetManager<SDKManager>("SDKManager").CallSDK(new MsgInfo(leaderBoard2.ID, leaderBoard2));
    }


    private void OnCoinsClick()
    {
        GlobalDelegate.OnButtonClick();

        ShowOffer(0, "offer");
    }


    private void OnSettingsClick()
    {
        TTUIPage.ShowPage<SettingsPage>();
    }

    private void ShowOffer(int taskType, string page)
    {
        #if UNITY_ANDROID
        try
        {
            AppFacade.Instance.GetManager<SDKManager>("SDKManager").AndroidCall.CallStatic("showOffer", taskType, page);

        }
        catch (Exception)
        {
            
        }
        
        #endif
    }

    #region Message
    public override void OnMessage(IMessage message)
    {
        switch (message.Name)
        {
            case "LOAD_PLAYER_LEADERBOARD_HIGH_LEVELS":

                string playerScoreJson = message.Body as string;

                if (null == playerScoreJson)
                {
                    Debug.LogWarning("jsonstring is null.");
                    return;
                }

                try
                {
                    playerRankData = JsonConvert.DeserializeObject<RankItemData>(playerScoreJson);

                    playerRankData.score = (InitScript.GetCurrentLevel() - 1).ToString();

                    RefreshRank();

                }catch(Exception e)
                {
                    Debug.LogError(e.StackTrace);
                }

                break;

            case "LOAD_LEADERBOARD_HIGH_LEVELS":

                string jsonString = message.Body as string;

                if(null == jsonString)
                {
                    Debug.LogWarning("jsonstring is null.");
                    return;
                }

                m_DataList = JsonConvert.DeserializeObject<List<RankItemData>>(jsonString);

                //直接设置人物数据
                RefreshRank();

                break;

            case "COINS_CHANGE":

                RefreshTexts();

                break;
            case "REWARDS_STARS_CHAGED":

                RefreshRewardsStars();

                break;

            case "LOGIN_GOOGLE_PLAY_FAILED":

                ConnectionTrans.gameObject.SetActive(false);
                UnConnectionTrans.gameObject.SetActive(true);
                btn_connect.gameObject.SetActive(true);
                rankLoading.gameObject.SetActive(false);

                break;

            case "ON_BACK_PRESS":

                if (this.gameObject.activeSelf)
                {
                    OnBackClick();
                }

                break;
        }
    }
    #endregion

    private void RefreshRank()
    {
        Debug.Log("refreshrank");
        if(null != playerRankData)
        {
            int currentLevel = InitScript.GetCurrentLevel() - 1;

            int score = int.Parse(playerRankData.score);

            if (currentLevel > score)
            {
                playerRankData.score = currentLevel.ToString();
            }
        }

        //刷新排行榜
        if(null != m_DataList)
        {
            ConnectionTrans.gameObject.SetActive(true);
            UnConnectionTrans.gameObject.SetActive(false);

            m_DataList = RankItemData.CombineData(m_DataList, playerRankData);

            rankLoopScrollView.Data(m_DataList);
        }

        //设置当前玩家信息
        if (null != playerRankData)
        {
            playerRankItem.SetData(playerRankData);
            playerRankItem.SetPlayerName("You");
            int headImageIndex = InitScript.GetPlayerHeadImageIndex(playerRankData.playerId);
            if (headImageIndex < 0 || headImageIndex >= headImage.HeadImageCount)
            {
                headImageIndex = UnityEngine.Random.Range(0, headImage.HeadImageCount);
                InitScript.SetPlayerHeadImageIndex(playerRankData.playerId, headImageIndex);
            }
            playerRankItem.SetImageSprite(headImage.GetSpriteByIndex(headImageIndex));
        }
    }

    private void OnBackClick()
    {
        Hide();
        GlobalDelegate.OnButtonClick();
        AppFacade.Instance.SendMessageCommand("ShowHomePage", true);
    }

    public void RefreshRewardsStars()
    {
        int totalstars = 0;
        int maxLevel = InitScript.GetMaxLevel();
        int totalStarsNeed = maxLevel * 3;
        for (int i = 0; i <= maxLevel; i++)
        {
            int starCount = InitScript.GetStarCount(i);
            if(starCount < 0)
            {
                starCount = 0;
            }
            totalstars += starCount;
        }

        starsText.text = totalstars.ToString() + "/" + totalStarsNeed.ToString();
    }

}
