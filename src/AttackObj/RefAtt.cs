/*
 * Moves a shot straight ahead and turns it by a random angle whenever its reflect counter drops.
 * The counter drops when the shot hits something and on each frame it is off screen. Once the
 * counter is zero, leaving the screen sends the shot back to vec3InitPos and deactivates it.
 * SetReflect sets damage, heading, count and speed, and enable and disable raise and lower
 * Common.BurretActiveCount.
 */
using Assets.script.character_base;
using UnityEngine;

namespace Assets.script.AttackObj
{
    /// <summary>
    /// 反射する攻撃
    /// </summary>
    public class RefAtt : AttackObjBase
    {
        private int intReflectCount = 5;

        private int intOldReflectCount;

        private float fSpeed = 10;

        private const float XLIMIT = 32;
        private const float ZLIMIT = 30;


        private bool ViewInPlayerArea()
        {
            bool isView = false;
            var player = GameObject.Find("Player").transform;

            if (player.position.x - XLIMIT < transform.position.x &&
                player.position.x + XLIMIT > transform.position.x &&
                player.position.z - ZLIMIT < transform.position.z &&
                player.position.z + ZLIMIT > transform.position.z)
            {
                isView = true;
            }
            return isView;
        }

        private bool isOldVisible;

        bool ViewInScreen()
        {
            // WorldToViewportPoint maps the visible area to 0..1 on X and Y. The z > 0 test
            // excludes points behind the camera, which can also project into that range.
            Vector3 vec3ScreenPos = Camera.main.WorldToViewportPoint(transform.position);
            return vec3ScreenPos.x >= 0 &&
                   vec3ScreenPos.x <= 1 &&
                   vec3ScreenPos.y >= 0 &&
                   vec3ScreenPos.y <= 1 &&
                   vec3ScreenPos.z > 0;
        }

        private void MoveProc()
        {
            Vector3 vec3Renews = transform.position;
            vec3Renews += transform.forward * fSpeed * Time.deltaTime;
            transform.position = vec3Renews;
        }

        private void OutOfRangeProc()
        {
            bool isView = ViewInScreen();

            //画面外にいった時
            if (isView == false)
            {
                //反射回数を使い切ったら見えない時の処理をする
                if (intReflectCount > 0)
                {
                    // The counter drops once per off-screen frame, not once per exit. With 5
                    // reflections, a shot that stays outside turns on each of five frames and is
                    // removed on the sixth.
                    intReflectCount--;
                }
                else
                {
                    transform.position = vec3InitPos;
                    gameObject.SetActive(false);
                }
            }
            isOldVisible = isView;
        }

        private void ReflectProc()
        {
            // Comparing against the last count seen catches decrements from both OutOfRangeProc
            // and HitProc. The shot turns at most once per frame, however many decrements
            // happened.
            if (intOldReflectCount != intReflectCount)
            {
                Vector3 vec3ChkMyR = transform.rotation.eulerAngles;

                // Integer Range(75, 180) subtracts 75 to 179 degrees from the yaw. For example, a
                // yaw of 90 minus 120 gives -30, which Euler treats as 330.
                float fRandomMinus = Random.Range(75, 180);
                vec3ChkMyR.y -= fRandomMinus;

                transform.rotation = Quaternion.Euler(vec3ChkMyR);
                
                // The rotation helper gets the negated yaw, as it does in SetReflect.
                if (insSetRotFoword != null) insSetRotFoword.SetRotZ = -vec3ChkMyR.y;

                intOldReflectCount = intReflectCount;
            }
        }

        protected override void HitProc(Collider other)
        {
            base.HitProc(other);

            other.transform.GetComponent<CharacterAnimetion>().DamegeProc(intAttackPoint);

            if (intReflectCount > 0)
            {
                intReflectCount--;
            }
        }

        protected override void UpdateProc()
        {
            // Order matters: the off-screen check can lower the count first, so ReflectProc turns
            // the shot before MoveProc moves it in the same frame.
            base.UpdateProc();

            //画面外の時の処理
            OutOfRangeProc();

            //反射回数が変わったら向きを変える
            ReflectProc();

            //移動処理
            MoveProc();

        }
        protected override void OnEnableProc()
        {
            base.OnEnableProc();
            // Compared against intReflectCount; SetReflect after enable sets both to its count, so
            // the first frame keeps the aim.
            intOldReflectCount=0;
            Common.BurretActiveCount++;
        }

        protected override void OnDisableProc()
        {
            base.OnDisableProc();
            isOldVisible = true;

            Common.BurretActiveCount--;
        }

        /// <summary>
        /// 反射攻撃セッティング
        /// </summary>
        public void SetReflect(int intPower,int intSetReflectCount,float fMoveSpeed,float fEulerY)
        {
            intAttackPoint = PasiveBuffAdd.BuffAttackUp(intPower);
            Vector3 vec3ChkMyR = transform.rotation.eulerAngles;
            vec3ChkMyR.y = fEulerY;
            transform.rotation = Quaternion.Euler(vec3ChkMyR);
            
            if (insSetRotFoword != null)insSetRotFoword.SetRotZ= -fEulerY;

            intReflectCount = intSetReflectCount;
            // Matching the old count to the new one keeps ReflectProc from turning the shot on its
            // first frame.
            intOldReflectCount = intSetReflectCount;
            fSpeed = PasiveBuffAdd.BuffShotSpeedUp(fMoveSpeed);
        }
    }
}
