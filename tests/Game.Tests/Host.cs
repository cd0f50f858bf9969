using System;
using System.IO;
using System.Reflection;
using Assets.script.Audio;
using UnityEngine;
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
        readonly string strOldDir = Directory.GetCurrentDirectory();
        protected readonly string strDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        protected Host(string sceneName)
        {
            Directory.CreateDirectory(strDir);
            Directory.SetCurrentDirectory(strDir);
            PlayerLoop.Reset(sceneName);
            UnityEngine.Random.InitState(1);
        }

        public virtual void Dispose()
        {
            PlayerLoop.Reset("");
            Directory.SetCurrentDirectory(strOldDir);
            Directory.Delete(strDir, true);
        }

        /// <summary>シリアライズされたフィールド（private も）を、シーンファイルのように設定する</summary>
        protected static T Set<T>(T target, string field, object value)
        {
            Field(target.GetType(), field).SetValue(target, value);
            return target;
        }

        protected static TValue Get<TValue>(object target, string field) => (TValue)Field(target.GetType(), field).GetValue(target);

        static FieldInfo Field(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(type.Name, name);
        }

        /// <summary>ボタンを押して離す（押したフレームと離したフレーム）</summary>
        protected static void Press(string button)
        {
            Input.SetButton(button, true);
            PlayerLoop.Frame();
            Input.SetButton(button, false);
            PlayerLoop.Frame();
        }

        /// <summary>ほぼすべてのシーンにあるメインカメラ（AudioMake 付き）</summary>
        protected static GameObject MainCamera()
        {
            var obj = new GameObject("Main Camera") { tag = "MainCamera" };
            obj.AddComponent<Camera>();
            obj.AddComponent<AudioMake>();
            return obj;
        }
    }
}
