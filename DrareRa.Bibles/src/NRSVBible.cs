/*
 * Describes the New Revised Standard Version plugin: fixed names, a store link, three legal
 * statements with their display targets, and GetBible. GetBible reads an embedded WPF resource
 * through a CryptoStream that decrypts with Rijndael, deserializes a PluginBible from it with
 * protobuf-net and converts it with Converter.FromPluginBible. Apart from the iv, the class holds
 * no state and caches nothing. Each GetBible call therefore decrypts, deserializes and converts
 * the resource afresh, returning a new Bible each time.
 */
using DrareRa.DataStructures.Database;
using DrareRa.PluginAPI;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DrareRa.Bibles
{
    public class NRSVBible : MarshalByRefObject, IPurchasableBible
    {
        /// <summary>
        /// Set when the instance is constructed. Its 16 bytes match Rijndael's default 128-bit
        /// block, which the IV setter in GetBible requires.
        /// </summary>
        private readonly byte[] iv = { 0xDD, 0x13, 0x20, 0x29, 0xA4, 0x37, 0x7B, 0xDE, 0xFE, 0x35, 0xBD, 0x5F, 0x07, 0xD2, 0xCE, 0xB6 };

        /// <summary>
        /// GroupID shared by the three statements below.
        /// </summary>
        private const long pluginID = 8631398262;

        private const string permissionNotice = @"The New Revised Standard Version Bible may be quoted and/or reprinted up to and inclusive of five hundred (500) verses without express written permission of the publisher, provided the verses quoted do not amount to a complete book of the Bible or account for fifty percent (50%) of the total work in which they are quoted.
Notice of copyright must appear on the title or copyright page of the work as follows:
‘New Revised Standard Version Bible, copyright 1989, Division of Christian Education of the National Council of the Churches of Christ in the United States of America. Used by permission. All rights reserved.’
When quotations from the NRSV text are used in non-saleable media, such as church bulletins, orders of service, posters, transparencies, or similar media, the initials (NRSV) may be used at the end of each quotation.";

        private const string permissionNoticeLink = "Permission Notice";

        private const string copyrightNoticeShort = "New Revised Standard Version Bible, © 1989, Division of Christian Education of the National Council of the Churches of Christ in the United States of America. Used by permission. All rights reserved.";

        private const string trademarkNotice = "New Revised Standard Version, NRSV, and the NRSV logo are registered trademarks of the National Council of the Churches of Christ (NCC). Used by permission.";

        public string LongName
        {
            get
            {
                return "New Revised Standard Version";
            }
        }

        public string ShortName
        {
            get
            {
                return "NRSV";
            }
        }

        public string PurchaseLink
        {
            get
            {
                return "https://store.example/product/nrsv-bible-plugin/";
            }
        }

        public IEnumerable<DisplayStatement> GetStatements()
        {
            return new List<DisplayStatement>()
            {
                new DisplayStatement(pluginID, permissionNotice, true, false, false, permissionNoticeLink, true, true),
                new DisplayStatement(pluginID, copyrightNoticeShort, false, true, true),
                new DisplayStatement(pluginID, trademarkNotice, false, true, false)
            };
        }

        public Bible GetBible()
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Key = Encoding.ASCII.GetBytes("BIBLE_RESOURCE_KEY_PLACEHOLDER__");
            // CBC mode and PKCS7 padding remain Rijndael's defaults, so nrsv.bib must have been
            // encrypted with those settings, this key and iv.
            rijndael.IV = iv;

            return Converter.FromPluginBible(
                    Serializer.Deserialize<PluginBible>(
                        new CryptoStream(System.Windows.Application.GetResourceStream(new Uri("DrareRa.Bibles;component/nrsv.bib", UriKind.Relative)).Stream,
                        rijndael.CreateDecryptor(),
                        CryptoStreamMode.Read)));
        }
        
    }
}
