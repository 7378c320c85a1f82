/*
 * A plain holder for an image source string and a text. It raises no change notifications, so
 * bound views won't see later edits.
 */
namespace Solar.Standalone.UI
{
    public class RadioButtonContent
    {
        string imageSource;
        string text;

        public RadioButtonContent()
        {
        }

        public string ImageSource
        {
            get { return imageSource; }
            set { imageSource = value; }
        }
        public string Text
        {
            get { return text; }
            set { text = value; }
        }
    }
}
