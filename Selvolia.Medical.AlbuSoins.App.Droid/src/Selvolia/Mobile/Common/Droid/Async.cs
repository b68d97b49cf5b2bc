using System;
using System.Threading.Tasks;

namespace Selvolia.Mobile.Common.Droid
{
    /// <summary>
    /// Work off the UI thread, then its follow-up on the UI thread.
    /// </summary>
    public class Async
    {
        private readonly Action background;
        private readonly Action ui;

        public Async(Action _background, Action _ui)
        {
            background = _background;
            ui = _ui;
        }

        public async void Execute()
        {
            await Task.Run(background);
            ui();
        }
    }
}
