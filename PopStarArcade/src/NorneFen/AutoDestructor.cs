using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// Destroys its object delay seconds after Start.
    /// </summary>
    public class AutoDestructor : MonoBehaviour
    {
        public float delay;

        void Start()
        {
            Destroy(gameObject, delay);
        }
    }
}
