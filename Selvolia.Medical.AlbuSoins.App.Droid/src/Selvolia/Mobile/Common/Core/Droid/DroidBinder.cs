/*
 * Connects a view model to a screen by reflection. Each binding attribute on a public instance
 * property, unless marked for iOS, is matched to the view's public field named by UIComponentName
 * when that field holds a View. The per-attribute Bind chooses by attribute kind. Commands hook
 * clicks or swipe refreshes, and lists get an adapter found by reflection. Images show a drawable
 * or a file, specific bindings drive a swipe container, and the rest copy the value to the view.
 * All subscriptions go into one disposable that unbinds everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reflection;
using System.Windows.Input;
using Android.App;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Com.Nostra13.Universalimageloader.Core;

namespace Selvolia.Mobile.Common.Core.Droid
{
    /// <summary>
    /// Binds the view model's properties that carry binding attributes (for Android or every
    /// platform) to the screen's public view field named UIComponentName.
    /// </summary>
    public class DroidBinder : Binder
    {
        public IDisposable Bind(object _view, object _viewModel, Activity _activity)
        {
            var bindings = new CompositeDisposable();
            foreach (PropertyInfo property in _viewModel.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                foreach (BindingAttributeBase binding in property.GetCustomAttributes<BindingAttributeBase>(true))
                {
                    // A field that is missing, null or not a View is skipped; a null
                    // UIComponentName looks up an empty name, which no field has.
                    if (binding.Platform != eBindingPlatform.Ios && _view.GetType().GetField(binding.UIComponentName ?? "")?.GetValue(_view) is View view)
                    {
                        bindings.Add(Bind(binding, property, view, _viewModel, _activity));
                    }
                }
            }
            // Disposing the result detaches every handler and subscription added below.
            return bindings;
        }

        private static IDisposable Bind(BindingAttributeBase _binding, PropertyInfo _property, View _view, object _viewModel, Activity _activity)
        {
            switch (_binding)
            {
                case CommandBindingAttribute command:
                    // The property is read on each tap rather than once, so a command replaced
                    // later on the view model is the one run; a null command, or one whose
                    // CanExecute(null) is false, does nothing.
                    EventHandler run = (sender, e) =>
                    {
                        var cmd = _property.GetValue(_viewModel) as ICommand;
                        if (cmd != null && cmd.CanExecute(null))
                        {
                            cmd.Execute(null);
                        }
                    };
                    // Refreshed commands require the view to be a SwipeRefreshLayout; every other
                    // command type is wired to Click.
                    if (command.Type == eEventType.Refreshed)
                    {
                        var swipe = (SwipeRefreshLayout)_view;
                        swipe.Refresh += run;
                        return Disposable.Create(() => swipe.Refresh -= run);
                    }
                    _view.Click += run;
                    return Disposable.Create(() => _view.Click -= run);
                case ListBindingAttribute _:
                    // Assigning a new disposable to a SerialDisposable disposes the previous one,
                    // so when the property gets a new list, the old list's change stream stops
                    // redrawing this view.
                    var list = new SerialDisposable();
                    return new CompositeDisposable(list, WhenChanged(_viewModel, _property, _activity,
                        () => list.Disposable = ShowList((RecyclerView)_view, _property.GetValue(_viewModel) as IList, _viewModel, _activity)));
                case ImageBindingAttribute _:
                    return WhenChanged(_viewModel, _property, _activity, () => ShowImage((ImageView)_view, _property.GetValue(_viewModel) as string));
                case SpecificBindingAttribute specific:
                    return WhenChanged(_viewModel, _property, _activity, () =>
                    {
                        // true.Equals holds only for a boxed true, so null, false or a non-bool
                        // value all count as false.
                        bool value = true.Equals(_property.GetValue(_viewModel));
                        if (specific.SpecificBinding == eSpecificBinding.SwipeContainerRefreshing)
                        {
                            ((SwipeRefreshLayout)_view).Refreshing = value;
                        }
                        else if (specific.SpecificBinding == eSpecificBinding.SwipeContainerEnabled)
                        {
                            // A disabled swipe container does not respond to the pull-to-refresh
                            // gesture.
                            _view.Enabled = value;
                        }
                    });
            }
            // Any attribute reaching this point must be a one-way or a two-way property binding;
            // the one-way attribute is tried first.
            var logic = (_binding as OWPropertyBindingAttribute)?.PropertyNameLogic ?? ((TWPropertyBindingAttribute)_binding).PropertyNameLogic;
            IDisposable toView = WhenChanged(_viewModel, _property, _activity, () => SetValue(_view, logic, _property.GetValue(_viewModel)));
            // Only two-way bindings with Default logic listen back to the view; Visible and
            // Enabled logic stay view-model-to-view only.
            if (!(_binding is TWPropertyBindingAttribute) || logic != ePropertyNameLogic.Default)
            {
                return toView;
            }
            // A CompoundButton writes its checked state back; any other view must be a TextView,
            // whose text is written back on each change.
            if (_view is CompoundButton check)
            {
                EventHandler<CompoundButton.CheckedChangeEventArgs> changed = (sender, e) => _property.SetValue(_viewModel, e.IsChecked);
                check.CheckedChange += changed;
                return new CompositeDisposable(toView, Disposable.Create(() => check.CheckedChange -= changed));
            }
            var text = (TextView)_view;
            // The whole current text, as a string, is written to the property on every change,
            // including changes made by SetValue itself.
            EventHandler<Android.Text.TextChangedEventArgs> typed = (sender, e) => _property.SetValue(_viewModel, text.Text);
            text.TextChanged += typed;
            return new CompositeDisposable(toView, Disposable.Create(() => text.TextChanged -= typed));
        }

        /// <summary>
        /// Applies the value now and, on the UI thread, each time the property changes.
        /// </summary>
        private static IDisposable WhenChanged(object _viewModel, PropertyInfo _property, Activity _activity, Action _apply)
        {
            // Applied once at bind time, so the view starts with the current value even when the
            // view model raises no change notifications.
            _apply();
            if (!(_viewModel is INotifyPropertyChanged source))
            {
                return Disposable.Empty;
            }
            PropertyChangedEventHandler handler = (sender, e) =>
            {
                // A null or empty PropertyName means every property changed, so it applies too.
                if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == _property.Name)
                {
                    // Posted to the UI thread because the change event may be raised on another
                    // thread.
                    _activity.RunOnUiThread(_apply);
                }
            };
            source.PropertyChanged += handler;
            return Disposable.Create(() => source.PropertyChanged -= handler);
        }

        private static void SetValue(View _view, ePropertyNameLogic _logic, object _value)
        {
            if (_logic == ePropertyNameLogic.Visible)
            {
                // Only true shows the view; false or null hides it with Gone, so it takes no room.
                _view.Visibility = true.Equals(_value) ? ViewStates.Visible : ViewStates.Gone;
            }
            else if (_logic == ePropertyNameLogic.Enabled)
            {
                _view.Enabled = true.Equals(_value);
            }
            else if (_view is CompoundButton check)
            {
                check.Checked = true.Equals(_value);
            }
            else if (_view is TextView text)
            {
                // Only a different text is set, so typing does not come back to the field.
                if (text.Text != (_value?.ToString() ?? ""))
                {
                    text.Text = _value?.ToString() ?? "";
                }
            }
            else if (_view is ImageView image)
            {
                ShowImage(image, _value as string);
            }
        }

        /// <summary>
        /// A drawable's name shows that drawable; anything else is a file path or an url.
        /// </summary>
        private static void ShowImage(ImageView _view, string _source)
        {
            int drawable = string.IsNullOrEmpty(_source) ? 0 : _view.Resources.GetIdentifier(_source, "drawable", null);
            if (drawable != 0 || string.IsNullOrEmpty(_source))
            {
                _view.SetImageResourceSafe(drawable);
                return;
            }
            ImageLoader.Instance.DisplayImage(_source.Contains("://") ? _source : "file://" + _source, _view, new DisplayImageOptions.Builder().CacheOnDisk(true).Build());
        }

        /// <summary>
        /// Shows the list through its adapter and redraws it on each change of the list.
        /// </summary>
        private static IDisposable ShowList(RecyclerView _view, IList _items, object _viewModel, Activity _activity)
        {
            // A layout manager set by the layout or an earlier call is kept; a vertical
            // LinearLayoutManager is added only when there is none.
            if (_view.GetLayoutManager() == null)
            {
                _view.SetLayoutManager(new LinearLayoutManager(_activity));
            }
            // A null list removes the adapter from the view.
            RecyclerView.Adapter adapter = _items == null ? null : CreateAdapter(_items, _viewModel, _activity);
            _view.SetAdapter(adapter);
            // Only a list with a public Changed property of type IObservable of
            // NotifyCollectionChangedEventArgs, found by reflection, is followed; any other list
            // is shown once as it stands.
            var changed = _items?.GetType().GetProperty("Changed")?.GetValue(_items) as IObservable<NotifyCollectionChangedEventArgs>;
            // Whenever changed is non-null the list is non-null too, so adapter exists; each
            // change redraws every row.
            return changed == null ? Disposable.Empty : changed.Subscribe(e => _activity.RunOnUiThread(adapter.NotifyDataSetChanged));
        }

        /// <summary>
        /// The app's BaseRecyclerViewAdapter whose item type takes the list's items and whose view
        /// model type takes this view model, the closest types first; rows of text without one.
        /// </summary>
        private static RecyclerView.Adapter CreateAdapter(IList _items, object _viewModel, Activity _activity)
        {
            // The item type comes from the first IList<T> the list implements, so a list of
            // ReportItem yields ReportItem; a non-generic list falls back to object.
            Type itemType = _items.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IList<>))?.GetGenericArguments()[0] ?? typeof(object);
            // Candidates come from the activity's and the view model's assemblies, searched once
            // when both are the same. A candidate qualifies when its item type accepts the list's
            // items and its view model type accepts this view model. The candidate nearest to the
            // item type wins, then the one nearest to the view model type.
            Type adapterType = new[] { _activity.GetType().Assembly, _viewModel.GetType().Assembly }.Distinct()
                .SelectMany(a => a.GetTypes())
                .Select(t => (Type: t, Args: AdapterArguments(t)))
                .Where(c => c.Args != null && c.Args[0].IsAssignableFrom(itemType) && c.Args[1].IsInstanceOfType(_viewModel))
                .OrderBy(c => Distance(itemType, c.Args[0])).ThenBy(c => Distance(_viewModel.GetType(), c.Args[1]))
                .Select(c => c.Type).FirstOrDefault();
            // The adapter is built with its (LayoutInflater, IList, view model) constructor; when
            // no candidate qualifies, each item is shown as a line of text.
            return adapterType == null ? new TextRowAdapter(_items) : (RecyclerView.Adapter)Activator.CreateInstance(adapterType, _activity.LayoutInflater, _items, _viewModel);
        }

        private static Type[] AdapterArguments(Type _type)
        {
            // Abstract types are skipped, so only adapters that can be created are returned. The
            // walk starts at the base type and climbs until it meets a closed
            // BaseRecyclerViewAdapter, whose item and view model types it returns.
            for (Type t = _type.IsAbstract ? null : _type.BaseType; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(BaseRecyclerViewAdapter<,>))
                {
                    return t.GetGenericArguments();
                }
            }
            return null;
        }

        /// <summary>
        /// Counts steps up the base chain from _from to _to, and unrelated types give int.MaxValue,
        /// which sorts last. For example, with B deriving from A and A implementing I, Distance(B,
        /// A) is 1 and Distance(B, I) is 1. At that step A is reached, and A's base no longer
        /// implements I.
        /// </summary>
        private static int Distance(Type _from, Type _to)
        {
            int distance = 0;
            for (Type t = _from; t != null; t = t.BaseType, distance++)
            {
                // An interface counts from the class that implements it first.
                if (t == _to || _to.IsInterface && _to.IsAssignableFrom(t) && (t.BaseType == null || !_to.IsAssignableFrom(t.BaseType)))
                {
                    return distance;
                }
            }
            return int.MaxValue;
        }

        /// <summary>
        /// One line of text per item (its ToString), as Android's simple list item.
        /// </summary>
        private sealed class TextRowAdapter : RecyclerView.Adapter
        {
            private readonly IList items;

            public TextRowAdapter(IList _items)
            {
                items = _items;
            }

            public override int ItemCount
            {
                get
                {
                    return items.Count;
                }
            }

            public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup _parent, int _viewType)
            {
                // Taps reach the list's click action as in the app's adapters, when the list
                // supports it.
                return new ClickableViewHolder(new TextView(_parent.Context), position => (items as IAppReactiveList)?.OnItemClicked(position));
            }

            public override void OnBindViewHolder(RecyclerView.ViewHolder _holder, int _position)
            {
                ((TextView)_holder.ItemView).Text = items[_position]?.ToString();
            }
        }
    }
}
