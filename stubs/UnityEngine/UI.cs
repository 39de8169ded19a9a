// Stand-in for Unity's UI, not Unity itself: a change that a player would see prints a line.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        string shown = "";

        public string text
        {
            get { return shown; }
            set
            {
                if (value != shown)
                    Host.Say("text: " + gameObject.name + " = " + value);
                shown = value;
            }
        }
    }

    public class Image : Behaviour
    {
        Sprite shown;

        public Sprite sprite
        {
            get { return shown; }
            set
            {
                // Setting a null sprite throws here on value.name, unlike Unity, which accepts
                // null.
                if (value != shown)
                    Host.Say("sprite: " + gameObject.name + " = " + value.name);
                shown = value;
            }
        }
    }

    public class Button : Behaviour
    {
        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }
}
