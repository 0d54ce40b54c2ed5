public class AnalyticsEvents
{
    public static string m_StartGame
    {
        get
        {
            string _value = "Start Game";
            return _value;
        }
    }

    public static string m_LevelStars
    {
        get
        {
            string _value = "Level - Stars: ";
            return _value;
        }
    }

    public static string m_RestartLevel
    {
        get
        {
            string _value = "Restart Level: ";
            return _value;
        }
    }

    public static string m_PlayingOnLevel
    {
        get
        {
            string _value = "Playing On Level: ";
            return _value;
        }
    }

    public static string m_ZoomUsed
    {
        get
        {
            string _value = "Zoom Used";
            return _value;
        }
    }

    public static void SendEvent(string _eventName)
    {
    }
}
