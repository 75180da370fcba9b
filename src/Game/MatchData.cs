using UnityEngine;

namespace Hellmets.Game
{
    public class MatchData : MonoBehaviour
    {
        /// <summary>
        /// Team colours by base id: base 1 is colors[0].
        /// </summary>
        public Color[] colors;

        public static MatchData Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }
    }
}
