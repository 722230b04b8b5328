/*
 * Passes a day's date to drawing handlers, which can fill in custom text, a text colour, and up to
 * three icon characters, each with its own visibility mode. The date is fixed at construction.
 * Every other property has a public setter so a handler can change it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
namespace CustomCalendarControls
{
	public class DrawDayEventArgs : EventArgs
	{
		/// <summary>
		/// Sets when each icon is shown. The constructor starts all three icons at Never, so an
		/// icon stays hidden unless a handler changes its mode.
		/// </summary>
		public enum ShowIcons
		{
			Never,
			Over,
			OverandSelected,
			Always
		}
		private DateTime _Date;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string _UserText;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Color _UserTextColor;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private char _Icon1Char;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private char _Icon2Char;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private char _Icon3Char;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ShowIcons _ShowIcon1;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ShowIcons _ShowIcon2;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ShowIcons _ShowIcon3;
		public DateTime Date
		{
			get
			{
				return _Date;
			}
			// The setter is private, so handlers cannot move the event to another date.
			private set
			{
				_Date = value;
			}
		}
		public string UserText
		{
			get
			{
				return _UserText;
			}
			set
			{
				_UserText = value;
			}
		}
		public Color UserTextColor
		{
			get
			{
				return _UserTextColor;
			}
			set
			{
				_UserTextColor = value;
			}
		}
		public char Icon1Char
		{
			get
			{
				return _Icon1Char;
			}
			set
			{
				_Icon1Char = value;
			}
		}
		public char Icon2Char
		{
			get
			{
				return _Icon2Char;
			}
			set
			{
				_Icon2Char = value;
			}
		}
		public char Icon3Char
		{
			get
			{
				return _Icon3Char;
			}
			set
			{
				_Icon3Char = value;
			}
		}
		public ShowIcons ShowIcon1
		{
			get
			{
				return _ShowIcon1;
			}
			set
			{
				_ShowIcon1 = value;
			}
		}
		public ShowIcons ShowIcon2
		{
			get
			{
				return _ShowIcon2;
			}
			set
			{
				_ShowIcon2 = value;
			}
		}
		public ShowIcons ShowIcon3
		{
			get
			{
				return _ShowIcon3;
			}
			set
			{
				_ShowIcon3 = value;
			}
		}
		/// <summary>
		/// Only the date is required. Until a handler sets them, UserText stays null, UserTextColor
		/// stays the default Color, and the icon characters stay '\0'.
		/// </summary>
		public DrawDayEventArgs(DateTime date)
		{
			Date = date;
			ShowIcon1 = ShowIcons.Never;
			ShowIcon2 = ShowIcons.Never;
			ShowIcon3 = ShowIcons.Never;
		}
	}
}
