namespace Selvolia.Medical.Mobile.WebApi
{
    public enum eRtcDoneState { NotDone, Done, PartiallyDone }
}
