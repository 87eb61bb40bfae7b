// Stand-in for the rate-me plug-in: a completed level is logged and the game continues at once.
using System;
using UnityEngine;

public class RatemeLevelHandler
{
    static RatemeLevelHandler current;

    public static RatemeLevelHandler GetInstance() => current ??= new RatemeLevelHandler();

    // No rating prompt is shown, so the continuation runs straight away.
    public void CompleteLevel(string level, Action onContinue)
    {
        Debug.Log("Rateme CompleteLevel " + level);
        onContinue?.Invoke();
    }
}
