/*
 * Drives the game's startup headlessly through the stub engine. The logo object is created and
 * frames run until the game leaves the Logo scene. On a first run, simulated presses answer the
 * opening prompt. The sceneLoaded handler is registered before any frame runs, so it is already in
 * place when the game loads Title_0 and must fill that scene in.
 */
using System;
using System.Collections.Generic;
using Assets.script.Audio;
using Assets.script.UI_MessageBox;
using Assets.script.UI_Title_Logo;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// 起動: ホスト（エンジン）の役として起動シーン（UI_LogoSelect を持つ GameObject）を組み、
// ゲームがタイトルシーンへ振り分けるまでプレイヤーループを回す。ゲームのログはそのまま出る。
// 初回（Title_0）はプレイヤーの役でスタートを押し、オープニングの問いに「いいえ」と答える。ゲームがオープニングの
// スイッチを保存するので、次の起動は Title_1 へ行く。セーブは作業フォルダーの Save/ に書かれる。
SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Title_0") BuildTitle0(); };
PlayerLoop.Reset("Logo");
new GameObject("Logo").AddComponent<UI_LogoSelect>();
PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name != "Logo", 600);
Console.WriteLine("タイトル: " + SceneManager.GetActiveScene().name);

if (SceneManager.GetActiveScene().name == "Title_0")
{
    PlayerLoop.Run(2);
    Press("Fire1");
    // While no message box clone exists the ?. chain yields a null enum, and null compared with
    // NONE is false, so the wait lasts until a box has appeared and reports NONE.
    PlayerLoop.RunUntil(() => GameObject.Find("UI_MessageBox(Clone)")?.GetComponent<UI_MsgBox>().GetMessage == UI_MsgBox.MESSAGE.NONE, 1200);
    Press("Fire2");
    PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name != "Title_0", 60);
    Console.WriteLine("オープニングをスキップ: いいえ → シーン: " + SceneManager.GetActiveScene().name);
}

// Holds the button for one frame and releases it in the next, so the game sees a single press.
static void Press(string button)
{
    Input.SetButton(button, true);
    PlayerLoop.Frame();
    Input.SetButton(button, false);
    PlayerLoop.Frame();
}

// Title_0 のシーン: AudioMake 付きのメインカメラ、Canvas、5 項目とカーソルを持つ UI_Title_0
static void BuildTitle0()
{
    var objCamera = new GameObject("Main Camera") { tag = "MainCamera" };
    objCamera.AddComponent<Camera>();
    objCamera.AddComponent<AudioMake>();
    Transform canvas = new GameObject("Canvas").AddComponent<RectTransform>();
    var rows = new List<RectTransform>();
    // Rows sit 50 units apart, from y = 100 for i = 0 down to y = -100 for i = 4.
    for (int i = 0; i < 5; i++)
    {
        var row = new GameObject("Row" + i).AddComponent<RectTransform>();
        row.SetParent(canvas, false);
        row.localPosition = new Vector3(0, 100 - 50 * i, 0);
        row.gameObject.AddComponent<EventTrigger>();
        rows.Add(row);
    }
    var cursol = new GameObject("Cursol").AddComponent<RectTransform>();
    cursol.SetParent(canvas, false);
    var title = new GameObject("Title").AddComponent<UI_Title_0>();
    // Each name must match a non-public instance field of UI_Title_0 or UI_Title_base; otherwise
    // Field returns null and SetValue throws.
    Field("lstRect").SetValue(title, rows);
    Field("rctCursol").SetValue(title, cursol);
    Field("tblObj").SetValue(title, new[] { new GameObject("Logo"), new GameObject("PushStart"), new GameObject("Back") });
    Field("anim").SetValue(title, new GameObject("Chara").AddComponent<Animator>());
}

// GetField with NonPublic does not return private fields declared on a base class, so
// UI_Title_base is searched on its own when UI_Title_0 has no such field.
static System.Reflection.FieldInfo Field(string name) =>
    typeof(UI_Title_0).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
    ?? typeof(UI_Title_base).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
