/*
 * Serializable outgoing message with two shapes. The first constructor builds a named call with
 * parameters and sets kernel to true. The second builds a raw byte payload with kernel set to
 * false.
 */
using System;

namespace Protocol.Share
{
    [Serializable]
    public class SendBuffer
    {
        public byte cmd;
        public string fun;
        public object[] pars;
        public byte[] buffer;

        public bool kernel;

        public SendBuffer(byte cmd, string fun, object[] pars)
        {
            this.kernel = true;
            this.cmd = cmd;

            this.fun = fun;
            this.pars = pars;
        }
        public SendBuffer(byte cmd, byte[] buffer)
        {
            this.kernel = false;
            // Raw payloads cannot keep command bytes 0 to 4: for example, cmd 3 becomes 10, while
            // cmd 5 stays 5.
            if (cmd < 5)
                cmd = 10;
            this.cmd    = cmd;
            this.buffer = buffer;
        }
    }
}
