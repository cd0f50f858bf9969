using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerMagnetSizeChange : MonoBehaviour
    {
        private int nowMagnetLv;
        /// <summary>
        /// Starting at -1 applies the widening on the first frame, even at level 0.
        /// </summary>
        private int oldLv = -1;
        private BoxCollider insCollider;
        private void Start()
        {
            insCollider = transform.GetComponent<BoxCollider>();
        }

        private void Update()
        {
            nowMagnetLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.MAGNET_ADD];
            if (oldLv != nowMagnetLv)
            {
                Vector3 wrkScale = insCollider.size;
                // Widens from the current size on each level change, so the increases compound
                // rather than being set from a base size.
                wrkScale.x = PasiveBuffAdd.BuffItemGetFildUp(wrkScale.x);
                wrkScale.z = PasiveBuffAdd.BuffItemGetFildUp(wrkScale.z);
                insCollider.size = wrkScale;
                oldLv = nowMagnetLv;
            }
        }
    }
}
