/*
 * Sends image data held in a string together with an ImageFillType, tagged SetLogo. The JSON round
 * trip goes through Message.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Runtime.Serialization;
    using DrareRa.DataStructures;

    [DataContract]
    public class SetLogoMessage : Message
    {
        [DataMember]
        public string ImageStream;

        [DataMember]
        public ImageFillType FillType;

        public SetLogoMessage()
        {
            this.MessageType = MessageType.SetLogo;
        }

        /// <summary>
        /// The port overload fills the address and port through the base class before setting the
        /// tag.
        /// </summary>
        public SetLogoMessage(int port) : base(port)
        {
            this.MessageType = MessageType.SetLogo;
        }

        /// <summary>
        /// A typed reader that passes its own contract type.
        /// </summary>
        public static new SetLogoMessage Deserialise(byte[] bytes)
        {
            return (SetLogoMessage)Message.Deserialise(typeof(SetLogoMessage), bytes);
        }
    }
}
