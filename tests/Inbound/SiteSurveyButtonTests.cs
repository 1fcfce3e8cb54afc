using System;
using System.Drawing;
using CustomControls;
using Xunit;

namespace Tests.Inbound
{
    public class SiteSurveyButtonTests
    {
        private class ClickableButton : SiteSurveyButton
        {
            public void Press()
            {
                OnClick(EventArgs.Empty);
            }
        }

        [Fact]
        public void DisabledStateShowsItsColourAndDropsClicks()
        {
            // Press calls the protected OnClick directly, so the click reaches the button's own
            // handling whether or not it is enabled; only that handling can drop it.
            using (var button = new ClickableButton
            {
                BackColorCustomEnabled = Color.Blue, BackColorCustomDisabled = Color.Gray,
                TextCustomEnabled = "ON", TextCustomDisabled = "OFF", ChangeTextCustomEnabledChanged = true
            })
            {
                int clicks = 0;
                button.Click += (s, e) => clicks++;

                // With ChangeTextCustomEnabledChanged set, the text follows the custom state as
                // well as the colour.
                button.CustomStateEnabled = false;
                button.Press();
                Assert.Equal(0, clicks);
                Assert.Equal(Color.Gray, button.BackColor);
                Assert.Equal("OFF", button.Text);

                button.CustomStateEnabled = true;
                button.Press();
                Assert.Equal(1, clicks);
                Assert.Equal(Color.Blue, button.BackColor);
                Assert.Equal("ON", button.Text);
            }
        }
    }
}
