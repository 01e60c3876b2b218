/*
 * Tracks whether the device is held landscape or portrait and forwards changes to
 * GameSingleton.inst. Awake takes the starting value from Screen.orientation, then polls
 * Input.deviceOrientation every half second after a two-second delay. ChangeOrientation records
 * the new type but notifies only when it differs from the last type notified.
 */
using UnityEngine;

public class ScreenMonitorManager : MonoBehaviour
{
    public static ScreenMonitorManager Instance;

    OrientationType m_lastOrientation;
    OrientationType m_currentOrientation;
    public OrientationType CurrentOrientation
    {
        get { return m_currentOrientation; }
    }

    void Awake()
    {
        Instance = this;

        // Any screen orientation other than the two landscape ones counts as Portrait.
        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            m_currentOrientation = OrientationType.Landscape;
        }
        else
        {
            m_currentOrientation = OrientationType.Portrait;
        }

        m_lastOrientation = m_currentOrientation;

        InvokeRepeating("ScreenMonitor", 2, 0.5f);
    }

    public enum OrientationType
    {
        Landscape,
        Portrait
    }

    public void ChangeOrientation(OrientationType _type)
    {
        m_currentOrientation = _type;

        // m_lastOrientation moves only after a notification, so a change made while
        // GameSingleton.inst is null is retried on each later call. For example, Portrait to
        // Landscape with no singleton keeps the last value at Portrait until one exists.
        if (m_lastOrientation != m_currentOrientation && GameSingleton.inst != null)
        {
            m_lastOrientation = m_currentOrientation;
            GameSingleton.inst.ChangeOrientation(m_currentOrientation);
        }
    }

    void ScreenMonitor()
    {
		// FaceUp, FaceDown and Unknown match no case, so a device lying flat keeps its previous
		// orientation.
		switch (Input.deviceOrientation)
		{
			case DeviceOrientation.LandscapeLeft:
			case DeviceOrientation.LandscapeRight:
				ChangeOrientation(OrientationType.Landscape);
				break;
			case DeviceOrientation.Portrait:
			case DeviceOrientation.PortraitUpsideDown:
				ChangeOrientation(OrientationType.Portrait);
				break;
		}
    }
}
