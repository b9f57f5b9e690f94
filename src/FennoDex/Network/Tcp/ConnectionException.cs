/*
 * Declares an exception type that carries no message or extra data.
 */
using System;

namespace FennoDex.Network.Tcp
{
    public class ConnectionException : Exception
    {
        public ConnectionException()
        {

        }
    }
}
