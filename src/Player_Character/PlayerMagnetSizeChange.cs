/*
 * Widens the item pickup trigger with the MAGNET_ADD buff level. Start records the box collider's
 * starting size. Whenever the level changes, Update recomputes x and z from that size and leaves y
 * as it is.
 */
using UnityEngine;

namespace Assets.script.Player_Character
{
    public class PlayerMagnetSizeChange : MonoBehaviour
    {
        private int nowMagnetLv;
        /// <summary>
        /// Starting at -1 makes the first Update apply the size, even at level 0.
        /// </summary>
        private int oldLv = -1;
        private BoxCollider insCollider;
        private Vector3 vec3BaseSize;
        private void Start()
        {
            insCollider = transform.GetComponent<BoxCollider>();
            vec3BaseSize = insCollider.size;
        }

        private void Update()
        {
            nowMagnetLv = ItemLv.tblBuffLv[(int)ItemLv.BUFF_ID.MAGNET_ADD];
            if (oldLv != nowMagnetLv)
            {
                Vector3 wrkScale = insCollider.size;
                // Widens from the starting size on each level change.
                wrkScale.x = PasiveBuffAdd.BuffItemGetFildUp(vec3BaseSize.x);
                wrkScale.z = PasiveBuffAdd.BuffItemGetFildUp(vec3BaseSize.z);
                insCollider.size = wrkScale;
                oldLv = nowMagnetLv;
            }
        }
    }
}
