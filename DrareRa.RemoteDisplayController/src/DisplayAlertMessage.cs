/*
 * Sends alert settings together with a DisplayType, tagged DisplayAlert. It uses the JSON round
 * trip that all Message subclasses share.
 */
namespace DrareRa.RemoteDisplayController
{
    using System;
    using System.Runtime.Serialization;
    using DrareRa.DataStructures;

    [DataContract]
    public class DisplayAlertMessage : Message
    {
        [DataMember]
        public AlertSettings Settings;

        [DataMember]
        public DisplayType Type;

        public DisplayAlertMessage()
        {
            this.MessageType = MessageType.DisplayAlert;
        }

        /// <summary>
        /// Sets the same tag as the default constructor and also records the port through the base
        /// class.
        /// </summary>
        public DisplayAlertMessage(int port) : base(port)
        {
            this.MessageType = MessageType.DisplayAlert;
        }

        /// <summary>
        /// Passes its own type so that both Settings and Type are read from the JSON.
        /// </summary>
        public static new DisplayAlertMessage Deserialise(byte[] bytes)
        {
            return (DisplayAlertMessage)Message.Deserialise(typeof(DisplayAlertMessage), bytes);
        }
    }
}
