using UnityEngine;

namespace PopStarArcade.UI
{
    /// <summary>
    /// The star board shown by the game screen; paused, it takes no input and its clock stands.
    /// </summary>
    public class GameGrid : MonoBehaviour
    {
        public bool paused { get; private set; }

        public void PauseGame(bool pause)
        {
            paused = pause;
        }
    }
}
