using UnityEngine;
using UnityEngine.UI;

namespace Assets.script.UI_InterMission
{
    /// <summary>
    /// 一時的に付けるスクリプトで
    /// 装備中の武器アイコンを変更する
    /// </summary>
    public class UI_EquipImageChange : MonoBehaviour
    {
        //装備ID
        private int nowEquipId;
        //装備ID_OLD
        private int oldEquipId = -1;
        private Image myImage;
        // Start is called before the first frame update
        void Start()
        {
            //アイコン
            myImage = GetComponent<Image>();
        }

        // Update is called once per frame
        void Update()
        {
            // Polled every frame because the equipped weapon can change from another screen while
            // this icon is shown.
            nowEquipId = Common.equipWepon[0];

            // The sprite is swapped only when the ID changes; the starting value of -1 forces the
            // first assignment.
            if (oldEquipId != nowEquipId)
            {
                myImage.sprite = Database.WeponDatabase[nowEquipId].IconSprite;
                oldEquipId = nowEquipId;
            }
        }
    }
}
