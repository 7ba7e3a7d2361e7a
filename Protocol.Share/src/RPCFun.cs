/*
 * Method attribute carrying an optional command byte that defaults to 0; Rpc is a parameterless
 * subclass that leaves the byte at 0.
 */
using System;

namespace Protocol.Share
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RPCFun : Attribute
    {
        public byte cmd = 0;
        public RPCFun()
        {
        }
        public RPCFun(byte cmd)
        {
            this.cmd = cmd;
        }
    }
    public class Rpc : RPCFun
    {
        public Rpc()
        {
        }
    }
}
