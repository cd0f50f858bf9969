/*
 * Makes this object follow the mouse and lets clicks select or release one player character. Each
 * frame copies the mouse screen position onto the transform, then casts a ray from the main camera
 * through that point. A left click with nothing selected picks a hit on the "Player" layer that
 * has PlayerControl. A right click releases the selected one.
 */
using UnityEngine;

namespace Assets.script
{
    public class Cursol : MonoBehaviour
    {
        PlayerControl insPlayerControl;
        /// <summary>
        /// True only between a successful selection and the right click that releases it. While it
        /// is true, left clicks are ignored.
        /// </summary>
        bool isClick;
        // Start is called before the first frame update
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            MousePointerMove();
            ClickRay();
        }

        void MousePointerMove()
        {
            // Pixel coordinates are copied as-is, so ClickRay can treat this position as a screen
            // point.
            this.transform.position = Input.mousePosition;
        }

        void ClickRay()
        {
            if (Input.GetMouseButtonDown(0) && isClick == false)
            {
                RaycastHit hit;
                bool isHit = Physics.Raycast(Camera.main.ScreenPointToRay(this.transform.position), out hit);

                if (isHit && LayerMask.LayerToName(hit.collider.gameObject.layer) == "Player")
                {
                    // A Player-layer hit without a PlayerControl selects nothing.
                    insPlayerControl = hit.transform.GetComponent<PlayerControl>();
                    if (insPlayerControl != null)
                    {
                        isClick = true;
                        insPlayerControl.CharacterSelected();
                    }
                }
            }
            else if(Input.GetMouseButtonDown(1) && isClick == true && insPlayerControl != null)
            {
                isClick = false;
                insPlayerControl.CharacterUnSelected();
            }
        }
    }

}
