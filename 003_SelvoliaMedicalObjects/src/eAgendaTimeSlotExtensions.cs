namespace Selvolia.Medical.Objects
{
	public static class eAgendaTimeSlotExtensions
	{
		/// <summary>
		/// The result is in minutes. The enum names do not follow numeric order, so the case order
		/// is not significant.
		/// </summary>
		public static byte ToMinutes(this eAgendaTimeSlot _this)
		{
			switch (_this)
			{
				case eAgendaTimeSlot.FifteenMinutes:
					return 15;
				case eAgendaTimeSlot.ThirtyMinutes:
					return 30;
				case eAgendaTimeSlot.TwentyMinutes:
					return 20;
				default:
					throw new InvalidEnumException<eAgendaTimeSlot>(_this);
			}
		}
	}
}
