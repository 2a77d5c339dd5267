// Stand-in for Unity's scene loading (UnityEngine.SceneManagement) and Addressables: a scene or prefab is
// built by what the host registered under its name (StandIn.RegisterScene / RegisterPrefab).
using System;
using UnityEngine.ResourceManagement.AsyncOperations;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        /// <summary>
        /// Unlike Unity, mode is ignored, so Single unloads nothing, and the scene is built before
        /// this returns.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            if (!StandIn.s_scenes.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("no scene " + sceneName);
                return new AsyncOperation();
            }
            System.Console.WriteLine("[scene] " + sceneName);
            StandIn.s_loadingScene = sceneName;
            try { build(); }
            finally { StandIn.s_loadingScene = null; }
            return new AsyncOperation();
        }

        // そのシーンのオブジェクトを消す
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            foreach (GameObject root in StandIn.s_roots.ToArray())
                if (root.m_scene == sceneName) Object.Destroy(root);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public class AsyncOperationHandle<T>
    {
        public T Result { get; internal set; }

        // 終わったハンドルでは登録したときに呼ぶ
        public event Action<AsyncOperationHandle<T>> Completed
        {
            add { value(this); }
            remove { }
        }
    }
}

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        /// <summary>
        /// Unlike Addressables, the object is built at once, so Result is set on return.
        /// </summary>
        public static AsyncOperationHandle<GameObject> Instantiate<T>(object key, Transform parent = null, bool instantiateInWorldSpace = false)
        {
            GameObject obj = null;
            if (StandIn.s_prefabs.TryGetValue((string)key, out Func<GameObject> build)) obj = build();
            else Debug.LogError("no prefab " + key);
            if (obj != null && parent != null) obj.transform.SetParent(parent, instantiateInWorldSpace);
            return new AsyncOperationHandle<GameObject> { Result = obj };
        }

        public static bool ReleaseInstance(GameObject instance, float delay)
        {
            Object.Destroy(instance);
            return true;
        }
    }
}
