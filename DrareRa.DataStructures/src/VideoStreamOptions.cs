/*
 * Serializable options holding a stream Uri; the default constructor sets it empty, and the other
 * stores the argument.
 */
using System;

namespace DrareRa.DataStructures
{
    [Serializable()]
    public class VideoStreamOptions : Options
    {
        public string Uri { get; set; }

        public VideoStreamOptions()
        {
            Uri = "";
        }

        public VideoStreamOptions(string Uri)
        {
            this.Uri = Uri;
        }
    }
}
