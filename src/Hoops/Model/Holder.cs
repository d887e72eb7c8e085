/*
 * Keeps the game's saved and shared state in one singleton that survives scene loads. On Awake it
 * wipes saved preferences when the stored version differs from Version, loads the user model from
 * JSON in PlayerPrefs, and builds the fixed challenge list and the fruit data. Static properties
 * hand out the user model, the current round's GameModel and the fruit data through the singleton
 * instance. Save writes the user model back; GameController calls it on each GameReady, and it
 * also runs on application quit. NewGameModel replaces the round model each time a round is
 * prepared.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Newtonsoft.Json;

using Hoops.Util;
using Hoops.Data;

namespace Hoops.Model
{
    public class Holder : MonoSingleton<Holder>
    {
        #region Version
        /// <summary>
        /// Number of the saved data layout. Any stored value other than this makes the next launch
        /// erase all PlayerPrefs.
        /// </summary>
        public const int Version = 2;
        #endregion

        #region Public
        /// <summary>
        /// Static shortcut that goes through the singleton instance, so it is valid only after
        /// Awake has loaded the model.
        /// </summary>
        public static UserModel UserModel
        {
            get { return MonoSingleton<Holder>.Instance._userModel; }
        }

        /// <summary>
        /// Null until the first NewGameModel call, then the latest round's model.
        /// </summary>
        public static GameModel GameModel
        {
            get { return MonoSingleton<Holder>.Instance._gameModel; }
        }

        public static FruitDataHolder FruitData
        {
            get { return MonoSingleton<Holder>.Instance._fruitData; }
        }
        #endregion

        #region Private
        private UserModel _userModel;
        private GameModel _gameModel;

        private FruitDataHolder _fruitData;
        #endregion

        private void Awake()
        {
            // The version check runs before loading so a save in an older layout is erased instead
            // of parsed.
            CheckVersion();

            LoadUserModel();
            LoadChallengeData();
            LoadData();

            // Keeps this object and its loaded data alive across scene changes.
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// A first launch reads the default 0, which differs from 2, so it also clears and then
        /// stores the version. DeleteAll removes the saved user model too, so LoadUserModel then
        /// starts a new one.
        /// </summary>
        private void CheckVersion()
        {
            int version = PlayerPrefs.GetInt("version", 0);
            if(version != Version)
            {
                PlayerPrefs.DeleteAll();
                PlayerPrefs.SetInt("version", Version);
            }
        }

        /// <summary>
        /// Writes the user model on quit, on top of the save made on each GameReady.
        /// </summary>
        private void OnApplicationQuit()
        {
            Save();
        }

        /// <summary>
        /// A missing key, an empty string, or the literal text null (what serialising a null model
        /// stores) all give a fresh UserModel. Any other text is parsed as JSON.
        /// </summary>
        void LoadUserModel()
        {
            string userModel = PlayerPrefs.GetString("usermodel", string.Empty);

            if (string.IsNullOrEmpty(userModel) || userModel == "null")
            {
                _userModel = new UserModel();
            }
            else
            {
                _userModel = JsonConvert.DeserializeObject<UserModel>(userModel);
            }
        }

        public void Save()
        {
            SaveUserModel();
        }

        /// <summary>
        /// Overwrites the whole saved model under one key each time.
        /// </summary>
        void SaveUserModel()
        {
            PlayerPrefs.SetString("usermodel", JsonConvert.SerializeObject(_userModel));
        }

        void LoadData()
        {
            _fruitData = new FruitDataHolder();
        }

        /// <summary>
        /// Assigns and returns the same new instance, so the caller and the static GameModel
        /// property share it.
        /// </summary>
        public GameModel NewGameModel()
        {
            return _gameModel = new GameModel();
        }

        #region Challenge
        /// <summary>
        /// One challenge. Desc is the display text, Type picks which round total CheckChallenge
        /// compares, and Value is the threshold, met at equal or more.
        /// </summary>
        public class ChallengeData
        {
            public string Desc;
            public enum Types { BreakDiamond, BreakFruit }
            public Types Type;
            public int Value;
        }

        /// <summary>
        /// Rebuilds the whole list on each call. List order is unlock order, indexed by
        /// UserModel.CurrentChallengeIndex. There are 50 entries, with thresholds rising by 2 from
        /// 1 to 99.
        /// </summary>
        public void LoadChallengeData()
        {
            _challengeList
                = new List<ChallengeData>()
                {
                    new ChallengeData(){ Desc = "Get 1 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 1 },
                    new ChallengeData(){ Desc = "Get 3 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 3 },
                    new ChallengeData(){ Desc = "Get 5 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 5 },
                    new ChallengeData(){ Desc = "Get 7 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 7 },
                    new ChallengeData(){ Desc = "Get 9 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 9 },
                    new ChallengeData(){ Desc = "Get 11 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 11 },
                    new ChallengeData(){ Desc = "Get 13 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 13 },
                    new ChallengeData(){ Desc = "Get 15 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 15 },
                    new ChallengeData(){ Desc = "Get 17 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 17 },
                    new ChallengeData(){ Desc = "Get 19 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 19 },
                    new ChallengeData(){ Desc = "Get 21 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 21 },
                    new ChallengeData(){ Desc = "Get 23 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 23 },
                    new ChallengeData(){ Desc = "Get 25 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 25 },
                    new ChallengeData(){ Desc = "Get 27 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 27 },
                    new ChallengeData(){ Desc = "Get 29 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 29 },
                    new ChallengeData(){ Desc = "Get 31 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 31 },
                    new ChallengeData(){ Desc = "Get 33 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 33 },
                    new ChallengeData(){ Desc = "Get 35 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 35 },
                    new ChallengeData(){ Desc = "Get 37 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 37 },
                    new ChallengeData(){ Desc = "Get 39 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 39 },
                    new ChallengeData(){ Desc = "Get 41 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 41 },
                    new ChallengeData(){ Desc = "Get 43 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 43 },
                    new ChallengeData(){ Desc = "Get 45 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 45 },
                    new ChallengeData(){ Desc = "Get 47 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 47 },
                    new ChallengeData(){ Desc = "Get 49 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 49 },
                    new ChallengeData(){ Desc = "Get 51 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 51 },
                    new ChallengeData(){ Desc = "Get 53 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 53 },
                    new ChallengeData(){ Desc = "Get 55 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 55 },
                    new ChallengeData(){ Desc = "Get 57 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 57 },
                    new ChallengeData(){ Desc = "Get 59 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 59 },
                    new ChallengeData(){ Desc = "Get 61 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 61 },
                    new ChallengeData(){ Desc = "Get 63 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 63 },
                    new ChallengeData(){ Desc = "Get 65 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 65 },
                    new ChallengeData(){ Desc = "Get 67 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 67 },
                    new ChallengeData(){ Desc = "Get 69 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 69 },
                    new ChallengeData(){ Desc = "Get 71 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 71 },
                    new ChallengeData(){ Desc = "Get 73 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 73 },
                    new ChallengeData(){ Desc = "Get 75 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 75 },
                    new ChallengeData(){ Desc = "Get 77 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 77 },
                    new ChallengeData(){ Desc = "Get 79 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 79 },
                    new ChallengeData(){ Desc = "Get 81 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 81 },
                    new ChallengeData(){ Desc = "Get 83 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 83 },
                    new ChallengeData(){ Desc = "Get 85 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 85 },
                    new ChallengeData(){ Desc = "Get 87 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 87 },
                    new ChallengeData(){ Desc = "Get 89 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 89 },
                    new ChallengeData(){ Desc = "Get 91 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 91 },
                    new ChallengeData(){ Desc = "Get 93 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 93 },
                    new ChallengeData(){ Desc = "Get 95 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 95 },
                    new ChallengeData(){ Desc = "Get 97 fruits in a game play", Type = ChallengeData.Types.BreakFruit, Value = 97 },
                    new ChallengeData(){ Desc = "Get 99 diamonds in a game play", Type = ChallengeData.Types.BreakDiamond, Value = 99 },
                };
        }

        /// <summary>
        /// Filled by LoadChallengeData during Awake; GetChallengeData needs that to have run.
        /// </summary>
        protected List<ChallengeData> _challengeList;
        /// <summary>
        /// Returns null for any index from the list length up, which CheckChallenge treats as not
        /// met. For example, after the last entry (index 49) is completed, the index becomes 50 and
        /// every later round gets null.
        /// </summary>
        public ChallengeData GetChallengeData(int index)
        {
            if(index >= _challengeList.Count)
            {
                return null;
            }

            return _challengeList[index];
        }
        #endregion
    }
}
