/*
 * Holds the data for a mouse event on one calendar day cell: the date, the day object and which
 * part of the cell was hit. Only the constructor sets these values.
 */
using System;
namespace CustomCalendarControls
{
	public class DayMouseEventArgs : EventArgs
	{
		/// <summary>
		/// Marks the part of a day cell under the mouse: the day itself, the user text, or one of
		/// three icons.
		/// </summary>
		public enum Daypart
		{
			Day,
			UserText,
			Icon1,
			Icon2,
			Icon3
		}
		private DateTime _Date;
		private EngHebMonthCalendarDay _EngHebDay;
		private Daypart _part;
		public DateTime Date
		{
			get
			{
				return _Date;
			}
			private set
			{
				_Date = value;
			}
		}
		public EngHebMonthCalendarDay EngHebDay
		{
			get
			{
				return _EngHebDay;
			}
			private set
			{
				_EngHebDay = value;
			}
		}
		public Daypart Part
		{
			get
			{
				return _part;
			}
			private set
			{
				_part = value;
			}
		}
		public DayMouseEventArgs(DateTime date, EngHebMonthCalendarDay EngHebDay, Daypart Part)
		{
			Date = date;
			this.Part = Part;
			this.EngHebDay = EngHebDay;
		}
	}
}
