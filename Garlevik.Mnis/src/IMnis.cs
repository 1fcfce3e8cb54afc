/*
 * Declares connecting, disconnecting and sending a text command over an MNIS link.
 */
using System;

namespace Garlevik.Mnis
{
    public interface IMnis
    {
        void Connect(String ip, int port);
        void Disconnect();
        void SendData(String cmd);
    }
}
