/*
 * Shows frames per second and the current TimeManager.scale on UI text.
 */
using UnityEngine.UI;
using UnityEngine;

public class ShowTestInfo : MonoBehaviour
{
    const float fpsMeasurePeriod = 0.5f;
    public Text info;
    public Text timescaleInfo;
    public string display = "{0} FPS";
    public string timeScaleFormatInfo = "Timescale {0}";

    int m_FpsAccumulator = 0;
    float m_FpsNextPeriod = 0;
    int m_CurrentFps;

    // Use this for initialization
    void Start()
    {
        m_FpsNextPeriod = Time.realtimeSinceStartup + fpsMeasurePeriod;
    }

    // Update is called once per frame
    void Update()
    {
        // measure average frames per second
        m_FpsAccumulator++;
        // Uses unscaled real time, so time scale does not skew the count: 30 frames in a 0.5
        // second period gives 30 / 0.5 = 60 FPS. The next period advances by 0.5 from the previous
        // one rather than from now, which keeps periods evenly spaced.
        if (Time.realtimeSinceStartup > m_FpsNextPeriod)
        {
            m_CurrentFps = (int)(m_FpsAccumulator / fpsMeasurePeriod);
            m_FpsAccumulator = 0;
            m_FpsNextPeriod += fpsMeasurePeriod;
            info.text = string.Format(display, m_CurrentFps);
        }

        if(timescaleInfo != null)
        {
            timescaleInfo.text = string.Format(timeScaleFormatInfo, TimeManager.scale);
        }
        
    }
}
