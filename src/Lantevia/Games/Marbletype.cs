/*
 * Configuration asset describing one kind of marble: its pooled prefab, sprites, match radius,
 * chain methods, big variant, particles and supermix charge. Icon, gloss, score value and match
 * sound are set at runtime and are not serialized by Unity. Matching is a bitmask test of one
 * type's MatchValue against another's MatchID.
 */
using UnityEngine;

namespace Lantevia.Games {
	[CreateAssetMenu(menuName = "Config/Marbletype")]
	public class Marbletype : ScriptableObject {
		[SerializeField] private string _prefabName;
		[SerializeField] private Transform _basePrefab;
		[SerializeField] private Sprite _sprite;
		[SerializeField] private float _matchRadius;
		[SerializeField] private ChainMethod _chainMethod;
		[SerializeField] private ChainMethod _supermixChainMethod;
		[SerializeField] private int _matchId;
		[SerializeField] private int _matchValue;
		[SerializeField] private Marbletype _bigMarbletype;
		[SerializeField] private ParticleConfig _particleConfig;
		[SerializeField] private float _supermixCharge;

		public int coinValue = 1;

        #region privates
        private Sprite _icon;
        private Sprite _gloss;
		private float _scoreValue;
		private string _matchSFX;
		#endregion

		#region getters
		public int MatchID { get { return _matchId; } }
		public Transform BasePrefab { get { return _basePrefab; } }
		public Sprite Sprite { get { return _sprite; } }
		public Sprite Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
            }
        }
        public Sprite Gloss
        {
            get
            {
                return _gloss;
            }
            set
            {
                _gloss = value;
            }
        }
		public string PrefabName { get { return _prefabName; } }
		public float MatchRadius { get { return _matchRadius; } }

		public float ScoreValue {
			get {
				return _scoreValue;
			}
			set {
				_scoreValue = value;
			}
		}
		public ChainMethod ChainMethod { get { return _chainMethod; } }
		public ChainMethod SupermixChainMethod { get { return _supermixChainMethod; } }
		public int MatchValue { get { return _matchValue; } }
		public Marbletype BigMarbletype { get { return _bigMarbletype; } }
		public string MatchSFX { 
			get {
				return _matchSFX;
			}
			set {
				_matchSFX = value;
			}
		}
		public ParticleConfig ParticleConfiguration { get {return _particleConfig; } }
		public float SupermixCharge { get { return _supermixCharge; } }
		#endregion

		/// <summary>
		/// True when any bit is shared: a MatchValue of 6 (binary 110) matches a MatchID of 2 or 4
		/// but not 1. The test is one-way, so a.Matches(b) need not equal b.Matches(a).
		/// </summary>
		public bool Matches(Marbletype other) {
			return (MatchValue & other.MatchID) > 0;
		}
		public bool Matches(int matchValue) {
			return (matchValue & MatchID) > 0;
		}

		static Marbletype _nullMarbletype;
		public static Marbletype Null {
			get {
				// Loaded lazily from the Resources asset named NullMarble on first access, then
				// cached. If the load fails, the field stays null and the load is tried again on
				// the next access.
				if(_nullMarbletype == null)
					_nullMarbletype = Resources.Load("NullMarble") as Marbletype;

				return _nullMarbletype;
			}
			private set {
				_nullMarbletype = value;
			}
		}
	}
}
