/*
 * Holds the sprite lists for a character's move, wait, defeat and hit animations. Each load method
 * appends every Sprite found at a Resources path to one list, and ResetSprits empties all four.
 * The properties hand out or replace the lists themselves rather than copies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.script.character_base
{
    [Serializable]
    public class CharaSprite
    {
        public void ResetSprits()
        {
            sprMove.Clear();
            lstSprWait.Clear();
            lstSprDed.Clear();
            lstSprHit.Clear();
        }
        public void LoadSprite_SprDefauted(string strLoadPath)
        {
            // AddRange appends, so loading the same path twice without ResetSprits doubles the
            // frames. A path with no sprites adds nothing.
            lstSprDed.AddRange(Resources.LoadAll<Sprite>(strLoadPath));
        }
        public void LoadSprite_SprDamege(string strLoadPath)
        {
            lstSprHit.AddRange(Resources.LoadAll<Sprite>(strLoadPath));
        }
        public void LoadSprite_SprMove(string strLoadPath)
        {
            sprMove.AddRange(Resources.LoadAll<Sprite>(strLoadPath));
        }
        public void LoadSprite_SprWait(string strLoadPath)
        {
            lstSprWait.AddRange(Resources.LoadAll<Sprite>(strLoadPath));
        }
        public List<Sprite> DefautedSprite
        {
            // The setter stores the caller's own list, so ResetSprits later clears that same list.
            // A null value makes ResetSprits throw.
            set { lstSprDed = value; }
            get { return lstSprDed; }
        }
        public List<Sprite> DamegeSprite
        {
            set { lstSprHit = value; }
            get { return lstSprHit; }
        }
        public List<Sprite> MoveSprite
        {
            set { sprMove = value; }
            get { return sprMove; }
        }
        public List<Sprite> WaitSprits
        {
            set { lstSprWait = value; }
            get { return lstSprWait; }
        }
        private List<Sprite> sprMove = new List<Sprite>();
        private List<Sprite> lstSprWait = new List<Sprite>();
        private List<Sprite> lstSprDed = new List<Sprite>();
        private List<Sprite> lstSprHit = new List<Sprite>();
    }
}
