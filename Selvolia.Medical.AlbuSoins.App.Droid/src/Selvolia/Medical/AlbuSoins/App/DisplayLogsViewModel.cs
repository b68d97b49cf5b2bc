/*
 * Lists the stored errors and lets the user open one or delete one or all of them. The constructor
 * builds the bound list, whose item click stores the log in SelectedLog and then starts the detail
 * screen, which copies it in its initiator. Load then fills the list from the database, newest
 * first. Each delete removes the row from both the database and the list. Each change to the list
 * or to Loading also raises ShowEmptyPlaceHolder, because that value is computed and is not
 * notified on its own.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using ReactiveUI;
using Selvolia.Mobile.Common.Core;

namespace Selvolia.Medical.AlbuSoins.App
{
    /// <summary>
    /// The errors the app kept (newest first): see one, delete one or all.
    /// </summary>
    public class DisplayLogsViewModel : ViewModel
    {
        /// <summary>
        /// Starts true, so the progress bar shows and the empty placeholder stays hidden until the
        /// first load ends.
        /// </summary>
        private bool loading = true;

        public DisplayLogsViewModel()
        {
            Logs = Factory.Binder.BuildReactiveList<DisplayLogsItem>(null, item =>
            {
                // Set before navigating, because the detail screen's initiator reads it when that
                // screen starts.
                SelectedLog = item.ErrorLog;
                Factory.Navigator.StartView(eViewKind.DisplayLog);
            });
            Load();
        }

        public override string ScreenTitle
        {
            get
            {
                return "Journal des erreurs";
            }
        }

        [ListBinding(UIComponentName = "rvErrorLogs")]
        public AppReactiveList<DisplayLogsItem> Logs { get; }

        /// <summary>
        /// The log opened, handed to its screen.
        /// </summary>
        public ErrorLog SelectedLog { get; private set; }

        [OWPropertyBinding(UIComponentName = "pbLoading", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool Loading
        {
            get
            {
                return loading;
            }
            private set
            {
                this.RaiseAndSetIfChanged(ref loading, value);
            }
        }

        [OWPropertyBinding(UIComponentName = "vEmptyPlaceHolder", PropertyNameLogic = ePropertyNameLogic.Visible)]
        public bool ShowEmptyPlaceHolder
        {
            get
            {
                // Hidden while loading, so a list that is still empty is not shown as having no
                // errors. For example, Loading false with 0 logs shows the placeholder.
                return !Loading && Logs.Count == 0;
            }
        }

        [CommandBinding(UIComponentName = "btDeleteAll")]
        public ICommand DeleteAllCommand
        {
            get
            {
                return BuildCommand(() => Factory.UIHelper.ShowConfirmDeleteDialog("toutes les erreurs", () =>
                {
                    // The rows go from the database first, then from the list, and only then is
                    // the placeholder re-evaluated.
                    Factory.DatabaseManager.DeleteAll<ErrorLog>();
                    Logs.Clear();
                    this.RaisePropertyChanged(nameof(ShowEmptyPlaceHolder));
                }, null, null));
            }
        }

        public void OnDeleteItem(DisplayLogsItem _item)
        {
            Factory.UIHelper.ShowConfirmDeleteDialog("cette erreur", () =>
            {
                Factory.DatabaseManager.Delete(_item.ErrorLog);
                Logs.Remove(_item);
                this.RaisePropertyChanged(nameof(ShowEmptyPlaceHolder));
            }, null, null);
        }

        private async void Load()
        {
            // The query and the sort run inside Task.Run, so reading the table does not hold the
            // screen. Sorting by ErrorDt descending puts the newest error at the top.
            List<ErrorLog> logs = await Task.Run(() => Factory.DatabaseManager.Table<ErrorLog>().OrderByDescending(l => l.ErrorDt).ToList());
            Logs.AddRange(logs.Select(l => new DisplayLogsItem(l)));
            Loading = false;
            // Raised after Loading changes, since ShowEmptyPlaceHolder depends on both Loading and
            // Logs.Count.
            this.RaisePropertyChanged(nameof(ShowEmptyPlaceHolder));
        }
    }

    /// <summary>
    /// A row of the errors list: an error the app kept.
    /// </summary>
    public class DisplayLogsItem
    {
        public DisplayLogsItem(ErrorLog _errorLog)
        {
            ErrorLog = _errorLog;
        }

        public ErrorLog ErrorLog { get; }
    }
}
