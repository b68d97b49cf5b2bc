/*
 * A read-only text screen whose title and text are set by the screen that opens it.
 */
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A text to read, given by the calling screen.
    /// </summary>
    public class TextDisplayViewModel : ViewModel
    {
        private string title;

        public TextDisplayViewModel()
        {
            // This is the only initiator registered here. It copies the static conditions title
            // and text from LoginViewModel, so the text is available before the screen draws.
            AddInitiator<LoginViewModel>(vm =>
            {
                title = LoginViewModel.ConditionsTitle;
                DisplayedText = LoginViewModel.ConditionsText;
            });
        }

        public override string ScreenTitle
        {
            get
            {
                return title;
            }
        }

        [OWPropertyBinding(UIComponentName = "tvwDisplayedText")]
        public string DisplayedText { get; private set; }
    }
}
