/*
 * Keeps a stack of scene names so screens can go back one scene or return to the root. Awake seeds
 * it with the scene running at startup, or with rootScene when Unity reports no name. Scenes
 * loaded without going through LoadSceneAsync are not recorded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorneFen
{
    /// <summary>
    /// Scene history: the scene loaded when it starts is the root, each LoadSceneAsync pushes one.
    /// </summary>
    public class Navigation : ManagerBase<Navigation>
    {
        public string rootScene = "Title";

        List<string> mScenes = new List<string>();

        protected override void Awake()
        {
            base.Awake();
            mScenes.Add(string.IsNullOrEmpty(Application.loadedLevelName) ? rootScene : Application.loadedLevelName);
        }

        public void LoadSceneAsync(string sceneName)
        {
            mScenes.Add(sceneName);
            Application.LoadLevelAsync(sceneName);
        }

        public void GoBack(float delay)
        {
            // Invoked by method name after the delay, so GoBackNow must keep its exact name.
            Invoke("GoBackNow", delay);
        }

        void GoBackNow()
        {
            // The root entry is never popped.
            if (mScenes.Count < 2)
                return;
            mScenes.RemoveAt(mScenes.Count - 1);
            Application.LoadLevelAsync(mScenes[mScenes.Count - 1]);
        }

        public void GoRoot()
        {
            // For example, [Title, A, B] becomes [Title] and Title loads.
            mScenes.RemoveRange(1, mScenes.Count - 1);
            Application.LoadLevelAsync(mScenes[0]);
        }
    }
}
