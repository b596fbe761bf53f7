/*
 * Builds the message that announces this app's host name and version, tagged BroadcastApp. It
 * reads back from JSON through the shared Message helper.
 */
namespace DrareRa.RemoteDisplayController
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class BroadcastMessage : Message
    {
        [DataMember]
        public string HostName;

        [DataMember]
        public string Version;

        /// <summary>
        /// Both constructors set the type tag, so the tag is right however the object is made. The
        /// port overload also stores the port through the base class.
        /// </summary>
        public BroadcastMessage()
        {
            this.MessageType = MessageType.BroadcastApp;
        }

        public BroadcastMessage(int port) : base(port)
        {
            this.MessageType = MessageType.BroadcastApp;
        }

        /// <summary>
        /// Typed wrapper: it passes its own type so the JSON is read as this contract.
        /// </summary>
        public static new BroadcastMessage Deserialise(byte[] bytes)
        {
            return (BroadcastMessage)Message.Deserialise(typeof(BroadcastMessage), bytes);
        }
    }
}
