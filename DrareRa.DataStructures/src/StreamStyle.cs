/*
 * Serializable MediaStyle subclass that declares no members of its own.
 */
using System;

namespace DrareRa.DataStructures
{
    [Serializable()]
    public class StreamStyle : MediaStyle
    {
        public StreamStyle() { }
    }
}
