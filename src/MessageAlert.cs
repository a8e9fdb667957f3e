/*
 * Plain data record for one on-screen alert: text, color, location and display timing counters.
 */
using Microsoft.Xna.Framework;


namespace Old_Space
{
    public class MessageAlert
    {
        public string MessageText;
        public Color MessageColor;
        public int MessageShowTime;
        public int SecondsShown;
        public Vector2 MessageLocation;
    }
}
