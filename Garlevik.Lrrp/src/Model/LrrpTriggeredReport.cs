namespace Garlevik.Lrrp.Model
{
    /// <summary>
    /// Location report of a triggered request (document 13), one per interval.
    /// </summary>
    public class LrrpTriggeredReport : LrrpLocationReport
    {
    }
}
