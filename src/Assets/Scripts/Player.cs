/*
 * Serializable records for a player's saved profile: equipped items, language, color, typed
 * scores, owned items, coin total and music, effect and tutorial switches, so JsonUtility can
 * store it as JSON. PlayerList wraps a list of players in one object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Assets.Scripts
{
    [Serializable]
    public class Player
    {
        public string Name;
        public string HeadItem;
        public string FaceItem;
        public string TrailItem;
        public string BallItem;
        public string Language;
        public Color Color;
        public List<PlayerScoreItem> PlayerScores;
        public List<string> PlayerItems;
        public int TotalCoin;
        public bool Music;
        public bool Effect;
        public bool Tutorial;
    }

    [Serializable]
    public class PlayerScoreItem
    {
        public string ScoreType;
        public int Value;
    }

    public class PlayerList {
        public List<Player> Players;
    }
}
