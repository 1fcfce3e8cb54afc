using Garlevik.Lrrp.Controller;
using Garlevik.Lrrp.Model;

namespace Garlevik.Lrrp
{
    /// <summary>
    /// Delegate for LRRP error events; error is one of the LRRP error codes.
    /// </summary>
    public delegate void ErrorDelegate(int error);
    /// <summary>
    /// Delegate for LRRP reports; state is the object the caller passed with the request.
    /// </summary>
    public delegate void ResponseDelegate(LrrpReport lrrpReport, object state);

    public interface ILrrp
    {
        /// <summary>
        /// Sends the location requests and raises the reports.
        /// </summary>
        LocationController LocationController { get; }

        /// <summary>
        /// UDP port actually bound, or 0 when closed.
        /// </summary>
        int LocalPort { get; }

        /// <summary>
        /// Closes the UDP socket.
        /// </summary>
        void Disconnect();
    }
}
