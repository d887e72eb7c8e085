/*
 * Drives one round of play from ready to game over. Start fades in the title and both HUD bars,
 * then calls Init, which builds the text pool and calls GameReady to save the user model and
 * create a fresh GameModel. Init then starts a coroutine that sets up purchases, social login and
 * ads. The first Touch after GameReady starts the round, and every Touch jumps the ring and adds
 * one to the score. A ring collision calls GameOver, which records the best score and runs
 * _GameOver to maybe show an ad, check the current challenge and show the game over panel; Update
 * and Touch stay idle until GameReady clears IsGameOver again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Galnovik;
using DG.Tweening;

using Hoops.Model;
using Hoops.UI;
using Hoops.Ads;
using Hoops.Logic;
using Hoops.Util;

namespace Hoops.Game
{
    public class GameController : MonoSingleton<GameController>
    {
        #region Public

        public Ring RingObj;
        public Lines Lines;

        /// <summary>
        /// Set by the first Touch after GameReady and cleared by GameReady and at the end of
        /// _GameOver. While it is set, Update runs the line and UI logic and LateUpdate ignores the
        /// back key.
        /// </summary>
        public bool IsGameStart;
        /// <summary>
        /// Starts true so Touch and Update do nothing until GameReady, called from Init, clears it.
        /// </summary>
        public bool IsGameOver = true;

        /// <summary>
        /// Touch ignores all input until _Init sets this.
        /// </summary>
        public bool IsLoaded = false;

        public GameObject Holder;
        public GameObject FruitTextPrefab;

        public GameUI               GameUI;
        public BaseUI               GameTitleUI;
        public GameOverUI           GameOverUI;
        public HudTopUI             HudTopUI;
        public HudBottomUI          HudBottomUI;
        public RingShopUI           RingShopUI;
        public FruitShopUI          FruitShopUI;
        public CoinShopUI           CoinShopUI;
        public CashShopUI           CashShopUI;
        public ChallengeUI          ChallengeUI;
        public ChallengeAchieveUI   ChallengeAchieveUI;
        public PopupUI              PopupUI;
        public HouseBannerUI        HouseBannerUI;
        public QuitPopupUI          QuitPopupUI;
        #endregion

        #region Private
        /// <summary>
        /// Model for the current round, replaced on each GameReady; it is the same instance that
        /// Holder's static GameModel property returns.
        /// </summary>
        private GameModel gameModel;

        /// <summary>
        /// Time.time before which LateUpdate ignores the back key; the starting 0 lets the first
        /// press through.
        /// </summary>
        private float nextBackButtonTime_s = 0f;

        /// <summary>
        /// Recycled floating texts shown when an item is collected.
        /// </summary>
        private Galnovik.ObjectPool<Text> TextPool;
        #endregion
        /// <summary>
        /// Runs before Start on this object, so the tracking helper is set up before Init and
        /// before any later tracking calls in this class.
        /// </summary>
        private void Awake()
        {
            IGAWHelper.Instance.Init();
            IGAWHelper.Instance.firstTimeExperience("BI");
            IGAWHelper.Instance.retention("BI");
        }

        /// <summary>
        /// Order matters here. The pool must exist before items can be collected, and GameReady
        /// resets the round before _Init sets IsLoaded and lets Touch through.
        /// </summary>
        protected void Init()
        {
            InitObjectPool();
            GameReady();

            StartCoroutine(_Init());
        }

        /// <summary>
        /// Read once when the controller is created. _GameOver shows an ad only when the current
        /// UtcTime.Now is more than 60 past this value, and it refreshes the value after each ad it
        /// shows.
        /// </summary>
        int lastWatchingTime_s = UtcTime.Now;

        /// <summary>
        /// Number of ads shown; its parity decides which ad kind _GameOver tries first.
        /// </summary>
        int count = 0;

        // Use this for initialization
        void Start()
        {
            // Instant fades show the title and HUD on the first frame with no transition, and keep
            // the popup hidden from the start.
            SetUI(true, hudTop: true, hudBottom: true, instant: true);
            SetPopupUI(false, instant: true);

            Init();
        }

        protected void InitObjectPool()
        {
            // Pooled texts are built hidden under Holder and hidden again when returned.
            // OnItemCollision activates one, and its tween hands it back when the tween ends.
            TextPool
                = new ObjectPool<Text>(
                    10,
                    () =>
                    {
                        // Passing false places the copy relative to Holder instead of keeping the
                        // prefab's world position.
                        GameObject textObject = GameObject.Instantiate(FruitTextPrefab, Holder.transform, false);
                        textObject.SetActive(false);
                        return textObject.GetComponent<Text>();
                    },
                    text =>
                    {
                        text.gameObject.SetActive(false);
                        return text;
                    }
                    );
        }

        /// <summary>
        /// The part before the first yield runs inside the StartCoroutine call, so IsLoaded is
        /// already true when Init returns.
        /// </summary>
        IEnumerator _Init()
        {
            InAppPurchase.Instance.Init();

            InitSocial();
            AdsHelper.Init();

            IsLoaded = true;

            // Without the no-ads purchase, this polls once a second until the banner can be shown,
            // then shows it once. With the purchase, the coroutine ends here.
            if (!Hoops.Model.Holder.UserModel.hasNoAds)
            {
                while (!AdsHelper.banner.CanShow())
                {
                    yield return new WaitForSeconds(1f);
                    Debug.Log("Check Banner");
                }

                AdsHelper.banner.TryShow();
            }
        }

        /// <summary>
        /// Static, so the login callback reaches the HUD through the singleton instance. The
        /// achievement and leaderboard buttons become interactable only after a successful login; a
        /// failed login leaves them as they were.
        /// </summary>
        static private void InitSocial()
        {
            SocialHelper social = SocialHelper.Instance;
            social.Init();
            social.Login(
                (success) =>
                {
                    if (success)
                    {
                        MonoSingleton<GameController>.Instance.HudBottomUI.AchievementButton.interactable = true;
                        MonoSingleton<GameController>.Instance.HudBottomUI.LeaderboardButton.interactable = true;

                        IGAWHelper.Instance.firstTimeExperience("Login");
                        IGAWHelper.Instance.retention("Login");
                    }
                }
                );
        }

        /// <summary>
        /// Saves the user model before resetting, so changes from the last round are written out.
        /// It then clears both flags, resets lines and ring, and replaces gameModel so score and
        /// cash start at zero. It shows the title with both HUD bars.
        /// </summary>
        public void GameReady()
        {
            MonoSingleton<Hoops.Model.Holder>.Instance.Save();

            IsGameOver = false;
            IsGameStart = false;

            Lines.Init();
            RingObj.GameReady();

            gameModel = MonoSingleton<Hoops.Model.Holder>.Instance.NewGameModel();

            SetUI(true, hudTop: true, hudBottom: true);
        }

        /// <summary>
        /// Called from the first Touch of a round. The play count rises before the achievement
        /// report so the report includes this round; GameOver later reads the same count.
        /// </summary>
        public void GameStart()
        {
            IsGameStart = true;

            UserModel user = Hoops.Model.Holder.UserModel;
            user.TotalPlayGame++;
            SocialHelper.Instance.OnAchievementPlay(user.TotalPlayGame);

            RingObj.GameStart();

            SetUI(game: true);
            GameUI.Init();
        }

        /// <summary>
        /// IsGameOver is set first so Update and Touch stop at once, and the ring is paused before
        /// the game over animation plays. The best score only rises: a score equal to the best
        /// changes nothing.
        /// </summary>
        public void GameOver()
        {
            IsGameOver = true;

            RingObj.SetPause(true);
            PlaySound("FAIL");

            GameOverUI.LogicUpdate(gameModel);
            RingObj.PlayGameOverAnimation();

            UserModel user = Hoops.Model.Holder.UserModel;

            if(user.BestScore < gameModel.Score)
            {
                user.BestScore = gameModel.Score;
            }

            SocialHelper.Instance.OnAchievementPoint(gameModel.Score);
            SocialHelper.Instance.PostScore(gameModel.Score);

            // Only the first 20 rounds send a per-round tag. For example, the third round sends
            // Play3.
            if(user.TotalPlayGame <= 20)
            {
                var tag = "Play" + user.TotalPlayGame.ToString();
                IGAWHelper.Instance.firstTimeExperience(tag);
                IGAWHelper.Instance.retention(tag);
            }

            StartCoroutine(_GameOver());
        }

        /// <summary>
        /// After a loss: request any ad not yet loaded, wait 1s, maybe show one ad, then wait 1.8s.
        /// If the current challenge is met, show its banner for 3s. Finally show the game over
        /// panel with both HUD bars. IsGameStart stays true until the end, so the back key is
        /// ignored for the whole sequence.
        /// </summary>
        IEnumerator _GameOver()
        {
            if (!Hoops.Model.Holder.UserModel.hasNoAds)
            {
                if (!AdsHelper.rewardVideo.IsLoaded())
                {
                    AdsHelper.rewardVideo.Request();
                }

                if (!AdsHelper.fullResult.IsLoaded())
                {
                    AdsHelper.fullResult.Request();
                }

                yield return new WaitForSeconds(1f);

                // At most one ad per call, and none within 60 of the last one shown. Even counts
                // try the reward video first, odd counts try fullResult first. For example, count
                // 0 shows a reward video and becomes 1, so the next ad tries fullResult first.
                // count rises only when an ad is shown, so a round with neither ad loaded keeps
                // the same order.
                if (lastWatchingTime_s + 60 < UtcTime.Now)
                {
                    if (count % 2 == 0)
                    {
                        if (AdsHelper.rewardVideo.IsLoaded())
                        {
                            AdsHelper.rewardVideo.TryShow();
                            lastWatchingTime_s = UtcTime.Now;
                            count++;                            
                        }
                        else if(AdsHelper.fullResult.IsLoaded())
                        {
                            AdsHelper.fullResult.TryShow();
                            lastWatchingTime_s = UtcTime.Now;
                            count++;
                        }
                    }
                    else
                    {
                        if (AdsHelper.fullResult.IsLoaded())
                        {
                            AdsHelper.fullResult.TryShow();
                            lastWatchingTime_s = UtcTime.Now;
                            count++;
                        }
                        else if (AdsHelper.rewardVideo.IsLoaded())
                        {
                            AdsHelper.rewardVideo.TryShow();
                            lastWatchingTime_s = UtcTime.Now;
                            count++;
                        }
                    }

                }
            }

            yield return new WaitForSeconds(1.8f);

            if (CheckChallenge())
            {
                PlaySound("NEW");
                SetUI(challengeAchieve: true);

                yield return new WaitForSeconds(3f);

                // The index advances only after the 3 second banner, so each round checks one
                // challenge and can complete at most one.
                Hoops.Model.Holder.UserModel.CurrentChallengeIndex++;
                SocialHelper.Instance.OnAchievementChallenges(Hoops.Model.Holder.UserModel.CurrentChallengeIndex);
            }

            IsGameStart = false;
            // Positional arguments: gameTitle false, game false, gameOver true, hudTop true,
            // hudBottom true; every other panel fades out.
            SetUI(false, false, true, true, true);
        }

        /// <summary>
        /// Compares this round's totals with the current challenge: BreakDiamond with
        /// gameModel.Cash, BreakFruit with gameModel.Score, each met at equal or above. For
        /// example, index 2 (Value 5) is met with Cash of 5 or more. Returns false past the last
        /// challenge, where GetChallengeData gives null.
        /// </summary>
        bool CheckChallenge()
        {
            int index = Hoops.Model.Holder.UserModel.CurrentChallengeIndex;

            var data = MonoSingleton<Hoops.Model.Holder>.Instance.GetChallengeData(index);

            if(data == null)
            {
                return false;
            }

            if(data.Type == Hoops.Model.Holder.ChallengeData.Types.BreakDiamond)
            {
                return gameModel.Cash >= data.Value;
            }
            else if(data.Type == Hoops.Model.Holder.ChallengeData.Types.BreakFruit)
            {
                return gameModel.Score >= data.Value;
            }

            return false;
        }

        #region Interaction
        /// <summary>
        /// Ignored until loading is done and after a loss. The first accepted touch starts the
        /// round and also counts as a jump, so it raises the score by one as well.
        /// </summary>
        public void Touch()
        {
            if (!IsLoaded) return;
            if (IsGameOver) return;

            if (!IsGameStart)
            {
                GameStart();
            }

            RingObj.Jump();
            gameModel.ScoreUp();

            PlaySound("Jump");
        }

        /// <summary>
        /// Every panel not passed true fades out, so each call states the whole wanted layout.
        /// PopupUI is the only panel this leaves alone. instant applies to all of them alike.
        /// </summary>
        public void SetUI(
            bool gameTitle = false,
            bool game = false,
            bool gameOver = false,
            bool hudTop = false,
            bool hudBottom = false,
            bool ringShop = false,
            bool fruitShop = false,
            bool coinShop = false,
            bool cashShop = false,
            bool challenge = false,
            bool challengeAchieve = false,
            bool quit = false,
            bool instant = false
            )
        {
            GameUI.Fade(game, instant);
            GameTitleUI.Fade(gameTitle, instant);
            GameOverUI.Fade(gameOver, instant);
            HudTopUI.Fade(hudTop, instant);
            HudBottomUI.Fade(hudBottom, instant);
            RingShopUI.Fade(ringShop, instant);
            FruitShopUI.Fade(fruitShop, instant);
            CoinShopUI.Fade(coinShop, instant);
            CashShopUI.Fade(cashShop, instant);
            ChallengeUI.Fade(challenge, instant);
            ChallengeAchieveUI.Fade(challengeAchieve, instant);
            QuitPopupUI.Fade(quit, instant);
        }

        public void SetPopupUI(bool enable, string desc = "", bool instant = false)
        {
            PopupUI.Fade(enable, instant);
            // Setup runs even when hiding, so the text is reset to empty when desc is left out.
            PopupUI.Setup(desc);
        }

        /// <summary>
        /// Changes only the quit popup and leaves the other panels as they are.
        /// </summary>
        public void SetQuitPopup(bool enable)
        {
            QuitPopupUI.Fade(enable, false);
        }

        /// <summary>
        /// Does nothing while the user's mute flag is set; otherwise the name goes to the sound
        /// manager unchanged.
        /// </summary>
        public void PlaySound(string audioName)
        {
            bool audioMute = Hoops.Model.Holder.UserModel.AudioMute;
            if (audioMute)
            {
                return;
            }

            SoundManager.Instance.Play(audioName);
        }

        /// <summary>
        /// The callback given to the purchase helper hides the banner that _Init may have shown and
        /// reports the purchase.
        /// </summary>
        public void BuyNoAds()
        {
            InAppPurchase.Instance.Buy("com.meldeto.anlmalring.noads", () =>
            {
                AdsHelper.banner.TryHide();
                IGAWHelper.Instance.buy("No_ad");
            });
        }

        public bool CheckNoAds()
        {
            return Hoops.Model.Holder.UserModel.hasNoAds;
        }
        #endregion
        #region LogicListener
        /// <summary>
        /// Any ring collision ends the round.
        /// </summary>
        public void OnRingCollision()
        {
            GameOver();
        }

        /// <summary>
        /// Only hits with isMiddle true count; other hits do nothing. The item's own text and
        /// colour appear at its position and rise 100 local units over one second. When the tween
        /// ends, the text goes back to the pool.
        /// </summary>
        public void OnItemCollision(bool isMiddle, BaseItem item)
        {
            if (isMiddle)
            {
                item.OnUse();

                PlaySound("Get");

                Text text = TextPool.Pop();
                text.gameObject.SetActive(true);
                text.text = item.Text();
                text.color = item.TextColor();
                text.transform.position = item.transform.position;

                text.transform.DOLocalMoveY(100, 1)
                    .SetRelative()
                    .OnComplete
                    (
                        () =>
                        {
                            TextPool.Push(text);
                        }
                    );
            }
        }
        #endregion

        #region ButtonResponder

        public void OnReplay()
        {
            GameReady();
            PlaySound("BUTTON");
        }

        /// <summary>
        /// Same reset as OnReplay, plus a full-screen ad unless the no-ads purchase was made.
        /// </summary>
        public void OnTitle()
        {
            GameReady();
            PlaySound("BUTTON");

            if (!Hoops.Model.Holder.UserModel.hasNoAds)
            {
                AdsHelper.fullReturn.TryShow();
            }
        }

        public void OnRingShop()
        {
            SetUI(ringShop: true);
            PlaySound("BUTTON");
        }

        public void OnFruitShop()
        {
            SetUI(fruitShop: true);
            PlaySound("BUTTON");
        }

        public void OnCashShop()
        {
            // The coin and cash shops keep the top HUD visible, unlike the ring, fruit and
            // challenge panels.
            SetUI(hudTop: true, cashShop: true);
            PlaySound("BUTTON");
        }

        public void OnCoinShop()
        {
            SetUI(hudTop: true, coinShop: true);
            PlaySound("BUTTON");
        }

        public void OnChallnege()
        {
            SetUI(challenge: true);
            PlaySound("BUTTON");
        }

        /// <summary>
        /// Once no-ads is owned, a tap only plays the sound.
        /// </summary>
        public void OnNoAds()
        {
            if (!CheckNoAds())
            {
                BuyNoAds();
            }

            PlaySound("BUTTON");
        }
        #endregion

        #region SystemEvent
        /// <summary>
        /// Line movement and the score display run only between the first Touch and the loss.
        /// </summary>
        void Update()
        {
            if (IsGameOver)
            {
                return;
            }

            if(IsGameStart)
            {
                Lines.LogicUpdate();
                GameUI.LogicUpdate(gameModel);
            }
        }

        /// <summary>
        /// Handles the back key, but only outside play. GetKey is true on every frame the key is
        /// held, so the 0.6 second cooldown stops one press from acting many times. The first
        /// active child panel that reacts to back, in hierarchy order, gets OnBack; if there is
        /// none, the quit popup opens.
        /// </summary>
        void LateUpdate()
        {
            if(nextBackButtonTime_s > Time.time)
            {
                return;
            }

            if (IsGameStart)
            {
                return;
            }

            if (Input.GetKey(KeyCode.Escape))
            {
                List<BaseUI> activeUIs
                    = transform.GetComponentsInChildren<BaseUI>().Where(x => x.IsActive && x.BackButtonReact).ToList();

                if(activeUIs.Count != 0)
                {
                    activeUIs[0].OnBack();
                }
                else
                {
                    SetQuitPopup(true);
                }

                nextBackButtonTime_s = Time.time + 0.6f;
            }
        }

        /// <summary>
        /// Ends the tracking session when the app goes to the background and starts a new one when
        /// it returns.
        /// </summary>
        private void OnApplicationPause(bool pauseStatus)
        {
            if(pauseStatus)
            {
                Debug.Log("go to Background");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.endSession();
            }
            else
            {
                Debug.Log("go to Foreground");
                IgaworksUnityAOS.IgaworksUnityPluginAOS.Common.startSession();
            }
        }
        #endregion
    }
}
