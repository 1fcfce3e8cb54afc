using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls
{
    /// <summary>
    /// Flat button with its own enabled state. The control itself stays enabled; when
    /// CustomStateEnabled is false it shows BackColorCustomDisabled and ignores clicks, so the
    /// window's handlers only run for a button in the enabled state. The Change... flags also
    /// switch the mouse colours, the text colour and the text with the state.
    /// </summary>
    public class SiteSurveyButton : Button
    {
        private bool _customStateEnabled = true;
        private Color _backColorCustomEnabled;
        private Color _backColorCustomDisabled;
        private Color _mouseOverBackColorCustomEnabled;
        private Color _mouseDownBackColorCustomEnabled;
        private Color _foreGroundCustomEnabled;
        private Color _foreGroundCustomDisabled;
        private string _textCustomEnabled;
        private string _textCustomDisabled;
        private bool _changeColorCustomEnabledChanged;
        private bool _changeForeGroundTextColorEnabledChanged;
        private bool _changeTextCustomEnabledChanged;

        #region Properties
        /// <summary>
        /// The button's own enabled state. It may be set from any thread; the look follows on the
        /// UI thread.
        /// </summary>
        public bool CustomStateEnabled
        {
            get { return _customStateEnabled; }
            set { _customStateEnabled = value; UpdateLook(); }
        }

        public Color BackColorCustomEnabled
        {
            get { return _backColorCustomEnabled; }
            set { _backColorCustomEnabled = value; UpdateLook(); }
        }

        public Color BackColorCustomDisabled
        {
            get { return _backColorCustomDisabled; }
            set { _backColorCustomDisabled = value; UpdateLook(); }
        }

        public Color MouseOverBackColorCustomEnabled
        {
            get { return _mouseOverBackColorCustomEnabled; }
            set { _mouseOverBackColorCustomEnabled = value; UpdateLook(); }
        }

        public Color MouseDownBackColorCustomEnabled
        {
            get { return _mouseDownBackColorCustomEnabled; }
            set { _mouseDownBackColorCustomEnabled = value; UpdateLook(); }
        }

        public Color ForeGroundCustomEnabled
        {
            get { return _foreGroundCustomEnabled; }
            set { _foreGroundCustomEnabled = value; UpdateLook(); }
        }

        public Color ForeGroundCustomDisabled
        {
            get { return _foreGroundCustomDisabled; }
            set { _foreGroundCustomDisabled = value; UpdateLook(); }
        }

        public string TextCustomEnabled
        {
            get { return _textCustomEnabled; }
            set { _textCustomEnabled = value; UpdateLook(); }
        }

        public string TextCustomDisabled
        {
            get { return _textCustomDisabled; }
            set { _textCustomDisabled = value; UpdateLook(); }
        }

        /// <summary>
        /// When set, the enabled state uses the MouseOver/MouseDown custom colours.
        /// </summary>
        public bool ChangeColorCustomEnabledChanged
        {
            get { return _changeColorCustomEnabledChanged; }
            set { _changeColorCustomEnabledChanged = value; UpdateLook(); }
        }

        /// <summary>
        /// When set, ForeColor follows ForeGroundCustomEnabled/ForeGroundCustomDisabled.
        /// </summary>
        public bool ChangeForeGroundTextColorEnabledChanged
        {
            get { return _changeForeGroundTextColorEnabledChanged; }
            set { _changeForeGroundTextColorEnabledChanged = value; UpdateLook(); }
        }

        /// <summary>
        /// When set, Text follows TextCustomEnabled/TextCustomDisabled.
        /// </summary>
        public bool ChangeTextCustomEnabledChanged
        {
            get { return _changeTextCustomEnabledChanged; }
            set { _changeTextCustomEnabledChanged = value; UpdateLook(); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// A click in the disabled state is dropped before any Click handler runs.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!_customStateEnabled)
            {
                return;
            }
            base.OnClick(e);
        }

        private void UpdateLook()
        {
            if (InvokeRequired && IsHandleCreated)
            {
                BeginInvoke(new Action(UpdateLook));
                return;
            }

            bool enabled = _customStateEnabled;
            BackColor = enabled ? _backColorCustomEnabled : _backColorCustomDisabled;
            // Disabled, the mouse shows no feedback; enabled, the custom colours or the default.
            FlatAppearance.MouseOverBackColor = !enabled ? _backColorCustomDisabled
                : (_changeColorCustomEnabledChanged ? _mouseOverBackColorCustomEnabled : Color.Empty);
            FlatAppearance.MouseDownBackColor = !enabled ? _backColorCustomDisabled
                : (_changeColorCustomEnabledChanged ? _mouseDownBackColorCustomEnabled : Color.Empty);
            if (_changeForeGroundTextColorEnabledChanged)
            {
                ForeColor = enabled ? _foreGroundCustomEnabled : _foreGroundCustomDisabled;
            }
            if (_changeTextCustomEnabledChanged)
            {
                Text = enabled ? _textCustomEnabled : _textCustomDisabled;
            }
        }
        #endregion
    }
}
