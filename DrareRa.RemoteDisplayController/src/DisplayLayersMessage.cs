/*
 * Carries display settings, transition settings and a target display type. The tag is
 * ApplySettings rather than a name matching the class, so code that switches on MessageType must
 * look for that value.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Runtime.Serialization;
    using DrareRa.DataStructures;

    [DataContract]
    public class DisplayLayersMessage : Message
    {
        [DataMember]
        public DisplaySettings Display;

        [DataMember]
        public TransitionSettings Transition;

        [DataMember]
        public DisplayType DisplayType;

        public DisplayLayersMessage() 
        {
            this.MessageType = MessageType.ApplySettings;
        }

        public DisplayLayersMessage(int port) : base(port)
        {
            this.MessageType = MessageType.ApplySettings;
        }

        /// <summary>
        /// Reads the JSON as this contract so the two settings objects and DisplayType are filled.
        /// </summary>
        public static new DisplayLayersMessage Deserialise(byte[] bytes)
        {
            return (DisplayLayersMessage)Message.Deserialise(typeof(DisplayLayersMessage), bytes);
        }
    }
}
