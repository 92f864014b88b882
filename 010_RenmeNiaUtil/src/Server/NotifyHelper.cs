/*
 * Answers three display and classification questions about notifications, each as a static lookup
 * with no state. It maps a notify schedule to a coloured brush, tells whether a value attribute is
 * one of the notification attributes, and tells whether an element is one of the notification
 * element kinds.
 */
using RenmeNia.API.icw2elem;
using RenmeNia.API.icw2meta;
using RenmeNia.API.srv;
using System.Windows.Media;

namespace RenmeNia.Util.Server
{
    public static class NotifyHelper
    {
        public static SolidColorBrush GetNotifyColor(K_NOTIFY_SCHEDULE sch)
        {
            // Each call builds a new brush. Any schedule not listed here yields null, so callers
            // must handle a missing colour.
            switch (sch)
                {
                case K_NOTIFY_SCHEDULE._PRENOTIFY:
                    return new SolidColorBrush(Colors.Orange);
                case K_NOTIFY_SCHEDULE._RETRY_PRENOTIFY:
                    return new SolidColorBrush(Colors.Yellow);
                case K_NOTIFY_SCHEDULE._ACTUAL:
                    return new SolidColorBrush(Colors.LawnGreen);
                case K_NOTIFY_SCHEDULE._BECOMING_OUTOFDATE:
                    return new SolidColorBrush(Colors.Turquoise);
                default:
                    return null;
                }            
        }

        public static bool IsNotifyAttribute(K_VATTR att)
        {
            if(att == K_VATTR._ACTIONRECIPIENTINCLUSION)
                return true;    
            if(att == K_VATTR._CONTENTRECIPIENTINCLUSION)
                return true;
            if (att == K_VATTR._MESSAGESUBJECT)
                return true;

            if (att == K_VATTR._MESSAGEBODY)
                return true;
            return false;
        }

        public static bool IsNotificationElement(ADClientAble elem)
        {
            if (elem is ADUserNotification)
                return true;
            if (elem is ADNSchedule)
                return true;
            if (elem is ADNCondition )
                return true;
            if (elem is MM2Class)
                return true;
            return false;
        }

    }
}
