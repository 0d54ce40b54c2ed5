/// <summary>
/// Holds fixed analytics event names as static read-only properties; names ending in ': ' expect a
/// value appended. SendEvent has an empty body, so calling it sends nothing.
/// </summary>
public class AnalyticsEvents
{
    public static string m_StartGame
    {
        get
        {
            return "Start Game";
        }
    }

    public static string m_LevelStars
    {
        get
        {
            return "Level - Stars: ";
        }
    }

    public static string m_RestartLevel
    {
        get
        {
            return "Restart Level: ";
        }
    }

    public static string m_PlayingOnLevel
    {
        get
        {
            return "Playing On Level: ";
        }
    }

    public static string m_ZoomUsed
    {
        get
        {
            return "Zoom Used";
        }
    }

    public static void SendEvent(string _eventName)
    {
    }
}
