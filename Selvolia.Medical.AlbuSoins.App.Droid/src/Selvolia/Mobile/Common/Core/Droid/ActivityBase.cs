using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reactive.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Views;
using ReactiveUI;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// What the navigator and the UI helper ask of the screen in front.
    /// </summary>
    internal interface IBoundView
    {
        object BoundViewModel { get; }
        void SetScreenTitle(string _title);
    }

    /// <summary>
    /// A screen: inflates its layout, finds its views, creates its view model (initialised by the
    /// screen that started it), then binds the view model to its public view fields.
    /// </summary>
    public abstract class ActivityBase<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey> : FragmentActivity, IView<TFactory, TViewKind, TDb, TLog, TKey>, IAppCompatCallback, IBoundView
        where TView : ActivityBase<TView, TViewModel, TFactory, TViewKind, TDb, TLog, TKey>
        where TViewModel : class, new()
        where TFactory : Factory<TFactory, TViewKind, TDb, TLog, TKey>
    {
        private readonly List<IDisposable> bindings = new List<IDisposable>();
        private bool backPressed;

        protected abstract int LayoutRessourceId { get; }

        protected virtual int ToolbarId
        {
            get
            {
                return 0;
            }
        }

        protected virtual int SyncProgressBarId
        {
            get
            {
                return 0;
            }
        }

        protected abstract TFactory Factory { get; }

        /// <summary>
        /// A root screen shows no back arrow.
        /// </summary>
        public abstract bool IsRoot { get; }

        public TViewModel ViewModel { get; private set; }

        public Toolbar Toolbar { get; private set; }

        public AppCompatDelegate AppCompat { get; private set; }

        object IBoundView.BoundViewModel
        {
            get
            {
                return ViewModel;
            }
        }

        protected override void OnCreate(Bundle _bundle)
        {
            base.OnCreate(_bundle);
            (Factory.Navigator as DroidNavigator<TViewKind>)?.SetCurrent(this);
            AppCompat = AppCompatDelegate.Create(this, this);
            SetContentView(LayoutRessourceId);
            FindActivityViews();
            Toolbar = ToolbarId == 0 ? null : FindViewById<Toolbar>(ToolbarId);
            if (Toolbar != null)
            {
                AppCompat.SetSupportActionBar(Toolbar);
            }
            SetBackArrow();
            SetTitleMargin();
            ViewModel = new TViewModel();
            Factory.Navigator.InitViewModel(ViewModel);
            SetScreenTitle((ViewModel as ViewModel<TFactory, TViewKind, TDb, TLog, TKey>)?.ScreenTitle ?? Title);
            OnViewModelInstanciated(_bundle);
            bindings.Add(((DroidBinder)Factory.Binder).Bind(this, ViewModel, this));
        }

        /// <summary>
        /// Looks the layout's views up into the screen's public fields, before binding.
        /// </summary>
        protected virtual void FindActivityViews()
        {
        }

        /// <summary>
        /// The view model exists and got its caller's data; it is not bound yet.
        /// </summary>
        protected virtual void OnViewModelInstanciated(Bundle _bundle)
        {
        }

        protected virtual void SetBackArrow()
        {
            AppCompat.SupportActionBar.SetDisplayHomeAsUpEnabled(!IsRoot);
        }

        /// <summary>
        /// Leaves room between the back arrow and the title.
        /// </summary>
        protected virtual void SetTitleMargin()
        {
            Toolbar?.SetTitleMarginStart(IsRoot ? 0 : (int)(16 * Resources.DisplayMetrics.Density));
        }

        public void SetScreenTitle(string _title)
        {
            Title = _title;
            AppCompat.SupportActionBar.Title = _title;
        }

        /// <summary>
        /// Runs the action now and each time the view model property changes.
        /// </summary>
        protected void BuildBinding<TProp>(Expression<Func<TViewModel, TProp>> _property, Action _action)
        {
            BuildBinding(_property, value => _action());
        }

        /// <summary>
        /// Gives the property's value now and on each change, on the UI thread; values the filter
        /// refuses are skipped.
        /// </summary>
        protected void BuildBinding<TProp>(Expression<Func<TViewModel, TProp>> _property, Action<TProp> _action, Func<TProp, bool> _filter = null)
        {
            bindings.Add(ViewModel.WhenAnyValue(_property).Where(v => _filter == null || _filter(v)).Subscribe(v => RunOnUiThread(() => _action(v))));
        }

        protected override void OnResume()
        {
            base.OnResume();
            (Factory.Navigator as DroidNavigator<TViewKind>)?.SetCurrent(this);
            Factory.Navigator.ViewResumed(ViewModel);
        }

        public override bool OnOptionsItemSelected(IMenuItem _item)
        {
            if (_item.ItemId == Android.Resource.Id.Home)
            {
                OnBackPressed();
                return true;
            }
            return base.OnOptionsItemSelected(_item);
        }

        /// <summary>
        /// Back leaves the screen without a result.
        /// </summary>
        public override void OnBackPressed()
        {
            backPressed = true;
            base.OnBackPressed();
        }

        /// <summary>
        /// Closing from code hands the view model to the screen below as a result.
        /// </summary>
        public override void Finish()
        {
            if (!IsFinishing)
            {
                Factory.Navigator.ViewFinished(ViewModel, !backPressed);
            }
            base.Finish();
        }

        protected override void OnDestroy()
        {
            bindings.ForEach(b => b.Dispose());
            bindings.Clear();
            base.OnDestroy();
        }
    }
}
