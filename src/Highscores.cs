using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Old_Space
{
	/// <summary>
	/// Represents a (possibly) high enough score.
	/// </summary>
	public class Highscore
	{
		//The score.
		public long Score;
		//The name of the player.
		public string PlayerName;
        //The experience the player gathered
        public int XP;
        //The rank the player achieved
        public string PlayerRank;
        //cyprus, denali, fiji, matterhorn, spicehunter
        public Color FactionColor;
	}

	/// <summary>
	/// A class representing the highscores of the game.
	/// </summary>
	[Serializable]
	public struct Highscores
	{
		//The list with the highscores.
		public List<Highscore> easyhighscores;
        public List<Highscore> mediumhighscores;
        public List<Highscore> hardhighscores;
	}
}
