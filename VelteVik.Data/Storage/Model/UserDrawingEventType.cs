/*
 * Lists kinds of user drawing event, numbered 0 to 2.
 */
namespace VelteVik.Data.Storage.Model
{
    public enum UserDrawingEventType
    {
        DrawingDownloadedOrViewed = 0,
        DrawingViewed = 1, 
        DrawingOpenedIn = 2
    }
}
