// Stand-in for the licensing SDK: only the exception type the plug-in's messages read. Nothing of
// the SDK's activation is here, so no licence can be activated or checked through it.
using System;

namespace Cryptlex
{
    public class LexActivatorException : Exception
    {
        public LexActivatorException(int code)
            : base("Licensing error " + code)
        {
            Code = code;
        }

        public int Code { get; }
    }
}
