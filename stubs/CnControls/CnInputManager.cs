// Stand-in for the CN Controls touch-input asset: axes the host sets.
using System.Collections.Generic;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        static CnInputManager() { Stubs.Engine.Resetting += axes.Clear; }

        // Host side: what the on-screen stick or button reports for an axis.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // While DpadInputHelper has input switched off every axis reads 0.
        public static float GetAxis(string axisName) =>
            DpadInputHelper.InputEnabled && axes.TryGetValue(axisName, out float v) ? v : 0f;
    }

    public static class DpadInputHelper
    {
        public static bool InputEnabled = true;

        static DpadInputHelper() { Stubs.Engine.Resetting += () => InputEnabled = true; }

        public static void ToggleControlInput(bool enable, bool showControls) => InputEnabled = enable;
    }
}
