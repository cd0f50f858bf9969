using Assets.script.UI_Title_Logo;
using UnityEngine;
using UnityEngine.SceneManagement;

// 起動: ホスト（エンジン）の役として起動シーン（UI_LogoSelect を持つ GameObject）を組み、
// ゲームがタイトルシーンへ振り分けるまでプレイヤーループを回す。ゲームのログはそのまま出る。
// セーブは作業フォルダーの Save/ に書かれる。
PlayerLoop.Reset("Logo");
new GameObject("Logo").AddComponent<UI_LogoSelect>();
PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name != "Logo", 600);
System.Console.WriteLine("scene: " + SceneManager.GetActiveScene().name);
