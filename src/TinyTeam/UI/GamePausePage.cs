/*
 * Drives a pause dialog that exists in two layouts, a plain frame and an ad frame, each with its
 * own restart, retry, menu, sound and music buttons wired to the same handlers. Awake caches the
 * buttons, the frame positions and the managers. Each Active picks one layout depending on whether
 * a native ad is ready for "pause", points the current_* fields and the origin and target points
 * at it, pauses the level, then calls Refresh to show the sound and music toggles. The three exit
 * buttons share one pattern: drop input, notify the global hooks and the SDK, run onHide on the
 * page transform, and finish in its callback with Hide.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace TinyTeam.UI
{
    public class GamePausePage : GamePage
    {
        private Button restart;
        private Button retry;
        private Button menu;
        private Button restart_adv;
        private Button retry_adv;
        private Button menu_adv;
        private Button btn_sound;
        private Button btn_music;
        private Button btn_sound_mute;
        private Button btn_music_mute;
        private Button btn_sound_adv;
        private Button btn_music_adv;
        private Button btn_sound_mute_adv;
        private Button btn_music_mute_adv;
        /// <summary>
        /// Aliases of the chosen layout's sound and music buttons, set in Active; Refresh and the
        /// toggle handlers show and hide these, so they are null until Active has run once.
        /// </summary>
        private Button current_sound;
        private Button current_music;
        private Button current_sound_mute;
        private Button current_music_mute;

        private Vector2 originPoint;
        /// <summary>
        /// Start and end positions for whichever layout Active selects, copied from the pair 1 or
        /// pair 2 fields below.
        /// </summary>
        private Vector2 targetPoint;

        private Vector2 originPoint1;
        /// <summary>
        /// Plain frame's anchored position and a target with the same x and y fixed at 800; e.g. a
        /// frame at (0, -50) gets the target (0, 800).
        /// </summary>
        private Vector2 targetPoint1;

        private Vector2 originPoint2;
        /// <summary>
        /// Same for the ad frame, with the target y fixed at 600.
        /// </summary>
        private Vector2 targetPoint2;

        private RectTransform currentFrame;
        private RectTransform frame;
        private RectTransform frame_adv;

        /// <summary>
        /// Cleared at Active and on each exit click; only the restart callback sets it true again.
        /// </summary>
        private bool tweenFinish;
        /// <summary>
        /// Gates the three exit buttons and the back press. It is cleared on each Active and on
        /// every exit click, and set again by the 0.2 s coroutine or the onHide callback, so a
        /// second click while the hide runs returns early.
        /// </summary>
        private bool interaction;
        private bool haveADS;

        /// <summary>
        /// Names registered in Awake; each must match a case label in OnMessage to be handled.
        /// </summary>
        private string[] m_MessageList = {"AdvSwitch", "ON_BACK_PRESS"};
        private SDKManager m_SDKMgr;
        private CoroutineManager m_CorMgr;
        private LuaFramework.SoundManager soundManager;

        public GamePausePage() : base(UIType.Normal, UIMode.DoNothing, UICollider.None) { }

        public override void Awake(GameObject go)
        {
            Controller.Instance.RegisterViewCommand(this, m_MessageList);

            // Every path must exist under the page: Find returns null for a missing one and
            // GetComponent then throws, ending Awake early.
            restart = this.transform.Find("Frame/Button-Restart").GetComponent<Button>();
            retry = this.transform.Find("Frame/Buttons/Button-Retry").GetComponent<Button>();
            menu = this.transform.Find("Frame/Buttons/Button-Menu").GetComponent<Button>();

            restart_adv = this.transform.Find("Frame-ads/Button-Restart").GetComponent<Button>();
            retry_adv = this.transform.Find("Frame-ads/Buttons/Button-Retry").GetComponent<Button>();
            menu_adv = this.transform.Find("Frame-ads/Buttons/Button-Menu").GetComponent<Button>();

            btn_sound = this.transform.Find("Frame/Buttons/Button-Sound").GetComponent<Button>();
            btn_music = this.transform.Find("Frame/Buttons/Button-Music").GetComponent<Button>();
            btn_sound_mute = this.transform.Find("Frame/Buttons/Button-Sound-mute").GetComponent<Button>();
            btn_music_mute = this.transform.Find("Frame/Buttons/Button-Music-mute").GetComponent<Button>();


            btn_sound_adv = this.transform.Find("Frame-ads/Buttons/Button-Sound").GetComponent<Button>();
            btn_music_adv = this.transform.Find("Frame-ads/Buttons/Button-Music").GetComponent<Button>();
            btn_sound_mute_adv = this.transform.Find("Frame-ads/Buttons/Button-Sound-mute").GetComponent<Button>();
            btn_music_mute_adv = this.transform.Find("Frame-ads/Buttons/Button-Music-mute").GetComponent<Button>();

            // Both layouts feed the same handlers, which act on current_* rather than on the
            // clicked button, so either layout works once Active has chosen one.
            restart.onClick.AddListener(OnRestartClick);
            restart_adv.onClick.AddListener(OnRestartClick);

            retry.onClick.AddListener(OnRetryClick);
            retry_adv.onClick.AddListener(OnRetryClick);

            menu.onClick.AddListener(OnMenuClick);
            menu_adv.onClick.AddListener(OnMenuClick);

            btn_sound.onClick.AddListener(OnSoundClick);
            btn_music.onClick.AddListener(OnMusicClick);
            btn_sound_mute.onClick.AddListener(OnSoundMuteClick);
            btn_music_mute.onClick.AddListener(OnMusicMuteClick);

            btn_sound_adv.onClick.AddListener(OnSoundClick);
            btn_music_adv.onClick.AddListener(OnMusicClick);
            btn_sound_mute_adv.onClick.AddListener(OnSoundMuteClick);
            btn_music_mute_adv.onClick.AddListener(OnMusicMuteClick);

            frame = transform.Find("Frame") as RectTransform;
            frame_adv = transform.Find("Frame-ads") as RectTransform;
            // Active overwrites this each time, so this initial value matters only before the
            // first Active.
            currentFrame = frame_adv;

            originPoint1 = frame.anchoredPosition;
            targetPoint1 = new Vector2(originPoint1.x, 800);

            originPoint2 = frame_adv.anchoredPosition;
            targetPoint2 = new Vector2(originPoint2.x, 600);

            // Initial visibility comes from the app's ad mode; Active later overrides it from the
            // native ad check.
            haveADS = LuaFramework.AppConst.ADSMode;
            frame.gameObject.SetActive(!haveADS);
            frame_adv.gameObject.SetActive(haveADS);

            m_SDKMgr = AppFacade.Instance.GetManager<SDKManager>("SDKManager");
            m_CorMgr = AppFacade.Instance.GetManager<CoroutineManager>("CoroutineManager");
            soundManager = AppFacade.Instance.GetManager<LuaFramework.SoundManager>("SoundManager");

        }

        public override void OnMessage(IMessage message)
        {
            // AdvSwitch changes only which frame is visible; current_* and the origin and target
            // points stay on the layout chosen by the last Active, and a Body that isn't a bool
            // makes the cast throw.
            switch (message.Name)
            {
                case "AdvSwitch":
                    haveADS = (bool)message.Body;
                    frame.gameObject.SetActive(!haveADS);
                    frame_adv.gameObject.SetActive(haveADS);
                    break;
                case "ON_BACK_PRESS":
                    // Back press acts like the restart button, but only while the page is shown,
                    // the level is paused and the 0.2 s input delay has passed.
                    if (this.gameObject.activeSelf && FruitGarden.LevelManager.Instance.IsPause() && interaction)
                    {
                        OnRestartClick();
                    }
                    break;
            }
        }

        public override void Active()
        {
            tweenFinish = false;
            interaction = false;
            // Input stays blocked for 0.2 seconds after the page appears, so a click or back press
            // landing as it opens is ignored.
            m_CorMgr.StartCoroutine(waitFor(() => { interaction = true; }, 0.2f));

            // The layout follows whether a native ad is ready for the pause slot, not haveADS.
            bool isShowAd = FruitGarden.ADState.hasNative("pause");
            if (isShowAd)
            {
                m_SDKMgr.CallSDK(new FruitGarden.MsgInfo(FruitGarden.SDKEvents.OnADRefresh, null));

                frame_adv.gameObject.SetActive(true);
                frame.gameObject.SetActive(false);

                currentFrame = frame_adv;
                originPoint = originPoint2;
                targetPoint = targetPoint2;

                current_sound = btn_sound_adv;
                current_music = btn_music_adv;
                current_sound_mute = btn_sound_mute_adv;
                current_music_mute = btn_music_mute_adv;

            }
            else
            {
                frame.gameObject.SetActive(true);
                frame_adv.gameObject.SetActive(false);

                currentFrame = frame;
                originPoint = originPoint1;
                targetPoint = targetPoint1;

                current_sound = btn_sound;
                current_music = btn_music;
                current_sound_mute = btn_sound_mute;
                current_music_mute = btn_music_mute;
            }

            // Layout and current_* are chosen before base.Active and Refresh, since Refresh shows
            // the current_* buttons and would fail on null aliases.
            base.Active();

            GlobalDelegate.OnPageShow(this);
            FruitGarden.LevelManager.Instance.PauseGame();
            Refresh();
        }

        /// <summary>
        /// Waits the given seconds of scaled game time, then invokes the callback if one was
        /// passed; it is started through the coroutine manager.
        /// </summary>
        System.Collections.IEnumerator waitFor(System.Action callback, float time)
        {
			yield return new WaitForSeconds(time);
            if (callback != null)
            {
                callback();
            }
        }


        public override void Hide()
        {
            base.Hide();
            // Every way out of the page calls Hide, so leaving it always calls RestartGame,
            // including after Retry and after EndGame in the menu path.
            FruitGarden.LevelManager.Instance.RestartGame();
        }

        public override void Refresh()
        {
            base.Refresh();

            // All eight toggle buttons in both layouts are hidden first, so the layout not in use
            // keeps none visible and only the current_* pair is shown below.
            btn_sound.gameObject.SetActive(false);
            btn_sound_mute.gameObject.SetActive(false);

            btn_sound_mute_adv.gameObject.SetActive(false);
            btn_sound_adv.gameObject.SetActive(false);

            btn_music.gameObject.SetActive(false);
            btn_music_mute.gameObject.SetActive(false);

            btn_music_mute_adv.gameObject.SetActive(false);
            btn_music_adv.gameObject.SetActive(false);

            // Each pair shows exactly one button: with effects enabled current_sound is shown and
            // current_sound_mute hidden, and the reverse when disabled.
            bool canSound = soundManager.CanPlaySoundEffect();
            current_sound.gameObject.SetActive(canSound);
            current_sound_mute.gameObject.SetActive(!canSound);

            bool canMusic = soundManager.CanPlayBackSound();
            current_music.gameObject.SetActive(canMusic);
            current_music_mute.gameObject.SetActive(!canMusic);
        }

        void OnRestartClick()
        {
            // interaction comes back only in the onHide callback, so clicks during the hide do
            // nothing.
            if (!interaction)
                return;
            tweenFinish = false;
            interaction = false;

            GlobalDelegate.OnButtonClick();
            GlobalDelegate.OnPageHide(this);
            // Each exit path reports OnSingleADPlayed to the SDK before the hide starts.
            m_SDKMgr.CallSDK(new FruitGarden.MsgInfo(FruitGarden.SDKEvents.OnSingleADPlayed, null));
            // Unlike Retry and Menu, this callback makes no level call of its own; the RestartGame
            // inside Hide is the only one.
            onHide(transform as RectTransform, () =>
            {
                interaction = true;
                tweenFinish = true;
                Hide();

            });
        }

        void OnRetryClick()
        {
            if (!interaction)
                return;
            tweenFinish = false;
            interaction = false;

            GlobalDelegate.OnButtonClick();
            GlobalDelegate.OnPageHide(this);
            m_SDKMgr.CallSDK(new FruitGarden.MsgInfo(FruitGarden.SDKEvents.OnSingleADPlayed, null));
            onHide(transform as RectTransform, () =>
            {
                // Only interaction is restored here; tweenFinish stays false on this path.
                interaction = true;
                // Retry runs before Hide, so RestartGame inside Hide resumes the level that has
                // just been reset.
                FruitGarden.LevelManager.Instance.Retry();
                Hide();
            });
        }

        void OnMenuClick()
        {
            if (!interaction)
                return;
            tweenFinish = false;
            interaction = false;

			GlobalDelegate.OnButtonClick();
			GlobalDelegate.OnPageHide(this);
			m_SDKMgr.CallSDK(new FruitGarden.MsgInfo(FruitGarden.SDKEvents.OnSingleADPlayed, null));
			// EndGame, showing SmallLevelPage and switching to menu music all happen before Hide;
			// interaction is restored only after Hide returns.
			onHide(transform as RectTransform, () =>
            {
                FruitGarden.LevelManager.Instance.EndGame();
                TTUIPage.ShowPage<SmallLevelPage>();
                AppFacade.Instance.GetManager<LuaFramework.SoundManager>("SoundManager").PlayBacksound("Sounds/music_menu", true, true);
                Hide();
                interaction = true;
            });
            // Runs outside the callback, right after onHide returns.
            FruitGarden.LevelManager.Instance.OnGameFailed();
        }

        /// <summary>
        /// Turns effects off, hides all four sound buttons and shows only the current layout's mute
        /// button, matching what Refresh would give; no OnButtonClick call here, unlike
        /// OnSoundMuteClick.
        /// </summary>
        void OnSoundClick()
        {
            soundManager.SetSoundEffect(false);

            btn_sound.gameObject.SetActive(false);
            btn_sound_mute.gameObject.SetActive(false);

            btn_sound_mute_adv.gameObject.SetActive(false);
            btn_sound_adv.gameObject.SetActive(false);

            current_sound.gameObject.SetActive(false);
            current_sound_mute.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same as OnSoundClick for music: disables background sound and shows only the current
        /// layout's music mute button.
        /// </summary>
        void OnMusicClick()
        {
            soundManager.SetPlayBackSound(false);

            btn_music.gameObject.SetActive(false);
            btn_music_mute.gameObject.SetActive(false);

            btn_music_mute_adv.gameObject.SetActive(false);
            btn_music_adv.gameObject.SetActive(false);

            current_music.gameObject.SetActive(false);
            current_music_mute.gameObject.SetActive(true);
        }

        void OnSoundMuteClick()
        {
            // Effects are switched back on before the OnButtonClick at the end of this method.
            soundManager.SetSoundEffect(true);

            btn_sound.gameObject.SetActive(false);
            btn_sound_mute.gameObject.SetActive(false);

            btn_sound_mute_adv.gameObject.SetActive(false);
            btn_sound_adv.gameObject.SetActive(false);

            current_sound.gameObject.SetActive(true);
            current_sound_mute.gameObject.SetActive(false);

            GlobalDelegate.OnButtonClick();
        }

        void OnMusicMuteClick()
        {
            soundManager.SetPlayBackSound(true);
            // If no background track is playing, enabling music starts the gaming track; a track
            // already playing is left alone.
            if (!soundManager.IsBackSoundPlaying()) {
                soundManager.PlayBacksound("Sounds/music_gaming", true, true);
            }

            btn_music.gameObject.SetActive(false);
            btn_music_mute.gameObject.SetActive(false);

            btn_music_mute_adv.gameObject.SetActive(false);
            btn_music_adv.gameObject.SetActive(false);

            current_music.gameObject.SetActive(true);
            current_music_mute.gameObject.SetActive(false);

            GlobalDelegate.OnButtonClick();
        }
    }
}
