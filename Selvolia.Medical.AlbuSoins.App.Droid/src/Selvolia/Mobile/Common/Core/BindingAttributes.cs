using System;

namespace Selvolia.Mobile.Common.Core
{
    /// <summary>
    /// The platform a binding is for; All binds on every platform.
    /// </summary>
    public enum eBindingPlatform
    {
        All,
        Android,
        Ios
    }

    /// <summary>
    /// Which property of the view the value goes to: its value (text, checked...) by default.
    /// </summary>
    public enum ePropertyNameLogic
    {
        Default,
        Visible,
        Enabled
    }

    /// <summary>
    /// ValueDetermined: the value says the source (a file path, a url or a drawable name).
    /// </summary>
    public enum eImageSourceType
    {
        ValueDetermined
    }

    /// <summary>
    /// The direction of an image binding: OneWay, view model to view.
    /// </summary>
    public enum eBindingWay
    {
        OneWay
    }

    /// <summary>
    /// The view event that runs a command.
    /// </summary>
    public enum eEventType
    {
        Click,
        Refreshed
    }

    /// <summary>
    /// What a specific binding drives: a network activity indicator or a swipe container's state.
    /// </summary>
    public enum eSpecificBinding
    {
        NetworkActivityIndicator,
        SwipeContainerRefreshing,
        SwipeContainerEnabled
    }

    /// <summary>
    /// Binds a view model property to the screen's public view field named UIComponentName.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public abstract class BindingAttributeBase : Attribute
    {
        public string UIComponentName { get; set; }
        public eBindingPlatform Platform { get; set; }
    }

    /// <summary>
    /// View model to view.
    /// </summary>
    public class OWPropertyBindingAttribute : BindingAttributeBase
    {
        public ePropertyNameLogic PropertyNameLogic { get; set; }
    }

    /// <summary>
    /// View model to view and back.
    /// </summary>
    public class TWPropertyBindingAttribute : BindingAttributeBase
    {
        public ePropertyNameLogic PropertyNameLogic { get; set; }
    }

    /// <summary>
    /// An ICommand run by the view's event (a click unless Type says otherwise).
    /// </summary>
    public class CommandBindingAttribute : BindingAttributeBase
    {
        public eEventType Type { get; set; }
    }

    /// <summary>
    /// An AppReactiveList shown by the list view.
    /// </summary>
    public class ListBindingAttribute : BindingAttributeBase
    {
    }

    /// <summary>
    /// An image path shown by the image view; Target names the display size.
    /// </summary>
    public class ImageBindingAttribute : BindingAttributeBase
    {
        public eImageSourceType Type { get; set; }
        public eBindingWay Way { get; set; }
        public string Target { get; set; }
    }

    /// <summary>
    /// A platform-specific binding, on one or two views.
    /// </summary>
    public class SpecificBindingAttribute : BindingAttributeBase
    {
        public eSpecificBinding SpecificBinding { get; set; }
        public string UIComponentName2 { get; set; }
    }
}
