/*
 * A payload-free message tagged HideAllAlertBars. The tag, the sender's address and the port are
 * its whole content.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Runtime.Serialization;

    [DataContract]
    public class HideAllAlertBarsMessage : Message
    {
        public HideAllAlertBarsMessage()
        {
            this.MessageType = MessageType.HideAllAlertBars;
        }

        public HideAllAlertBarsMessage(int port) : base(port)
        {
            this.MessageType = MessageType.HideAllAlertBars;
        }

        /// <summary>
        /// Reads the JSON as this contract. There are no extra fields beyond the base members.
        /// </summary>
        public static new HideAllAlertBarsMessage Deserialise(byte[] bytes)
        {
            return (HideAllAlertBarsMessage)Message.Deserialise(typeof(HideAllAlertBarsMessage), bytes);
        }
    }
}
