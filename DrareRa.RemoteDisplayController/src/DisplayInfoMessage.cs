/*
 * Describes one display: host and user name, version, screen size and a chassis code, tagged
 * DisplayInformation. DisplaysListBox and DisplayMenuItem draw these fields, and the chassis code
 * chooses between a laptop icon and a computer icon.
 */
namespace DrareRa.RemoteDisplayController
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class DisplayInfoMessage : Message
    {
        [DataMember]
        public string HostName;

        [DataMember]
        public string UserName;

        [DataMember]
        public string Version;

        /// <summary>
        /// Drawn as width "x" height, for example 1920x1080.
        /// </summary>
        [DataMember]
        public int DisplayWidth;

        [DataMember]
        public int DisplayHeight;

        /// <summary>
        /// A raw integer that the drawing code casts to SystemType.ChassisTypes. Any value outside
        /// the four portable kinds gets the computer icon.
        /// </summary>
        [DataMember]
        public int ChassisType;

        public DisplayInfoMessage()
        {
            this.MessageType = MessageType.DisplayInformation;
        }

        public DisplayInfoMessage(int port) : base(port)
        {
            this.MessageType = MessageType.DisplayInformation;
        }

        public static new DisplayInfoMessage Deserialise(byte[] bytes)
        {
            return (DisplayInfoMessage)Message.Deserialise(typeof(DisplayInfoMessage), bytes);
        }
    }
}
