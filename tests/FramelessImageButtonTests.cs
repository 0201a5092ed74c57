/*
 * Checks that a FramelessImageButton, once on a shown form, uses the flat style with a border
 * width of 0 and a border colour whose alpha is 0, so no frame is drawn.
 */
using System.Windows.Forms;
using Xunit;

namespace com.mivenia.framework.common.ui.Tests
{
    using Assert = Xunit.Assert;

    [Collection("Forms")]
    public class FramelessImageButtonTests
    {
        [Fact]
        public void CreatedButtonShowsOnlyItsImage()
        {
            using (var form = new Form())
            {
                var button = new FramelessImageButton();
                form.Controls.Add(button);
                form.Show();
                Assert.Equal(FlatStyle.Flat, button.FlatStyle);
                Assert.Equal(0, button.FlatAppearance.BorderSize);
                Assert.Equal(0, button.FlatAppearance.BorderColor.A);
            }
        }
    }
}
