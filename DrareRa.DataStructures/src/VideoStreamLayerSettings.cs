/*
 * Describes a data-contract layer that plays a video stream from a Uri, with a fill type. Equals
 * rejects null and other runtime types, then compares only Type and Uri, so differing FillType
 * values are ignored.
 */
using System;
using System.Runtime.Serialization;

namespace DrareRa.DataStructures
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class VideoStreamLayerSettings : LayerSettings
    {
        [DataMember]
        public string Uri { get; set; }
        [DataMember]
        public ImageFillType FillType;

        /// <summary>
        /// The parameter shares the property's name, so this.Uri is needed to assign the property.
        /// </summary>
        public VideoStreamLayerSettings(string Uri)
        {
            Type = LayerType.VideoStream;
            this.Uri = Uri;
        }

        #region Helper Functions

        public override LayerSettings Clone()
        {
            throw new NotImplementedException();
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }

            VideoStreamLayerSettings settings = (VideoStreamLayerSettings)obj;
            if (settings.Type != Type || settings.Uri != Uri)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
