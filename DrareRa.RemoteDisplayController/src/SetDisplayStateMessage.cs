/*
 * Sends a DisplayState with a float number of seconds, tagged SetDisplayState. It uses the shared
 * JSON round trip.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Runtime.Serialization;
    using DrareRa.DataStructures;

    [DataContract]
    public class SetDisplayStateMessage : Message
    {
        [DataMember]
        public DisplayState State;

        [DataMember]
        public float Seconds;

        public SetDisplayStateMessage()
        {
            this.MessageType = MessageType.SetDisplayState;
        }

        /// <summary>
        /// Records the port through the base class, then sets the same tag as the default
        /// constructor.
        /// </summary>
        public SetDisplayStateMessage(int port) : base(port)
        {
            this.MessageType = MessageType.SetDisplayState;
        }

        /// <summary>
        /// Reads State and Seconds as this contract from the JSON bytes.
        /// </summary>
        public static new SetDisplayStateMessage Deserialise(byte[] bytes)
        {
            return (SetDisplayStateMessage)Message.Deserialise(typeof(SetDisplayStateMessage), bytes);
        }
    }
}
