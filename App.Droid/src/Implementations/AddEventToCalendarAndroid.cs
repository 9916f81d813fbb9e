using System;
using Android.Content;
using Android.Provider;
using Interfaces;
using Java.Util;
using Xamarin.Essentials;
using TimeZone = Java.Util.TimeZone;

namespace Implementations
{
    public class AddEventToCalendarAndroid : IAddEventToCalendar
    {
        //Italiano: Questo metodo aggiungerà l'evento "Compleanno" passato come parametro al calendario
        //Español: This method will add the "Birthday" event passed as parameter to the calendar
        //Français: Cette méthode ajoutera l'événement "Anniversaire" passé en paramètre au calendrier
        //English: This method will add the "Birthday" event passed as a parameter to the calendar
        public void AddToCalendar(DateTime eventDate)
        {
            // Drops any time of day so the event always starts at local midnight.
            DateTime eventDay = eventDate.Date;

            //Italiano: Creo un nuovo intent per andare ad inserire in calendario la nuova data
            //Español: I create a new intent to go and enter the new date in the calendar
            //Français: Je crée une nouvelle intention pour aller renseigner la nouvelle date dans le calendrier
            //English: I create a new intent to go and enter the new date in the calendar
            Intent addDateIntent = new Intent(Intent.ActionInsert);
            addDateIntent.SetData(CalendarContract.Events.ContentUri);
            addDateIntent.SetType("vnd.android.cursor.item/event");

            // The same extra is put again before the end time; the second put overwrites this one
            // with the same value.
            addDateIntent.PutExtra("eventTimezone", TimeZone.Default.ID);

            //Italiano: Non siamo in AllDay
            //Español: We are not in AllDay
            //Français: Nous n'entrons pas dans la journée
            //English: We are not in AllDay
            addDateIntent.PutExtra("allDay", false);

            //Italiano: Data di inizio evento
            //Español: Event start date
            //Français: Date de début de l'événement
            //English: Event start date
            addDateIntent.PutExtra("beginTime", GetMilliseconds(eventDay));

            addDateIntent.PutExtra("eventTimezone", TimeZone.Default.ID);

            //Italiano: Data di fine evento
            //Español: Event end date
            //Français: Date de fin de l'événement
            //English: Event end date
            addDateIntent.PutExtra("endTime", GetMilliseconds(eventDay.AddHours(23).AddMinutes(59)));

            addDateIntent.PutExtra("eventEndTimezone", TimeZone.Default.ID);

            //Italiano: Anniversario annuale
            //Español: Annual anniversary
            //Français: Anniversaire annuel
            //English: Annual anniversary
            addDateIntent.PutExtra("rrule", "FREQ=YEARLY");

            // Needs a current activity from Xamarin.Essentials; the calendar app opens prefilled
            // and the user still confirms the insert.
            Platform.CurrentActivity.StartActivity(addDateIntent);
        }

        private long GetMilliseconds(DateTime eventDate)
        {
            // Fields are read as wall-clock time in the device zone, so midnight on the given date
            // maps to that zone's midnight, not UTC.
            Calendar calendar = Calendar.GetInstance(TimeZone.GetTimeZone(TimeZone.Default.ID));
            // Java Calendar months run 0–11, so a .NET month of 5 (May) becomes 4. Any
            // milliseconds left on the Calendar from GetInstance are not cleared by Set.
            calendar.Set(eventDate.Year, eventDate.Month - 1, eventDate.Day, eventDate.Hour, eventDate.Minute, eventDate.Second);
            return calendar.TimeInMillis;
        }
    }
}
