/*
 * Makes the button flat at creation, with zero border width and a fully transparent border colour.
 */
using System.Windows.Forms;
using System.Drawing;

namespace com.mivenia.framework.common.ui
{
    public class FramelessImageButton : Button
    {
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            FlatAppearance.BorderColor = Color.FromArgb(0, 0xFF, 0xFF, 0xFF);
        }
    }
}
