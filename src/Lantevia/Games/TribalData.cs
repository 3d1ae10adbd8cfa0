/*
 * Describes one tribe: an Id matched by TribalCollection lookups and stored as the player's chosen
 * tribe, display text, sprites for the menu, leaderboard, member flair and logo ring, and a tribe
 * color. All of it is exposed through read-only properties.
 */
using UnityEngine;

namespace Lantevia.Games
{
    [CreateAssetMenu(menuName = "Config/TribalData")]
    public class TribalData : ScriptableObject
    {
        /// <summary>
        /// The Id is matched exactly by GetTribalData(string) and IsValidTribe; if Ids repeat, the
        /// first tribe in the list wins.
        /// </summary>
        [SerializeField]
        private string _id;

        [SerializeField]
        private string _name;

        [SerializeField]
        private string _description;

        /// <summary>
        /// The identifier icon of the tribe.
        /// </summary>
        [SerializeField]
        private Sprite _icon;

        [SerializeField]
        private Sprite _mainMenuImage;

        [SerializeField]
        private Sprite _leaderboardIcon;

        [SerializeField]
        private Sprite _memberFlair;

        /// <summary>
        /// The tribal image with the players face as the center.
        /// </summary>
        [SerializeField]
        private Sprite _image;

        [SerializeField]
        private Color _color;

        [SerializeField]
        private Sprite _logoRing;

        public string Id => _id;
        public string Name => _name;
        public string Description => _description;
        public Sprite Icon => _icon;
        public Sprite MainMenuImage => _mainMenuImage;
        public Sprite LeaderboardIcon => _leaderboardIcon;
        public Sprite MemberFlair => _memberFlair;
        public Sprite Image => _image;
        public Color color => _color;
        public Sprite LogoRing => _logoRing;
    }
}
