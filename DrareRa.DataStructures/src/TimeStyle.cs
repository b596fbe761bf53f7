/*
 * Serializable TextStyle subclass that declares no members of its own.
 */
using System;

namespace DrareRa.DataStructures
{
    [Serializable()]
    public class TimeStyle : TextStyle
    {
        public TimeStyle() { }
    }
}
