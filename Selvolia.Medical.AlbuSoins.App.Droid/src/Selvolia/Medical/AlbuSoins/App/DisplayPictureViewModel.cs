/*
 * Shows a timeline photo entry full size. Opened from the timeline, it loads the selected entry's
 * file, joins its description and keywords into one caption, and offers an edit action only to the
 * entry's author. After an edit, OnReload reads the same entry again by its stored EventId, and
 * OnResult passes the edited result on down to the timeline.
 */
using System;
using System.Linq;
using ReactiveUI;
using Selvolia.Medical.AlbuSoinsV2.Objects;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// A timeline's photo full size with its description and keywords; its author may edit it.
    /// </summary>
    public class DisplayPictureViewModel : ViewModel, IDisplayPictureViewModel
    {
        private string picturePath, pictureComments;

        public DisplayPictureViewModel()
        {
            AddInitiator<TimelineViewModel>(vm =>
            {
                FromTimeline = true;
                // The timeline must have set SelectedEventId before this screen opens; reading
                // Value on a null id throws.
                Load(vm.SelectedEventId.Value);
            });
        }

        public Guid EventId { get; private set; }

        public bool FromTimeline { get; private set; }

        public override string ScreenTitle
        {
            get
            {
                return "Photo";
            }
        }

        public string PicturePath
        {
            get
            {
                return picturePath;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref picturePath, value);
            }
        }

        public string PictureComments
        {
            get
            {
                return pictureComments;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref pictureComments, value);
            }
        }

        /// <summary>
        /// Edits the photo; null (no edit button) for someone else's.
        /// </summary>
        public Action RightBarButtonItemAction { get; private set; }

        private void Load(Guid _eventId)
        {
            var evenement = Factory.DatabaseManager.Find<Evenement>(_eventId);
            EventId = _eventId;
            PicturePath = evenement.Fichier;
            // Empty parts are dropped, so a photo with only keywords gets the "Mots-clés : ..."
            // line alone, and one with neither gets an empty caption.
            PictureComments = string.Join("\n", new[] { evenement.Description, string.IsNullOrEmpty(evenement.Tags) ? null : "Mots-clés : " + evenement.Tags }.Where(t => !string.IsNullOrEmpty(t)));
            // The author is compared with the user id kept in settings. The cast gives the
            // conditional a type, since a lambda alone has none.
            RightBarButtonItemAction = evenement.AuteurId == SettingsHelper.UserId ? () => Factory.Navigator.StartView(eViewKind.AddPhoto) : (Action)null;
        }

        /// <summary>
        /// The edited photo goes on down to the timeline.
        /// </summary>
        public override void OnResult(object _vm)
        {
            Factory.Navigator.HandResultDown(this, _vm);
        }

        /// <summary>
        /// Back from editing it.
        /// </summary>
        internal override void OnReload()
        {
            // EventId, kept from the first load, makes this read the same entry again and pick up
            // its edited file and caption.
            Load(EventId);
        }
    }
}
