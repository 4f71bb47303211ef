using UnityEngine;

namespace NorneFen.FX
{
    /// <summary>
    /// Plays clips on channels that can be switched off. The on/off state of each channel is kept
    /// in PlayerPrefs under "Sound/&lt;channel&gt;" (on when never set). There is no audio device:
    /// a clip played on a channel that is on is logged as "[sound] &lt;clip&gt;".
    /// </summary>
    public class SoundManager : ManagerBase<SoundManager>
    {
        public void ToggleSound(SoundType type, bool on)
        {
            PlayerPrefs.SetInt("Sound/" + type, on ? 1 : 0);
        }

        public bool IsSoundOn(SoundType type)
        {
            return PlayerPrefs.GetInt("Sound/" + type, 1) != 0;
        }

        public void PlaySound(AudioClip clip, SoundType type, float volume, float pitch = 1, bool loop = false, float delay = 0)
        {
            if (clip && IsSoundOn(type))
            {
                Debug.Log("[sound] " + clip.name);
            }
        }
    }
}
