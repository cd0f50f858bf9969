/*
 * Tests for weapons, level-up, treasure chests and passive buffs, each run on a stage built by the
 * inherited BuildStage. Each test sets static tables such as Common.equipWepon, ItemLv.tblWeponLv
 * and ItemLv.tblBuffLv, drives input with axes and button presses, and steps the game loop with
 * PlayerLoop. It then checks the pooled objects, UI and values that result. Pooled attack objects
 * are found by name prefix among the pool's children, including inactive ones. ShopCommon values
 * are set before BuildStage in the tests that need them.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.script;
using Assets.script.AttackObj;
using Assets.script.Enemy_Character;
using Assets.script.Item_Character;
using Assets.script.Player_Character;
using Assets.script.Shop;
using Assets.script.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>B3 武器、B8 レベルアップ、B9 宝箱、B10 パッシブバフ</summary>
    public class WeaponTests : Stage
    {
        /// <summary>武器ごとの攻撃オブジェクト（プールでの名前）</summary>
        static readonly string[] tblPoolName = { "InfightID_", "BuretID_", "WipsID_", "HomingID_", "BoomeID_", "OctHexID_", "MeteoID_", "LaserID_", "FiRunID_", "BomID_", "RefID_", "ThandID_" };

        /// <summary>
        /// Each of the 12 weapon ids goes into slot 1 at level 1, replacing the previous pass's
        /// weapon. The test waits up to 900 frames for a matching pooled shot and then spawns an
        /// enemy on that shot.
        /// </summary>
        [Fact]
        public void EveryEquippedWeapon_FiresByItself_AndDamagesAnEnemyItTouches()
        {
            BuildStage();
            // The true argument also collects inactive pool objects, so shots activated later are
            // already in the list.
            List<AttackObjBase> lstPool = tranObjPool.GetComponentsInChildren<AttackObjBase>(true).ToList();
            for (int w = 0; w < 12; w++)
            {
                Common.equipWepon[1] = w;
                ItemLv.tblWeponLv[w] = 1;
                // The FIRE weapon runs with horizontal input held at 1, and every other weapon
                // with the axis at 0.
                Input.SetAxis("Horizontal", w == (int)ItemLv.WEPON_ID.FIRE ? 1 : 0);
                AttackObjBase attack = null;
                // The shot must be active in the hierarchy and have its collider enabled. The
                // assignment inside the lambda keeps the found shot for the following lines, and
                // RunUntil gives false if 900 frames pass first.
                Assert.True(PlayerLoop.RunUntil(() => (attack = lstPool.FirstOrDefault(a => a.name.StartsWith(tblPoolName[w])
                    && a.gameObject.activeInHierarchy && a.GetComponent<Collider>().enabled)) != null, 900), "武器 " + w + " が出ない");
                Enemy enemy = Spawn(attack.transform.position, Common.CHARACTER_ID.ENEMY_GENERAL);
                // One frame passes between spawning the enemy and simulating the contact.
                PlayerLoop.Frame();
                Contact(attack, enemy);
                // A single contact must bring the enemy's HP below 30.
                Assert.True(enemy.NowHp < 30, "武器 " + w + " が効かない");
            }
        }

        /// <summary>
        /// SHOOT_ADD is raised to 9, a level the test name places past the shot tables, with OCTOR
        /// and BOOMERAN in slots 1 and 2 at level 1.
        /// </summary>
        [Fact]
        public void ExtraShots_ComeFromTheShootAddBuff_EvenPastTheShotTables()
        {
            BuildStage();
            List<AttackObjBase> lstPool = tranObjPool.GetComponentsInChildren<AttackObjBase>(true).ToList();
            ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.SHOOT_ADD] = 9;
            Common.equipWepon[1] = (int)ItemLv.WEPON_ID.OCTOR;
            Common.equipWepon[2] = (int)ItemLv.WEPON_ID.BOOMERAN;
            ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.OCTOR] = ItemLv.tblWeponLv[(int)ItemLv.WEPON_ID.BOOMERAN] = 1;
            PlayerLoop.Run(5);
            // activeSelf counts shots switched on, whether or not a parent is active.
            Assert.Equal(16, lstPool.Count(a => a.name.StartsWith("OctHexID_") && a.gameObject.activeSelf));
            Assert.Equal(7, lstPool.Count(a => a.name.StartsWith("BoomeID_") && a.gameObject.activeSelf));
        }

        /// <summary>
        /// Without includeInactive, only cards that are currently active are returned.
        /// </summary>
        UI_LvUpItemSet[] Cards() => objLvUp.GetComponentsInChildren<UI_LvUpItemSet>();

        [Fact]
        public void LevelUp_OffersCards_AndThePickIsEquippedIntoTheFirstEmptySlot()
        {
            BuildStage();
            Common.Exp = 70;
            PlayerLoop.Run(2);
            Assert.True(objLvUp.activeSelf);
            Assert.Equal(Common.GAME_STATE.LV_UP, Common.g_GameState);
            UI_LvUpItemSet[] cards = Cards();
            Assert.Equal(3, cards.Length);
            // The three cards must offer three different item ids.
            Assert.Equal(3, cards.Select(c => c.GetItemSpaceInId).Distinct().Count());
            Assert.All(cards, c => Assert.NotEqual("", Get<Text>(c, "txtItemName").text));

            // One downward tilt moves the cursor, and the pick is then read from cards[1].
            Tilt("Vertical", 1);
            int intPick = cards[1].GetItemSpaceInId;
            bool isWepon = Get<Database.ITEM_ATTRI>(cards[1], "ItemAttry") == Database.ITEM_ATTRI.WEPON;
            Press("Fire1");
            Assert.False(objLvUp.activeSelf);
            Assert.Equal(Common.GAME_STATE.GO, Common.g_GameState);
            Assert.Equal((2, 20, 150), (Common.Lv, Common.Exp, Common.NextExp));
            int[] tblEquip = isWepon ? Common.equipWepon : Common.equipBuff;
            int intSlot = System.Array.IndexOf(tblEquip, intPick);
            // The first empty slot is expected to be index 1 for a weapon and index 0 for a buff.
            Assert.Equal(isWepon ? 1 : 0, intSlot);
            Assert.Equal(isWepon ? 1 : 1, (isWepon ? ItemLv.tblWeponLv : ItemLv.tblBuffLv)[intPick]);
            // The slot label is read only after one more frame.
            PlayerLoop.Frame();
            // The slot is found by name, such as "Wepon1" or "Buff0", and its second child holds
            // the level text.
            Transform slot = Children(tranCanvas).First(t => t.name == (isWepon ? "Wepon" : "Buff") + intSlot);
            Assert.Equal("Lv 1", slot.GetChild(1).GetComponent<Text>().text);
        }

        [Fact]
        public void LevelUp_RerollDrawsAgainUsingAReroll_AndSkipAddsOne()
        {
            BuildStage();
            Common.intReroleCount = 1;
            Common.Exp = 50;
            PlayerLoop.Run(2);
            int[] tblBefore = Cards().Select(c => c.GetItemSpaceInId).ToArray();
            // Four downward tilts move the cursor past the cards to the reroll entry.
            for (int i = 0; i < 4; i++) Tilt("Vertical", 1);
            Press("Fire1");
            Assert.True(objLvUp.activeSelf);
            Assert.Equal(0, Common.intReroleCount);
            // The reroll uses the only reroll, keeps the panel open and must produce a different
            // set of ids.
            Assert.NotEqual(tblBefore, Cards().Select(c => c.GetItemSpaceInId).ToArray());

            // A horizontal tilt picks skip. Skipping closes the panel, gives one reroll back and
            // keeps Lv 2.
            Tilt("Horizontal", 1);
            Press("Fire1");
            Assert.False(objLvUp.activeSelf);
            Assert.Equal(1, Common.intReroleCount);
            Assert.Equal(2, Common.Lv);
        }

        [Fact]
        public void TresureBox_OpensAChest_RaisingAnItemAndAddingCoins()
        {
            BuildStage();
            // The chest prefab is read from the preTresure member of the first LargeEnemy in the
            // enemy pool.
            LargeEnemy large = tranEnemysPool.GetComponentsInChildren<LargeEnemy>(true).First();
            int OpenChest()
            {
                // OpenChest triggers the chest with the player's BoxCollider, waits through the
                // opening frames and confirms twice. It returns how many UI_TresureBox chests were
                // shown, then checks the state is back to GO and the chest object is gone.
                var box = Object.Instantiate(Get<GameObject>(large, "preTresure")).GetComponent<ItemTresureBox>();
                PlayerLoop.Frame();
                Contact(box, insPlayer.GetComponent<BoxCollider>(), "OnTriggerStay");
                Assert.Equal(Common.GAME_STATE.TREGER_GET, Common.g_GameState);
                PlayerLoop.Run(62);
                Press("Fire1");
                PlayerLoop.Run(240);
                int intChests = tranCanvas.GetComponentsInChildren<UI_TresureBox>().Length;
                Press("Fire1");
                Assert.Equal(Common.GAME_STATE.GO, Common.g_GameState);
                Assert.Null(GameObject.Find("TresureGet(Clone)"));
                return intChests;
            }
            int intLevels = ItemLv.tblWeponLv.Sum() + ItemLv.tblBuffLv.Sum();
            int intChests = OpenChest();
            // Each shown chest adds exactly one level in total across weapons and buffs.
            Assert.Equal(intLevels + intChests, ItemLv.tblWeponLv.Sum() + ItemLv.tblBuffLv.Sum());
            // The coin range 60 to 160 is tripled when three chests appear.
            int intRate = intChests == 3 ? 3 : 1;
            Assert.InRange(Common.Coins, 60 * intRate, 160 * intRate);

            // 全ての装備欄が上限の側は上げず、もう片方を上げる
            for (int i = 0; i < Common.WEPON_EQIP_MAX; i++)
            {
                // Every weapon slot holds a distinct id at its LvLimit, so this chest may raise
                // only buff levels.
                Common.equipWepon[i] = i;
                ItemLv.tblWeponLv[i] = Database.WeponDatabase[i].LvLimit;
            }
            int[] tblWeponLv = ItemLv.tblWeponLv.ToArray();
            intLevels = ItemLv.tblBuffLv.Sum();
            intChests = OpenChest();
            Assert.Equal(tblWeponLv, ItemLv.tblWeponLv);
            Assert.Equal(intLevels + intChests, ItemLv.tblBuffLv.Sum());

            // With every buff slot full at LvLimit and weapon 0 set to level 0, all chest levels
            // must go to weapon 0.
            ItemLv.tblWeponLv[0] = 0;
            for (int i = 0; i < Common.BUFF_EQIP_MAX; i++)
            {
                Common.equipBuff[i] = i;
                ItemLv.tblBuffLv[i] = Database.BuffDatabase[i].LvLimit;
            }
            int[] tblBuffLv = ItemLv.tblBuffLv.ToArray();
            intChests = OpenChest();
            Assert.Equal(tblBuffLv, ItemLv.tblBuffLv);
            Assert.Equal(intChests, ItemLv.tblWeponLv[0]);
        }

        [Fact]
        public void PooledShots_AReflectShotKeepsItsAim_AndAMeteorGoneBeforeItsBlastGivesItsCountBack()
        {
            BuildStage();
            var creater = tranObjPool.GetComponent<AttackObjCreater>();
            GameObject objRef = creater.ReflectTransfar();
            objRef.SetActive(true);
            objRef.transform.position = insPlayer.transform.position;
            // The last argument, 90, is the yaw the shot must face one frame later, checked to one
            // decimal place.
            objRef.GetComponent<RefAtt>().SetReflect(1, 3, 10, 90);
            PlayerLoop.Frame();
            Assert.Equal(90f, objRef.transform.rotation.eulerAngles.y, 1);

            // A meteor disabled right after SetMeteo, before its blast, must leave
            // BurretActiveCount where it started.
            int intCount = Common.BurretActiveCount;
            GameObject objMeteo = creater.MeteoWeponTransfar();
            objMeteo.SetActive(true);
            objMeteo.GetComponent<MeteoAtt>().SetMeteo(1, 12);
            objMeteo.SetActive(false);
            Assert.Equal(intCount, Common.BurretActiveCount);
        }

        [Fact]
        public void PassiveBuffs_ChangeTheValuesTheyName_TogetherWithTheShop()
        {
            // Shop values are set before BuildStage, and the expected results below combine them
            // with the buff levels.
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.ATTACK] = 1;
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.MAGNET] = 2;
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.REGENE] = 5;
            BuildStage();
            insPlayer.NowHp = 50;
            // These 15 values overwrite the first 15 buff levels in BUFF_ID order.
            int[] tblLv = { 2, 3, 4, 5, 0, 0, 3, 2, 0, 0, 5, 1, 0, 2, 0 };
            tblLv.CopyTo(ItemLv.tblBuffLv, 0);
            Assert.Equal(1 + 3 + 1, PasiveBuffAdd.BuffAttackUp(1));
            Assert.Equal(4, PasiveBuffAdd.BuffDefUp(0));
            Assert.Equal(20, PasiveBuffAdd.BuffExpUp(10));
            Assert.Equal(2 + 15, PasiveBuffAdd.BuffLuckUp(2));
            Assert.Equal(140, PasiveBuffAdd.BuffCoolDownDec(100));
            // DELAY_DOWN at 9 makes 100 become 300 instead of 140, and it is reset to 2 for the
            // rest of the test.
            ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DELAY_DOWN] = 9;
            Assert.Equal(300, PasiveBuffAdd.BuffCoolDownDec(100));
            ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.DELAY_DOWN] = 2;
            Assert.Equal(9f, PasiveBuffAdd.BuffPlayerSpeedUp(6), 3);
            Assert.Equal(25.02f, PasiveBuffAdd.BuffShotSpeedUp(25), 3);
            Assert.Equal(4 * 1.2f * 1.2f, PasiveBuffAdd.BuffItemGetFildUp(4), 3);
            PlayerLoop.Frame();
            // One frame later, the BoxCollider on the player's fifth child must have the same
            // enlarged size as BuffItemGetFildUp.
            Assert.Equal(4 * 1.2f * 1.2f, insPlayer.transform.GetChild(4).GetComponent<BoxCollider>().size.x, 3);
            Input.SetAxis("Horizontal", 1);
            PlayerLoop.Run(60);
            // After 60 frames of holding right, the player is expected at x 9, the same value as
            // the buffed speed above.
            Assert.Equal(9f, insPlayer.transform.position.x, 2);
            PlayerLoop.Run(60);
            // Sixty more frames raise HP from 50 to 51.
            Assert.Equal(51, insPlayer.NowHp);
        }

        [Fact]
        public void PassiveBuffs_DriveTheirPlayerParts()
        {
            ShopCommon.ShopDetail[(int)ShopCommon.SHOP_BUFF.HP] = 1;
            BuildStage();
            insPlayer.NowHp = 50;
            Common.equipBuff[0] = (int)ItemLv.BUFF_ID.IMOTAL_ITEM;
            Common.equipBuff[1] = (int)ItemLv.BUFF_ID.RECOVERY_ITEM_DELIVERY;
            int[] tblLv = { 0, 0, 0, 0, 5, 1, 0, 0, 1, 1, 0, 0, 2, 0, 1 };
            tblLv.CopyTo(ItemLv.tblBuffLv, 0);
            Enemy enemy = Spawn(insPlayer.transform.position);
            PlayerLoop.Run(3);
            // A trigger on the SphereCollider of the player's sixth child must bring the enemy's
            // HP below 3.
            Contact(insPlayer.transform.GetChild(5).GetComponent<SphereCollider>(), enemy, "OnTriggerStay");
            Assert.True(enemy.NowHp < 3);
            Assert.True(insPlayer.BuffImotal);
            PlayerLoop.Run(60);
            Assert.Equal(51, insPlayer.NowHp);
            LineRenderer line = insPlayer.GetComponentInChildren<LineRenderer>();
            Material matCircle = line.material;
            PlayerLoop.Frame();
            // The ring's material instance must stay the same object from one frame to the next.
            Assert.Same(matCircle, line.material);
            // A recovery item must appear within 700 frames.
            Assert.True(PlayerLoop.RunUntil(() => GameObject.Find("RecoveryItem(Clone)") != null, 700));

            // Setting Exp to NextExp opens level-up, and one confirm must raise intRezarecCount to
            // 1 and set MaxHp to the expected sum.
            Common.Exp = Common.NextExp;
            PlayerLoop.Run(2);
            Press("Fire1");
            Assert.Equal(1, Common.intRezarecCount);
            Assert.Equal(100 + 10 + 20 + 10 * 2 - 1, insPlayer.MaxHp);
        }
    }
}
