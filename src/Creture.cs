/*
 * Tracks a character's HP and a frame-counted invulnerability window. Start fills HP to the
 * maximum, records the original window length and then calls the overridable StartProc. HpLoss
 * applies damage only while no window coroutine is running and the flag is clear, and each
 * accepted hit opens a new window. The coroutine clears the flag and its own handle after
 * intImoTime frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Creture : MonoBehaviour
{

    [Header("----キャラクター設定------")]
    [SerializeField, Tooltip("最大HP")]
    private int intMaxhp = 1;
    [SerializeField, Tooltip("現HP")]
    private int intNowHp = 0;
    public int NowHp { get { return intNowHp; } set { intNowHp = value; } }
    public int MaxHp { get { return intMaxhp; } set { intMaxhp = value; } }
    bool isDefauted;
    public bool Defauted { get { return isDefauted; } set { isDefauted = value; } }
    [SerializeField]
    bool isImotal = false;
    [SerializeField, Tooltip("無敵時間")]
    int intImoTime = 10;
    protected int ImoTime { get { return intImoTime; } set { intImoTime = value; } }
    public bool Imotal { get { return isImotal; } set { isImotal = value; } }
    protected int intImotalOriginal;

    Coroutine corImoTime;

    // Start is called before the first frame update
    void Start()
    {
        intNowHp = intMaxhp;
        intImotalOriginal = intImoTime;
        StartProc();
    }

    protected virtual void StartProc() {
        Application.targetFrameRate = 60;
    }

    protected void NewHpSet(int intNewHp)
    {
        // Current and maximum become the same value, e.g. 50 gives 50/50.
        intNowHp = intMaxhp = intNewHp;
    }

    protected void HpLoss(int _intPoint)
    {
        // While a window runs, a hit is ignored entirely, including the defeat check.
        if (corImoTime == null)
        {
            if (!isImotal)
            {
                intNowHp -= _intPoint;
                isImotal = true;
                corImoTime = StartCoroutine(ImotalProc());
            }
            if (intNowHp <= 0)
            {
                // Clamped so 3 HP taking 5 damage ends at 0, not -2.
                intNowHp = 0;
                isDefauted = true;
            }
        }
    }

    /// <summary>
    /// Opens a window without dealing damage, and only when not already invulnerable.
    /// </summary>
    protected void ImoprocTyukei()
    {
        if (!isImotal)
        {
            isImotal = true;
            corImoTime = StartCoroutine(ImotalProc());
        }
    }

    protected void Catch()
    {//迷った結果作らない
    }

    IEnumerator ImotalProc()
    {
        // Counts frames, not seconds: 10 frames is about a sixth of a second if the 60 fps target
        // holds.
        for(int i = 0; i < intImoTime; i++)
        {
            yield return null;
        }
        isImotal = false;
        // Clearing the handle is what lets HpLoss accept the next hit.
        corImoTime = null;
    }
}
