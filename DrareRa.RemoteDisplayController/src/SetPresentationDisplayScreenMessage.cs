/*
 * Sends a screen width and height in two integer fields, tagged SetPresentationDisplayScreen. It
 * uses the same JSON round trip as the other messages.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Runtime.Serialization;
    using System.Windows;

    [DataContract]
    public class SetPresentationDisplayScreenMessage : Message
    {
        [DataMember]
        public int DisplayScreenWidth;

        [DataMember]
        public int DisplayScreenHeight;

        public SetPresentationDisplayScreenMessage()
        {
            this.MessageType = MessageType.SetPresentationDisplayScreen;
        }

        /// <summary>
        /// The port overload chains to the base, so both the address and the port are filled before
        /// the tag is set.
        /// </summary>
        public SetPresentationDisplayScreenMessage(int port) : base(port)
        {
            this.MessageType = MessageType.SetPresentationDisplayScreen;
        }

        /// <summary>
        /// Reads both dimensions from the JSON by passing this class as the contract type.
        /// </summary>
        public static new SetPresentationDisplayScreenMessage Deserialise(byte[] bytes)
        {
            return (SetPresentationDisplayScreenMessage)Message.Deserialise(typeof(SetPresentationDisplayScreenMessage), bytes);
        }
    }
}
