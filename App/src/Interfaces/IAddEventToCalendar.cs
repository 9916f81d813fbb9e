/*
 * Platform hook that adds an event on the given date to the device calendar.
 */
using System;

namespace Interfaces
{
	public interface IAddEventToCalendar
	{
		void AddToCalendar(DateTime eventDate);
	}
}
