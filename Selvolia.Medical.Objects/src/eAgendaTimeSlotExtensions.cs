namespace Selvolia.Medical.Objects
{
	public static class eAgendaTimeSlotExtensions
	{
		/// <summary>
		/// The result is in minutes. The enum is declared in increasing order (15, 20, 30); the
		/// cases below are not, which does not matter.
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
