namespace Selvolia.Medical.Mobile.WebApi
{
    /// <summary>Whether the care of an RdvTreatmentCare was done, not done or partly done.</summary>
    public enum eRtcDoneState { NotDone, Done, PartiallyDone }
}
