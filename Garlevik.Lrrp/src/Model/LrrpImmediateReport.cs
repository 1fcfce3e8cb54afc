namespace Garlevik.Lrrp.Model
{
    /// <summary>
    /// Location report of an immediate request (document 7).
    /// </summary>
    public class LrrpImmediateReport : LrrpLocationReport
    {
    }
}
