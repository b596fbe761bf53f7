/*
 * Describes a data-contract layer that shows a given step of a given slide from a named file. The
 * constructor marks the layer as a slide layer and leaves ThumbnailPath empty.
 */
using System;
using System.Runtime.Serialization;

namespace DrareRa.DataStructures
{
    [DataContract]
    [KnownType(typeof(LayerSettings))]
    public class PowerPointLayerSettings : LayerSettings
    {
        [DataMember]
        public string Filename { get; set; }
        [DataMember]
        public int Slide { get; set; }
        [DataMember]
        public int Step { get; set; }
        [DataMember]
        public string ThumbnailPath { get; set; }

        public PowerPointLayerSettings(string filename, int slide, int step)
        {
            Type = LayerType.Slide;

            Filename = filename;
            Slide = slide;
            Step = step;

            ThumbnailPath = "";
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

            PowerPointLayerSettings settings = (PowerPointLayerSettings)obj;
            // Only Type, Filename, Slide and Step are compared. Two layers that differ just in
            // ThumbnailPath, or in other inherited state, are therefore equal, and a subclass
            // instance never equals a base instance.
            if (settings.Type != Type || settings.Filename != Filename || settings.Slide != Slide || settings.Step != Step)
            {
                return false;
            }

            return true;
        }

        #endregion
    }
}
