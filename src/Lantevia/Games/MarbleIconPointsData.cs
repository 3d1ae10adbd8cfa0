/*
 * Serializable data rows that pair a marble type and its big variant with sprites, gloss, a match
 * sound and rune text. DefaultMapping holds the same kind of display data for a single match type.
 */
using UnityEngine;

namespace Lantevia.Games{
	[System.Serializable]
	public class MarbleIconPointsData{
		public Marbletype marbleType;
		public Marbletype bigMarbleType;
		public int level;
		public int marbleRarity;
		public Sprite marbleSprite;
		public Sprite bigMarbleSprite;
        public Sprite gloss;
        public Sprite bigGloss;
		public string matchSfx;
		public string runeName;
		public string runeDescription;

	}

	[System.Serializable]
    public class DefaultMapping
    {
        public Marbletype matchType;
        public Sprite defaultIcon;
        public Sprite defaultBigIcon;
        public Sprite gloss;
        public Sprite bigGloss;
        public string defaultSfx;
        public string defaultName;
        public string defaultDescription;
    }

}
