using System;
using System.Windows.Input;
using I18NPortable;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// What the export does, shown before the first export; going on leads to the period.
    /// </summary>
    public class ExportTimelineInfoViewModel : ViewModel
    {
        private ICommand continueCommand;

        public ExportTimelineInfoViewModel()
        {
            AddInitiator<TimelineViewModel>(vm => PatientId = vm.PatientId);
        }

        public override string ScreenTitle
        {
            get
            {
                return "exportTimeline".Translate();
            }
        }

        public Guid PatientId { get; private set; }

        [OWPropertyBinding(UIComponentName = "tvwExportInfo")]
        public string Info
        {
            get
            {
                return "exportTimelineInfo".Translate(GlobalConsts.SoftwareName);
            }
        }

        /// <summary>
        /// Not shown again; this screen gives way to the period's.
        /// </summary>
        [CommandBinding(UIComponentName = "btContinue")]
        public ICommand ContinueCommand
        {
            get
            {
                return continueCommand ?? (continueCommand = BuildCommand(() =>
                {
                    SettingsHelper.ExportPromShowed = true;
                    Factory.Navigator.StartView(eViewKind.ExportTimelineDate);
                    Factory.Navigator.CloseView(this);
                }));
            }
        }
    }
}
