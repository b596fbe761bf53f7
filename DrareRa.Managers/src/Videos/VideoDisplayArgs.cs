/*
 * Holds the serialisable settings for showing one video: source, media type, looping, autoplay,
 * start and end times, volume and colour adjustments. Clone, Equals and GetHashCode each cover the
 * same ten values, so a clone compares equal to its source and equal instances produce equal
 * hashes. DataContractSerializer does not run the constructor, so on deserialisation the defaults
 * set there do not apply and any member missing from the data keeps its zero or null value.
 */
using System;
using System.Runtime.Serialization;

namespace DrareRa.Managers.Videos
{
    [DataContract]
    public class VideoDisplayArgs
    {
        [DataMember]
        public MediaTypes Type;
        [DataMember]
        public bool Loop;
        [DataMember]
        public bool AutoPlay;
        [DataMember]
        public TimeSpan? StartTime;
        [DataMember]
        public TimeSpan? EndTime;
        [DataMember]
        public float Volume;
        [DataMember]
        public float Brightness;
        [DataMember]
        public float Contrast;
        [DataMember]
        public float Saturation;
        [DataMember]
        public string VideoLocation
        {
            get; set;
        }

        /// <summary>
        /// Sets defaults for a file source: no looping, autoplay on, full volume, and contrast and
        /// brightness at 0. Saturation and both times keep their default values of 0 and null.
        /// </summary>
        public VideoDisplayArgs(string videoLocation)
        {
            VideoLocation = videoLocation;
            Type = MediaTypes.File;
            Loop = false;
            AutoPlay = true;
            Volume = 1;
            Contrast = 0;
            Brightness = 0;
        }

        /// <summary>
        /// Copies every member. All of them are value types or a string, so changing the clone does
        /// not affect the original.
        /// </summary>
        public VideoDisplayArgs Clone()
        {
            return new VideoDisplayArgs(VideoLocation)
            {
                Type = Type,
                Loop = Loop,
                AutoPlay = AutoPlay,
                StartTime = StartTime,
                EndTime = EndTime,
                Volume = Volume,
                Brightness = Brightness,
                Contrast = Contrast,
                Saturation = Saturation,
            };
        }

        public override bool Equals(object obj)
        {
            // Compares the same members that GetHashCode hashes; floats are compared with exact
            // ==.
            return obj is VideoDisplayArgs args &&
                   VideoLocation == args.VideoLocation &&
                   Type == args.Type &&
                   Loop == args.Loop &&
                   AutoPlay == args.AutoPlay &&
                   StartTime == args.StartTime &&
                   EndTime == args.EndTime &&
                   Volume == args.Volume &&
                   Brightness == args.Brightness &&
                   Contrast == args.Contrast &&
                   Saturation == args.Saturation;
        }

        public override int GetHashCode()
        {
            // Combines all ten values in a fixed order; changing any one of them normally changes
            // the hash.
            HashCode hash = new();
            hash.Add(VideoLocation);
            hash.Add(Type);
            hash.Add(Loop);
            hash.Add(AutoPlay);
            hash.Add(StartTime);
            hash.Add(EndTime);
            hash.Add(Volume);
            hash.Add(Brightness);
            hash.Add(Contrast);
            hash.Add(Saturation);
            return hash.ToHashCode();
        }
    }
}
