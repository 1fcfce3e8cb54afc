using System;

namespace Garlevik.Xcmp.Messages
{
    /// <summary>
    /// Ties a message class to its wire opcode.
    /// </summary>
    internal class XcmpOpcodeAttribute : Attribute
    {
        public Xcmp.XcmpOpcode Opcode;
    }

}
