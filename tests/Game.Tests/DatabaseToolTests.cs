/*
 * Exercises the DatabaseTool scene's item and shop editors. Each test wires load and save
 * components to the same input fields through Set, runs two frames so that the first entry is
 * shown, and then clicks page buttons and reads back the in-memory tables and the files on disk.
 * The constructor puts fresh 12-entry weapon and 20-entry shop arrays in place, so each test
 * starts from empty tables.
 */
using System;
using System.IO;
using Assets.script;
using Assets.script.Tool;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>M15 アイテムデータベースの編集ツール（src/Tool）</summary>
    public class DatabaseToolTests : Host
    {
        public DatabaseToolTests() : base("DatabaseTool")
        {
            Tables();
            Database.WeponDatabase = new DatabaseItem[12];
            Database.ShopDatabase = new DatabaseShopItem[20];
        }

        static InputField Field(string name) => new GameObject(name).AddComponent<InputField>();

        static InputField[] Fields(string name, int count)
        {
            var fields = new InputField[count];
            for (int i = 0; i < count; i++) fields[i] = Field(name + i);
            return fields;
        }

        /// <summary>編集画面: 表示（Load）と書き戻し（Save）が同じ入力欄を持ち、前後のページボタン</summary>
        (InputField name, InputField limit, PageButton next, PageButton back) ItemEditor()
        {
            InputField id = Field("ID"), name = Field("Name"), icon = Field("Icon"), limit = Field("Limit");
            InputField[] comments = Fields("Comment", 9);
            var objEditor = new GameObject("Editor");
            var load = objEditor.AddComponent<LoadDbInfo>();
            var save = objEditor.AddComponent<SaveDbInfo>();
            // The loader and the saver get the very same field objects, so what is shown is
            // exactly what gets written back.
            foreach (object target in new object[] { load, save })
            {
                Set(target, "enmAttri", Database.ITEM_ATTRI.WEPON);
                Set(target, "insID", id);
                Set(target, "insFieldName", name);
                Set(target, "insFieldIcon", icon);
                Set(target, "insLvLimit", limit);
                Set(target, "insLvComment", comments);
            }
            var buttons = new PageButton[2];
            for (int i = 0; i < 2; i++)
            {
                buttons[i] = new GameObject(i == 0 ? "Next" : "Back").AddComponent<PageButton>();
                // A pattern of 0 makes the Next button and 1 the Back button. Each button holds
                // both the loader and the saver, so one click saves the current entry and then
                // shows another.
                Set(buttons[i], "enmButonPtn", i);
                Set(buttons[i], "insLoadDbInfo", load);
                Set(buttons[i], "insSaveDbInfo", save);
            }
            // Two frames let the loader show the first weapon before the fields are handed back.
            PlayerLoop.Run(2);
            return (name, limit, buttons[0], buttons[1]);
        }

        static void Click(InputBase button)
        {
            // The cursor handler is called directly, and then one frame runs.
            button.OnCursolClick();
            PlayerLoop.Frame();
        }

        [Fact]
        public void ItemEditor_PagesThroughTheTable_SavesWhatWasTyped_AndANewLoadReadsItBack()
        {
            var editor = ItemEditor();
            Assert.Equal("鎌", editor.name.text);
            Assert.Equal("9", editor.limit.text);

            // Edits reach the table only when a page button is clicked. After Next, entry 0 holds
            // 大鎌 while entry 1 is shown, and two Back clicks land on entry 0 again.
            editor.name.text = "大鎌";
            editor.limit.text = "5";
            Click(editor.next);
            Assert.Equal("ショット", editor.name.text);
            Assert.Equal("大鎌", Database.WeponDatabase[0].ItemName);
            Click(editor.back);
            Click(editor.back);
            Assert.Equal("大鎌", editor.name.text);
            // Fourteen Next clicks are more than the 12-entry table holds, yet a name is still
            // shown afterwards.
            for (int i = 0; i < 14; i++) Click(editor.next);
            Assert.Equal("サンダー", editor.name.text);

            // A reset and an empty array force a load from the file, which returns the edited name
            // and level limit.
            PlayerLoop.Reset("DatabaseTool");
            Database.WeponDatabase = new DatabaseItem[12];
            editor = ItemEditor();
            Assert.Equal(("大鎌", "5"), (editor.name.text, editor.limit.text));
        }

        [Fact]
        public void ItemEditor_ALimitThatIsNotANumber_ThrowsAndSavesNothing()
        {
            var editor = ItemEditor();
            string strBefore = File.ReadAllText("Database/Wepon.ini");
            editor.name.text = "x";
            editor.limit.text = "nine";
            // A level limit that is not a number throws FormatException during the click, and the
            // weapon file on disk stays byte-for-byte the same.
            Assert.Throws<FormatException>(() => editor.next.OnCursolClick());
            Assert.Equal(strBefore, File.ReadAllText("Database/Wepon.ini"));
        }

        [Fact]
        public void ShopEditor_SavesPricesAndPoints_AndANewLoadReadsThemBack()
        {
            InputField id = Field("ID"), name = Field("Name"), icon = Field("Icon"), limit = Field("Limit");
            InputField[] tips = Fields("Tips", 5), prices = Fields("Price", 5), points = Fields("Point", 5);
            var objEditor = new GameObject("ShopEditor");
            var load = objEditor.AddComponent<LoadDbShop>();
            var save = objEditor.AddComponent<SaveDbShop>();
            foreach (object target in new object[] { load, save })
            {
                Set(target, "insID", id);
                Set(target, "insFieldName", name);
                Set(target, "insFieldIcon", icon);
                Set(target, "insLvLimit", limit);
                Set(target, "insLvComment", tips);
                Set(target, "insLvPrice", prices);
                Set(target, "insLvPoint", points);
            }
            // PageButtonShop gets no pattern, so it keeps the default 0, and one click shows entry
            // 1: HP with price 100 and point 10.
            var next = new GameObject("Next").AddComponent<PageButtonShop>();
            Set(next, "insLoadDbInfo", load);
            Set(next, "insSaveDbInfo", save);
            PlayerLoop.Run(2);
            Click(next);
            Assert.Equal(("HP", "100", "10"), (name.text, prices[0].text, points[0].text));

            prices[0].text = "150";
            // Saving directly and then loading into a new array proves that price 150 reached the
            // file.
            save.OnCursolClick();
            Database.ShopDatabase = SaveLoadDatabase.LoadDatabaseShop(new DatabaseShopItem[20]);
            Assert.Equal(150, Database.ShopDatabase[1].Price[0]);
        }

        [Fact]
        public void ChangeIconName_PreviewsTheIconByName()
        {
            var objIcon = new GameObject("Icon");
            var change = objIcon.AddComponent<ChangeIconName>();
            InputField field = Field("IconName");
            Image image = objIcon.AddComponent<Image>();
            Set(change, "insIconName", field);
            Set(change, "imgIcon", image);
            // Typing an icon name and signalling the change puts the sprite of that name into the
            // image.
            field.text = "Sickle";
            change.OnTextChanged();
            Assert.Equal("Sickle", image.sprite.name);
        }
    }
}
