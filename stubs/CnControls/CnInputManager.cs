// Stand-in for the CN Controls touch-input asset: axes the host sets, falling back to the engine's Input.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static CnInputManager() { Stubs.Engine.Resetting += axes.Clear; }

        // Host side: what the on-screen stick or button reports for an axis until cleared.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void ClearAxis(string axisName) => axes.Remove(axisName);

        // While DpadInputHelper has input switched off every axis reads 0.
        public static float GetAxis(string axisName) =>
            !DpadInputHelper.InputEnabled ? 0f : axes.TryGetValue(axisName, out float v) ? v : Input.GetAxis(axisName);
    }

    public static class DpadInputHelper
    {
        public static bool InputEnabled = true;
        public static bool ControlsVisible = true;

        static DpadInputHelper() { Stubs.Engine.Resetting += () => { InputEnabled = true; ControlsVisible = true; }; }

        public static void ToggleControlInput(bool enable, bool showControls)
        {
            InputEnabled = enable;
            ControlsVisible = showControls;
        }
    }
}
