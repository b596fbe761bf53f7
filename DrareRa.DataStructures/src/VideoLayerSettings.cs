/*
 * Describes a data-contract video layer: its location, looping, player choice, start and end
 * times, volume and fill type. The constructor sets up a non-looping video at volume 100 that uses
 * the Auto player. BuildBackgroundVideo builds on that constructor, adding the background level
 * and looping.
 */
using System;
using System.Runtime.Serialization;

namespace DrareRa.DataStructures
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class VideoLayerSettings : LayerSettings
    {
        [DataMember]
        public string VideoLocation;
        [DataMember]
        public bool Loop;
        [DataMember]
        public VideoStyle.VideoPlayers VideoPlayer;
        [DataMember]
        public int[] AutoPlayerOrder;
        [DataMember]
        public TimeSpan StartTime;
        [DataMember]
        public TimeSpan EndTime;
        [DataMember]
        public int Volume;
        [DataMember]
        public ImageFillType FillType;

        public VideoLayerSettings(string videoLocation)
        {
            VideoLocation = videoLocation;
            Loop = false;

            Type = LayerType.Video;

            VideoPlayer = VideoStyle.VideoPlayers.Auto;
            AutoPlayerOrder = new int[] { 0, 1, 2 };

            // default(TimeSpan) is zero, so both times start at zero.
            StartTime = default(TimeSpan);
            EndTime = default(TimeSpan);

            Volume = 100;
        }

        public static VideoLayerSettings BuildBackgroundVideo(string filename)
        {
            return new VideoLayerSettings(filename) { Level = LayerLevel.Background, Loop = true };
        }

        #region Helper Functions

        public override LayerSettings Clone()
        {
            // The copy is shallow: both instances share one AutoPlayerOrder array, so changing an
            // element through either one shows in the other.
            VideoLayerSettings c = (VideoLayerSettings)MemberwiseClone();
            return c;
        }

        public override bool Equals(object obj)
        {
            if (!baseEquals(obj))
            {
                return false;
            }

            VideoLayerSettings settings = (VideoLayerSettings)obj;
            // AutoPlayerOrder is not compared, so two layers that differ only in that array are
            // equal once baseEquals passes.
            if (settings.VideoLocation != VideoLocation || settings.Loop != Loop || settings.VideoPlayer != VideoPlayer || settings.StartTime != StartTime || settings.EndTime != EndTime || settings.Volume != Volume || settings.FillType != FillType)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
