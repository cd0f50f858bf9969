// Unity（ホスト）の代役: UnityEngine.SceneManagement。シーンの中身は書かない。読み込みはフレームの終わりに行い、
// sceneLoaded でホストがそのシーンのオブジェクトを作る（その間に作った GameObject はそのシーンに入る）。
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive,
    }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        /// <summary>シーンが読み込まれたとき（ホストがシーンのオブジェクトを作る）</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => PlayerLoop.QueueScene(sceneName, mode, false);
        public static void UnloadSceneAsync(string sceneName) => PlayerLoop.QueueScene(sceneName, LoadSceneMode.Additive, true);
        public static Scene GetActiveScene() => new Scene(PlayerLoop.ActiveScene);

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode) => sceneLoaded?.Invoke(scene, mode);
    }
}
