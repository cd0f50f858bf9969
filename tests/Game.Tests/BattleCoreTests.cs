/*
 * Drives the 2D battle stage through the shared stage fixture. Each test builds a stage, sets
 * input axes or sends Unity messages such as OnTriggerStay directly, steps the player loop a set
 * number of frames, and then checks the static game state in Common, ItemLv and ShopCommon
 * together with the objects under the pool transforms. Enemies, bullets and items are taken from
 * or counted under those pool parents. Tests that need later game times raise Time.timeScale to
 * get there in fewer frames, then set it back to 1 before frame-exact checks on effects and menus.
 */
using System.Linq;
using Assets.script;
using Assets.script.AttackObj;
using Assets.script.CharacterSprite;
using Assets.script.Enemy_Character;
using Assets.script.EnemyGenerator;
using Assets.script.Item_Character;
using Assets.script.Player_Character;
using Assets.script.Shop;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>2D バトルの基本: B1 開始、B2 移動、B4 敵の波、B5 敵の被弾と撃破、B6 プレイヤーの被弾と終わり、B7 拾う、B14 時間とクリア、M18 敵のスプライト</summary>
    public class BattleCoreTests : Stage
    {
        [Fact]
        public void StageStart_ResetsAndLoads_AndFillsThePools()
        {
            // Stale values are written before the build, so the asserts below prove that stage
            // start clears equipment and buff levels rather than finding them already at their
            // defaults.
            Common.equipWepon[3] = 5;
            ItemLv.tblBuffLv[2] = 4;
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.ATTACK] = 2;
            // Both creation counters are zeroed first, so the totals checked below count only what
            // this build made: 100 pooled bullets, and one enemy per generated slot plus one per
            // large slot.
            Common.BurretMakeCount = Common.MakeCounts = 0;
            BuildStage();

            Assert.Equal(Common.NO_EQUIP_ID, Common.equipWepon[3]);
            Assert.Equal(0, ItemLv.tblBuffLv[2]);
            Assert.Equal(1, ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.BURET]);
            Assert.Equal("ショット", Database.WeponDatabase[1].ItemName);
            // The attack level bought in the shop (2 here) is copied into ShopBuff_Attack when the
            // stage starts.
            Assert.Equal(2, ShopCommon.ShopBuff_Attack);
            Assert.Equal(100, Common.BurretMakeCount);
            Assert.Equal(100, tranObjPool.childCount);
            Assert.Equal(Common.MAX_GENERATE_ENEMY + Common.MAX_LARGE_ENEMY, Common.MakeCounts);
        }
    
        [Fact]
        public void Player_MovesOnTheXZPlane_StopsAtALimit_AndTheCameraAndArrowFollow()
        {
            BuildStage();
            Input.SetAxis("Horizontal", 1);
            // Sixty frames of full right input end at x = 6, and later thirty frames of diagonal
            // input move each axis by 3, so the expected values imply 0.1 units per frame on each
            // axis, with diagonal input not scaled down.
            PlayerLoop.Run(60);
            Assert.Equal(6f, insPlayer.transform.position.x, 3);
            Assert.Equal(Common.DIRECTION.RIGHT, Common.gPlayerMoveHorizontal);
            Assert.Equal(insPlayer.transform.position.x, cam.transform.position.x, 1);
            // The camera keeps the player's x and stays 27.5 units behind the player on z.
            Assert.Equal(insPlayer.transform.position.z - 27.5f, cam.transform.position.z, 3);

            // OnTriggerStay with a right-limit collider marks the right edge as blocked, so thirty
            // more frames of right input leave x at 6.
            var wall = new GameObject("Wall") { tag = "PlayerLimit_Right" }.AddComponent<BoxCollider>();
            insPlayer.GetComponentInChildren<PlayerLimitChk>().SendMessage("OnTriggerStay", wall);
            PlayerLoop.Run(30);
            Assert.Equal(6f, insPlayer.transform.position.x, 3);
            Input.SetAxis("Horizontal", -1);
            // A positive Vertical axis moves the player toward negative z and is recorded as DOWN,
            // and the arrow child at index 1 turns to match the diagonal.
            Input.SetAxis("Vertical", 1);
            PlayerLoop.Run(30);
            Assert.Equal(3f, insPlayer.transform.position.x, 3);
            Assert.Equal(-3f, insPlayer.transform.position.z, 3);
            Assert.Equal(Common.DIRECTION.DOWN, Common.gPlayerMoveVertical);
            Assert.True(Quaternion.Angle(Quaternion.Euler(90, 0, -135), insPlayer.transform.GetChild(1).rotation) < 0.1f);

            Input.SetAxis("Horizontal", 0);
            Input.SetAxis("Vertical", 0);
            // With no movement input, the right stick alone sets the arrow rotation, and the
            // scroll wheel changes the field of view.
            Input.SetAxis("R_Vertical", -1);
            Input.SetAxis("Mouse ScrollWheel", 2);
            PlayerLoop.Frame();
            Assert.Equal(Common.DIRECTION.NONE, Common.gPlayerMoveHorizontal);
            Assert.True(Quaternion.Angle(Quaternion.Euler(90, 0, 90), insPlayer.transform.GetChild(1).rotation) < 0.1f);
            // One frame of scroll input takes the field of view from 48 to 38, and five more
            // frames give 24 rather than the −12 that steady steps of 10 would reach, so the zoom
            // does not keep dropping by 10 each frame.
            Assert.Equal(48f - 10f, cam.fieldOfView);
            PlayerLoop.Run(5);
            Assert.Equal(24f, cam.fieldOfView);
        }

        [Fact]
        public void Generators_SpawnOnTheSideMovedTo_ChangeTypesAndPaceOverTime_AndBringLargeEnemies()
        {
            // The stage gets two enemy types with the slime listed first, and four enemies appear
            // within 70 frames while the player stands still.
            BuildStage(10, null, Common.CHARACTER_ID.ENEMY_SLIM, Common.CHARACTER_ID.ENEMY_SOLDER);
            Assert.True(PlayerLoop.RunUntil(() => Common.EnemyActiveCount == 4, 70));
            // Moving right for 61 frames brings a fifth enemy, the fifth child of the enemy pool,
            // placed 40 units to the right of the player.
            Input.SetAxis("Horizontal", 1);
            PlayerLoop.Run(61);
            Input.SetAxis("Horizontal", 0);
            Assert.Equal(5, Common.EnemyActiveCount);
            GameObject newest = tranEnemysPool.GetChild(4).gameObject;
            Assert.True(newest.activeSelf);
            Assert.Equal(insPlayer.transform.position.x + 40, newest.transform.position.x, 0);

            // At ten times speed the clock reaches 16, where the generator stack order has
            // swapped, and then 61, where the first generator's spawn delay reads 55.
            Time.timeScale = 10;
            Assert.True(PlayerLoop.RunUntil(() => Common.gTime >= 16, 200));
            Assert.Equal(Common.CHARACTER_ID.ENEMY_SOLDER, insGenerators.GetEnemyStack[0]);
            Assert.Equal(Common.CHARACTER_ID.ENEMY_SLIM, insGenerators.GetEnemyStack[1]);
            Assert.True(PlayerLoop.RunUntil(() => Common.gTime >= 61, 400));
            Assert.Equal(55, Get<int>(tblGenerators[0], "intEnemyMakeDelayTime"));
            // Single() fails unless exactly one large enemy is in the pool by time 61, and its HP
            // is checked as the product 25 × 13.
            LargeEnemy large = tranEnemysPool.GetComponentsInChildren<LargeEnemy>().Single();
            Assert.Equal(25 * 13, large.MaxHp);

            // A pooled bullet aimed at enemies with damage 999 is sent into the large enemy, and
            // after frames at normal speed its defeat has left a treasure box in the scene.
            GameObject bullet = tranObjPool.GetComponent<AttackObjCreater>().BurretTransfar();
            bullet.SetActive(true);
            bullet.GetComponent<BuretAtt>().SetBurret("Enemy", 0, 999);
            Contact(bullet.GetComponent<BuretAtt>(), large);
            Time.timeScale = 1;
            PlayerLoop.Run(12);
            Assert.NotNull(GameObject.Find("TresureBox(Clone)"));
        }

        [Fact]
        public void BossFromASideGenerator_StandsOnThatSide()
        {
            BuildStage();
            GameObject objBoss = PlayerLoop.Prefab("Boss");
            // A boss made by side generator 1 takes that generator's x, a z from −20 to 20, and
            // the enemy pool as its parent.
            GameObject boss = tblGenerators[1].BossEnemyHorizontalMake(objBoss);
            Assert.Equal(tblGenerators[1].transform.position.x, boss.transform.position.x, 3);
            Assert.InRange(boss.transform.position.z, -20f, 20f);
            Assert.Same(tranEnemysPool, boss.transform.parent);
        }

        [Fact]
        public void EnemyHit_ShowsDamage_AndDeathDropsItemsAndCounts()
        {
            BuildStage();
            Enemy enemy = Spawn(new Vector3(5, 1, 5));
            PlayerLoop.Frame();
            GameObject bullet = tranObjPool.GetComponent<AttackObjCreater>().BurretTransfar();
            bullet.SetActive(true);
            // A bullet of damage 1 leaves the spawned enemy at 2 HP, so it started at 3, and the
            // damage text shows "1".
            bullet.GetComponent<BuretAtt>().SetBurret("Enemy", 0, 1);
            Contact(bullet.GetComponent<BuretAtt>(), enemy);
            Assert.Equal(2, enemy.NowHp);
            Assert.Equal("1", GameObject.Find("DamegeText(Clone)").GetComponentInChildren<Text>().text);
            // The damage effect under the enemy is active one frame after the hit.
            PlayerLoop.Frame();
            Assert.True(Children(enemy.transform).First(t => t.name == "DamegeEffect(Clone)").gameObject.activeSelf);
            PlayerLoop.Run(12);

            // Ten shots of 99 damage go first at the already hurt enemy and then at fresh spawns,
            // with 40 frames after each. Every kill adds to EnemyDestoroyCount and drops one
            // ItemExp_0, and at least one coin drops across the ten.
            for (int i = 0; i < 10; i++)
            {
                Enemy target = i == 0 ? enemy : Spawn(new Vector3(5, 1, 5));
                GameObject shot = tranObjPool.GetComponent<AttackObjCreater>().BurretTransfar();
                shot.SetActive(true);
                shot.GetComponent<BuretAtt>().SetBurret("Enemy", 0, 99);
                Contact(shot.GetComponent<BuretAtt>(), target);
                PlayerLoop.Run(40);
            }
            Assert.Equal(10, Common.EnemyDestoroyCount);
            Assert.Equal(10, tranItemPool.GetComponentsInChildren<ItemCharacterExp>().Count(e => e.name == "ItemExp_0(Clone)"));
            Assert.NotEmpty(tranItemPool.GetComponentsInChildren<ItemCharacterCoin>());
        }

        [Fact]
        public void EnemySprite_FacesTheCamera_AndTheEnemyGoesThreeSecondsOutOfView()
        {
            // The generators are switched off so that no generated enemies join the one spawned
            // here.
            BuildStage();
            insGenerators.gameObject.SetActive(false);
            Enemy enemy = Spawn(new Vector3(5, 1, 5));
            // SpriteCameraFoword is added to the enemy's sprite object, and after one frame the
            // sprite faces the same way as the camera.
            var sprite = enemy.GetComponentInChildren<SpriteRenderer>().gameObject.AddComponent<SpriteCameraFoword>();
            PlayerLoop.Frame();
            Assert.Equal(cam.transform.forward, sprite.transform.forward);

            // Becoming visible again after 120 hidden frames restarts the count, so another 120
            // frames leave the enemy active. A new hidden spell deactivates it between 170 and 190
            // frames, which brackets the three seconds in the test name.
            sprite.SendMessage("OnBecameInvisible");
            PlayerLoop.Run(120);
            sprite.SendMessage("OnBecameVisible");
            PlayerLoop.Run(120);
            Assert.True(enemy.gameObject.activeSelf);
            sprite.SendMessage("OnBecameInvisible");
            PlayerLoop.Run(170);
            Assert.True(enemy.gameObject.activeSelf);
            PlayerLoop.Run(20);
            Assert.False(enemy.gameObject.activeSelf);

            // Under a parent with no Enemy component, the same hidden timeout deactivates that
            // plain parent object.
            var objPlain = new GameObject("Plain");
            var plain = new GameObject("Sprite").AddComponent<SpriteCameraFoword>();
            plain.transform.SetParent(objPlain.transform);
            PlayerLoop.Frame();
            plain.SendMessage("OnBecameInvisible");
            PlayerLoop.Run(190);
            Assert.False(objPlain.activeSelf);
        }

        [Fact]
        public void HitEffect_ComesBackAtTheObjectItHit()
        {
            // The hit object starts inactive at local zero inside the enemy. Each activation finds
            // it at the enemy's world position, and it switches itself off within 120 frames; the
            // loop runs twice so that reuse is covered.
            var objEnemy = new GameObject("Enemy");
            objEnemy.transform.SetParent(new GameObject("Field").transform);
            objEnemy.transform.position = new Vector3(10, 0, 0);
            var objHit = new GameObject("Hit");
            objHit.SetActive(false);
            objHit.AddComponent<Animator>();
            objHit.AddComponent<HitAnimeWait>();
            objHit.transform.SetParent(objEnemy.transform, false);
            for (int i = 0; i < 2; i++)
            {
                objHit.SetActive(true);
                Assert.Equal(objEnemy.transform.position, objHit.transform.position);
                Assert.True(PlayerLoop.RunUntil(() => !objHit.activeSelf, 120));
            }
        }

        [Fact]
        public void FixedTileTexture_TilesMoreAsTheObjectGrows()
        {
            // Texture tiling on x is three times the object's x scale, so scale 1 gives 3 and
            // scale 2 gives 6, with y staying at 1.
            var rend = new GameObject("Floor").AddComponent<Renderer>();
            rend.gameObject.AddComponent<FixedTileTexture>();
            PlayerLoop.Frame();
            Assert.Equal(new Vector2(3, 1), rend.material.mainTextureScale);
            rend.transform.localScale = new Vector3(2, 1, 1);
            PlayerLoop.Frame();
            Assert.Equal(new Vector2(6, 1), rend.material.mainTextureScale);
        }

        [Fact]
        public void EnemyTouch_TakesHpLessDefence_AndDeathWithoutRevivalsEndsInInterMission()
        {
            BuildStage();
            // With defence level 1, an enemy touch worth 4 takes 3 HP and leaves 97 of 100.
            ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DEFENCE_ADD] = 1;
            Enemy enemy = Spawn(insPlayer.transform.position);
            PlayerLoop.Frame();
            Contact(insPlayer.transform.GetChild(3).GetComponent<BoxCollider>(), enemy, "OnTriggerStay");
            Assert.Equal(100 - (4 - 1), insPlayer.NowHp);

            // HP is set to 2, and 60 frames pass before the second touch, which puts the player in
            // the DEFAUTED state.
            insPlayer.NowHp = 2;
            PlayerLoop.Run(60);
            Contact(insPlayer.transform.GetChild(3).GetComponent<BoxCollider>(), enemy, "OnTriggerStay");
            Assert.Equal(Common.OBJ_STATE.DEFAUTED, Common.gPlayerState);
            GameObject panel = null;
            // The game-over panel appears within 100 frames, Fire1 closes it, and the scene then
            // moves to InterMission.
            Assert.True(PlayerLoop.RunUntil(() => (panel = GameObject.Find("UI_GameOverPanel(Clone)")) != null, 100));
            Assert.Equal(Common.GAME_STATE.GAME_OVER, Common.g_GameState);
            Press("Fire1");
            Assert.False(panel.activeSelf);
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "InterMission", 130));
        }

        [Fact]
        public void Revival_RestoresHalfHp_AndClearsNearbyEnemies_AndStage4BossDefeatGoesToButEnding()
        {
            BuildStage();
            // One revival is available, so the death below shows the revival object and puts the
            // game in MENU instead of ending it.
            Common.intRezarecCount = 1;
            Enemy enemy = Spawn(insPlayer.transform.position);
            PlayerLoop.Frame();
            insPlayer.NowHp = 1;
            Contact(insPlayer.transform.GetChild(3).GetComponent<BoxCollider>(), enemy, "OnTriggerStay");
            Assert.True(PlayerLoop.RunUntil(() => objRevival.activeSelf, 100));
            Assert.Equal(Common.GAME_STATE.MENU, Common.g_GameState);
            PlayerLoop.Run(12);
            // Confirming the revival restores 50 HP, half of 100, uses up the revival and returns
            // the game to GO.
            Press("Fire1");
            Assert.Equal((50, Common.OBJ_STATE.NORMAL, 0), (insPlayer.NowHp, Common.gPlayerState, Common.intRezarecCount));
            Assert.Equal(Common.GAME_STATE.GO, Common.g_GameState);
            // The player's ReviveAtt child defeats an enemy it touches, and that counts as one
            // kill.
            ReviveAtt revive = insPlayer.GetComponentInChildren<ReviveAtt>();
            Contact(revive, enemy);
            PlayerLoop.Run(12);
            Assert.Equal(1, Common.EnemyDestoroyCount);

            // Stage4 is loaded fresh with a boss gauge on the canvas, and a death there ends in
            // ButEnding instead of InterMission.
            PlayerLoop.Reset("Stage4");
            BuildStage();
            Rect("UI_BossGage", tranCanvas);
            insPlayer.NowHp = 1;
            Enemy boss = Spawn(insPlayer.transform.position);
            PlayerLoop.Frame();
            Contact(insPlayer.transform.GetChild(3).GetComponent<BoxCollider>(), boss, "OnTriggerStay");
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("UI_GameOverPanel(Clone)") != null, 100));
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "ButEnding", 130));
        }

        [Fact]
        public void Pickups_AddExpCoinsAndHp_AndTheMagnetPullsThemIn()
        {
            // The shop coin bonus of 5 is set before the build, so a coin worth 10 adds 15.
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.ADD_COIN] = 5;
            BuildStage();
            ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.EXP_UP] = 5;
            Common.Exp = 0;
            Collider body = insPlayer.GetComponent<BoxCollider>();
            var exp = Object.Instantiate(Resources.Load<GameObject>("obj\\ItemExp_2"), tranItemPool).GetComponent<ItemCharacterExp>();
            var coin = Object.Instantiate(Resources.Load<GameObject>("obj\\ItemCoin_0"), tranItemPool).GetComponent<ItemCharacterCoin>();
            Set(coin, "intPoint", 10);
            // The recovery pickup is assembled from a plain prefab, a trigger sphere and a
            // damage-text prefab for its popup, and is then instantiated.
            GameObject objHeal = PlayerLoop.Prefab("Recovery");
            objHeal.AddComponent<SphereCollider>().isTrigger = true;
            Set(objHeal.AddComponent<ItemCharcterRecovery>(), "preRecovery", Resources.Load<GameObject>("UI\\DamegeText"));
            var heal = Object.Instantiate(objHeal).GetComponent<ItemCharcterRecovery>();
            insPlayer.NowHp = 50;
            PlayerLoop.Frame();

            // Each pickup receives OnTriggerStay with the player's body collider, and one frame
            // later Exp is 20, coins are 15 and HP is up by 15.
            exp.SendMessage("OnTriggerStay", body);
            coin.SendMessage("OnTriggerStay", body);
            heal.SendMessage("OnTriggerStay", body);
            PlayerLoop.Frame();
            Assert.Equal(20, Common.Exp);
            Assert.Equal(15, Common.Coins);
            Assert.Equal(50 + 15, insPlayer.NowHp);
            // Unity's overloaded null check makes a destroyed object compare false, so this
            // confirms that the exp item removed itself after pickup.
            Assert.False(exp);

            var far = Object.Instantiate(Resources.Load<GameObject>("obj\\ItemExp_0"));
            far.transform.position = new Vector3(20, 0, 20);
            PlayerLoop.Frame();
            // OnTriggerEnter from the player's child collider at index 4 starts the magnet pull,
            // and 30 frames later the item from (20, 0, 20) is within 0.1 of the origin.
            far.SendMessage("OnTriggerEnter", insPlayer.transform.GetChild(4).GetComponent<BoxCollider>());
            PlayerLoop.Run(30);
            Assert.True(Vector3.Distance(far.transform.position, new Vector3(0, 0, 0)) < 0.1f);
        }

        [Fact]
        public void Timer_CountsDownToAClear_ThenTheConfirmedResultSavesProgressAndMovesOn()
        {
            // At ten times speed, 60 frames advance gTime by 10, so the countdown shows 00:50 left
            // of a minute.
            BuildStage(1);
            Time.timeScale = 10;
            PlayerLoop.Run(60);
            Assert.Equal("00:50", txtTimer.text);
            // PAUSE stops the clock, so 60 more frames leave gTime at 10.
            Common.g_GameState = Common.GAME_STATE.PAUSE;
            PlayerLoop.Run(60);
            Assert.Equal(10, Common.gTime);
            Common.g_GameState = Common.GAME_STATE.GO;
            Assert.True(PlayerLoop.RunUntil(() => Common.g_GameState == Common.GAME_STATE.STAGE_CLEAR, 400));
            Time.timeScale = 1;
            PlayerLoop.Run(30);
            // The first Fire1 after the clear shows the stage-clear result, and the second, 40
            // frames later, moves to InterMission.
            Press("Fire1");
            Assert.NotNull(GameObject.Find("UI_StgClear(Clone)"));
            PlayerLoop.Run(40);
            Press("Fire1");
            Assert.True(PlayerLoop.RunUntil(() => SceneManager.GetActiveScene().name == "InterMission", 60));
            // Progress is zeroed in memory and then loaded from the save, so reading 2 proves that
            // the clear stored the new progress.
            Common.ProgressStage = 0;
            GameDataSaveLoad.MainProgressLoad();
            Assert.Equal(2, Common.ProgressStage);
        }
    }
}
