/*
 * Sends a WPF Thickness as the margins, tagged SetMargins. The JSON round trip goes through
 * Message.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Runtime.Serialization;
    using System.Windows;

    [DataContract]
    public class SetMarginsMessage : Message
    {
        [DataMember]
        public Thickness Margins;

        public SetMarginsMessage()
        {
            this.MessageType = MessageType.SetMargins;
        }

        /// <summary>
        /// Records the port through the base class and sets the same tag as the default
        /// constructor.
        /// </summary>
        public SetMarginsMessage(int port) : base(port)
        {
            this.MessageType = MessageType.SetMargins;
        }

        /// <summary>
        /// Reads Margins from the JSON as this contract.
        /// </summary>
        public static new SetMarginsMessage Deserialise(byte[] bytes)
        {
            return (SetMarginsMessage)Message.Deserialise(typeof(SetMarginsMessage), bytes);
        }
    }
}
