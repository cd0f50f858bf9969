/*
 * Runs each test class as a host for the game. The constructor gives each instance its own
 * temporary working folder, resets the frame loop to a named scene and seeds the random generator,
 * and Dispose undoes all of that in reverse order. In between, tests build scene objects with the
 * Rect, Child, Canvas and MainCamera helpers and fill private serialized fields through Set. They
 * drive input with Tilt, Press, Hover and Click, each of which runs its own frames. Game state
 * lives in static fields and the working folder belongs to the whole process, so the assembly
 * turns off parallel test runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets.script.Audio;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// ホスト（エンジン）の役: 一時フォルダーを作業フォルダーにし、シーンのオブジェクトを組み、フレームを回す。
    /// ゲームの状態は static なので、テストは一つずつ走り、読む状態を先に決める。
    /// </summary>
    public abstract class Host : IDisposable
    {
        /// <summary>
        /// Captured at construction so that Dispose can return to this directory.
        /// </summary>
        readonly string strOldDir = Directory.GetCurrentDirectory();
        /// <summary>
        /// A fresh GUID for each instance keeps each test's files apart from those of every other
        /// run.
        /// </summary>
        protected readonly string strDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected Host(string sceneName)
        {
            Directory.CreateDirectory(strDir);
            // Relative paths used during a test now resolve inside this folder, so any file
            // written that way goes away in Dispose.
            Directory.SetCurrentDirectory(strDir);
            PlayerLoop.Reset(sceneName);
            // A fixed seed makes random-driven results repeat from one run to the next.
            UnityEngine.Random.InitState(1);
        }

        /// <summary>
        /// Holds every handler that OnScene adds, so Dispose can detach them.
        /// SceneManager.sceneLoaded is static and would otherwise keep firing into later tests.
        /// </summary>
        readonly List<Action<Scene, LoadSceneMode>> lstScenes = new List<Action<Scene, LoadSceneMode>>();

        public virtual void Dispose()
        {
            lstScenes.ForEach(h => SceneManager.sceneLoaded -= h);
            PlayerLoop.Reset("");
            // The old working directory is restored before the delete, so the folder is no longer
            // in use when it is removed with everything in it.
            Directory.SetCurrentDirectory(strOldDir);
            Directory.Delete(strDir, true);
        }

        /// <summary>ゲームが起動時に読むアイテム表を、作業フォルダーの Database/ に置く</summary>
        protected void Tables()
        {
            Directory.CreateDirectory(Path.Combine(strDir, "Database"));
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Database")))
            {
                // Existing copies are overwritten, so calling this twice is harmless.
                File.Copy(file, Path.Combine(strDir, "Database", Path.GetFileName(file)), true);
            }
        }

        /// <summary>シリアライズされたフィールド（private も）を、シーンファイルのように設定する</summary>
        protected static T Set<T>(T target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
            // Returning the target lets one expression both create a component and configure it.
            return target;
        }

        protected static TValue Get<TValue>(object target, string field) => (TValue)Field(target.GetType(), field).GetValue(target);

        static FieldInfo Field(Type type, string name)
        {
            // Walks from the runtime type up through its base classes using DeclaredOnly, because
            // GetField on a derived type does not return a private field declared on a base. The
            // first match wins, and a name found on no type throws MissingFieldException with the
            // starting type's name.
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>そのシーンが読み込まれたら、ホストとしてそのオブジェクトを組む</summary>
        protected void OnScene(string sceneName, Action build)
        {
            // sceneLoaded fires for every load, additive loads included, so the handler checks the
            // scene name before building.
            Action<Scene, LoadSceneMode> h = (scene, mode) => { if (scene.name == sceneName) build(); };
            lstScenes.Add(h);
            SceneManager.sceneLoaded += h;
        }

        /// <summary>軸を倒して戻す（倒したフレームと戻したフレーム）</summary>
        protected static void Tilt(string axis, float value)
        {
            // The axis is held for one frame and set back to zero for the next, so one call acts
            // as a single step rather than a held input.
            Input.SetAxis(axis, value);
            PlayerLoop.Frame();
            Input.SetAxis(axis, 0);
            PlayerLoop.Frame();
        }

        /// <summary>子の並び</summary>
        protected static IEnumerable<Transform> Children(Transform parent) => Enumerable.Range(0, parent.childCount).Select(parent.GetChild);

        /// <summary>親の下に空の子を作る</summary>
        protected static GameObject Child(GameObject parent, string name)
        {
            var obj = new GameObject(name);
            obj.transform.SetParent(parent.transform, false);
            return obj;
        }

        protected static T Child<T>(GameObject parent, string name) where T : Component => Child(parent, name).AddComponent<T>();

        /// <summary>マウスを乗せる（シーンの EventTrigger がつなぐ OnCursolIn）</summary>
        protected static void Hover(Component target)
        {
            target.SendMessage("OnCursolIn");
            PlayerLoop.Frame();
        }

        /// <summary>左クリック（シーンの EventTrigger がつなぐ OnClick）</summary>
        protected static void Click(Component target)
        {
            // The left button stays down through the frame that follows OnClick and is released on
            // a frame of its own.
            Input.SetMouseButton(0, true);
            target.SendMessage("OnClick");
            PlayerLoop.Frame();
            Input.SetMouseButton(0, false);
            PlayerLoop.Frame();
        }

        /// <summary>ボタンを押して離す（押したフレームと離したフレーム）</summary>
        protected static void Press(string button)
        {
            Input.SetButton(button, true);
            PlayerLoop.Frame();
            Input.SetButton(button, false);
            PlayerLoop.Frame();
        }

        /// <summary>UI の置き場 "Canvas"</summary>
        protected static Transform Canvas()
        {
            var obj = new GameObject("Canvas");
            return obj.AddComponent<RectTransform>();
        }

        /// <summary>UI の部品（RectTransform）を親の下に置く</summary>
        protected static RectTransform Rect(string name, Transform parent, float x = 0, float y = 0)
        {
            var rect = new GameObject(name).AddComponent<RectTransform>();
            // Parenting with worldPositionStays false and then setting localPosition places x and
            // y relative to the parent.
            rect.SetParent(parent, false);
            rect.localPosition = new Vector3(x, y, 0);
            return rect;
        }

        /// <summary>ほぼすべてのシーンにあるメインカメラ（AudioMake 付き）</summary>
        protected static GameObject MainCamera()
        {
            // The MainCamera tag lets Camera.main and tag lookups find this object.
            var obj = new GameObject("Main Camera") { tag = "MainCamera" };
            obj.AddComponent<Camera>();
            obj.AddComponent<AudioMake>();
            return obj;
        }
    }
}
