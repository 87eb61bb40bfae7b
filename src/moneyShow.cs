/*
 * Shows the user's money with the counting animation, reading it once on enable and then every
 * half second, and waiting on real time while TimeManager.scale is zero.
 */
using GameDataEditor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class moneyShow : NumberShowWithAnim {

    public enum moneyType
    {
        money
    }
    public moneyType _moneyType;

    public override void OnEnable()
    {
        base.OnEnable();
    }
    public override void OnDisable()
    {
        base.OnDisable();
    }
      public override IEnumerator DoUpdate()
    {
  
            FreashCoins(Main.Sington().GetUserData().money);
        while (true)
        {
            if(TimeManager.scale==0)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.5f));
            }
            else
            {
                yield return new WaitForSeconds(0.5f);
            }
            FreashCoins(Main.Sington().GetUserData().money);
        }
    }
}
