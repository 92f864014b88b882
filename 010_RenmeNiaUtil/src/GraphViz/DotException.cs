/*
 * Exception carrying only a message, passed unchanged to the base class.
 */
using System;

namespace RenmeNia.Util.GraphViz
{
    public class DotException : Exception
    {
        public DotException(string name )
            : base(name)
        { }
    }
}
